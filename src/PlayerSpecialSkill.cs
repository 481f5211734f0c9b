/*
 * Performs a trick. On entry it plays the trick chosen by currentTrickIdx, counts it, and shows
 * the hoverboard effect when not on a skate. When the trick animation finishes it calls
 * FinishTrick, snaps to the forward animation and returns to Rock. Click messages still reach
 * default handling, and every other message is swallowed.
 */
using UnityEngine;

public class PlayerSpecialSkill : FSMState
{

    private PlayerController player;
    private MsgType delayInputMsg;
	public PlayerSpecialSkill(PlayerController pc)
	{
		stateID = StateID.SpecialSkill;
        player = pc;
	}

    public override void DoBeforeEntering()
    {
        player.playerAnimation.PlayTrick(player.currentTrickIdx);
        player.playerState.trickCnt++;
        
        if (!player.isSkate)
            player.SetHBEffect(true);
    }


    /// <summary>
    /// The effect is hidden on every exit, whether the trick finished or the state was left another
    /// way.
    /// </summary>
    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        
        //hide effect
        if (!player.isSkate)
            player.SetHBEffect(false);
    }

    public override void Update()
    {
        if (player.playerAnimation.HasFinishAnimation())
        {
            player.FinishTrick();
            player.playerAnimation.PlayAnimationInstant(AnimationType.MoveForward);

            player.DoTransition(StateID.Rock);
        }
        
    }

    public override bool OnMessage(MsgType msg)
	{
		switch (msg)
		{
            case MsgType.Click:
                player.DefaultMsgProcess(msg);
                return true;
		}

		return true;
	}
}
