/*
 * Holds one run's scoring and boost state for the player. Start pulls the player transform and
 * controller from GameController, and GetPlayerData derives the multipliers and boost durations
 * from the CSV tables and the saved upgrade levels. Update awards distance score as the player's z
 * advances. GetItem handles every pickup and start item, turning timed boosts on as bit flags and
 * scheduling their expiry through named Invoke calls. The coin, score and multiply properties
 * notify their delegate subscribers on every set, and Reset clears the run counters and cancels
 * pending expiries.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    public delegate void CoinNumChangedDelegate(int num);
    public delegate void ScoreNumChangedDelegate(int num);
    public delegate void MultiplyNumChangedDelegate(int num);
    public const float Start1000Speed = 60f;
    /// <summary>
    /// Sprint durations in seconds applied by the Start500m and Start1000m items.
    /// </summary>
    public const float Start500Time = 5f;
    public const float Start1000Time = 10f;
    /// <summary>
    /// Flags let several boosts be active at once; e.g. DoubleCoin plus Magnet is 5.
    /// </summary>
    [System.Flags]
    public enum BoostState
    {
        None = 0x0,
        DoubleCoin = 1 << 0,
        DoubleScore = 1 << 1,
        Magnet = 1 << 2,
        SecondJump = 1 << 3,
        Start1000 = 1 << 4
    }
    public BoostState boostState = BoostState.None;
    public GameObject magnet;
    
    /// <summary>
    /// Next z position at which a distance score tick is paid; it advances by one unit per tick.
    /// </summary>
    private float nextDistance = 0;
    
    public GameObject coinCollectedParticle;
    public GameObject sprintParticle;
    internal bool canRevive = false;
    internal bool hasStartRevive = false;

    /// <summary>
    /// Set in Awake, so it points at the most recently awoken instance.
    /// </summary>
    public static PlayerState instance;
    private Transform player;
    private PlayerController pc;
    private int CoinSequenceID;

    private int _coin = 0;
    /// <summary>
    /// Each set raises coinNumChanged with the new total, even if the value did not change; score
    /// and multiply behave the same way.
    /// </summary>
    public int coin
    {
        get 
        {
            return _coin;
        }
        set
        {
            _coin = value;
            if (coinNumChanged != null)
                coinNumChanged(_coin);
        }
    }

    private int _score = 0;
    public int score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
            if (scoreNumChanged != null)
                scoreNumChanged(_score);
        }
    }

    public int jumpCnt = 0;

    public int boostCnt = 0;

    private int _multiply = 1;
    public int multiply
    {
        get
        {
            return _multiply;
        }
        set
        {
            _multiply = value;
            if (multiplyNumChanged != null)
                multiplyNumChanged(_multiply);
        }
    }

    public int propCnt = 0;

    public int patchCnt = 0;

    public int doubleScoreCnt = 0;

    public int doubleJumpCnt = 0;

    public int magnetCnt = 0;

    public int superFlyCnt = 0;

    public int jumpOverCnt = 0;

    public int buildingCnt = 0;

    public int trickCnt = 0;

    public int shootCnt = 0;

    public int boxIdx = 0;

    /// <summary>
    /// Same value as GetRunDistance, and it needs Start to have assigned player first.
    /// </summary>
    public float flyDistance
    {
        get
        {
            return player.position.z;
        }
    }

	/// <summary>
	/// Boost durations in seconds, overwritten by GetPlayerData. Being static, they are shared by
	/// all instances.
	/// </summary>
	public static float DoubleScoreTime = 20f;
	public static float MagnetTime = 20f;
	public static float SecondJumpTime = 20f;
	public static float FlyTime = 10f;


    public bool useOneSuperLive = false;
    public bool useOneSpeedUp = false;
    public bool useOneSuperSpeedUp = false;
    public bool useOneDoubleScore = false;
    /// <summary>
    /// Length of the sprint's middle phase, set by the start items just before they enter Sprint.
    /// </summary>
    public float currentSprintTime = 5f;
    public int currentMissionPatch = 0;

    /// <summary>
    /// Both start at 1 and are raised by GetPlayerData. Because it uses +=, each further call adds
    /// the skate and character bonuses again.
    /// </summary>
    internal float scoreMultiply = 1f;
    internal float coinMultiply = 1f;

    public CoinNumChangedDelegate coinNumChanged;
    public ScoreNumChangedDelegate scoreNumChanged;
    public MultiplyNumChangedDelegate multiplyNumChanged;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        player = GameController.instance.player;
        pc = GameController.instance.playerController;
        // The first score tick is paid one unit past the starting z.
        this.nextDistance = player.position.z + 1;

        jumpCnt = 0;
        
        if (PlayerDataManager.instance.playerData.hasBoughtSuperLife)
        {
            canRevive = true;
            UIManager.instance.gameWin.SetBoost(GlobalDefine.OneLifeName, 0f);
        }
        
        GetPlayerData();
        
        if (GlobalData.startGameMode == GameMode.Running && GlobalData.SelectedLevelIndex == 1)
        {
            // Running mode on level 1 sets both multipliers to 1, discarding the task value and
            // the skate and character score bonuses.
            scoreMultiply = multiply = 1;
        }
        
        //load sprint particle
        if (QualityManager.CurrentQuality != Quality.Low)
        {
            bool addSprint = false;
            var playerData = PlayerDataManager.instance.playerData;
            // The sprint effect is loaded only when shop start item 2 or 3 is owned and quality is
            // not Low, so sprintParticle can stay null.
            addSprint = playerData.shopStartItems[2] > 0 || playerData.shopStartItems[3] > 0;
            if (addSprint)
            {
                var sprintPrefab = Resources.Load("Model/Effect_Sprint");
                sprintParticle = Instantiate(sprintPrefab) as GameObject;
                sprintParticle.SetActiveRecursively(false);
                var sprintTrans = sprintParticle.transform;
                sprintTrans.parent = player;
                sprintTrans.localPosition = new Vector3(-0.08f, 0.8f, 0);
            }
        }
        
	}

    public void GetPlayerData()
    {
        var playerData = PlayerDataManager.instance.playerData;
        int currentLevel = playerData.currentMissionLevel;
        // The mission level is clamped to the last task row; e.g. level 12 with 10 rows uses row
        // 9.
        if (currentLevel >= CSVData.instance.taskData.Length)
            currentLevel = CSVData.instance.taskData.Length - 1;

        var taskData = CSVData.instance.taskData[currentLevel];
        // Adding 0.1 before truncating keeps a value stored as 1.9999 at 2.
        multiply = (int)(taskData.multiplyScore + .1f);


        int currentSkateIndex = PlayerDataManager.instance.playerData.currentSkate;
        var skateData = CSVData.instance.skateData[currentSkateIndex];
        int currentSkateLv = playerData.skatesLv[currentSkateIndex];
        // The upgrade bonus sums the per-level additions for the levels below the current one;
        // e.g. level 3 with additions 0.1, 0.2 and 0.3 gives 0.6. The same bonus is added to both
        // the score and the coin multipliers.
        float skateAddition = GetTotalNum(skateData.upgradeAddAbilityPerLevel, currentSkateLv);
        scoreMultiply += skateData.score + skateAddition;
        coinMultiply += skateData.coins + skateAddition;
        
        int currentCharaterIndex = PlayerDataManager.instance.playerData.currentCharacter;
        var charaterData = CSVData.instance.characterData[currentCharaterIndex];
        int currentCharacterLv = playerData.charactersLv[currentCharaterIndex];

        float characterAddition = GetTotalNum(charaterData.upgradeAddAbilityPerLevel, currentCharacterLv);
        scoreMultiply += charaterData.score + characterAddition;
        coinMultiply += charaterData.coins + characterAddition;

        var superPowerData = CSVData.instance.superPowerData[0];
        int currentSuperPowerLv = playerData.superPowerLv;
        int fly = superPowerData.superpower;
        fly += (int)GetTotalNum(superPowerData.upgradeAddAbilityPerLevel, currentSuperPowerLv);
        // Item indices 9 to 12 map to updateItemsLv 0 to 3 inside GetBoostTime. Magnet, double
        // score and second jump get a base of 7 seconds, and fly time uses the super power value
        // instead.
        FlyTime = fly + GetBoostTime(12);
		MagnetTime = 7 + GetBoostTime(9);
		DoubleScoreTime = 7 + GetBoostTime(10);
		SecondJumpTime = 7 + GetBoostTime(11);
    }

    /// <summary>
    /// Returns the upgrade time for the item's level. Levels above the number of upgrade prices use
    /// the last entry, and a level of 0 or less gives 0; e.g. level 2 reads upgradeTime[1].
    /// </summary>
    private int GetBoostTime(int index)
    {
        var playerData = PlayerDataManager.instance.playerData;

        var itemInfo = CSVData.instance.itemShopData[index];
        int currentLv = playerData.updateItemsLv[index - 9];
        int length = itemInfo.upgradePrice.Length;
        if (currentLv > length)
			currentLv = length;
        else if (currentLv <= 0)
            return 0;
        
		return itemInfo.upgradeTime[currentLv - 1];
    }
    /// <summary>
    /// Sums the first index entries, so an index of 0 gives 0.
    /// </summary>
    private float GetTotalNum(float[] array, int index)
    {
        float total = 0f;
        for (int i = 0; i < index; i++)
        {
            total += array[i];
        }
        return total;
    }

    public void UseOneLife()
    {
        UIManager.instance.gameWin.HideOneBoostCD(GlobalDefine.OneLifeName);
    }

	// Update is called once per frame
	void Update ()
    {
        // At most one tick is paid per frame, worth multiply × 10 × scoreMultiply truncated to an
        // int; e.g. 2 × 10 × 1.5 gives 30. A jump of several units is caught up over the following
        // frames.
        if (player)
        {
            if (player.position.z > nextDistance)
            {
                score += (int)(multiply * 10 * scoreMultiply);
                nextDistance = nextDistance + 1;
            }
        }
	}

    public float GetRunDistance()
    {
        return player.position.z;
    }

    public bool IsBoostStateOn(PlayerState.BoostState target)
    {
        // True only when every bit of target is set, so None always returns true.
        return (this.boostState & target) == target;
    }

    public void SetBoostStateOn(PlayerState.BoostState target)
    {
        this.boostState |= target;
    }

    public void SetBoostStateOff(PlayerState.BoostState target)
    {
        this.boostState = this.boostState & ~target;
    }

    public void ShowBoostParticle()
    {
        if (QualityManager.CurrentQuality != Quality.Low)
            coinCollectedParticle.gameObject.SetActiveRecursively(true);
    }
    /// <summary>
    /// Every non-coin pickup, start items included, counts as a boost and adds 1000 score before
    /// its own effect is applied.
    /// </summary>
    public void GetItem(BoostType type, GameObject item = null)
    {
        if (type != BoostType.Coin)
        {
            boostCnt++;
            score += 1000;
            AudioManager.Instance.GetBoost();
        }

        switch (type)
        {     
        case BoostType.Coin:
            if (IsBoostStateOn(PlayerState.BoostState.DoubleCoin))
                coin += 2;
            else
                coin++;
            // Coins need a non-null item, because its position places the pickup sound.
            AudioManager.Instance.PlayGetCoin(item.transform.position);
            break;
	    case BoostType.SecondJump:
		    if (IsBoostStateOn(PlayerState.BoostState.SecondJump))
		    {
		    	// Picking up an active timed boost cancels the pending expiry and restarts the
		    	// full duration. The expiry methods are invoked by name, so renaming them breaks
		    	// this.
		    	CancelInvoke("DisableSecondJump");
		    }
		    SetBoostStateOn(PlayerState.BoostState.SecondJump);
		    Invoke("DisableSecondJump", SecondJumpTime);
            UIManager.instance.gameWin.ShowDoubleJump();
            break;
	    case BoostType.DoubleScore:
		    // Multiply doubles only on the first pickup, so repeats extend the time without
		    // stacking; DisableDoubleScore halves it back, e.g. 3 to 6 to 3.
		    if (IsBoostStateOn(PlayerState.BoostState.DoubleScore))
		    {
		    	CancelInvoke("DisableDoubleScore");
		    }
		    else
                multiply *= 2;

		    SetBoostStateOn(PlayerState.BoostState.DoubleScore);
		    Invoke("DisableDoubleScore", DoubleScoreTime);
            UIManager.instance.gameWin.ShowDoubleScore();
            break;
	    case BoostType.Magnet:
		    if (IsBoostStateOn(PlayerState.BoostState.Magnet))
		    {
		    	CancelInvoke("DisableMagnet");
		    }
		    SetBoostStateOn(PlayerState.BoostState.Magnet);
		    EnableMagnet();
		    Invoke("DisableMagnet", MagnetTime);
            UIManager.instance.gameWin.ShowMagnet();
            break;

        case BoostType.Patch:
            
            BoostItem boostItem = item.GetComponent<BoostItem>();
            if (boostItem == null)
            {
                Debug.LogError(item);
                return;
            }
            int idx = boostItem.itemIdx;
            // One patch can count for the mission and the daily mission at once when both indices
            // match.
            if (idx == GameController.instance.patchNeedForMission)
            {
                currentMissionPatch++;
                UIManager.instance.gameWin.OnCollectItemChange(currentMissionPatch);
			}
            if (idx == GameController.instance.patchNeedForDailyMission)
            {
                PlayerDataManager.instance.playerData.missionHaveNum++;
            }
            break;
        case BoostType.Chest:
            int chestIdx = item.GetComponent<BoostItem>().itemIdx;
            // Only chest indices 0 to 3 are counted, and the analytics call reports them as 1 to
            // 4.
            if (chestIdx < 0 || chestIdx > 3)
                return;
            PlayerDataManager.instance.playerData.chestNum[chestIdx]++;
            FlurryManager.ChestGet(chestIdx + 1);
            break;
        case BoostType.FlyMode:
            // Fly mode is skipped while the player is invincible, as during a sprint, or after the
            // mission is finished. An active magnet is ended first.
            if (!pc.invincible && !GameController.instance.hasFinishedMission)
            {
                if (IsBoostStateOn(PlayerState.BoostState.Magnet))
                {
                    DisableMagnet();
                }
                FlyModeManager.instance.StartFlyMode();
                UIManager.instance.gameWin.ShowSuperPower();
                
            }
            break;
        case BoostType.StartDoubleScore:
            useOneDoubleScore = true;
            multiply *= 2;
            UIManager.instance.gameWin.SetBoost(GlobalDefine.doubleScoreSpriteName, 0f);
            break;
        case BoostType.OneLife:
            useOneSuperLive = true;
            hasStartRevive = true;
            UIManager.instance.gameWin.SetBoost(GlobalDefine.OneLifeName, 0f);
            break;
        case BoostType.Start500m:
             // The sprint length is set before the transition so the sprint's middle phase reads
             // the new value.
             currentSprintTime = PlayerState.Start500Time;
             pc.DoTransition(StateID.Sprint);
             useOneSpeedUp = true;
             UIManager.instance.gameWin.SetBoost(GlobalDefine.Start500mName, PlayerState.Start500Time);
             break;
        case BoostType.Start1000m:
            currentSprintTime = PlayerState.Start1000Time;
            pc.DoTransition(StateID.Sprint);
             useOneSuperSpeedUp = true;
             UIManager.instance.gameWin.SetBoost(GlobalDefine.Start1000mName, PlayerState.Start1000Time);
             break;
         }
    }

    private void EnableMagnet()
    {
        if (QualityManager.CurrentQuality != Quality.Low)
            pc.magnetEffect.gameObject.SetActiveRecursively(true);
        magnet.SetActiveRecursively(true);
    }
    private void DisableMagnet()
    {
        pc.magnetEffect.gameObject.SetActiveRecursively(false);
        magnet.SetActiveRecursively(false);
        SetBoostStateOff(PlayerState.BoostState.Magnet);
    }

    private void DisableSecondJump()
    {
        SetBoostStateOff(PlayerState.BoostState.SecondJump);
    }
    private void DisableDoubleScore()
    {
        // Integer halving undoes the doubling from the DoubleScore pickup.
        multiply /= 2;
        SetBoostStateOff(PlayerState.BoostState.DoubleScore);
    }

    public void SaveData()
    {
        
    }

    public void Reset()
    {
        if (IsBoostStateOn(PlayerState.BoostState.Magnet))
        {
            DisableMagnet();
        }
        // CancelInvoke drops all pending expiries, so DisableDoubleScore will not run; multiply is
        // reset directly instead. The counters and multipliers not listed here keep their values.
        CancelInvoke();
        boostState = BoostState.None;
        coin = 0;
        score = 0;
        multiply = 1;
        nextDistance = 0;

        jumpCnt = 0;
        boostCnt = 0;
        
    }
}
