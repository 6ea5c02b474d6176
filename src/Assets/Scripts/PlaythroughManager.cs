/*
 * Holds the playthrough count, which starts at 1, behind a singleton instance.
 */
using UnityEngine;

public class PlaythroughManager : Singleton<PlaythroughManager> {
	protected PlaythroughManager () {}
	public int playThroughNumber = 1;
}
