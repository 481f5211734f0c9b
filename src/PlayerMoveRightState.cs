/*
 * Runs a lane change to the right, mirroring the left move. Right, Up and Down are buffered,
 * keeping only the last one, and FinishMoveRight carries it once the animation ends. Left goes to
 * default handling. BumpBack reverses the move to the left and plays the bump animation.
 */
using UnityEngine;

public class PlayerMoveRightState : FSMState
{
    private PlayerController player;
    private MsgType delayInputMsg;
    public PlayerMoveRightState(PlayerController pc)
	{
        stateID = StateID.MoveRight;
        player = pc;
	}

    public override void DoBeforeEntering()
    {
        player.playerAnimation.PlayAnimation(AnimationType.MoveRight, 1.5f);
        delayInputMsg = MsgType.Null;
        AudioManager.Instance.PlayMoveRound();
    }

    public override void Update()
    {
        if (player.playerAnimation.HasFinishAnimation(delayInputMsg != MsgType.Null))
        {
            player.DoTransition(Transition.FinishMoveRight, delayInputMsg);
        }
        else
        {

            // Unlike the left move, Move is skipped on the frame the finish transition fires.
            player.Move(false);
        }
        
    }

    public override bool OnMessage(MsgType msg)
	{
		switch (msg)
		{
            case MsgType.Right:
            case MsgType.Up:
            case MsgType.Down:
                delayInputMsg = msg;
                return true;
            case MsgType.Left:   
                 return player.DefaultMsgProcess(msg);
            case MsgType.BumpBack:
                player.TryMove(MsgType.Left);
                player.playerAnimation.PlayAnimation(AnimationType.MoveRightBump, 1.0f);
                return true;
		}
        return player.DefaultMsgProcess(msg);
	}
}
