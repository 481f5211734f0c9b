/*
 * Short pause at the start of a run. On entry it samples the forward animation at 0.1 and sets an
 * end time half a second ahead. Update waits for that time to pass, then switches to Rock.
 */
using UnityEngine;

public class PlayerStartState : FSMState
{
    private PlayerController player;
    private float endTime;
    public PlayerStartState(PlayerController pc)
    {
        stateID = StateID.StartMove;
        player = pc;
    }

    public override void DoBeforeEntering()
    {
        player.playerAnimation.Sample(AnimationType.MoveForward, 0.1f);

        this.endTime = Time.time + 0.5f;
    }

    public override void Update()
    {
        if (Time.time > this.endTime)
        {
                player.DoTransition(StateID.Rock);
        }
    }
}
