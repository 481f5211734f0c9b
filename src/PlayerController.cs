/*
 * Drives the runner character. It builds the character and board model and owns a finite-state
 * machine whose states call back into its movement helpers. It moves the body through a
 * CharacterController on the ground, or by writing the transform directly while flying, falling
 * down a building or doing a trick. Input and collisions arrive as MsgType values through
 * OnMessage and go to the current state, which either handles them or falls back to
 * DefaultMsgProcess. The lane is kept as positionStand and only becomes an x coordinate when
 * AlignToLane, FlyToLane or ResetPosition runs. Init must run after Awake and before GameUpdate,
 * because Init is what builds fsm.
 */
using System;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public const float DefaultSideSpeed = 10f;

	public const float MaxSpeed = 20f;

	[NonSerialized]
	public PlayerAnimation playerAnimation;

	[NonSerialized]
	public PlayerState playerState;

	/// <summary>
	/// Units per second the body drops in Fall; the drop stops just below
	/// BuildingModeMgr.StartFloorHeight.
	/// </summary>
	public float fallBuildingSpeed = 50f;

	/// <summary>
	/// Sampled in Move at the jump animation's normalized time; its value is an extra local y
	/// offset added on top of the physics arc.
	/// </summary>
	public AnimationCurve jumpHelperCurve;

	/// <summary>
	/// Downward acceleration in units per second squared. jumpStartSpeed is computed from it once
	/// in Awake, so later changes affect falling but not jump strength.
	/// </summary>
	public float gravity = 20f;

	[NonSerialized]
	public float moveSideTime = 1f;

	[NonSerialized]
	public float jumpUpTime = 0.37f;

	public GameObject invincibleSphere;

	/// <summary>
	/// Velocity in units per second, scaled by deltaTime before each CharacterController.Move; its
	/// y part carries jumps and gravity from one frame to the next.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;

	/// <summary>
	/// Forward speed actually applied; eased toward targetSpeed on each ground frame and set
	/// directly by the fly state.
	/// </summary>
	public float currentSpeed;

	public Camera failCamera;

	public Camera successCamera;

	public Transform magnetEffect;

	internal Pet pet;

	/// <summary>
	/// Height of the last grounded spot, or the flight height in fly mode; ResetPosition puts the
	/// body back at this y.
	/// </summary>
	[NonSerialized]
	public float lastYPos;

	internal bool isSkate;

	/// <summary>
	/// While true, TryMove accepts sideways input without changing lane.
	/// </summary>
	internal bool isOnSlope;

	private float jumpStartSpeed;

	private float jumpHeight;

	/// <summary>
	/// Set by Bump for 10 seconds; a second bump inside that window counts as an obstacle hit.
	/// </summary>
	public bool isBump;

	private float endBumpTime;

	public GameObject shadowProject;

	internal Transform modelTransform;

	private Vector3 playerStartPos;

	public FSMSystem fsm;

	[NonSerialized]
	public Transform mTransform;

	public Transform coinTarget;

	private CharacterController characterController;

	public int currentTrickIdx;

	/// <summary>
	/// When set, the next ResetPosition places the body from dieChangePos instead of the current
	/// position and then clears this flag.
	/// </summary>
	internal bool shouldDieChangePos;

	internal Vector3 dieChangePos;

	private bool _invincible;

	private GameObject effect1;

	private GameObject effect2;

	public Position positionStand
	{
		get;
		set;
	}

	public float gameSpeed
	{
		get;
		set;
	}

	public float targetSpeed
	{
		get;
		set;
	}

	public bool ShowShadow
	{
		get
		{
			return true;
		}
	}

	public float JumpHeight
	{
		get
		{
			return jumpHeight;
		}
	}

	public float JumpLength
	{
		get
		{
			// Forward distance covered in a full jump at gameSpeed, since going up and coming down
			// each take jumpUpTime: 0.37 s gives 0.74 × gameSpeed, which is 7.4 at speed 10.
			return 2f * jumpUpTime * gameSpeed;
		}
	}

	public bool invincible
	{
		get
		{
			return _invincible;
		}
		set
		{
			_invincible = value;
			// Turning invincibility on cancels any pending hide, so a sphere still showing from an
			// earlier period is not switched off partway through the new one.
			if (value)
			{
				base.CancelInvoke("DisableInvincibleSphereDelayed");
				invincibleSphere.active = true;
			}
			else
			{
				// The sphere stays visible for 3 seconds after invincibility ends.
				base.Invoke("DisableInvincibleSphereDelayed", 3f);
			}
		}
	}

	private void DisableInvincibleSphereDelayed()
	{
		invincibleSphere.active = false;
	}

	private void Awake()
	{
		// mTransform is cached before InitValue, which writes its position.
		mTransform = base.transform;
		playerAnimation = GetComponent<PlayerAnimation>();
		characterController = GetComponent<CharacterController>();
		playerState = GetComponent<PlayerState>();
		SetConstantValue();
		// Captures the scene position as the start point that InitValue and Reset return the body
		// to.
		playerStartPos = mTransform.position;
		InitValue();
		switch (GlobalData.startGameMode)
		{
		case GameMode.EndlessMode:
		case GameMode.Running:
			playerStartPos = mTransform.position;
			break;
		// Fly mode places the body at the flight height and widens the collider to radius 2;
		// EndFly later sets it back to 0.3.
		case GameMode.FLy:
			InitWithFlyMode();
			positionStand = Position.Middle;
			lastYPos = FlyModeManager.instance.FlyCharacterHeight;
			characterController.radius = 2f;
			break;
		}
	}

	private void Start()
	{
		switch (GlobalData.startGameMode)
		{
		case GameMode.EndlessMode:
		case GameMode.Running:
		{
			// A pet is only looked up in the running modes; when none exists, pet stays null and
			// Click does nothing.
			GameObject petObject = GameObject.Find("Pet");
			if (petObject != null)
			{
				pet = petObject.GetComponent<Pet>();
			}
			else
			{
				Debug.Log("Not found pet!");
			}
			break;
		}
		}
	}

	/// <summary>
	/// Shows or hides the two hover-board effects, which LoadModel creates only for hover boards
	/// when quality is not Low.
	/// </summary>
	public void SetHBEffect(bool isVisible)
	{
		if (QualityManager.CurrentQuality != Quality.Low)
		{
			effect1.SetActiveRecursively(isVisible);
			effect2.SetActiveRecursively(isVisible);
		}
	}

	private void LoadModel()
	{
		// currentCharacter 0 loads the woman model; any other value loads the man.
		string path = ((PlayerDataManager.instance.playerData.currentCharacter != 0) ? "Model/Man" : "Model/Woman");
		GameObject model = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
		Transform modelRoot = model.transform;
		modelRoot.parent = mTransform;
		modelRoot.localPosition = Vector3.zero;
		modelTransform = modelRoot;
		// The magnet effect is reparented to the rig root bone so that it follows the animated
		// body.
		Transform bip = modelRoot.FindChild("Bip001");
		magnetEffect.parent = bip;
		// Board prefabs are numbered from 1, and even numbers are skateboards. currentSkate 1
		// gives index 2 and loads sk_board2; currentSkate 0 gives index 1 and loads hb_board1.
		int boardIndex = PlayerDataManager.instance.playerData.currentSkate + 1;
		isSkate = boardIndex % 2 == 0;
		if (isSkate)
		{
			GameObject skateBoard = UnityEngine.Object.Instantiate(Resources.Load("Model/sk_board" + boardIndex)) as GameObject;
			Transform skateBoardTransform = skateBoard.transform;
			Transform boardBone = modelRoot.Find("Bip001/Bone001");
			skateBoardTransform.parent = boardBone;
			skateBoardTransform.localPosition = new Vector3(-0.065f, -0.0016f, -0.0015f);
			skateBoardTransform.localEulerAngles = new Vector3(270f, 90f, 0f);
			skateBoardTransform.localScale = new Vector3(1f, 1f, 1f);
			GameObject skateWheel = UnityEngine.Object.Instantiate(Resources.Load("Model/sk_wheel" + boardIndex)) as GameObject;
			Transform skateWheelTransform = skateWheel.transform;
			Transform wheelBone = modelRoot.Find("Bip001/Bone001/Bone002");
			skateWheelTransform.parent = wheelBone;
			skateWheelTransform.localPosition = new Vector3(0.069f, 0.0023f, -0f);
			skateWheelTransform.localEulerAngles = new Vector3(270f, 90f, 0f);
		}
		else
		{
			GameObject hoverBoard = UnityEngine.Object.Instantiate(Resources.Load("Model/hb_board" + boardIndex)) as GameObject;
			Transform hoverBoardTransform = hoverBoard.transform;
			// Hover boards reorient Bone001 and Bone002 before parenting, unlike the skateboard
			// branch, which leaves those bones' local transforms untouched.
			Transform boardBone = modelRoot.Find("Bip001/Bone001");
			boardBone.localEulerAngles = new Vector3(0f, 90f, 0f);
			hoverBoardTransform.parent = boardBone;
			hoverBoardTransform.localEulerAngles = new Vector3(0f, 180f, 270f);
			hoverBoardTransform.localPosition = Vector3.zero;
			GameObject hoverWheel = UnityEngine.Object.Instantiate(Resources.Load("Model/hb_wheel" + boardIndex)) as GameObject;
			Transform hoverWheelTransform = hoverWheel.transform;
			Transform wheelBone = modelRoot.Find("Bip001/Bone001/Bone002");
			wheelBone.localPosition = Vector3.zero;
			wheelBone.localEulerAngles = new Vector3(-90f, 0f, 0f);
			hoverWheelTransform.parent = wheelBone;
			hoverWheelTransform.localEulerAngles = new Vector3(-90f, 90f, 0f);
			hoverWheelTransform.localPosition = Vector3.zero;
			// The two effects sit mirrored in x under the board and start hidden.
			if (QualityManager.CurrentQuality != Quality.Low)
			{
				UnityEngine.Object effectPrefab = Resources.Load("Model/hb_effect");
				effect1 = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
				Transform effectTransform1 = effect1.transform;
				effectTransform1.parent = hoverBoardTransform;
				effectTransform1.localPosition = new Vector3(-0.1664f, -0.0245f, -0.0978f);
				effect2 = UnityEngine.Object.Instantiate(effectPrefab) as GameObject;
				Transform effectTransform2 = effect2.transform;
				effectTransform2.parent = hoverBoardTransform;
				effectTransform2.localPosition = new Vector3(0.1664f, -0.0245f, -0.0978f);
				SetHBEffect(false);
			}
		}
	}

	public void SetShadow()
	{
		// On Low quality the projected shadow is left as it is.
		if (QualityManager.CurrentQuality != Quality.Low)
		{
			shadowProject.SetActiveRecursively(ShowShadow);
		}
	}

	/// <summary>
	/// The transition runs first so that nextMsg reaches the new state; PlayerDownState uses this
	/// to replay buffered input.
	/// </summary>
	public void DoTransition(Transition t, MsgType nextMsg = MsgType.Null)
	{
		fsm.PerformTransition(t);
		if (nextMsg != MsgType.Null)
		{
			fsm.OnMessage(nextMsg);
		}
	}

	/// <summary>
	/// Jumps straight to a state by ID, bypassing the transition table built in InitFSM.
	/// </summary>
	public void DoTransition(StateID nextState)
	{
		fsm.PerformTransition(nextState);
	}

	public void Init()
	{
		// LoadModel must run before playerAnimation.Init, because LoadModel is what sets isSkate.
		LoadModel();
		SetShadow();
		playerAnimation.Init(isSkate);
		InitFSM();
	}

	/// <summary>
	/// Only the start, rock, move, jump, down and second-jump states get transitions, and each
	/// finishing transition leads back to Rock. States such as Die, Fly, Building, SpecialSkill and
	/// Show are entered by ID through PerformTransition(StateID) or SetCurrentState.
	/// </summary>
	private void InitFSM()
	{
		PlayerStartState playerStartState = new PlayerStartState(this);
		PlayerRockState playerRockState = new PlayerRockState(this);
		PlayerMoveRightState playerMoveRightState = new PlayerMoveRightState(this);
		PlayerMoveLeftState playerMoveLeftState = new PlayerMoveLeftState(this);
		PlayerJumpState playerJumpState = new PlayerJumpState(this);
		PlayerDownState playerDownState = new PlayerDownState(this);
		PlayerDieState playerDieState = new PlayerDieState(this);
		PlayerSecondJumpState playerSecondJumpState = new PlayerSecondJumpState(this);
		PlayerFlyState playerFlyState = new PlayerFlyState(this);
		PlayerBuildingState playerBuildingState = new PlayerBuildingState(this);
		PlayerSprintState playerSprintState = new PlayerSprintState(this);
		PlayerSpecialSkill playerSpecialSkill = new PlayerSpecialSkill(this);
		PlayerShowState playerShowState = new PlayerShowState(this);
		playerStartState.AddTransition(Transition.GetOnBoard, StateID.Rock);
		playerRockState.AddTransition(Transition.MoveLeft, StateID.MoveLeft);
		playerRockState.AddTransition(Transition.MoveRight, StateID.MoveRight);
		playerRockState.AddTransition(Transition.Jump, StateID.Jump);
		playerRockState.AddTransition(Transition.Down, StateID.Down);
		playerMoveRightState.AddTransition(Transition.FinishMoveRight, StateID.Rock);
		playerMoveRightState.AddTransition(Transition.MoveLeft, StateID.MoveLeft);
		playerMoveLeftState.AddTransition(Transition.FinishMoveLeft, StateID.Rock);
		playerMoveLeftState.AddTransition(Transition.MoveRight, StateID.MoveRight);
		playerJumpState.AddTransition(Transition.FinishJump, StateID.Rock);
		playerJumpState.AddTransition(Transition.SecondJump, StateID.SecondJump);
		playerDownState.AddTransition(Transition.FinishDown, StateID.Rock);
		playerSecondJumpState.AddTransition(Transition.FinishJump, StateID.Rock);
		fsm = new FSMSystem();
		fsm.AddState(playerStartState);
		fsm.AddState(playerRockState);
		fsm.AddState(playerMoveLeftState);
		fsm.AddState(playerMoveRightState);
		fsm.AddState(playerJumpState);
		fsm.AddState(playerDownState);
		fsm.AddState(playerDieState);
		fsm.AddState(playerSecondJumpState);
		fsm.AddState(playerFlyState);
		fsm.AddState(playerBuildingState);
		fsm.AddState(playerSprintState);
		fsm.AddState(playerSpecialSkill);
		fsm.AddState(playerShowState);
		// Fly mode starts in the Fly state; every other mode starts in StartMove, which reaches
		// Rock through GetOnBoard.
		if (GlobalData.startGameMode == GameMode.FLy)
		{
			fsm.SetCurrentState(StateID.Fly);
		}
		else
		{
			fsm.SetCurrentState(StateID.StartMove);
		}
	}

	private void SetConstantValue()
	{
		// Launch speed that gravity cancels in exactly jumpUpTime. With gravity 20 it is 7.4, and
		// the peak height 0.5 × 7.4 × 0.37 is about 1.37.
		jumpStartSpeed = jumpUpTime * gravity;
		moveSideTime = 0.18f;
		jumpHeight = 0.5f * jumpStartSpeed * jumpUpTime;
	}

	private void InitValue()
	{
		// Resets lane, position and velocity; used by both Awake and Reset.
		positionStand = Position.Middle;
		mTransform.position = playerStartPos;
		moveDirection = Vector3.zero;
	}

	public void GameUpdate()
	{
		// Bump immunity ends on the first frame after endBumpTime.
		if (isBump && Time.time > endBumpTime)
		{
			isBump = false;
		}
		fsm.Update();
	}

	public void OnMessage(MsgType msg)
	{
		fsm.OnMessage(msg);
	}

	public void Jump()
	{
		// Adds rather than sets, so a jump started while still rising stacks with the remaining
		// upward speed.
		moveDirection.y += jumpStartSpeed;
	}

	public void SecondJump()
	{
		// The boost is 0.7 × launch speed, and y is then clamped to between 0.7 and 1.4 times
		// launch speed. With 7.4, falling at −5 gives 0.18, which is raised to 5.18; rising at 7
		// gives 12.18, which is cut to 10.36.
		moveDirection.y += jumpStartSpeed * 0.7f;
		moveDirection.y = Mathf.Min(1.4f * jumpStartSpeed, moveDirection.y);
		moveDirection.y = Mathf.Max(0.7f * jumpStartSpeed, moveDirection.y);
	}

	public void Move(bool isJump = false)
	{
		pos = mTransform.position;
		// The body is never allowed below y = 0.
		if (pos.y < 0f)
		{
			pos.y = 0f;
			mTransform.position = pos;
		}
		// Landing with no upward speed clears the velocity, which drops leftover gravity, and
		// records the ground height for ResetPosition.
		if (moveDirection.y <= 0f && characterController.isGrounded)
		{
			moveDirection = Vector3.zero;
			lastYPos = pos.y;
		}
		moveDirection.z = 0f;
		// Closes 10% of the gap each frame: from 10 toward 20 it gives 11, then 11.9. The rate
		// therefore depends on frame rate.
		currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, 0.1f);
		moveDirection += mTransform.forward * currentSpeed;
		// Gravity builds up only while airborne; the grounded reset above keeps it from piling up
		// on the floor.
		if (!characterController.isGrounded)
		{
			moveDirection.y -= gravity * Time.deltaTime;
		}
		// The lane correction writes the transform directly, before this frame's controller move.
		AlignToLane();
		characterController.Move(moveDirection * Time.deltaTime);
		// The curve value is applied as a difference from last frame's value, so the accumulated
		// extra height matches the curve at the current animation time. Leaving a jump resets the
		// baseline to 0.
		if (isJump)
		{
			float animTime = playerAnimation.GetAnimationNTime();
			float jumpAdd = jumpHelperCurve.Evaluate(animTime);
			mTransform.AddLocalPosY(jumpAdd - lastJumpAdd);
			lastJumpAdd = jumpAdd;
		}
		else
		{
			lastJumpAdd = 0f;
		}
	}

	private float lastJumpAdd;

	private Vector3 pos;

	private Vector3 targetPos;

	/// <summary>
	/// Vertical-only motion used by the death state: horizontal speed is removed, and gravity is
	/// applied every frame even when grounded.
	/// </summary>
	public void FallOnGround()
	{
		if (moveDirection.y <= 0f && characterController.isGrounded)
		{
			moveDirection = Vector3.zero;
			lastYPos = mTransform.position.y;
		}
		moveDirection.y -= gravity * Time.deltaTime;
		moveDirection.x = (moveDirection.z = 0f);
		characterController.Move(moveDirection * Time.deltaTime);
	}

	public void FlyMove()
	{
		// Translate uses the transform's local axes, so z is forward speed along the body; y is
		// held at zero so the height stays where it was set.
		moveDirection.z = currentSpeed;
		moveDirection.y = 0f;
		FlyToLane();
		mTransform.Translate(moveDirection * Time.deltaTime);
	}

	/// <summary>
	/// Moves forward and eases x back inside the ground lanes when it lies outside
	/// ±PlayerGroundLaneOffset; inside that range x is left alone.
	/// </summary>
	public void FlySlowDown()
	{
		moveDirection.z = currentSpeed;
		moveDirection.y = 0f;
		mTransform.Translate(moveDirection * Time.deltaTime);
		targetPos = mTransform.position;
		if (targetPos.x > GlobalDefine.PlayerGroundLaneOffset)
		{
			targetPos.x = Mathf.Lerp(targetPos.x, GlobalDefine.PlayerGroundLaneOffset, Time.deltaTime);
		}
		else if (targetPos.x < -GlobalDefine.PlayerGroundLaneOffset)
		{
			targetPos.x = Mathf.Lerp(targetPos.x, -GlobalDefine.PlayerGroundLaneOffset, Time.deltaTime);
		}
		mTransform.position = targetPos;
	}

	private void FlyToLane()
	{
		targetPos = mTransform.position;
		if (positionStand == Position.Middle)
		{
			targetPos.x = 0f;
		}
		else if (positionStand == Position.Left)
		{
			targetPos.x = -GlobalDefine.PlayerSkyLaneOffset;
		}
		else if (positionStand == Position.Right)
		{
			targetPos.x = GlobalDefine.PlayerSkyLaneOffset;
		}
		// Closes 20 × deltaTime of the gap each frame, twice the ground rate; at 60 fps that is a
		// third of the gap.
		mTransform.position = Vector3.Lerp(mTransform.position, targetPos, 20f * Time.deltaTime);
	}

	public void AlignToLane()
	{
		targetPos = mTransform.position;
		if (positionStand == Position.Middle)
		{
			targetPos.x = 0f;
		}
		else if (positionStand == Position.Left)
		{
			targetPos.x = -GlobalDefine.PlayerGroundLaneOffset;
		}
		else if (positionStand == Position.Right)
		{
			targetPos.x = GlobalDefine.PlayerGroundLaneOffset;
		}
		// At 60 fps this closes about a sixth of the gap to the lane centre each frame.
		mTransform.position = Vector3.Lerp(mTransform.position, targetPos, 10f * Time.deltaTime);
	}

	/// <summary>
	/// Returns true for every message it recognises, even when nothing changes, so states treat
	/// those messages as consumed; unknown messages return false.
	/// </summary>
	public bool DefaultMsgProcess(MsgType msg)
	{
		switch (msg)
		{
		case MsgType.Up:
			DoTransition(Transition.Jump);
			return true;
		case MsgType.Down:
			DoTransition(Transition.Down);
			return true;
		case MsgType.Left:
			// A lane move is entered only when TryMove accepts it; a refused move is still
			// consumed.
			if (TryMove(msg))
			{
				DoTransition(Transition.MoveLeft);
			}
			return true;
		case MsgType.Right:
			if (TryMove(msg))
			{
				DoTransition(Transition.MoveRight);
			}
			return true;
		case MsgType.HitOb:
		case MsgType.HitObRoll:
			// Hits are ignored once the mission is finished.
			if (GameController.instance.hasFinishedMission)
			{
				return true;
			}
			fsm.PerformTransition(StateID.Die);
			CameraController.instance.Shake(1f);
			AudioManager.Instance.Collider();
			return true;
		case MsgType.Click:
			if (pet)
			{
				pet.Shoot();
			}
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Updates positionStand one lane at a time and reports whether a move state should start. In
	/// building mode or on a slope it returns true without changing lane. Moving further out from
	/// an outer lane, such as Left while already on Left, returns false.
	/// </summary>
	public bool TryMove(MsgType direction)
	{
		if (BuildingModeMgr.instance && BuildingModeMgr.instance.isEnable)
		{
			return true;
		}
		if (isOnSlope)
		{
			return true;
		}
		if (positionStand == Position.Middle)
		{
			if (direction == MsgType.Left)
			{
				positionStand = Position.Left;
				return true;
			}
			if (direction == MsgType.Right)
			{
				positionStand = Position.Right;
				return true;
			}
		}
		else if (positionStand == Position.Left)
		{
			if (direction == MsgType.Right)
			{
				positionStand = Position.Middle;
				return true;
			}
		}
		else if (positionStand == Position.Right && direction == MsgType.Left)
		{
			positionStand = Position.Middle;
			return true;
		}
		return false;
	}

	public bool IsOnGround()
	{
		return characterController.isGrounded;
	}

	public void QuickDown()
	{
		// Pushes downward by 1.2 × launch speed, 8.88 with the default values, and speeds up the
		// animation to match.
		moveDirection.y -= jumpStartSpeed * 1.2f;
		playerAnimation.SpeedUpAnimation(1.5f);
	}

	private void OnTriggerEnter(Collider other)
	{
		// Only BoostItem triggers are handled here.
		BoostItem boostItem = other.GetComponent<BoostItem>();
		if (boostItem)
		{
			playerState.ShowBoostParticle();
			playerState.GetItem(boostItem.boostType, other.gameObject);
			boostItem.OnCollected();
		}
	}

	public void Reset()
	{
		// State, animation and FSM are restored before InitValue puts the body back at
		// playerStartPos in the middle lane.
		playerState.Reset();
		playerAnimation.Stop();
		fsm.SetCurrentState(StateID.StartMove);
		InitValue();
	}

	public void ResetPosition()
	{
		if (shouldDieChangePos)
		{
			shouldDieChangePos = false;
			targetPos = dieChangePos;
			// A stored death position picks the lane by x: above 1 is Right, below −1 is Left,
			// anything else is Middle. For example, x = 1.5 gives Right.
			if (targetPos.x > 1f)
			{
				positionStand = Position.Right;
			}
			else if (targetPos.x < -1f)
			{
				positionStand = Position.Left;
			}
			else
			{
				positionStand = Position.Middle;
			}
		}
		else
		{
			targetPos = mTransform.position;
		}
		// x snaps exactly to the lane centre and y to lastYPos, so the body restarts on the last
		// ground height.
		if (positionStand == Position.Middle)
		{
			targetPos.x = 0f;
		}
		else if (positionStand == Position.Left)
		{
			targetPos.x = -GlobalDefine.PlayerGroundLaneOffset;
		}
		else if (positionStand == Position.Right)
		{
			targetPos.x = GlobalDefine.PlayerGroundLaneOffset;
		}
		targetPos.y = lastYPos;
		mTransform.position = targetPos;
	}

	public void Revive()
	{
		playerAnimation.Stop();
		if (GlobalData.startGameMode == GameMode.FLy)
		{
			fsm.SetCurrentState(StateID.Fly);
		}
		else
		{
			fsm.SetCurrentState(StateID.Rock);
		}
		// Dying while falling down a building finishes the fall first so the revive lands on the
		// floor. FinishFloor reads the floor's height before FallEnd queues the next section, which
		// (a slope's way down) would turn SceneManager.isOnSlope off.
		if (GlobalData.currentGameMode == GameMode.Building && BuildingModeMgr.instance.currentState == BuildingModeState.Fall)
		{
			mTransform.SetTransformEulerZ(0f);
			FinishFloor();
			BuildingModeMgr.instance.FallEnd();
			BuildingModeMgr.instance.FinishFloor();
			CameraController.instance.Reset();
		}
		// Snapping comes after the building-fall branch so it uses the lastYPos that FinishFloor
		// set. Clearing the velocity afterwards keeps any fall speed from carrying over.
		ResetPosition();
		moveDirection = Vector3.zero;
	}

	private void Bump()
	{
		// A second bump within 10 seconds of the first is handled as an obstacle hit.
		if (isBump)
		{
			DefaultMsgProcess(MsgType.HitOb);
			return;
		}
		isBump = true;
		endBumpTime = Time.time + 10f;
		CameraController.instance.Shake(0.4f);
	}

	public void JumpBump()
	{
		Bump();
		fsm.OnMessage(MsgType.Bump);
	}

	public void BumpBack()
	{
		Bump();
		fsm.OnMessage(MsgType.BumpBack);
	}

	public void BumpForward()
	{
		Bump();
	}

	public void StartBuildingMode()
	{
		positionStand = Position.Middle;
		fsm.PerformTransition(StateID.Building);
	}

	public bool MoveToBuilding(Vector3 movePos)
	{
		Vector3 position = mTransform.position;
		// The fade starts once the body is within half a second of travel at targetSpeed from the
		// goal, such as 5 units at speed 10. It only starts while entering the building and when
		// no fade is already running.
		if (BuildingModeMgr.instance.currentState == BuildingModeState.EnterBuilding && position.z > movePos.z - targetSpeed * 0.5f && !UIManager.instance.cameraFade.isRunning)
		{
			UIManager.instance.cameraFade.FadeBlackThenLight();
		}
		// Arrival is judged on z alone, within 0.1 units.
		if (position.z > movePos.z - 0.1f)
		{
			return true;
		}
		if (moveDirection.y <= 0f && characterController.isGrounded)
		{
			moveDirection = Vector3.zero;
			lastYPos = mTransform.position.y;
			playerAnimation.TryPlayAnimation(AnimationType.MoveForward);
		}
		currentSpeed = Mathf.Lerp(currentSpeed, targetSpeed, 0.1f);
		// Gravity is carried in y, while the horizontal part is re-aimed at movePos every frame.
		float y = moveDirection.y - gravity * Time.deltaTime;
		moveDirection = (movePos - mTransform.position).normalized * currentSpeed;
		moveDirection.y = y;
		characterController.Move(moveDirection * Time.deltaTime);
		return false;
	}

	public void SetInElevator()
	{
		mTransform.position = BuildingModeMgr.instance.elevator.playerStartPos.position;
		playerAnimation.PlayAnimation(AnimationType.MoveForward);
	}

	public void StartTopFloorMove()
	{
		mTransform.position = BuildingModeMgr.instance.playerOutPos.position;
		mTransform.rotation = Quaternion.identity;
		fsm.SetCurrentState(StateID.Rock);
	}

	public void ReadyToJump()
	{
		fsm.SetCurrentState(StateID.Building);
		CameraController.instance.ReadyToJump();
		// Speed before the jump down is 80% of gameSpeed.
		targetSpeed = gameSpeed * 0.8f;
	}

	public void FinishJumpDown()
	{
		mTransform.position += new Vector3(0.1f, -2.6f, 4.2f);
	}

	public void Fall()
	{
		targetPos = mTransform.position;
		// Height drops at a fixed rate, with no gravity acceleration.
		targetPos.y -= fallBuildingSpeed * Time.deltaTime;
		float accelerometerForce = GameController.instance.GetAccelerometerForce();
		// A tilt beyond ±0.6 plays a side fall animation with no roll. Milder tilt keeps the plain
		// fall and rolls the body 8 degrees per unit, so 0.5 gives 4 degrees.
		if (accelerometerForce > 0.6f)
		{
			if (!playerAnimation.IsPlay(AnimationType.FallRight))
			{
				playerAnimation.PlayAnimation(AnimationType.FallRight);
			}
			mTransform.SetTransformEulerZ(0f);
		}
		else if (accelerometerForce < -0.6f)
		{
			if (!playerAnimation.IsPlay(AnimationType.FallLeft))
			{
				playerAnimation.PlayAnimation(AnimationType.FallLeft);
			}
			mTransform.SetTransformEulerZ(0f);
		}
		else
		{
			if (!playerAnimation.IsPlay(AnimationType.Fall))
			{
				playerAnimation.PlayAnimation(AnimationType.Fall);
			}
			mTransform.SetTransformEulerZ(accelerometerForce * 8f);
		}
		// x eases toward 3 × tilt, which is 1.5 at a tilt of 0.5.
		targetPos.x = Mathf.Lerp(targetPos.x, accelerometerForce * 3f, 5f * Time.deltaTime);
		// The drop stops 0.001 below StartFloorHeight.
		if (targetPos.y <= BuildingModeMgr.instance.StartFloorHeight)
		{
			targetPos.y = BuildingModeMgr.instance.StartFloorHeight - 0.001f;
		}
		mTransform.position = targetPos;
	}

	public void FinishFloor()
	{
		mTransform.position += new Vector3(0.1f, -7.9f, 3.9f);
		// The ground height after landing depends on whether the scene is on a slope.
		lastYPos = (SceneManager.instance.isOnSlope ? GlobalDefine.SlopeHeight : 0f);
		// The lane is taken from x using ±0.9 thresholds.
		if (mTransform.position.x > 0.9f)
		{
			positionStand = Position.Right;
		}
		else if (mTransform.position.x < -0.9f)
		{
			positionStand = Position.Left;
		}
		else
		{
			positionStand = Position.Middle;
		}
	}

	public void StartFly()
	{
		mTransform.SetTransformPosX(0f);
		positionStand = Position.Middle;
		PlaneController.instance.Up(mTransform.position);
		fsm.PerformTransition(StateID.Fly);
		lastYPos = FlyModeManager.instance.FlyCharacterHeight;
		// The collider radius is widened to 2 for flight; EndFly restores 0.3.
		characterController.radius = 2f;
	}

	public void InitWithFlyMode()
	{
		mTransform.position = new Vector3(0f, FlyModeManager.instance.FlyCharacterHeight, 0f);
		positionStand = Position.Middle;
		lastYPos = FlyModeManager.instance.FlyCharacterHeight;
		characterController.radius = 2f;
	}

	public void EndFlyMode()
	{
		fsm.OnMessage(MsgType.FlyEnd);
	}

	public void EndFly()
	{
		lastYPos = (SceneManager.instance.isOnSlope ? GlobalDefine.SlopeHeight : 0f);
		characterController.radius = 0.3f;
		mTransform.SetTransformPosX(0f);
		positionStand = Position.Middle;
	}

	private Vector3 endPos;

	private float targetFlyY;

	public void FinishSummonUp()
	{
		// The body jumps 100 units up and 5.5 forward; LerpToPosition then eases it down to the
		// flight height.
		endPos = mTransform.position + new Vector3(0f, 100f, 5.5f);
		mTransform.position = endPos;
		targetFlyY = FlyModeManager.instance.FlyCharacterHeight;
	}

	private float planeYV;

	public bool LerpToPosition()
	{
		endPos = mTransform.position;
		// SmoothDamp keeps its velocity in planeYV between calls and takes about a second; the
		// method returns true once y is within 0.1 of targetFlyY.
		if (Mathf.Abs(endPos.y - targetFlyY) > 0.1f)
		{
			endPos.y = Mathf.SmoothDamp(endPos.y, targetFlyY, ref planeYV, 1f);
			mTransform.position = endPos;
			return false;
		}
		return true;
	}

	public void FinishSummonDown()
	{
		// Undoes the 100-unit lift from FinishSummonUp.
		mTransform.position += new Vector3(0f, -100f, 0f);
	}

	public void DoTrick(int id)
	{
		currentTrickIdx = id;
		DoTransition(StateID.SpecialSkill);
		CameraController.instance.StartTrick(id);
	}

	public void FinishTrick()
	{
		// Each trick moves the body forward by a fixed distance. An id outside 0–3 moves nothing
		// but still ends the camera trick.
		switch (currentTrickIdx)
		{
		case 0:
			mTransform.position += new Vector3(0f, 0f, 10.0837f);
			break;
		case 1:
			mTransform.position += new Vector3(0f, 0f, 11.277f);
			break;
		case 2:
			mTransform.position += new Vector3(0f, 0f, 14.241f);
			break;
		case 3:
			mTransform.position += new Vector3(0f, 0f, 17.894f);
			break;
		}
		CameraController.instance.FinishTrick();
	}
}
