/*
 * Drives the game camera with a small state machine. CameraController owns an FSMSystem and runs
 * it every LateUpdate until the mission finishes. Each state calls back into the controller for
 * FOV easing, smoothed following, falling or trick lerping. Scripted moves follow a Start/Finish
 * pattern: Start* parents the camera under CameraData.camAnim and plays a clip, and the matching
 * Finish* unparents it and sends a message or forces a transition. The cloud sequence must run
 * StartFlyUp, FinishUp, StartDown, FinishDown in that order, because each message moves
 * CamFollowCloudState to its next phase.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Handles the cloud-flight phases. During Up and Down the animation clip moves the camera and this
/// state only eases the FOV, while in Fly it follows the target.
/// </summary>
public class CamFollowCloudState : FSMState
{
    enum CloudState
    {
        Up,
        TransitionToFly,
        Fly,
        Down,

    };

    private CameraController camera;

    private CloudState state;

    public CamFollowCloudState(CameraController cc)
    {
        stateID = StateID.CamFollowOnCloud;
        camera = cc;
    }

    public override void DoBeforeEntering()
    {
        // In fly start mode there is no rise animation, so the fly framing is applied immediately
        // and the Up phase is skipped.
        if (GlobalData.startGameMode == GameMode.FLy)
        {
            CameraData data = CameraData.instance;
            camera.SetFollowParameter(data.fov_fly, data.height_fly, data.distance_fly, data.angle_fly);
            state = CloudState.Fly;
        }
        else
        {
            state = CloudState.Up;
        }
    }

    public override void Update()
    {
        switch (state)
        {
            case CloudState.Up:
                camera.TransitionFov(CameraData.instance.fov_fly);
                break;
            case CloudState.Fly:
                camera.FollowTarget(true);
                break;
            case CloudState.Down:
                camera.TransitionFov(CameraData.instance.fov_running);
                break;
        }
    }

    /// <summary>
    /// Returns true for the three cloud messages it handles and false for anything else. DownEnd
    /// hands control to the ground state, whose DoBeforeEntering restores the running framing.
    /// </summary>
    public override bool OnMessage(MsgType msg)
    {
        switch (msg)
        {
            case MsgType.UpEnd:
                state = CloudState.Fly;
                CameraData data = CameraData.instance;
                camera.SetFollowParameter(data.fov_fly, data.height_fly, data.distance_fly, data.angle_fly);
                return true;
            case MsgType.FlyEnd:
                state = CloudState.Down;
                return true;
            case MsgType.DownEnd:
                camera.fsm.PerformTransition(StateID.CamFollowOnGround);
                return true;
        }
        return false;
    }
}

/// <summary>
/// Holds the running framing, set on entry, and follows the target with a fixed z distance every
/// frame.
/// </summary>
public class CamFollowGroundState : FSMState
{
    private CameraController camera;

    public CamFollowGroundState(CameraController cc)
    {
        stateID = StateID.CamFollowOnGround;
        camera = cc;
    }

    public override void DoBeforeEntering()
    {
        CameraData data = CameraData.instance;
        camera.SetFollowParameter(data.fov_running, data.height_running, data.distance_running, data.angle_running);
    }

    public override void Update()
    {
        camera.FollowTarget(true);
    }
}

public class CamJumpBuildingState : FSMState
{
    private CameraController camera;

    public CamJumpBuildingState(CameraController cc)
    {
        stateID = StateID.CamJumpOffBuilding;
        camera = cc;
    }

    public override void DoBeforeEntering()
    {
    }

    public override void Update()
    {
        // Reads the building manager's state each frame. On the rooftop it follows with z
        // smoothing, while falling it keeps the offset that FinishJumpDown captured, and in any
        // other building state it leaves the camera where it is.
        switch (BuildingModeMgr.instance.currentState)
        {
            case BuildingModeState.BuildingTop:
                camera.FollowTarget(false);
                break;
            case BuildingModeState.Fall:
                camera.FallFollow();
                break;
        }
    }
}

/// <summary>
/// Eases the animation root back toward where the camera stood when the trick began.
/// </summary>
public class CamTrickState : FSMState
{
    private CameraController camera;

    private float startTime;

    public CamTrickState(CameraController cc)
    {
        stateID = StateID.CamTrick;
        camera = cc;
    }

    public override void DoBeforeEntering()
    {
        startTime = Time.time;
    }

    public override void Update()
    {
        // Time is doubled, so t goes from 0 to 1 over the first half second and the lerp stops
        // after that.
        float t = (Time.time - startTime) * 2.0f;
        if (t < 1.0f)
        {
            camera.LerpPosition(t);
        }
    }

    public override bool OnMessage(MsgType msg)
    {
        return false;
    }
}

/// <summary>
/// Singleton camera that builds the state machine and exposes the helpers and event entry points
/// that the states and game code call.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    internal Transform mTransform;
    internal Camera mCamera;
    internal FSMSystem fsm;
    
    private CameraData data;
    private Animation mAnim;

    /// <summary>
    /// Current follow framing, overwritten by SetFollowParameter whenever a state or ReadyToJump
    /// changes mode.
    /// </summary>
    public float angle = 15.0f;
    public float distance = -4.0f;
    public float height = 2.5f;
    public float fov;

    private Transform target;
    private PlayerController player;
    
    private Vector3 lastCameraPos;
    private Vector3 camTargetPos;
    private Vector3 jumpOffset = new Vector3();

    private Vector3 targetRotation;
    private Vector3 currentRotation;

    private Vector3 angleCam;
    /// <summary>
    /// Velocity accumulators that SmoothDamp and SmoothDampAngle update by reference, so each axis
    /// keeps its own one.
    /// </summary>
    private float vX;
    private float vY;
    private float vZ;
    private float vFov;

    private Vector3 vPos;

    private float farClip;

    private Vector3 lerpStartPosition = Vector3.zero;
    private Transform parent;
    
    private bool isShaking = false;
    private Vector3 shakeOffset;

    /// <summary>
    /// A second instance logs an error and returns early, which leaves its fields and fsm unset.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Debug.LogError("Tow Many CameraController!!");
            return;
        }
        instance = this;
        mTransform = transform;
        mCamera = camera;
        fsm = new FSMSystem();
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Needs GameController and CameraData instances to exist already; InitFSM must run before
    /// Reset so the follow state is ready before LateUpdate runs.
    /// </summary>
    void Start()
    {
        target = GameController.instance.player;
        player = GameController.instance.playerController;
        data = CameraData.instance;
        mAnim = data.camAnim.animation;
        InitFSM();
        Reset();
    }

    void LateUpdate()
    {
        if (!GameController.instance.hasFinishedMission)
            fsm.Update();
    }

    private void InitFSM()
    {
        CamFollowGroundState followGround = new CamFollowGroundState(this);
        CamFollowCloudState followCloud = new CamFollowCloudState(this);
        CamJumpBuildingState jumpBulding = new CamJumpBuildingState(this);
        CamTrickState trick = new CamTrickState(this);
        fsm.AddState(followGround);
        fsm.AddState(followCloud);
        fsm.AddState(jumpBulding);
        fsm.AddState(trick);
        if (GlobalData.startGameMode == GameMode.FLy)
        {
            fsm.SetCurrentState(StateID.CamFollowOnCloud);
        }
        else
        {
            fsm.SetCurrentState(StateID.CamFollowOnGround);
        }
    }
    
    // Transitions

    public void TransitionFov(float fov)
    {
        // SmoothDampAngle eases the FOV toward the target in about 0.1 s, using vFov to carry the
        // velocity between frames.
        mCamera.fov = Mathf.SmoothDampAngle(mCamera.fov, fov, ref vFov, 0.1f);
    }

    public void FollowTarget(bool keepDistance = true)
	{
        if (target == null) return;

        lastCameraPos = mTransform.position;

        // While the player is invincible the camera snaps with Reset instead of smoothing, so it
        // skips the FOV, shake and rotation steps below.
        if(GameController.instance.playerController.invincible)
        {
            Reset();
            return;
        }

        mCamera.fov = Mathf.SmoothDampAngle(mCamera.fov, fov, ref vFov, 0.1f);

        // Position
        camTargetPos.x = Mathf.SmoothDamp(lastCameraPos.x, target.position.x * 0.8f, ref vX, 0.2f);
        // The x axis tracks only 80% of the target's x, so at x = 5 the camera aims for 4, which
        // softens sideways motion. The y axis uses the player's lastYPos rather than the live
        // height.
        camTargetPos.y = Mathf.SmoothDamp(lastCameraPos.y, player.lastYPos + height, ref vY, 0.2f);
        // With keepDistance the z offset is exact every frame; without it z is smoothed over about
        // 0.1 s.
        if (keepDistance)
            camTargetPos.z = target.position.z + distance;
        else
            camTargetPos.z = Mathf.SmoothDamp(lastCameraPos.z, target.position.z + distance, ref vZ, 0.1f);

        // The shake offset is added only to the applied position and is never written into
        // camTargetPos, so it does not feed into the next frame's smoothing.
        if (isShaking)
        {
            mTransform.position = camTargetPos + shakeOffset;   
        }else{
            mTransform.position = camTargetPos;
        }

        // Angle
        currentRotation = mTransform.eulerAngles;
        // Pitch moves toward angle at a rate scaled by deltaTime, yaw is held at 0 and roll is
        // kept.
        targetRotation.x = Mathf.LerpAngle(currentRotation.x, angle, 1f*Time.deltaTime);
        targetRotation.y = 0;
        targetRotation.z = currentRotation.z;
        mTransform.eulerAngles = targetRotation;
    }

    public void FallFollow()
    {
        // Keeps the camera at a fixed offset from the falling target, using the offset captured in
        // FinishJumpDown.
        mTransform.position = target.position + jumpOffset;
    }

    public void SetFollowParameter(float fov, float height, float distance, float angle)
    {
        this.fov = fov;
        this.height = height;
        this.distance = distance;
        this.angle = angle;
    }

    // Callbacks

    public void OnMessage(MsgType msg)
    {
        fsm.OnMessage(msg);
    }

    /// <summary>
    /// Snaps the camera straight to the framing, using the target's full x and its live y, not the
    /// 0.8 x factor or lastYPos that FollowTarget uses.
    /// </summary>
    public void Reset()
    {
        camTargetPos.x = target.position.x;
        camTargetPos.y = target.position.y + height;
        camTargetPos.z = target.position.z + distance;

        targetRotation.x = angle;
        targetRotation.y = 0;
        targetRotation.z = 0;

        mTransform.position = camTargetPos;
        mTransform.eulerAngles = targetRotation;
    }

    /// <summary>
    /// The scale is applied only when showing; hiding leaves the last scale in place.
    /// </summary>
    public void ShowSpeed(bool b, float scale = 0.6f)
    {
        if (b)
        {
            data.speedEffect.transform.localScale = new Vector3(scale, scale, scale);
        }
        data.speedEffect.SetActiveRecursively(b);
    }

    public void ShowResult(bool b)
    {
        data.resultEffect.GetComponent<ParticleSystem>().playbackSpeed = 10.0f;
        data.resultEffect.transform.eulerAngles = new Vector3(90.0f, 0, 0);
        data.resultEffect.SetActiveRecursively(b);
    }

    public void Shake( float force = 1 )
    {
        StartCoroutine(_Shake(force));
    }

    /// <summary>
    /// The offset is a sine wave whose amplitude shrinks linearly to 0 over 0.4 s. With force 1 at
    /// 0.2 s, the x amplitude is 0.075 and the y amplitude is 0.1.
    /// </summary>
    IEnumerator _Shake(float force)
    {
        float duration = 0.4f;
        float startTime = Time.time;
        float endTime = startTime + duration;
        float t = 1f;
        isShaking = true;
        while(Time.time < endTime)
        {
            float timePassed = (Time.time - startTime);
            t = timePassed / duration;
            
            float offsetX = Mathf.Sin(timePassed * 35) * Mathf.Lerp(0.15f * force, 0, t);
            float offsetY = Mathf.Sin(timePassed * 50) * Mathf.Lerp(0.2f * force, 0, t);
            shakeOffset.x = offsetX;
            shakeOffset.y = offsetY;
            yield return null;
        }
        isShaking = false;
    }

    // 事件交互
        
    public void StartFlyUp()
    {
        // The transition comes first so the cloud state enters in Up, or in Fly in fly start mode.
        // The camera is then zeroed under camAnim, which is placed via camPos at the target, so
        // the clip plays from the player's position.
        fsm.PerformTransition(StateID.CamFollowOnCloud);
        data.camPos.position = target.position;
        mTransform.parent = data.camAnim;
        mTransform.localPosition = Vector3.zero;
        data.camAnim.animation.Rewind();
        data.camAnim.animation.Play("SummonUP");
    }

    public void FinishUp()
    {
        mTransform.parent = null;
        // Unparenting before sending UpEnd lets the Fly follow start from the camera's world
        // position at the end of the clip.
        fsm.OnMessage(MsgType.UpEnd);
    }

    public void StartDown()
    {
        data.camPos.position = target.position;
        mTransform.parent = data.camAnim;
        mTransform.localPosition = Vector3.zero;
        data.camAnim.animation.Rewind();
        data.camAnim.animation.Play("SummonDown");
        // FlyEnd moves the cloud state to Down, so the FOV eases back toward the running value
        // while the clip plays.
        fsm.OnMessage(MsgType.FlyEnd);
    }

    public void FinishDown()
    {
        mTransform.parent = null;
        fsm.OnMessage(MsgType.DownEnd);
    }

    public void StartBuildingMode()
    {
        fsm.PerformTransition(StateID.CamJumpOffBuilding);
    }

    public void SetElevatorCamera()
    {
        // Turns off the main camera while the elevator camera is in use; StartTopFloorMove
        // reverses this.
        instance.mCamera.enabled = false;
        BuildingModeMgr.instance.elevator.SetElevatorCamera(true);
    }

    public void StartTopFloorMove()
    {
        UIManager.instance.cameraFade.FadeToLight(0.5f);
        instance.mCamera.enabled = true;
        BuildingModeMgr.instance.elevator.SetElevatorCamera(false);
        Reset();
    }

    public void ReadyToJump()
    {
        // Fixed framing for the rooftop run-up, with a 100 FOV.
        SetFollowParameter(100, 3.05f, -3.97f, 20.5f);
    }

    public void JumpDown()
    {
        Debug.Log("Camera Pos before Jump : " + mTransform.position);
        data.camPos.position = BuildingModeMgr.instance.camJump.position;
        mTransform.parent = data.camAnim;
        mTransform.localPosition = Vector3.zero;
        mTransform.localRotation = Quaternion.identity;
        mAnim.Rewind();
        mAnim.Play("JumpDown");
        Debug.Log("Camera Pos After Jump : " + mTransform.position);
        // The far clip plane is stored before it is raised to 700 for the long drop; StartFloor
        // restores it, so the two calls must be paired.
        farClip = mCamera.farClipPlane;
        mCamera.farClipPlane = 700;
    }

    public void FinishJumpDown()
    {
        mTransform.parent = null;
        // The camera-to-target offset at the end of the clip becomes the offset that FallFollow
        // keeps.
        jumpOffset = mTransform.position - target.position;
    }

    public void StartFloor()
    {
        Vector3 floorPos = BuildingModeMgr.instance.camFloor.position;
        // Uses the floor marker's position but takes x from the target, so the landing clip lines
        // up with the player's lane.
        floorPos.x = target.position.x;
        data.camPos.position = floorPos;
        mTransform.parent = data.camAnim;
        mTransform.localPosition = Vector3.zero;
        mTransform.localRotation = Quaternion.identity;
        mAnim.Rewind();
        // The landing clip plays at double speed.
        mAnim["Floor"].speed = 2.0f;
        mAnim.Play("Floor");
        mCamera.farClipPlane = farClip;
    }

    public void FinishFloor()
    {
        mTransform.parent = null;
        fsm.PerformTransition(StateID.CamFollowOnGround);
    }
    
    public void StartTrick(int idx)
    {
        fsm.PerformTransition(StateID.CamTrick);
        lerpStartPosition = mTransform.position;
        parent = data.camAnim;
        data.camPos.position = target.position;
        mTransform.parent = data.camAnim;
        mTransform.localPosition = Vector3.zero;
        // idx is zero-based, so idx 0 plays "OverObstacles_01".
        string clipName = "OverObstacles_0" + (idx + 1).ToString();
        data.camAnim.animation.Rewind();
        data.camAnim.animation.Play(clipName);
    }

    public void LerpPosition(float t)
    {
        // Sets the root to start + (current − start)·t. For example, with start at 0, the root at
        // 4 and t = 0.25, the root moves to 1, and this pull repeats each frame until t reaches 1.
        parent.position = Vector3.Lerp(lerpStartPosition, parent.position, t);
    }

    public void FinishTrick()
    {
        mTransform.parent = null;
        fsm.PerformTransition(StateID.CamFollowOnGround);
    }
}
