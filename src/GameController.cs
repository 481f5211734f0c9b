/*
 * Runs a single play session. Awake registers the static instance, finds the player's components
 * and scales the swipe threshold from screen dpi. The Start coroutine sets the speed and the
 * level's three missions (or endless mode), fades in, waits through the mission intro, and then
 * sets hasStart. After that, each Update checks mission completion, turns the first touch into a
 * swipe or click message for the PlayerController, raises the speed every 30 seconds outside fly
 * mode, and ticks the player's GameUpdate until the game stops. GameOver records stars and
 * next-level progress in the player data, and a win first passes through the slow-motion GameWin
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Screen positions where the current touch began and where it is now; AnalyzeGesture compares
	/// the two.
	/// </summary>
	public class Gesture
	{
		public Vector3 startPos;
		public Vector3 endPos;
	}
	/// <summary>
	/// Assigned in Awake, so it always points at the most recently awakened controller.
	/// </summary>
	public static GameController instance = null;
	/// <summary>
	/// Both patch fields start at -1, which means no patch is wanted; setting either one makes this
	/// true.
	/// </summary>
	internal bool needPatch
	{
		get
		{
			return patchNeedForMission != -1 || patchNeedForDailyMission != -1;
		}
	}
	internal int patchNeedForMission = -1;
	internal int patchNeedForDailyMission = -1;
	/// <summary>
	/// Returns the largest numInt among CollectThings missions, or 0 if there are none; for
	/// example, targets of 20 and 35 give 35.
	/// </summary>
	internal int MissionNeedNum
	{
		get
		{
			int res = 0;
			for (int i = 0; i < gameMissions.Length; ++i)
			{
				if (gameMissions[i] != null)
					if (gameMissions[i].currentMission == GameMissionID.CollectThings)
						if (gameMissions[i].numInt > res)
							res = gameMissions[i].numInt;
			}
			return res;
		}
	}
	public Transform player;
	public bool hasStart;
	private bool isFirstPlayCurrentLv;
	/// <summary>
	/// Shrinks as the speed grows: a gameSpeed of 8 gives 0.2 seconds, and 16 gives 0.1.
	/// </summary>
	public float CoinTime
	{
		get
		{
			return 1.6f / playerController.gameSpeed;
		}
	}
	public GameMission[] gameMissions;
	[System.NonSerialized]
	public PlayerController playerController;
	[System.NonSerialized]
	public PlayerState playerState;
	CameraData cameraData;
	/// <summary>
	/// Set by CheckGameMission once every mission is done; Update then stops input, mission checks
	/// and speed increases, and OnPlayerDie ignores deaths.
	/// </summary>
	internal bool hasFinishedMission = false;
	/// <summary>
	/// Set by the loss branch of GameOver and by ShowGameOverUI; Update then stops ticking the
	/// player unless inResultWin is set.
	/// </summary>
	internal bool hasStopGame = false;
	
	private float dpi = 160f;
	
	// Control
	public float controlSensitivity = 30f;
	// Time
	private float gameStartTime;
	/// <summary>
	/// Seconds between speed increases; nextUpdateTime holds the Time.time of the next one.
	/// </summary>
	private float updateSpeedInterval = 30f;
	float nextUpdateTime;
	public MsgType inputMsg;
	
	// Move Detection
	private Gesture gesture = null;
	/// <summary>
	/// Minimum swipe length in pixels (|dx|+|dy|); Awake replaces it with dpi*20/160, so 320 dpi
	/// gives 40 pixels.
	/// </summary>
	private float MoveThreshod = 0.125f;
	
	/// <summary>
	/// Simulated tilt state kept between -1 and 1, with per-second rates for holding a key and for
	/// recovering.
	/// </summary>
	private float SimulatedTiltAmount = 0f;
	private float SimulatedTiltRecovery = 3.0f;
	private float SimulatedTiltSpeed = 3.0f;
	
	/// <summary>
	/// Finished-mission count last shown; CheckGameMission refreshes the star display only when the
	/// count changes.
	/// </summary>
	private int lastFinishedMission;
	public static bool hasUseAd = false;
	internal bool inResultWin;
	public bool isGameWin;
	
	/// <summary>
	/// Cleared by every GameOver and set by ShowGameOverUI when a level first reaches three stars.
	/// </summary>
	public static bool first3Star = false;
	
	
	private void Awake()
	{
		instance = this;
        hasStart = false;
        GlobalData.currentGameMode = GameMode.Running;        
        InitPlayer();
        gameStartTime = Time.time;
        dpi = Screen.dpi;
        // Screen.dpi reports 0 when it is unknown; values under 10 fall back to 160, which keeps
        // the threshold at 20 pixels.
        if (dpi < 10)
            dpi = 160f;
		MoveThreshod = dpi * 20f / 160f;
		
		hasUseAd = false;
	}
	
	public void OnApplicationPause()
	{
		// Pauses through the game window only while that window is showing and the game has not
		// already stopped.
		if (!hasStopGame && UIManager.instance && UIManager.instance.gameWin.isShowing)
		{
			UIManager.instance.gameWin.Pause(null);
		}
	}
	
	private void InitPlayer()
	{
		// An inspector-assigned player takes priority; otherwise the object tagged "Player" is
		// used.
		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").transform;
		}
		playerController = player.GetComponent<PlayerController>();
		playerState = player.GetComponent<PlayerState>();
	}
	
	private void InitGameData()
	{
		// Endless mode starts at a fixed speed of 9; both level modes build missions that take
		// their speed from the level data.
		switch (GlobalData.startGameMode)
		{
		case GameMode.EndlessMode:
			playerController.gameSpeed = 9f;
			nextUpdateTime = Time.time + updateSpeedInterval;
			FlurryManager.PlayEndlessMode();
			break;
		case GameMode.Running:
			InitMission();
			break;
		case GameMode.FLy:
			InitMission();
			break;
		}
	}
	
	/// <summary>
	/// SelectedLevelIndex is 1-based, hence the -1 on every array lookup. The first play of a level
	/// sets its play count to 1 and sets isFirstPlayCurrentLv.
	/// </summary>
	private void InitMission()
	{
		PlayerData data = PlayerDataManager.instance.playerData;
		int levelIndex = GlobalData.SelectedLevelIndex;
		MissionData md = CSVData.instance.missionData[levelIndex - 1];
		FlurryManager.PlayLevel(levelIndex);
		if (data.levelPlayCount[levelIndex - 1] == 0)
		{
			FlurryManager.PlayLevelFirst(levelIndex);
			isFirstPlayCurrentLv = true;
			data.levelPlayCount[levelIndex - 1] = 1;
		}
		gameMissions = new GameMission[3];
		gameMissions[0] = new GameMission(playerState, (GameMissionID)md.mission1, md.star1_number, md.mission1_need - 9001);
		gameMissions[1] = new GameMission(playerState, (GameMissionID)md.mission2, md.star2_number, md.mission2_need - 9001);
		gameMissions[2] = new GameMission(playerState, (GameMissionID)md.mission3, md.star3_number, md.mission3_need - 9001);
		
		playerController.gameSpeed = md.basicSpeed;
		nextUpdateTime = Time.time + updateSpeedInterval;
	}
	
	/// <summary>
	/// Counts finished missions in slots 0 to 2, so it needs InitMission to have filled
	/// gameMissions.
	/// </summary>
	public int GetStars()
	{
		int result = 0;
		for (int i = 0; i < 3; ++i)
		{
			if (gameMissions[i].HasFinishMission())
				result++;
		}
		return result;
	}
	
	/// <summary>
	/// Leaves patchNeedForDailyMission at -1 when a mission patch is already set, daily missions
	/// are off, or the daily target is met; otherwise it stores the required ID.
	/// </summary>
	private void InitDailyData()
	{
		if (patchNeedForMission != -1) return;
		DailyMissionWin.CheckDailyMission();
		PlayerData data = PlayerDataManager.instance.playerData;
		if (!data.isDailyMissionOn)
			return;
		if (data.missionHaveNum >= data.missionNeedNum)
			return;
		patchNeedForDailyMission = data.missionNeedID;
	}
	
	/// <summary>
	/// The first frame sets up data and UI, and the yield lets a frame pass before
	/// playerController.Init. StartMove then enables Update. Except in fly mode and running levels
	/// 1 and 5, the start-prop popup shows 2.6 seconds later and hides after another 2.3.
	/// </summary>
	IEnumerator Start()
	{
		UIManager.instance.cameraFade.FadeToLight(0.5f);
		InitGameData();
		InitDailyData();
		cameraData = Camera.main.GetComponent<CameraData>();
		UIManager.instance.ShowWin(UIManager.instance.gameWin);
		if (GlobalData.startGameMode != GameMode.EndlessMode)
		{
			// Level 1 loads the running tutorial and also skips the mission intro below.
			if (GlobalData.SelectedLevelIndex == 1)
				UIManager.instance.LoadRunningTutorial();
		}
		
		yield return null;
		playerController.Init();
		if (playerController.pet)
		{
			UIManager.instance.gameWin.InitUav(playerController.pet.numTotal);
		}
		yield return new WaitForSeconds(0.3f);
		if (GlobalData.startGameMode != GameMode.EndlessMode)
		{
			if (GlobalData.SelectedLevelIndex != 1)
			{
				float waitTime = 1f;
				if (GlobalData.startGameMode == GameMode.FLy)
				{
					waitTime = 1.2f;
				}
				UIManager.instance.gameWin.ShowMission();
				yield return null;
				// The wait is timed against realtimeSinceStartup rather than WaitForSeconds, so
				// the intro lasts 1 second (1.2 in fly mode) regardless of Time.timeScale.
				float endTime = Time.realtimeSinceStartup + waitTime;
				while (endTime > Time.realtimeSinceStartup)
				{
					yield return null;
				}
			}
		}
		StartMove();
		
		if (GlobalData.startGameMode != GameMode.FLy)
		{
			if (!(GlobalData.startGameMode == GameMode.Running && 
				(GlobalData.SelectedLevelIndex == 1 || GlobalData.SelectedLevelIndex == 5)))
			{
				yield return new WaitForSeconds(2.6f);
				UIManager.instance.gameWin.ShowStartProp();
				yield return new WaitForSeconds(2.3f);
				UIManager.instance.gameWin.HideStartProp();
			}
		}
	}
	
	/// <summary>
	/// Splits the bar into thirds: the first unfinished mission fills its own third after the
	/// completed ones, with the previous mission's numInt passed as its base. For example, mission
	/// 1 done and mission 2 half done gives about 0.5.
	/// </summary>
	public float GetMissionProgress()
	{
		if (!gameMissions[0].HasFinishMission())
		{
			return gameMissions[0].GetMissionProgress(0) * 0.3333f;
		}
		if (!gameMissions[1].HasFinishMission())
		{
			return gameMissions[1].GetMissionProgress(gameMissions[0].numInt) * 0.3333f + 0.3333f;
		}
		if (!gameMissions[2].HasFinishMission())
		{
			return gameMissions[2].GetMissionProgress(gameMissions[1].numInt) * 0.3333f + 0.6666f;
		}
		return 1;
	}
	
	/// <summary>
	/// Only sets hasStart; Update does nothing until this runs.
	/// </summary>
	public void StartMove(BoostType boost = BoostType.Null)
	{
		hasStart = true;
	}
	
	private void Update()
	{
		if (!hasStart) return;
		if (!hasFinishedMission)
		{
			CheckGameMission();
			GetPlayerInput();
			// Swipes are dropped while the player is invincible.
			if (inputMsg != MsgType.Null && !playerController.invincible)
			{
				playerController.OnMessage(inputMsg);
            }
            UpdateGameSpeed();
		}
        // After a win, the player keeps updating until hasStopGame is set; behind the result
        // window, inResultWin keeps it running.
        if (!hasStopGame || inResultWin)
        {
            playerController.GameUpdate();
        }
	}
    
    private void UpdateGameSpeed()
    {
		// In endless mode the speed goes 9, then 10 at 30 seconds, then 11 at 60, capped at
		// MaxSpeed; fly mode keeps the level speed.
		if (nextUpdateTime < Time.time && GlobalData.startGameMode != GameMode.FLy)
		{
			float gameSpeed = playerController.gameSpeed;
			gameSpeed += 1f;
			if (gameSpeed > PlayerController.MaxSpeed)
			{
				gameSpeed = PlayerController.MaxSpeed;
			}
			playerController.gameSpeed = gameSpeed;
			nextUpdateTime = Time.time + updateSpeedInterval;
		}
    }
    
    private void CheckGameMission()
	{
		// Endless mode has no missions, so nothing is checked.
		if (GlobalData.startGameMode != GameMode.EndlessMode)
		{
			hasFinishedMission = true;
			// Starts at 3 and loses one for each unfinished mission, giving the finished count.
			int mNum = 3;
			for (int i = 0; i < gameMissions.Length; ++i)
			{
				if (!gameMissions[i].HasFinishMission())
				{
					hasFinishedMission = false;
					--mNum;
				}
			}
			if (hasFinishedMission)
			{
				GameOver(true);
				
				UIManager.instance.gameWin.HideMissionState();
				
				UIManager.instance.gameWin.SetProgressBar(GetMissionProgress(), false);

				return;
			}
			// lastFinishedMission starts at 0, so nothing shows until the first mission ends; then
			// mNum is 1 and star index 0 is shown.
			if (mNum != lastFinishedMission)
			{
				UIManager.instance.gameWin.ShowProgressStar(mNum - 1);
				UIManager.instance.gameWin.ShowMissionState();
				lastFinishedMission = mNum;
			}
			UIManager.instance.gameWin.SetProgressBar(GetMissionProgress(), false);
		}
	}
	
	public bool IsMissionFinished(int i)
	{
		// Returns false when missions were never built or the slot is empty, such as in endless
		// mode.
		return gameMissions == null || gameMissions[i] == null ? false : gameMissions[i].HasFinishMission();
	}
	
	public MsgType GetPlayerInput()
	{
		// Only touch input is read; the result is kept in inputMsg for Update.
		inputMsg = GetTouchInput();
		return inputMsg;
	}
	
	/// <summary>
	/// Maps A, D, W and S to the four directions and Q to a click.
	/// </summary>
	MsgType GetKeyInput()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			return MsgType.Left;
		}
		if (Input.GetKeyDown(KeyCode.D))
		{
			return MsgType.Right;
		}
		if (Input.GetKeyDown(KeyCode.W))
		{
			return MsgType.Up;
		}
		if (Input.GetKeyDown(KeyCode.S))
		{
			return MsgType.Down;
		}
		if (Input.GetKeyDown(KeyCode.Q))
		{
			return MsgType.Click;
		}
		return MsgType.Null;
	}
	
	/// <summary>
	/// Reads only the first touch. Began starts a new gesture; later phases compare against its
	/// start. The gesture is dropped once a message is produced, so one swipe yields one message
	/// until the next Began.
	/// </summary>
	public MsgType GetTouchInput()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began)
			{
				gesture = new Gesture();
				gesture.startPos = touch.position;
			}
			
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (gesture != null)
				{
					gesture.endPos = touch.position;
					MsgType type = AnalyzeGesture(touch.phase);
					if (type != MsgType.Null)
					{
						gesture = null;
						return type;
					}
				}
			}
		}
		return MsgType.Null;
	}
	
	/// <summary>
	/// Moves shorter than MoveThreshod become Click on Ended and otherwise nothing; longer ones
	/// take the dominant axis. For example, dx 30 and dy -50 give Down.
	/// </summary>
	private MsgType AnalyzeGesture(TouchPhase phase)
	{
		bool moving = phase == TouchPhase.Moved;
		float dx = gesture.endPos.x - gesture.startPos.x;
		float dy = gesture.endPos.y - gesture.startPos.y;
		float absDx = Mathf.Abs(dx);
		float absDy = Mathf.Abs(dy);

		if (absDx + absDy < MoveThreshod)
		{
			if (phase == TouchPhase.Ended)
				return MsgType.Click;
			return MsgType.Null;
		}
		
		float rateX = absDx / (absDx + absDy);
		// While dragging, near-diagonal moves (x share between 40% and 60%) with both axes under
		// the threshold wait for more travel. With a threshold of 20, dx 12 and dy 10 sum to 22
		// but return Null.
		if (moving)
		{
			if (rateX > 0.4f && rateX < 0.6f && absDx < MoveThreshod && absDy < MoveThreshod)
				return MsgType.Null;
		}

		if (absDx > absDy)
		{
			if (dx > 0)
			{
				return MsgType.Right;
			}
			return MsgType.Left;
		}
		if (dy > 0)
		{
			return MsgType.Up;
		}
		return MsgType.Down;
	}
	
	/// <summary>
	/// Squares the normalized y while keeping its sign, negates it, scales it by sensitivity and
	/// clamps it. A y of 0.1 at sensitivity 30 gives -0.3; a y of -0.3 gives 2.7, clamped to 1.
	/// </summary>
	public float GetAccelerometerForce()
	{
		float amt = Input.acceleration.normalized.y;
		float mapped = -Mathf.Abs(amt) * amt * controlSensitivity;
		return Mathf.Clamp(mapped, -1f, 1f);
	}
	
	/// <summary>
	/// X or RightArrow lowers the value and Z or LeftArrow raises it, at 3 per second; holding both
	/// cancels out. With no key held, the value returns toward 0 at 3 per second without
	/// overshooting, so -0.5 becomes -0.2 after 0.1 seconds.
	/// </summary>
	private void simulateTilt()
	{
		bool noKeyHeld = true;
		if (Input.GetKey(KeyCode.X) || Input.GetKey(KeyCode.RightArrow))
		{
			noKeyHeld = false;
			SimulatedTiltAmount -= SimulatedTiltSpeed * Time.deltaTime;
			if (SimulatedTiltAmount < -1f)
			{
				SimulatedTiltAmount = -1f;
			}
		}
		if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.LeftArrow))
		{
			noKeyHeld = false;
			SimulatedTiltAmount += SimulatedTiltSpeed * Time.deltaTime;
			if (SimulatedTiltAmount > 1f)
			{
				SimulatedTiltAmount = 1f;
			}
		}
		if (noKeyHeld)
		{
			if (SimulatedTiltAmount < 0f)
			{
				SimulatedTiltAmount += SimulatedTiltRecovery * Time.deltaTime;
				if (SimulatedTiltAmount > 0f)
				{
					SimulatedTiltAmount = 0f;
				}
			}
			if (SimulatedTiltAmount > 0f)
			{
				SimulatedTiltAmount -= SimulatedTiltRecovery * Time.deltaTime;
				if (SimulatedTiltAmount < 0f)
				{
					SimulatedTiltAmount = 0f;
				}
			}
		}
	}
	
	/// <summary>
	/// The 0.3-second delay is in scaled time before the death UI appears.
	/// </summary>
	IEnumerator Reload()
	{
		yield return new WaitForSeconds(0.3f);
		UIManager.instance.gameWin.OnPlayerDie();
		yield return new WaitForSeconds(3f);
	}
	
	public void OnPlayerDie()
	{
		// The tutorial level revives at once; after all missions are finished, deaths are ignored.
		if (GlobalData.SelectedLevelIndex == 1)
		{
			Tutorial.instance.PlayerDie();
			Revive();
			return;
		}
		if (hasFinishedMission)
		{
			return;
		}
		StartCoroutine(Reload());
	}
	
	IEnumerator TutorialRestart()
	{
		UIManager.instance.cameraFade.FadeToBlack(0.3f);
		yield return new WaitForSeconds(0.3f);
		Restart();
	}
	
	public void Restart()
	{
		// Reloads the current scene, which creates a fresh controller.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void Revive()
	{
		// Cancels this component's running coroutines, such as a pending Reload, before restoring
		// the player and UI. Level 1 skips the item clearing.
		StopAllCoroutines();
		System.GC.Collect();
		UIManager.instance.cameraFade.FadeToLight(1.0f);
		if (GlobalData.SelectedLevelIndex != 1)
		{
			GameItemManager.instance.Revive();
		}
		playerController.Revive();
		UIManager.instance.gameWin.Reset();
		UIManager.instance.ShowWin(UIManager.instance.gameWin);
	}
	
	public void Pause()
	{
		// A timeScale of 0 also stalls WaitForSeconds in coroutines; the intro wait in Start uses
		// real time.
		Time.timeScale = 0f;
	}
	
	public void Resume()
	{
		Time.timeScale = 1f;
	}
	
	public void GameOver(bool win)
	{
		PlayerData data = PlayerDataManager.instance.playerData;
		// The result ad is suppressed only on level 1 before the rating prompt has shown.
		if (!data.hasShowRate && GlobalData.SelectedLevelIndex == 1)
		{
			GlobalData.ShouldShowResultAd = false;
		}
		else
		{
			GlobalData.ShouldShowResultAd = true;
		}
		GlobalData.HasShowResultAd = false;
		
		first3Star = false;
		
		isGameWin = win;
		// A win records its three stars later, in ShowGameOverUI via GameWin. A loss keeps the
		// stars from finished missions only if they beat the saved count. For example, a saved 1
		// and a new 2 add 1 to starsRemain.
		if (win)
		{
			CameraController.instance.ShowSpeed(false, 0.6f);
			
			FlurryManager.PlayLevelWin(GlobalData.SelectedLevelIndex);
			if (data.levelStar[GlobalData.SelectedLevelIndex - 1] != 3)
			{
				FlurryManager.PlayLevelStar(GlobalData.SelectedLevelIndex);
				if (data.levelStar[GlobalData.SelectedLevelIndex - 1] == 0)
				{
					FlurryManager.PlayLevelFirstWin(GlobalData.SelectedLevelIndex);
				}
			}
			StartCoroutine(GameWin());
		}
		else
		{
			if (GlobalData.startGameMode != GameMode.EndlessMode)
			{
				int stars = GetStars();
				if (stars > 0)
				{
					FlurryManager.PlayLevelWin(GlobalData.SelectedLevelIndex);
				}
				else
				{
					FlurryManager.PlayLevelFail(GlobalData.SelectedLevelIndex);
				}
				if (stars > 0 && data.levelStar[GlobalData.SelectedLevelIndex - 1] == 0)
				{
					FlurryManager.PlayLevelFirstWin(GlobalData.SelectedLevelIndex);
				}
				if (data.levelStar[GlobalData.SelectedLevelIndex - 1] < stars)
				{
					data.starsRemain += stars - data.levelStar[GlobalData.SelectedLevelIndex - 1];
					data.levelStar[GlobalData.SelectedLevelIndex - 1] = stars;
					if (GlobalData.SelectedLevelIndex + 1 > data.nextLevel)
					{
						// Unlocks the following level, capped at TotalLevels; finishing level 5
						// with nextLevel 5 sets it to 6.
						data.nextLevel = Mathf.Min(GlobalDefine.TotalLevels, GlobalData.SelectedLevelIndex + 1);
					}
				}
			}
			else
			{
				// Reports whole minutes since Awake, truncated, so 150 seconds reports 2.
				FlurryManager.PlayEndlessModeTime((int)((Time.time - gameStartTime) / 60f));
			}
			
			UIManager.instance.ShowWin(UIManager.instance.resultWin);
			hasStopGame = true;
		}
	}
	
	/// <summary>
	/// Runs on the win path only. A first three-star clear credits the missing stars, unlocks the
	/// next level and opens the box window for the level's chest; AfterShowBox shows results later.
	/// A level already at three stars goes straight to results.
	/// </summary>
	private void ShowGameOverUI()
	{
		hasStopGame = true;
		PlayerData data = PlayerDataManager.instance.playerData;
		
		if (data.levelStar[GlobalData.SelectedLevelIndex - 1] != 3)
		{
			first3Star = true;
			
			data.starsRemain += 3 - data.levelStar[GlobalData.SelectedLevelIndex - 1];
			data.levelStar[GlobalData.SelectedLevelIndex - 1] = 3;
			if (GlobalData.SelectedLevelIndex + 1 > data.nextLevel)
			{
				data.nextLevel = Mathf.Min(GlobalDefine.TotalLevels, GlobalData.SelectedLevelIndex + 1);
			}
			
			OpenBoxWin.SetBox(CSVData.instance.missionData[GlobalData.SelectedLevelIndex - 1].chest - 12001, false);
			UIManager.instance.ShowWin(UIManager.instance.openBoxWin);
		}
		else
		{
			UIManager.instance.ShowWin(UIManager.instance.resultWin);
		}
	}

	public IEnumerator GameWin()
	{
		// At a timeScale of 0.1, the 0.3-second wait lasts about 3 real seconds of slow motion
		// before normal speed returns.
		Time.timeScale = 0.1f;
		UIManager.instance.gameWin.MissionComplete();
		CameraController.instance.ShowResult(true);
		yield return new WaitForSeconds(0.3f);
		CameraController.instance.ShowResult(false);
		Time.timeScale = 1f;
		UIManager.instance.gameWin.Hide();
		
		ShowGameOverUI();
	}
	
	/// <summary>
	/// Shows the result window that ShowGameOverUI deferred while the box window was open.
	/// </summary>
	public void AfterShowBox()
	{
		UIManager.instance.ShowWin(UIManager.instance.resultWin);
	}
}
