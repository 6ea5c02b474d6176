/*
 * Loads the game scene and shows or hides the achievements panel through the animator's "isHidden"
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	public Button startGame;
	public Button achievements;
	public Animator achievementPanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartGame(){
		Application.LoadLevel("game");
	}

	public void ShowAchievements(){
		// The animator is switched on before its flag is set.
		achievementPanel.enabled = true;
		achievementPanel.SetBool("isHidden", false);
	}

	public void CloseAchievements(){
		achievementPanel.SetBool("isHidden", true);

	}
}
