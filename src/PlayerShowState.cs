/*
 * Shows the end of a run. On entry it hides the gameplay camera and enables either the success or
 * the fail camera. On a win it alternates between three seconds of the forward animation and one
 * play of the wait animation. On a loss it freezes the fail clip near its end. All input is
 * swallowed.
 */
using UnityEngine;

public class PlayerShowState : FSMState
{
    private PlayerController player;
    /// <summary>
    /// Time.time at which the forward animation gives way to the wait animation; e.g. entering at
    /// 10 s means the wait starts after 13 s.
    /// </summary>
    private float changeTime;
    private bool playMove = false;
    private float timeToChange = 3f;
    public PlayerShowState(PlayerController pc)
    {
        stateID = StateID.Showing;
        player = pc;
    }

    public override void DoBeforeEntering()
    {
        CameraController.instance.Hide();
        
        if (GameController.instance.isGameWin)
        {
            player.successCamera.enabled = true;
            player.playerAnimation.PlayAnimationInstant(AnimationType.MoveForward);
            playMove = true;
            changeTime = timeToChange + Time.time;
        } else
        {
            player.failCamera.enabled = true;
            player.playerAnimation.Sample("Fail_f", 0.99f);
        }
    }

    public override void Update()
    {
        if (GameController.instance.isGameWin)
        {
            if (playMove && Time.time > changeTime)
            {
                player.playerAnimation.PlayAnimation(AnimationType.Wait, 1);
                playMove = false;
            }
            else if (!playMove && player.playerAnimation.HasFinishAnimation())
            {
                playMove = true;
                changeTime = timeToChange + Time.time;
                player.playerAnimation.PlayAnimation(AnimationType.MoveForward, 1);
            }
        }
    }

    public override bool OnMessage(MsgType msg)
    {
        return true;
    }
}
