/*
 * Landing state: plays the squat animation while moving, then takes the FinishDown transition with
 * no follow-up message.
 */
using UnityEngine;

public class PlayerFallState : FSMState
{
	private PlayerController player;

	public PlayerFallState(PlayerController pc)
	{
		stateID = StateID.Fall;
		player = pc;
	}

	public override void DoBeforeEntering()
	{
		player.playerAnimation.PlayAnimation(AnimationType.Squat);
	}

	public override void Update()
	{
		if (player.playerAnimation.HasFinishAnimation(false))
		{
			player.DoTransition(Transition.FinishDown, MsgType.Null);
		}
		else
		{
			player.Move();
		}
	}
}
