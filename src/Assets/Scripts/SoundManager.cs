using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioClip[] songs;
	// Use this for initialization
	void Start () {
		// Playthroughs 1 to 4 play the first song and later ones the second, so songs needs two
		// clips.
		if(Singleton<PlaythroughManager>.Instance.playThroughNumber < 5){
			AudioSource.PlayClipAtPoint(songs[0], Camera.main.transform.position);
		}
		else{
			AudioSource.PlayClipAtPoint(songs[1], Camera.main.transform.position);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
