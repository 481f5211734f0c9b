/*
 * Marks the game's player as on or off a slope when anything enters the trigger.
 */
using UnityEngine;

public class SlopeTrigger : MonoBehaviour {
	
	public bool enterSlope = true;		// enter slope?
	
	public void OnTriggerEnter(Collider other) {
		GameController.instance.playerController.isOnSlope = enterSlope;
	}
}
