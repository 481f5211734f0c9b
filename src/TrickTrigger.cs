/*
 * Any trigger entry starts this trick on the game's player.
 */
using UnityEngine;

public class TrickTrigger : MonoBehaviour {
	
	// tricks ID
	public int trickID;
	
	void OnTriggerEnter () {
		GameController.instance.playerController.DoTrick(trickID);
	}
}
