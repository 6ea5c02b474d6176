/*
 * Spawns heroes at random positions and tracks how many are alive. It spawns one hero on start,
 * then allows another each time the SpawnPlayers input is pressed in the "game" scene. A coroutine
 * enforces a cooldown between spawns, and the count shown on screen appears only after the first
 * playthrough.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class HeroManager : MonoBehaviour {
	public GameObject[] availableHeros;
	public int maxHeros;
	public int currentHeroes;
	bool canSpawn;
	public int spawnCooldown;
	public Text currentHeroCountDisplay;
	public Text playthroughCountDisplay;

	// Use this for initialization
	void Start ()
	{
		SpawnHero();
		canSpawn = false;
		spawnCooldown = 5;
		// The hero cap equals the playthrough number and never goes above 26.
		maxHeros = Singleton<PlaythroughManager>.Instance.playThroughNumber;

		if(maxHeros > 26){
			maxHeros = 26;
		}
	}
	
	void Update ()
	{
		//Update Display
		if(Singleton<PlaythroughManager>.Instance.playThroughNumber > 1){
			currentHeroCountDisplay.text = "Heroes: " + currentHeroes.ToString();
			playthroughCountDisplay.text = "Playthrough: " + Singleton<PlaythroughManager>.Instance.playThroughNumber.ToString();
		}
		// Heroes decrement this count when they die, so it is clamped at 0 here.
		if(currentHeroes < 0){
			currentHeroes = 0;
		}

		if(Application.loadedLevelName == "game"){
			//if input is detected spawn a hero
			if(canSpawn && Input.GetAxis("SpawnPlayers") > 0f)
			{
				Debug.Log("Spawning");
				canSpawn = false;
				if(currentHeroes < maxHeros){
					SpawnHero();
				}
				else{
					Debug.Log ("No more heroes");
				}
			}
		}
	}

	void SpawnHero(){
		Vector2 position = new Vector2(Random.Range(-1, -7), Random.Range(-1, 5));
		int heroIndex = Random.Range(0, availableHeros.Length);
		Instantiate(availableHeros[heroIndex], position, transform.rotation);
		currentHeroes++;
		StartCoroutine(DelayNextSpawn());
	}

	/// <summary>
	/// Sets canSpawn again after spawnCooldown seconds.
	/// </summary>
	IEnumerator DelayNextSpawn(){
		yield return new WaitForSeconds(spawnCooldown);
		canSpawn = true;
	}
}
