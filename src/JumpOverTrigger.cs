/*
 * Counts each collider entering this trigger as one jump-over on the player state.
 */
using UnityEngine;

public class JumpOverTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        GameController.instance.playerController.playerState.jumpOverCnt++;
    }
}
