/*
 * Works like Bullet, but the damage is always 5 and is applied to a tagged enemy or hero on
 * contact.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
	public int bulletDamage;

	// Use this for initialization
	void Start () {
		bulletDamage = 5;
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
