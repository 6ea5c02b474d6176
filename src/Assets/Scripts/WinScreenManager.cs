using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the win text from the playthrough number: one message each for playthroughs 1 and 2, and
/// a third for any later one.
/// </summary>
public class WinScreenManager : MonoBehaviour {
	public Text winMessage;
	public Text newGameButton;
	// Use this for initialization
	void Start () {
		string plus = string.Empty;
		// Adds one '+' per playthrough, so playthrough 3 reads "New game +++ ?".
		for(int i = 0; i < Singleton<PlaythroughManager>.Instance.playThroughNumber; i++)
			plus += "+";

		if(Singleton<PlaythroughManager>.Instance.playThroughNumber == 1){
			winMessage.text = "Well...that was pretty easy.";
		}
		else if (Singleton<PlaythroughManager>.Instance.playThroughNumber == 2){
			winMessage.text = "A little more interesting..";
		}
		else{
			winMessage.text = "Now we're getting somewhere!";
		}
		newGameButton.text = "New game " + plus + " ?";
	}

	/// <summary>
	/// Raising the shared count before loading the game scene makes the next run harder.
	/// </summary>
	public void NewGamePlus(){
		Singleton<PlaythroughManager>.Instance.playThroughNumber++;
		Application.LoadLevel("game");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
