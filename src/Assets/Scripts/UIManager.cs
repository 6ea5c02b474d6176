/*
 * Reads the playthrough number once at start and clears both labels, then fills them each frame
 * from playthrough 2 onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
	public int playThroughCount;
	public HeroManager heroMng;
	public Text playThroughCountDisplay;
	public Text currentHeroCountDisplay;
	// Use this for initialization
	void Start () {
		playThroughCount = Singleton<PlaythroughManager>.Instance.playThroughNumber;
		Debug.Log("playthrough# " + playThroughCount);
		currentHeroCountDisplay.text = string.Empty;
		playThroughCountDisplay.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		if(playThroughCount > 1){
		currentHeroCountDisplay.text = "Heroes: " + heroMng.currentHeroes.ToString();
		playThroughCountDisplay.text = "Playthrough: " + playThroughCount.ToString();
		}
	}
}
