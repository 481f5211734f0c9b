/*
 * Runs a lane change to the left. On entry it plays the move-left animation at 1.5 speed and the
 * move sound. Each Update moves the player, and once the animation finishes it fires
 * FinishMoveLeft with any buffered input. Left, Up and Down during the move are buffered, and only
 * the last one is kept. Right goes to default handling. BumpBack reverses the move to the right
 * and plays the bump animation.
 */
using UnityEngine;

public class PlayerMoveLeftState : FSMState
{
    private PlayerController player;
    private MsgType delayInputMsg;
    public PlayerMoveLeftState(PlayerController pc)
	{
        stateID = StateID.MoveLeft;
        player = pc;
	}

    public override void DoBeforeEntering()
    {
        player.playerAnimation.PlayAnimation(AnimationType.MoveLeft, 1.5f);
        delayInputMsg = MsgType.Null;
        AudioManager.Instance.PlayMoveRound();
    }

    public override void Update()
    {
        if (player.playerAnimation.HasFinishAnimation(delayInputMsg != MsgType.Null))
        {
            player.DoTransition(Transition.FinishMoveLeft, delayInputMsg);
        }
        // Move still runs on the frame the finish transition fires.
        player.Move(false);
    }

    public override bool OnMessage(MsgType msg)
	{
		switch (msg)
        {
            case MsgType.Left:
            case MsgType.Up:
            case MsgType.Down:
                delayInputMsg = msg;
                return true;
            case MsgType.Right:
                return player.DefaultMsgProcess(msg);
            case MsgType.BumpBack:
                player.TryMove(MsgType.Right);
                player.playerAnimation.PlayAnimation(AnimationType.MoveLeftBump, 1.0f);
                return true;
        }

        return player.DefaultMsgProcess(msg);		
	}
}
