/*
 * Runs the player's jump in the state machine. On entry it plays the jump animation and take-off
 * sound, and shows the hoverboard effect when not on a skate. Each Update waits until the
 * animation reports take-off, applies Jump once, and then keeps moving until the player is back on
 * the ground. Input received in the air is either acted on at once or stored in delayInputMsg and
 * passed along with the FinishJump transition on landing. Leaving the state hides the effect and
 * increments the jump counter.
 */
using UnityEngine;

public class PlayerJumpState : FSMState 
{
    /// <summary>
    /// Normalized animation time before which Up can still start a second jump; e.g. at 0.6 it can,
    /// at 0.7 or later it cannot.
    /// </summary>
    public const float jumpStartNTime = .7f;
    
    private PlayerController player;
    private MsgType delayInputMsg;    
    
    private bool readyForSecondJump = false;
    /// <summary>
    /// Set once Jump has been applied. Landing is only tested after this, so being on the ground
    /// before take-off does not end the state at once.
    /// </summary>
    private bool hasJumpUp = false;
	public PlayerJumpState(PlayerController pc)
	{
		stateID = StateID.Jump;
        player = pc;
	}

    public override void DoBeforeEntering()
    {
        player.playerAnimation.PlayAnimation(AnimationType.Jump, player.playerAnimation.jumpAnimSpeed);
        hasJumpUp = false;
        delayInputMsg = MsgType.Null;
        readyForSecondJump = false;
        AudioManager.Instance.PlayJumpUp();
        
        //show effect
        if (!player.isSkate)
            player.SetHBEffect(true);
    }

    public override void DoBeforeLeaving()
    {
        //hide effect
        if (!player.isSkate)
            player.SetHBEffect(false);
        
        player.playerState.jumpCnt++;
    }

    public override void Update()
    {
        if (hasJumpUp && player.IsOnGround())
        {
            if (delayInputMsg == MsgType.Down)
            {
                 player.DoTransition(StateID.Down);
            }
            else
            {
                player.DoTransition(Transition.FinishJump, delayInputMsg);
            }
           
            AudioManager.Instance.PlayJumpDown();
        }
        else
        {
            // Jump runs exactly once, on the first frame the animation reports take-off. That
            // frame calls Move(false), and every other airborne frame calls Move(true).
            if (!hasJumpUp && player.playerAnimation.HasStartJumpUP())
            {
                hasJumpUp = true;
                player.Jump();
                player.Move(false);
            }
            else
            {
                player.Move(true);
            }
          
        }
    }

    public override bool OnMessage(MsgType msg)
	{
		switch (msg)
		{
		case MsgType.Down:
            player.QuickDown();
            delayInputMsg = msg;
            player.DoTransition(StateID.Down);
            return true;
		case MsgType.Left:
		case MsgType.Right:
            player.TryMove(msg);
			return true;
        case MsgType.Bump:
            // Bump is expected only after take-off and only logs otherwise. It also cancels any
            // pending second-jump readiness and plays the clash animation.
            if (!hasJumpUp)
                Debug.LogError("Something is wrong ?");
            if (readyForSecondJump)
                readyForSecondJump = false;
            player.playerAnimation.PlayAnimation(AnimationType.JumpClash, 1f);
            return true;
        case MsgType.Up:
            var time = player.playerAnimation.GetAnimationNTime();
            if (player.playerState.IsBoostStateOn(PlayerState.BoostState.SecondJump) && time < jumpStartNTime)
            {
                player.DoTransition(Transition.SecondJump, MsgType.Null);
                return true;
            } 
            else
            {
                // Up from half the animation onward is kept and replayed on landing. Earlier Up
                // presses without the second-jump boost are dropped.
                if (player.playerAnimation.GetAnimationNTime() >= 0.5f)
                    delayInputMsg = msg;
                    
                return true;
            }
        }

		return player.DefaultMsgProcess(msg);
	}
}
