/*
 * Any trigger entry tells the game's player to get ready to jump.
 */
using UnityEngine;

public class TriggerReadyToJump : MonoBehaviour {

	void OnTriggerEnter () {
		GameController.instance.playerController.ReadyToJump();
	}
	
}
