/*
 * Runs one opponent: it picks a random sprite, scales its health by the playthrough number, and
 * fires bullets on a random delay that shrinks with later playthroughs. Each frame it shows its
 * HP, loads the win screen at zero health, and pushes itself diagonally, bouncing off walls. Other
 * scripts lower its health through Hurt, and the Hero script looks it up by the "enemy" tag.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	public int enemyHealth;
	public int enemyDamage;
	public bool dead;
	public TextMesh enemyHealthDisplay;
	public Sprite[] enemySprites;
	public SpriteRenderer ren;
	public Rigidbody2D bullet;
	public bool canAttack;
	public GameObject[] bullets;
	public float speed = 20;
	private float maxSpeed = 3f;
	private float moveForce = 50f;
	public float horizontalInputDirection = 1f;
	public float verticalInputDirection = -1;


	void Awake(){
	}

	// Use this for initialization
	void Start () {
		int spriteIndex = Random.Range(0, enemySprites.Length);
		ren.sprite = enemySprites[spriteIndex];
		canAttack = true;
		// The integer roll of 250 to 499 is scaled and then truncated: a roll of 300 on
		// playthrough 2 gives (int)(300 * 2 * 1.1) = 660.
		enemyHealth = (int)(Random.Range(250, 500) * Singleton<PlaythroughManager>.Instance.playThroughNumber * 1.1f);

	}
	
	IEnumerator WaitForShoot(float waitTime){
		yield return new WaitForSeconds(waitTime);
		canAttack = true;
	}
	// Update is called once per frame
	void Update () 
	{
		if(canAttack){

			canAttack = false;
			int bulletType = Random.Range(0, 1);
			GameObject b = Instantiate(bullets[bulletType], transform.position, Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
			b.rigidbody2D.velocity = new Vector2(-speed, Random.Range(-3, 3));
			// The cooldown is a random fraction of one second divided by the playthrough number,
			// so on playthrough 2 the gap is at most half a second.
			StartCoroutine(WaitForShoot((1 * Random.value)/Singleton<PlaythroughManager>.Instance.playThroughNumber));
		}
		enemyHealthDisplay.text = "HP: " + enemyHealth.ToString();
		//Check if we're dead
		if(enemyHealth <= 0){
			enemyHealth = 0;
			Destroy(gameObject);
			Application.LoadLevel("winScreen");
		}

		// Force is added only while the speed along the current direction is below maxSpeed, and
		// the clamp below then caps each axis at 3 in either direction.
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
	void AttackPlayers(){

		Vector2 position = new Vector2(Random.Range(-1, -7), Random.Range(-1, 5));
		int bulletIndex = Random.Range(0, bullets.Length);
		Instantiate(bullets[bulletIndex], position, transform.rotation);
		
	}

	public void Hurt(int incomingDamage){
		enemyHealth -= incomingDamage;
	}

	/// <summary>
	/// A hit on the "rightWall" collider reverses horizontal travel, and every other collision
	/// reverses vertical travel.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision){
		if(collision.collider.tag == "rightWall")
			horizontalInputDirection *= -1;
		else
			verticalInputDirection *= -1;
	}
}
