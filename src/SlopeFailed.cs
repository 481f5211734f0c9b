/*
 * Obstacle trigger that passes a HitOb message to a non-invincible player's PlayerController and
 * can store a revive position on the game's player controller.
 */
using UnityEngine;

public class SlopeFailed : MonoBehaviour {
	
	public bool shouldSetRevivePos = false;		// should set revive position?
	public Transform revivePos;		// revive position
	
	
	public void OnTriggerEnter(Collider other) {
		// Colliders on the Invincible layer, objects without a PlayerController or FSM, and
		// invincible players are ignored.
		if (other.gameObject.layer == UnityEngine.LayerMask.NameToLayer("Invincible"))
			return;
		
		PlayerController pCtroller = (other.GetComponent(typeof(PlayerController))) as PlayerController;
		if (pCtroller == null || pCtroller.fsm == null)
			return;
		
		if (pCtroller.invincible)
			return;
		
		// DontRequireReceiver means no error is raised when nothing handles OnMessage.
		other.SendMessage("OnMessage", MsgType.HitOb, SendMessageOptions.DontRequireReceiver);
		
		if (shouldSetRevivePos) {
			GameController.instance.playerController.shouldDieChangePos = true;
			GameController.instance.playerController.dieChangePos = revivePos.position;
		}
		
		
	}
}
