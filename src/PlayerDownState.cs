/*
 * Ducking state: plays a squat while the player keeps running and returns to Rock when the
 * animation ends. A Down pressed meanwhile is buffered and sent to Rock on the way out. Left,
 * Right and Up end the squat at once and are replayed in Rock.
 */
using UnityEngine;

public class PlayerDownState : FSMState
{
	private enum DownState
	{
		begin,
		mid,
		end
	}

	private PlayerController player;

	private MsgType delayInputMsg;

	private DownState state;

	private float endTime;

	public PlayerDownState(PlayerController pc)
	{
		stateID = StateID.Down;
		player = pc;
	}

	public override void DoBeforeEntering()
	{
		player.playerAnimation.PlayAnimation(AnimationType.Squat);
		delayInputMsg = MsgType.Null;
	}

	public override void DoBeforeLeaving()
	{
	}

	public override void Update()
	{
		if (player.playerAnimation.HasFinishAnimation(true))
		{
			player.DoTransition(Transition.FinishDown, delayInputMsg);
		}
		else
		{
			player.Move();
		}
	}

	public override bool OnMessage(MsgType msg)
	{
		switch (msg)
		{
		case MsgType.HitObRoll:
			// A rolling-obstacle hit is ignored once the body is down; before that point it falls
			// through to the default hit handling.
			if (player.playerAnimation.HasDown())
			{
				return true;
			}
			break;
		case MsgType.Down:
			delayInputMsg = msg;
			return true;
		case MsgType.Left:
		case MsgType.Right:
		case MsgType.Up:
			delayInputMsg = msg;
			player.DoTransition(Transition.FinishDown, delayInputMsg);
			return true;
		}
		return player.DefaultMsgProcess(msg);
	}
}
