using UnityEngine;

public class EnemyManager : MonoBehaviour {
	public GameObject enemy;
	public int enemies;
	// Use this for initialization
	void Start ()
	{
		// Spawns a single enemy at this manager's position when the scene starts.
		Instantiate(enemy, transform.position, transform.rotation);
		 
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
