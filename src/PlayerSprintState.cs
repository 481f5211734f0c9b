/*
 * Runs a sprint boost as a three-phase sub-machine: Begin, Mid and End. On entry the player
 * becomes invincible, and the camera speed effect and the optional sprint particle turn on;
 * leaving turns all three off. Begin holds the target speed at 60 until its animation ends. Mid
 * lasts currentSprintTime seconds. End restores the game speed and returns to Rock once its
 * animation ends. All input is swallowed while sprinting.
 */
using UnityEngine;

public class PlayerSprintState : FSMState
{
    private PlayerController player;
    private float endSprintTime;


    private SprintState state;

	public PlayerSprintState(PlayerController pc)
	{
		stateID = StateID.Sprint;
        player = pc;
	}
   
    public override void DoBeforeEntering()
    {
        player.playerAnimation.PlayAnimation(AnimationType.SprintBegin, 1f);
        state = SprintState.Begin;
        player.invincible = true;
        CameraController.instance.ShowSpeed(true);
        // The particle exists only when PlayerState loaded it, so it is null-checked on both entry
        // and exit.
        if(player.playerState.sprintParticle)
            player.playerState.sprintParticle.SetActiveRecursively(true);
    }

    public override void DoBeforeLeaving()
    {
        base.DoBeforeLeaving();
        player.invincible = false;
        CameraController.instance.ShowSpeed(false);
        if (player.playerState.sprintParticle)
            player.playerState.sprintParticle.SetActiveRecursively(false);
    }

    public override void Update()
    {

        switch(state)
        {
            case SprintState.Begin:
                player.targetSpeed = 60f;
                if (player.playerAnimation.HasFinishAnimation())
                {
                    state = SprintState.Mid;
                    player.playerAnimation.PlayAnimation(AnimationType.Sprint, 1f);
                    // The timer starts only after the begin animation; e.g. with Start500m's 5
                    // seconds, Mid ends 5 s after Begin finishes.
                    endSprintTime = Time.time + player.playerState.currentSprintTime;
                }
                break;
            case SprintState.Mid:
                if (endSprintTime < Time.time)
                {
                    state = SprintState.End;
                    player.playerAnimation.PlayAnimation(AnimationType.SprintEnd, 1f);
                }
                break;
            case SprintState.End:
                // Target speed drops back while the end animation plays, so the slowdown starts
                // before the state is left.
                player.targetSpeed = player.gameSpeed;
                if (player.playerAnimation.HasFinishAnimation())
                {
                    player.invincible = false;
                    player.DoTransition(StateID.Rock);
                }
                break;
        }

        player.Move(false);
    }

    public override bool OnMessage(MsgType msg)
    {
        return true;
    }
    private enum SprintState
    {
        Begin,
        Mid,
        End,
    }
}
