/*
 * Runs one hero: on start it finds the enemy, rolls speed and damage, and shows a random letter as
 * its attack key. Releasing that key fires a random bullet prefab to the right. Bullets call
 * TakeDamage, which redraws the health bar. At zero health the hero lowers the HeroManager's hero
 * count and destroys itself.
 */
using UnityEngine;

public class Hero : MonoBehaviour {
	public float heroHealth;
	public int heroDamage;
	public int heroHeal;
	public char heroAttackKey;
	public HeroManager heroManager;
	public Enemy target;
	public Sprite idleSprite;
	public Sprite attackSprite;
	public SpriteRenderer currentSprite;
	public TextMesh attackKey;
	public float speed = 20;
	public string charClass;
	public Rigidbody2D bullet;
	public bool canAttack;
	public GameObject[] bullets;
	public SpriteRenderer healthBar;
	private Vector3 healthScale = new Vector3(1, 1, 1);
	// Use this for initialization
	void Awake () {
		currentSprite = GetComponent<SpriteRenderer>();
	}
	public char GenerateAttackKey()
	{
		// An integer range of 0 to 25 maps onto the letters 'a' to 'z'.
		char letter = (char)('a' + Random.Range(0, 26));
		Debug.Log(letter);
		return letter;
	}

	void Start () 
	{
		speed = Random.Range(10, 30);
		canAttack = true;
		target = GameObject.FindGameObjectWithTag("enemy").GetComponent<Enemy>();
		heroHealth = 100;
		// The multiplication happens before the integer division, so a roll of 20 on playthrough 2
		// gives 40 / 3 = 13.
		heroDamage = (Random.Range(10,30) * Singleton<PlaythroughManager>.Instance.playThroughNumber)/3;
		heroAttackKey = GenerateAttackKey();
		attackKey.text = heroAttackKey.ToString();
	}

	public void UpdateHealthBar(){
		// The colour is red at 100 health and shifts to blue as health falls toward 0, and the
		// bar's width is health divided by 100, so 50 health gives half width.
		healthBar.material.color = Color.Lerp(Color.red, Color.blue, 1 - heroHealth * 0.01f);
		healthBar.transform.localScale = new Vector3(healthScale.x * heroHealth * 0.01f, 1, 1);
		
	}

	// Update is called once per frame
	void Update () {
		//Check for input
		if(canAttack){
			if(Input.GetKeyUp(heroAttackKey.ToString()))
			{
				canAttack = false;
				heroHealth += 1;
				currentSprite.sprite = attackSprite;
				int bulletIndex = Random.Range(0, bullets.Length);		
				GameObject b = Instantiate(bullets[bulletIndex], transform.position, Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
				b.rigidbody2D.velocity = new Vector2(speed, 0);

				canAttack = true;
			}
		}
		if(heroHealth <= 0){
				Debug.Log(heroManager.currentHeroes);
				// HeroManager clamps this count back to 0 if it goes negative.
				heroManager.currentHeroes--;
				Debug.Log(heroManager.currentHeroes);
			Destroy(gameObject);
		}
			
	}

	
	public void TakeDamage(int incomingDamage){
		Debug.Log(heroHealth);
		heroHealth -= incomingDamage;
		UpdateHealthBar();
	}
}
