/*
 * Gives each projectile 10 to 24 damage on start and removes it after 4 seconds, or at once after
 * it damages a tagged enemy or hero.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public int bulletDamage;
	// Use this for initialization
	void Start () {
		bulletDamage = Random.Range(10, 25);
		Destroy(gameObject, 4);
	}
	
	void OnCollisionEnter2D(Collision2D col){

		if(col.gameObject.tag == "enemy"){
			col.gameObject.GetComponent<Enemy>().Hurt(bulletDamage);
			Destroy(gameObject);
		}
		else if (col.gameObject.tag == "hero"){
			col.gameObject.GetComponent<Hero>().TakeDamage(bulletDamage);
			Destroy(gameObject);
		}
	}
}
