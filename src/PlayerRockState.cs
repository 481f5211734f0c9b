/*
 * Default riding state. On entry it plays the forward animation and resets the target speed to the
 * game speed. Each Update just moves, and all input goes through the controller's default
 * handling.
 */
using UnityEngine;

public class PlayerRockState : FSMState {
    private PlayerController player;
    public PlayerRockState(PlayerController pc)
    {
        stateID = StateID.Rock;
        player = pc;
    }

    public override void DoBeforeEntering()
    {
        player.playerAnimation.PlayAnimation(AnimationType.MoveForward, 1);
        player.targetSpeed = player.gameSpeed;
    }

    public override void Update()
    {
      player.Move(false);
    }

    public override bool OnMessage(MsgType msg)
	{
		return player.DefaultMsgProcess(msg);
	}
}
