/*
 * An FSM state that walks the player through a building sequence, whose phase is held by
 * BuildingModeMgr.instance.currentState. Each Update acts on the current phase: it moves toward a
 * cached position, waits for a clip to finish, or falls. At each milestone it calls back into the
 * manager. The last phase switches the FSM to the Rock state and counts the building. Obstacle
 * hits are handled only while falling.
 */
using UnityEngine;

public class PlayerBuildingState : FSMState {
	
	PlayerController player;
	float jumpOutPosZ;
	Vector3 jumpOutPos;
	Vector3 movePos;
	Vector3 elevatorPos;
	Vector3 topFloorPos;
	float cacheTime;
	
	public PlayerBuildingState(PlayerController pc) {
			stateID = StateID.Building;
			player = pc;
	}
	
	/// <summary>
	/// Target positions are read from the manager's transforms once per entry, so later moves of
	/// those transforms are not followed.
	/// </summary>
	public override void DoBeforeEntering () {

		jumpOutPos = BuildingModeMgr.instance.playerJump.position;
		movePos = BuildingModeMgr.instance.playerInPos.position;
		elevatorPos = BuildingModeMgr.instance.elevator.playerPos.position;
		topFloorPos = BuildingModeMgr.instance.playerOutPos.position;
	}
	
	public override void Update () {
		switch (BuildingModeMgr.instance.currentState) {
			case BuildingModeState.EnterBuilding:
				player.targetSpeed = 5f;
				if (player.MoveToBuilding(movePos)) {
					BuildingModeMgr.instance.PlayerEnterBuilding();
				}
				break;
			case BuildingModeState.MoveToElevator:
				player.targetSpeed = 1f;
				if (player.MoveToBuilding(elevatorPos)) {
					BuildingModeMgr.instance.PlayerGetInElevator();
					player.playerAnimation.PlayAnimation(AnimationType.Wait);
				}
				break;
			case BuildingModeState.InElevator:
				if (player.playerAnimation.HasFinishAnimation()) {
					player.playerAnimation.PlayAnimation(AnimationType.MoveForward);
				}
				break;
			case BuildingModeState.OutElevator:
				player.targetSpeed = 2;
				if (player.MoveToBuilding(topFloorPos)) {
					BuildingModeMgr.instance.StartTopFloorMove();
				}
				break;
			// When the jump point is reached, the position is snapped exactly to it so the fall
			// starts from the same spot every time.
			case BuildingModeState.BuildingTop:
				
				if (player.MoveToBuilding(jumpOutPos)) {
					BuildingModeMgr.instance.StartJump();
					player.playerAnimation.PlayAnimation(AnimationType.FallBegin);
					player.mTransform.position = BuildingModeMgr.instance.playerJump.position;
				}
				break;
			case BuildingModeState.JumpDown:
				if (player.playerAnimation.HasFinishAnimation()) {
					CameraController.instance.ShowSpeed(true, 0.5f);
					player.playerAnimation.PlayAnimationInstant(AnimationType.Fall);
					player.FinishJumpDown();
					BuildingModeMgr.instance.FinishJumpDown();
				}
				break;
			case BuildingModeState.Fall:
				// The fall runs until height reaches the manager's StartFloorHeight. The z tilt is
				// then cleared and FallEnd plays at double speed; the return skips one more Fall
				// step.
				if (player.mTransform.position.y <= BuildingModeMgr.instance.StartFloorHeight) {
					CameraController.instance.ShowSpeed(false, 0.6f);
					player.mTransform.SetTransformEulerZ(0);
					player.playerAnimation.PlayAnimation(AnimationType.FallEnd, 2f);
					BuildingModeMgr.instance.FallEnd();
					return;
				}
				player.Fall();
				break;
			case BuildingModeState.GetGround:
				// After landing finishes, the state returns control to the Rock state and
				// increments the player's building counter once.
				if (player.playerAnimation.HasFinishAnimation()) {
					player.playerAnimation.PlayAnimationInstant(AnimationType.MoveForward);
					player.fsm.SetCurrentState(StateID.Rock);
					player.FinishFloor();
					BuildingModeMgr.instance.FinishFloor();
					player.playerState.buildingCnt++;
				}
				break;
		}
	}
	
	
	/// <summary>
	/// Outside the Fall phase, messages are left to other handling by returning false. During Fall
	/// every message is claimed, but only HitOb is processed.
	/// </summary>
	public override bool OnMessage(MsgType msg) {
		if (BuildingModeMgr.instance.currentState != BuildingModeState.Fall) {
			return false;
		}
		
		switch (msg) {
			case MsgType.HitOb:
				player.DefaultMsgProcess(msg);
				break;
		}
		return true;
	}
	
	/// <summary>
	/// Turns off the speed effect on any exit, covering exits that happen before the Fall phase
	/// ends.
	/// </summary>
	public override void DoBeforeLeaving () {
		CameraController.instance.ShowSpeed(false, 0.6f);
	}
	
}
