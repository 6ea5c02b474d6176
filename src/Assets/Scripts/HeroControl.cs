/*
 * Moves the hero with physics using the Horizontal and Vertical input axes, and gives each
 * instance a random push strength of 50 to 350.
 */
using UnityEngine;

public class HeroControl : MonoBehaviour {
	public float moveForce;
	public float maxSpeed = 5f;
	// Use this for initialization
	void Start () {
		moveForce = Random.Range(50f, 350f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate(){
		//get input from standard axis
		float horizontalInputDirection = Input.GetAxis("Horizontal");
		float verticalInputDirection = Input.GetAxis("Vertical");

		// Force is added only while the velocity along the input direction is below maxSpeed, and
		// the clamp that follows caps each axis at that speed.
		if(horizontalInputDirection*rigidbody2D.velocity.x < maxSpeed){
			rigidbody2D.AddForce(Vector2.right * horizontalInputDirection * moveForce);
		}
		if(Mathf.Abs(rigidbody2D.velocity.x) > maxSpeed){
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x)*maxSpeed, rigidbody2D.velocity.y);
		}
		if(verticalInputDirection*rigidbody2D.velocity.y < maxSpeed){
			rigidbody2D.AddForce(Vector2.up * verticalInputDirection * moveForce);
		}
		if(Mathf.Abs(rigidbody2D.velocity.y) > maxSpeed){
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, Mathf.Sign(rigidbody2D.velocity.y)*maxSpeed);
		}
	}
}
