/*
 * Death state: plays a backward or forward fail animation chosen by GlobalData.fallBackWard, tells
 * GameController about the death, and then lets the body settle under gravity each frame.
 */
using UnityEngine;

public class PlayerDieState : FSMState
{
	private PlayerController player;

	public PlayerDieState(PlayerController pc)
	{
		stateID = StateID.Die;
		player = pc;
	}

	public override void DoBeforeEntering()
	{
		if (GlobalData.fallBackWard)
		{
			player.playerAnimation.PlayAnimation(AnimationType.FailBackward);
		}
		else
		{
			player.playerAnimation.PlayAnimation(AnimationType.FaiForward);
		}
		GameController.instance.OnPlayerDie();
	}

	public override void Update()
	{
		player.FallOnGround();
	}

	public override bool OnMessage(MsgType msg)
	{
		// Only Restart is passed on; every other message, including further hits, is refused.
		if (msg == MsgType.Restart)
		{
			return player.DefaultMsgProcess(msg);
		}
		return false;
	}
}
