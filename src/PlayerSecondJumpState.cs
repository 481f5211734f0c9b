/*
 * Runs the second jump. On entry it plays the double-jump animation and applies the second jump,
 * then moves each frame until the player is on the ground, where FinishJump fires with the
 * buffered input. Down triggers a quick descent and is buffered for landing. Left and Right shift
 * lanes at once, Up is swallowed so no further jump starts, and other messages go to default
 * handling.
 */
using UnityEngine;

public class PlayerSecondJumpState : FSMState
{

    private PlayerController player;
    private MsgType delayInputMsg;
	public PlayerSecondJumpState(PlayerController pc)
	{
		stateID = StateID.SecondJump;
        player = pc;
	}

    public override void DoBeforeEntering()
    {
        delayInputMsg = MsgType.Null;
        player.playerAnimation.PlayAnimation(AnimationType.DoubleJump, 1);
        player.SecondJump();
    }

    public override void Update()
    {
        if (player.IsOnGround())
        {
            player.DoTransition(Transition.FinishJump, delayInputMsg);
        }
        else
        {
            player.Move(false);
        }
    }

    public override bool OnMessage(MsgType msg)
	{
		switch (msg)
		{
            case MsgType.Down:
                player.QuickDown();
                delayInputMsg = msg;
                break;
            case MsgType.Left:
		    case MsgType.Right:
                player.TryMove(msg);
			    break;
            case MsgType.Up:
                break;

			default:
				return player.DefaultMsgProcess(msg);
		}

		return true;
	}
}
