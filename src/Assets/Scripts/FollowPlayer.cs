using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	public Vector3 offset;
	Transform player;
	// Use this for initialization
	void Awake () {
		// Needs an object tagged hero to exist when this component awakes.
		player = (GameObject.FindGameObjectWithTag("hero")).transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = player.position + offset;
	}
}
