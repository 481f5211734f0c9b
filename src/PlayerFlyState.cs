/*
 * Flight state with two entries. In fly game mode it cruises at gameSpeed from the start.
 * Otherwise it runs a bonus flight that summons up, eases to flight height and cruises; after
 * FlyEnd it slows down, summons down and returns to Rock. Sideways input only changes the lane
 * that FlyMove steers toward, hits use the default handling, and all input is ignored during the
 * slowdown.
 */
using UnityEngine;

public class PlayerFlyState : FSMState
{
	private enum FlyState
	{
		Up,
		Lerp,
		Mid,
		Down,
		SlowDown
	}

	private PlayerController player;

	private FlyState state;

	private float flagTime;

	private bool isFlyBonus;

	private float flyBonusSpeed;

	private bool isShowSpeedLine;

	public PlayerFlyState(PlayerController pc)
	{
		stateID = StateID.Fly;
		player = pc;
	}

	public override void DoBeforeEntering()
	{
		if (GlobalData.startGameMode == GameMode.FLy)
		{
			state = FlyState.Mid;
			player.playerAnimation.PlayAnimation(AnimationType.MoveForward);
			isShowSpeedLine = false;
			isFlyBonus = false;
		}
		else
		{
			isFlyBonus = true;
			// Bonus flight aims for a speed 20 above the current game speed.
			flyBonusSpeed = player.gameSpeed + 20f;
			player.playerAnimation.PlayAnimationInstant(AnimationType.SummonUp);
			state = FlyState.Up;
		}
	}

	public override void DoBeforeLeaving()
	{
		CameraController.instance.ShowSpeed(false, 0.6f);
	}

	public override void Update()
	{
		switch (state)
		{
		case FlyState.Up:
			if (player.playerAnimation.HasFinishAnimation(false))
			{
				player.playerAnimation.PlayAnimationInstant(AnimationType.MoveForward);
				player.FinishSummonUp();
				PlaneController.instance.FinishUp();
				CameraController.instance.FinishUp();
				flagTime = Time.time;
				state = FlyState.Lerp;
			}
			break;
		case FlyState.Lerp:
			// Mathf.Lerp clamps its factor, so speed climbs from 10 to the bonus speed over one
			// second; with gameSpeed 20 it is 25 after 0.5 s.
			player.currentSpeed = Mathf.Lerp(10f, flyBonusSpeed, Time.time - flagTime);
			player.FlyMove();
			if (player.LerpToPosition())
			{
				state = FlyState.Mid;
				CameraController.instance.ShowSpeed(true, 0.65f);
			}
			break;
		case FlyState.Mid:
			// Bonus flight keeps the speed it reached while easing; only fly mode follows
			// gameSpeed.
			if (!isFlyBonus)
			{
				player.currentSpeed = player.gameSpeed;
				if (!isShowSpeedLine)
				{
					CameraController.instance.ShowSpeed(true, 0.6f);
					isShowSpeedLine = true;
				}
			}
			player.FlyMove();
			break;
		case FlyState.Down:
			if (player.playerAnimation.HasFinishAnimation(false))
			{
				player.FinishSummonDown();
				player.playerAnimation.PlayAnimationInstant(AnimationType.MoveForward);
				player.DoTransition(StateID.Rock);
				CameraController.instance.FinishDown();
				PlaneController.instance.FinishDown();
				// Counts one finished bonus flight.
				player.playerState.superFlyCnt++;
			}
			break;
		case FlyState.SlowDown:
			if (Time.time > flagTime)
			{
				player.EndFly();
				player.playerAnimation.PlayAnimationInstant(AnimationType.SummonDown);
				FlyModeManager.instance.StartDown();
				state = FlyState.Down;
				break;
			}
			// The lerp factor grows from 0 to 1 over the 0.3 second slowdown, so speed eases from
			// the bonus speed down to 0.
			player.currentSpeed = Mathf.Lerp(flyBonusSpeed, 0f, 1f - (flagTime - Time.time) / 0.3f);
			player.FlyMove();
			break;
		}
	}

	private void ChangePos()
	{
		float x = player.mTransform.position.x;
		if (x > GlobalDefine.PlayerGroundLaneOffset)
		{
			player.TryMove(MsgType.Left);
		}
		else if (x < -GlobalDefine.PlayerGroundLaneOffset)
		{
			player.TryMove(MsgType.Right);
		}
	}

	public override bool OnMessage(MsgType msg)
	{
		if (state == FlyState.SlowDown)
		{
			return true;
		}
		switch (msg)
		{
		case MsgType.Left:
		case MsgType.Right:
			// The result is not needed here, since FlyMove steers toward whatever lane
			// positionStand holds.
			player.TryMove(msg);
			return true;
		case MsgType.HitOb:
		case MsgType.HitObRoll:
			return player.DefaultMsgProcess(msg);
		case MsgType.FlyEnd:
			// The slowdown lasts 0.3 seconds from the FlyEnd message.
			flagTime = Time.time + 0.3f;
			state = FlyState.SlowDown;
			return true;
		default:
			return false;
		}
	}
}
