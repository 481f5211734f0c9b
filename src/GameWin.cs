/*
 * Drives the in-run HUD: score, coins, mission progress, boost countdowns, start props and sliding
 * mission banners. Show subscribes to PlayerState's coin, score and multiplier events and Hide
 * unsubscribes. The coin and score handlers only store the value and set a flag, and Update pushes
 * stored values to the view at most once per updateGap, which Awake sets from the quality level.
 * Boosts claim free BoostCD slots through SetBoost and are released by OnBoostEnd. Banner
 * animations chain coroutines on MoveToPos.
 */
using UnityEngine;
using System.Collections;

public class GameWin : WindowBase
{
	internal GameWinView gameView;
	/// <summary>
	/// Cached so every click hint reuses one three-second wait.
	/// </summary>
	private WaitForSeconds wait3s = new WaitForSeconds(3);
	
	bool hasStart;
	
	// BoostCD
	BoostCD flyCD;
	BoostCD magnetCD;
	BoostCD doubleScoreCD;
	BoostCD doubleJumpCD;
	
	// progress bar
	float progressTarget = 0f;
	/// <summary>
	/// Set when a non-smooth progress target is waiting for the next throttled Update.
	/// </summary>
	bool hasNewProgressTarget = false;
	// uav
	bool isUavOn = false;
	
	// coin
	int coinNum = 0;
	bool hasNewCoin = false;
	// score
	int scoreNum = 0;
	bool hasNewScore = false;
	
	float updateGap = 0.1f;
	/// <summary>
	/// Starts at -1 so the first Update flushes at once.
	/// </summary>
	float nextUpdateTime = -1;
	
	/// <summary>
	/// boostTypeArr and spriteNameArr are read with the same index i as playerData.shopStartItems
	/// in UseStartProp and ShowStartProp.
	/// </summary>
	BoostType[] boostTypeArr = new BoostType[]{BoostType.StartDoubleScore, BoostType.OneLife, 
		BoostType.Start500m, BoostType.Start1000m};
	string[] spriteNameArr = new string[]{GlobalDefine.doubleScoreSpriteName, GlobalDefine.OneLifeName, GlobalDefine.Start500mName, GlobalDefine.Start1000mName};
	/// <summary>
	/// Fixed view slot for each item when fewer than two are owned, e.g. item 2 goes to slot 0.
	/// </summary>
	int[] positionArr = new int[]{1,2,0,3};
	
	public GameWin()
	{
	}
	
	public void SetClick(bool visible)
	{
		// The click hint never shows on level 1 in running mode.
		if(GlobalData.SelectedLevelIndex==1 && GlobalData.startGameMode == GameMode.Running)
		{
			return ;
		}
		// Stopping by name works because the coroutine is started by name, so each call restarts
		// the three-second timer.
		StopCoroutine("StartShowClick");
		gameView.clickObj.active = visible;
		
		if(visible){
			StartCoroutine("StartShowClick");
		}
	}
	
	private IEnumerator StartShowClick()
	{
		yield return wait3s;
		gameView.clickObj.active = false;
	}
	
	public override void Show()
	{
		base.Show();
		
		HideStartProp();
		gameView.missionObj.SetActiveRecursively(false);
		
		PlayerState.instance.coinNumChanged += ChangeCoinsLabel;
        PlayerState.instance.scoreNumChanged += ChangeScoreLabel;
        PlayerState.instance.multiplyNumChanged += ChangeMultiplyLabel;
		
		
		
		// level mission content
		if(GlobalData.startGameMode!=GameMode.EndlessMode)
		{
			int levelID = GlobalData.SelectedLevelIndex;
			
			PlayerData playerData = PlayerDataManager.instance.playerData;
			// Level indexes are 1-based, so level 1 reads missionData[0].
			MissionData missionData = CSVData.instance.missionData[levelID-1];
			
			SetContent(0, missionData.mission1,
								missionData.mission1_need, missionData.star1_number);
			SetContent(1, missionData.mission2,
								missionData.mission2_need, missionData.star2_number);
			SetContent(2, missionData.mission3,
								missionData.mission3_need, missionData.star3_number);
			
			// progress
			gameView.progressBar.SetProgress(GameController.instance.GetMissionProgress());
			
			// Stars already earned stay shown when the window shows again after a pause or revive.
			int stars = GameController.instance.GetStars();
			gameView.progressStars[0].active = stars > 0;
			gameView.progressStars[1].active = stars > 1;
			gameView.progressStars[2].active = stars > 2;
		}else {
			gameView.progressObj.SetActiveRecursively(false);
		}

		gameView.missionPanel.SetActiveRecursively(false);

		// if not daily mission
		if(GameController.instance.patchNeedForMission == -1)
		{
			// A patchNeedForMission of -1 means no daily mission item to collect, so the counter
			// is hidden.
			gameView.collectItem.SetActiveRecursively(false);
		}else {// daily mission content
			gameView.itemNeedIcon.spriteName = GlobalDefine.FivePatchName[GameController.instance.patchNeedForMission];
			gameView.SetItemNeed(GameController.instance.MissionNeedNum);
		}
		
		// uav
		gameView.uavObj.SetActiveRecursively(isUavOn);
		// Complete
		gameView.missionCompleteTex.gameObject.active = false;
        gameView.clickObj.active = false;
	}
	
	public void SetProgressBar(float target, bool smooth)
	{
		// Smooth targets go to the bar at once; others are only stored, and the latest one is
		// drawn at the next flush.
		if(smooth)
		{
			gameView.progressBar.SetProgressSmooth(target);
		}else {
			hasNewProgressTarget = true;
			progressTarget = target;
		}
	}
	
	
	public void ShowProgressStar(int idx)
	{
		gameView.progressStars[idx].active = true;
		
		StartCoroutine(_ShowStar(gameView.progressStars[idx]));
	}
	
	IEnumerator _ShowStar(GameObject go)
	{
		Transform t = go.transform;
		
		// Grows at 4 per second for 0.25 s, about scale 1 to 2, then shrinks at 2 per second for
		// 0.5 s back near 1; frame timing makes the final scale approximate.
		float endTime = Time.time + 0.25f;
			float s = 1f;
		while(Time.time < endTime)
		{
			s += 4.0f * Time.deltaTime;
			t.localScale = new Vector3(s, s, s);
			yield return null;
		}
		
		endTime = Time.time + 0.5f;
		while(Time.time < endTime)
		{
			s -= 2.0f * Time.deltaTime; 
			t.localScale = new Vector3(s, s, s);
			yield return null;
		}
	}
	
	public void ShowMission()
	{
		gameView.missionObj.SetActiveRecursively(true);
		StartCoroutine(_ShowMission());
	}
	
	IEnumerator _ShowMission()
	{
		Transform t = gameView.missionObj.transform;
		
		// Slides in to x 0 at 2000 units per second, waits one real second, then slides out to x
		// 600.
		yield return StartCoroutine(MoveToPos(t, 0, 2000.0f));// < 1s~2s
		
		// wait for 1s
		float endTime = Time.realtimeSinceStartup + 1.0f;
		while(Time.realtimeSinceStartup<endTime)
		{
			yield return null;
		}
		
		yield return StartCoroutine(MoveToPos(t, 600, 2000.0f));

		yield return null;
	}
	
	public void InitUav(int num)
	{
		isUavOn = true;
		gameView.uavObj.SetActiveRecursively(true);
		gameView.uavNeed.text = "/"+num;
		gameView.uavHave.text = num.ToString();
	}
		
	public void SetUav(int haveNum)
	{
		// Logs an error and ignores the call unless InitUav ran first.
		if(!isUavOn) {Debug.LogError("");return ;}
		
		gameView.uavHave.text = haveNum.ToString();
	}

	public void HideOneBoostCD(string spriteName)
	{
		BoostCD[] slots = gameView.boostCDArray;
		
		// Searches from the last slot backward and hides only the first match, so one of several
		// slots with the same icon goes.
		for(int i = slots.Length-1; i>=0; i--)
		{
			if(slots[i].isShowBoostCD && slots[i].boostIcon.spriteName == spriteName)
			{
				slots[i].gameObject.SetActiveRecursively(false);
				slots[i].isShowBoostCD = false;
				break;
			}
		} 
	}
	
	public void OnCollectItemChange(int num)
	{
		gameView.SetItemNum(num);
	}
	
	public void ShowMissionState()
	{
		gameView.missionPanel.SetActiveRecursively(true);
		
		gameView.SetMissionContent(0, GameController.instance.IsMissionFinished(0));
		gameView.SetMissionContent(1, GameController.instance.IsMissionFinished(1));
		gameView.SetMissionContent(2, GameController.instance.IsMissionFinished(2));

		StopCoroutine("MoveMissionLable");
		StopCoroutine("MoveToPos");
		StartCoroutine(MoveMissionLable());
	}
	
	public void HideMissionState()
	{
		gameView.missionPanel.SetActiveRecursively(false);
	}
	
	IEnumerator MoveMissionLable()
	{
		Transform t = gameView.missionPanel.transform;
		
		// Converts screen width into UI units for an 800-unit-tall view, e.g. 1280x720 gives about
		// 1422.
		float width = 800.0f / Screen.height * Screen.width;
		
		// Slides to 124 units short of half the width, holds 1.5 s, then moves to 134 past it.
		float endPos = 0.5f*width - 124.0f;
		yield return StartCoroutine(MoveToPos(t, endPos, 500.0f));// < 0.5s
		
		yield return new WaitForSeconds(1.5f); 
		
		endPos = 0.5f*width + 134.0f;
		yield return StartCoroutine(MoveToPos(t, endPos, 600.0f));// < 0.5s
	}

	IEnumerator MoveToPos(Transform t, float endPos, float speed)
	{
		float startPos = t.localPosition.x;
		 
		// Duration is distance over speed, e.g. 600 to 0 at 2000 takes 0.3 s; zero distance skips
		// the loop.
		float time = Mathf.Abs(startPos - endPos) / speed;
		
		float startTime = Time.realtimeSinceStartup;
		float endTime = Time.realtimeSinceStartup + time;
		
		while(time>0 && Time.realtimeSinceStartup<endTime)
		{
			float x = Mathf.Lerp(startPos, endPos, (Time.realtimeSinceStartup - startTime) / time);
			t.SetLocalPositionX(x);
			yield return null;
		}
		
		// The final set lands exactly on endPos after the last interpolated frame.
		t.SetLocalPositionX(endPos);
	}
	
	void SetContent(int index, int type, int itemID, int num)
	{
		MissionDescData desc = CSVData.instance.missionDescData[type-1];
		
		string content = null;
		if(type == 1)
		{
			// Subtracting 9001 turns itemID into a patchData index, so 9001 reads entry 0.
			int id = itemID - 9001;
			string name = CSVData.instance.patchData[id].name;
			
			content = string.Format(desc.en, num, name);
			
		}else if(itemID==0 && num==0){
			content = desc.en;
		}else if(itemID==0 ){
			content = string.Format(desc.en, num);
		}
		
		// Any other type and itemID combination leaves content null; mission 0's text also fills
		// missionLabel.
		if(index==0)
		{
			gameView.missionLabel.text = content;
		}
		
		gameView.SetContent(index, content);
	}
	
	public override void OnEscape()
	{
		Pause(null);
	}
	
	public override void Hide ()
	{
		// Unsubscribing pairs with Show's subscriptions, so handlers don't pile up across repeated
		// Show calls.
		base.Hide ();
		
		// events
		PlayerState.instance.coinNumChanged -= ChangeCoinsLabel;
        PlayerState.instance.scoreNumChanged -= ChangeScoreLabel;
        PlayerState.instance.multiplyNumChanged -= ChangeMultiplyLabel;
	}
	
	public void MissionComplete()
	{
		gameView.missionCompleteTex.active = true;
	}
	
	protected override void Register ()
	{	
		gameView = (GameWinView)view;
		// button pause
		UIEventListener.Get(gameView.pauseButton).onClick += Pause;
		
		int len = gameView.startPropBt.Length;
		for(int i=0; i<len; i++)
        {
            UIEventListener.Get(gameView.startPropBt[i]).onClick += UseStartProp;
        }
	}

	public void ChangeCoinsLabel(int num)
    {
		coinNum = num;
		hasNewCoin = true;
    }

    public void ChangeScoreLabel(int num)
    {
		scoreNum = num;
		hasNewScore = true;
    }
	
	/*
	* 根据手机类型来调节UI显示频率
	*/
	void Awake()
	{
		// Lower quality flushes HUD labels less often: 0.5 s on low, 0.2 s on medium, and 0.1 s on
		// high or by default.
		if(QualityManager.CurrentQuality == Quality.Low)
		{
			updateGap = 0.5f;
		}else if(QualityManager.CurrentQuality == Quality.Medium)
		{
			updateGap = 0.2f;
		}else if(QualityManager.CurrentQuality == Quality.High)
		{
			updateGap = 0.1f;
		}
	}
	
	void Update()
	{
		if(nextUpdateTime < Time.time)
		{
			if(hasNewScore)
			{
				gameView.SetScoreNum(scoreNum);
				hasNewScore = false;
			}
			if(hasNewCoin)
			{
				gameView.SetCoinNum(coinNum);
				hasNewCoin = false;
			}
			if(hasNewProgressTarget)
			{
				hasNewProgressTarget = false;
				gameView.progressBar.SetProgress(progressTarget);
			}
			
			// Each flush schedules the next one updateGap later, so score, coin and progress
			// redraws are throttled even when events arrive every frame.
			nextUpdateTime = Time.time + updateGap;
		}
		
	}
	
	public void ChangeMultiplyLabel(int num)
    {
		gameView.SetMultiplyNum(num);
    }
	
	public void Pause(GameObject go)
	{
		GameController.instance.Pause();
		
		UIManager.instance.ChangeToNextWin(UIManager.instance.pauseWin);
	}
	
	public void OnPlayerDie()
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.saveMeWin);
	}
	
	public void Reset()
	{}
	//=================================================
	public void ShowDoubleScore()
	{
		// A held slot is restarted with the full time; otherwise a free slot is claimed, which may
		// return null.
		if(doubleScoreCD)
		{
			doubleScoreCD.Show(PlayerState.DoubleScoreTime);
		}else {
			doubleScoreCD = SetBoost(GlobalDefine.doubleScoreSpriteName, PlayerState.DoubleScoreTime);
		}
	}
	
	public void ShowMagnet()
	{
		if(magnetCD)
		{
			magnetCD.Show(PlayerState.MagnetTime);
		}else {
			magnetCD = SetBoost(GlobalDefine.magnetSpriteName, PlayerState.MagnetTime);
		}
	}
	 
	public void ShowSuperPower()
	{
		if(flyCD)
		{
			flyCD.Show(PlayerState.FlyTime);
		}else {
			flyCD = SetBoost(GlobalDefine.superPowerSpriteName, PlayerState.FlyTime);
		}
	}
	
	public void ShowDoubleJump()
	{
		if(doubleJumpCD)
		{
			doubleJumpCD.Show(PlayerState.SecondJumpTime);
		}else {
			doubleJumpCD = SetBoost(GlobalDefine.doubleJumpSpriteName, PlayerState.SecondJumpTime);
		}
	}
	
	public BoostCD SetBoost(string spriteName, float time = 0f)
	{
		bool found = false;
			
		BoostCD[] slots = gameView.boostCDArray;
		int i = 0;
		for(i=0; i<slots.Length; i++)
		{
			// The first slot not showing a countdown is reused; if all are busy, an error is
			// logged and null returned.
			if(!slots[i].isShowBoostCD)
			{
				// found empty
				slots[i].boostIcon.spriteName = spriteName;
				slots[i].Show(time);
				
				found = true;
				break;
			}
		}
		
		if(!found)
		{
			Debug.LogError("more than 6 boost on!!!");
			return null;
		}else {
			return slots[i];
		}
	}
	
	public void UseStartProp(GameObject go)
	{
		string spriteName = null;
		
		// Finds which button was clicked and takes its prop's sprite name, which is then matched
		// against spriteNameArr to get the item index.
		for(int i=0; i<gameView.startPropBt.Length; i++)
		{
			if(go==gameView.startPropBt[i])
			{
				spriteName = gameView.propTex[i].spriteName;
				break;
			}
		}
		
		for(int i=0; i<spriteNameArr.Length;i++)
		{
			if(spriteNameArr[i] == spriteName)
			{
				// reduce the num
				PlayerDataManager.instance.playerData.shopStartItems[i] -- ;
				FlurryManager.OpenItem(i+1);
				
				// animation
				GameController.instance.playerController.playerState.GetItem(boostTypeArr[i], null);
			}
		}
		
		// animation
		HideStartProp();
	}
	
	public void HideStartProp()
	{
		gameView.startPropRoot.SetActiveRecursively(false);
	}
	
	public void ShowStartProp()
	{
		gameView.tweenStartPropObj.active = true;
		
		int[] arrShopStart = PlayerDataManager.instance.playerData.shopStartItems;
		
		int propCount = 0;
		for(int i=0; i<arrShopStart.Length; i++)
		{
			if(arrShopStart[i]>0)
			{
				propCount ++;
			}
		}
		
		// With fewer than two items owned, each goes to its fixed slot from positionArr; otherwise
		// items are packed from slot 0, e.g. counts {0,3,1,0} put OneLifeName in slot 0 and
		// Start500mName in slot 1.
		if(propCount<2)
		{
			for(int i=0;i<arrShopStart.Length; i++)
			{
				if(arrShopStart[i]>0)
				{
					gameView.SetStartProp(positionArr[i], spriteNameArr[i]);
				}
			}
		}else {
			// center
			int idx = 0;
			for(int i=0; i<arrShopStart.Length; i++)
			{
				if(arrShopStart[i]>0)
				{
					gameView.SetStartProp(idx++, spriteNameArr[i]);
				}
			}
		}
	}

	public void OnBoostEnd(BoostCD cd)
    {
        // Clears whichever boost field held the finished slot, so the next activation claims a
        // slot through SetBoost.
        if (flyCD == cd)
        {
            flyCD = null;
        }

        if (doubleJumpCD == cd)
        {
            doubleJumpCD = null;
        }

        if (doubleScoreCD == cd)
        {
            doubleScoreCD = null;
        }

        if (magnetCD == cd)
        {
            magnetCD = null;
        }
    }
}
