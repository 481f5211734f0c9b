/*
 * Drives a window with two parts: a daily item mission and a chain of paid building upgrades. Show
 * stores the player's data, then ShowDailyMission redraws the mission panel and UpdateHackData
 * picks the current task from CSVData by currentMissionLevel and draws its building. The static
 * checks CheckMission and CheckHack light the window's indicators and are combined by
 * CheckDailyMission; CheckMission also regenerates an expired mission. HackIt and RewardClick
 * spend stars, coins or items and redraw, while Left and Right step through three buildings
 * relative to currentUpdateIndex.
 */
using UnityEngine;
using System;

public class DailyMissionWin : WindowBase
{
	internal DailyMissionView gameView; 
	
	// for celebrate
	public const int Star_For_Update = 5;
	
	int buildingIndex;	// which building is displayed
	/// <summary>
	/// Building index of the current task, 0 to 2; BuildingIndexChange compares buildingIndex with
	/// it to choose complete, locked or live display.
	/// </summary>
	int currentUpdateIndex;		// current updating task's building
	
	TaskData taskData;
	bool finishedAll;
	float currentPercent;
	PlayerData playerData;

	public DailyMissionWin()
	{
	}
	
	public override void Show ()
	{
		base.Show ();
		
		if(PlayerDataManager.instance == null || PlayerDataManager.instance.playerData==null)
			return;

		playerData = PlayerDataManager.instance.playerData;
		ShowDailyMission();
		UpdateHackData();
	}
	
	//===============================================================
	public static bool CheckDailyMission()
	{
		return CheckMission() || CheckHack();
	}
	
	public static bool CheckMission()
	{
		PlayerData playerData = PlayerDataManager.instance.playerData;
		bool ret = false;
		
		string date = playerData.lastMissionDate;
        // A missing date or one before today counts as expired, e.g. a date stored last night
        // resets on the first call today.
        if (string.IsNullOrEmpty(date) ||
            DateTime.Parse(date).Date < DateTime.Today)
        {
            // expired, reset
            playerData.lastMissionDate = DateTime.Now.ToString();

            // generate
            playerData.missionNeedID = UnityEngine.Random.Range(0, 5);
            playerData.missionHaveNum = 0;
            // Unity's integer Range excludes its max, so missionNeedID above is 0 to 4 and the
            // needed count here is 3 to 7.
            playerData.missionNeedNum = UnityEngine.Random.Range(3,8);

            playerData.isDailyMissionOn = true;
			ret = false;
        }else if(playerData.isDailyMissionOn)
		{
			// check
			if(playerData.missionHaveNum>=playerData.missionNeedNum)
			{
				ret = true;
			}else {
				ret = false;
			}
		}else {
			ret = false;
		}
		return ret;
	}
	
	void ShowDailyMission()
	{
		// check
		gameView.light.enabled = CheckMission();
		
		// conctent
		if(playerData.isDailyMissionOn)
		{
			gameView.itemNeedGObj.SetActiveRecursively(true);
			gameView.refreshTimeGObj.SetActiveRecursively(false);
			
			gameView.itemNeedIcon.spriteName = GlobalDefine.FivePatchName[playerData.missionNeedID];
			gameView.itemNeedTxt.text = playerData.missionHaveNum + "/" + playerData.missionNeedNum;
		}else {
			gameView.refreshTimeGObj.SetActiveRecursively(true);
			gameView.itemNeedGObj.SetActiveRecursively(false);
			
			// Counts down to the next midnight; when FinishCountDown reruns this method after
			// that, its CheckMission call generates the new day's mission.
			gameView.refreshTimeTxt.GetComponent<CountDownLabel>().StartShow(gameObject,
				DateTime.Today.AddDays(1));
		}
	}
	
	//================================================
	public static bool CheckHack()
	{
		PlayerData playerData = PlayerDataManager.instance.playerData;
		int currentMissionLevel = playerData.currentMissionLevel;
		
		// all finished
		if(currentMissionLevel == CSVData.instance.taskData.Length)
		{
			// A level equal to the table length means every task is done, so no upgrade is
			// possible.
			return false;
		}
		
		TaskData taskData = CSVData.instance.taskData[currentMissionLevel];
		// True only with at least Star_For_Update stars and coins not below the price, e.g. 5
		// stars and 300 coins against a price of 300 passes.
		return playerData.starsRemain >= Star_For_Update &&
				!(PlayerDataManager.instance.CoinNum<taskData.price);
	}
	
	void UpdateHackData()
	{
		int currentMissionLevel = playerData.currentMissionLevel;

		// all finished
		if(currentMissionLevel == CSVData.instance.taskData.Length)
		{
			finishedAll = true;
			currentUpdateIndex = 2;
		}else {
			taskData = CSVData.instance.taskData[currentMissionLevel];
			// pic counts buildings from 1, so pic 2 gives index 1.
			currentUpdateIndex = taskData.pic - 1;
		}
		
		if(finishedAll)
		{
			// show last building
			buildingIndex = 2;
			gameView.ShowBuilding(buildingIndex, 100);
			// show level
			taskData = CSVData.instance.taskData[currentMissionLevel-1];
			gameView.SetLevelLabel((int)taskData.multiplyScore, playerData.starsRemain);
		}else {
			// full get 
			if(taskData.progress==100)
			{
				playerData.currentMissionLevel++;
				UpdateHackData();
				return ;
			}
			
			buildingIndex = taskData.pic-1;
			gameView.ShowBuilding(buildingIndex, taskData.progress/100.0f);
			
			// show add star/gem
			gameView.SetPercentLabel(Star_For_Update, taskData.price, taskData.progress);
			// show level
			gameView.SetLevelLabel((int)taskData.multiplyScore, playerData.starsRemain);
		}
		
		// left right button
		SetLeftRightBt();
		
		// redSign
		gameView.redSign.enabled = CheckHack();
	}
	
	public void FinishCountDown()
	{
		ShowDailyMission();
	}
	
	protected override void Register ()
	{
		gameView = (DailyMissionView)view;
		
		// close bt
		UIEventListener.Get(gameView.closeBt).onClick += new UIEventListener.VoidDelegate(Close);
		UIEventListener.Get(gameView.addGemsBt).onClick += new UIEventListener.VoidDelegate(Shop);

		UIEventListener.Get(gameView.left).onClick += new UIEventListener.VoidDelegate(Left);
		UIEventListener.Get(gameView.right).onClick += new UIEventListener.VoidDelegate(Right);
		
		UIEventListener.Get(gameView.getStarsBt).onClick += new UIEventListener.VoidDelegate(GetStars);
		UIEventListener.Get(gameView.hackItBt).onClick += new UIEventListener.VoidDelegate(HackIt);
		
		UIEventListener.Get(gameView.dailyReward).onClick += new UIEventListener.VoidDelegate(RewardClick);
		
	}
	
	void RewardClick(GameObject go)
	{
		// not enough fivePatch
		if(playerData.missionHaveNum < playerData.missionNeedNum)
		{
			// This check runs first, so a shortage shows the no-item dialog even after the day's
			// reward was claimed.
			DialogWin.dialogType = DialogType.NoItem;
            UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
			return;
		}
		
		if(playerData.isDailyMissionOn &&
            playerData.missionHaveNum >= playerData.missionNeedNum)
        {
			FlurryManager.DailyTask();
            // Clearing the flag before redrawing switches the panel to the countdown and blocks a
            // second claim today.
            playerData.isDailyMissionOn = false;
            OpenBoxWin.SetBox(2, true);
            UIManager.instance.ShowPopWin(UIManager.instance.openBoxWin);
            ShowDailyMission();
        }
	}
	void HackIt(GameObject go)
	{
		// not enough stars
		if(playerData.starsRemain < Star_For_Update)
		{
			DialogWin.dialogType = DialogType.NoStar;
            UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
			return;
		}
		
		if(PlayerDataManager.instance.CoinNum < taskData.price)
		{
			DialogWin.dialogType = DialogType.NoCoin;
            UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
			return;
		}
		
		// hack !!!
        playerData.starsRemain -= Star_For_Update;
		PlayerDataManager.instance.CoinNum -= taskData.price;

		// once for each task
        playerData.currentMissionLevel++;
        
        FlurryManager.Task(playerData.currentMissionLevel);
        // UpdateHackData reloads taskData for the new level and redraws the building, labels and
        // indicators.
        UpdateHackData();
	}
	 
	void GetStars(GameObject go)
	{
		
	}

	void Close(GameObject go)
	{
		Hide();
	}
	
	void Shop(GameObject go)
	{
		UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
	}
	
	void Left(GameObject go)
	{
		// Adding 2 modulo 3 steps back with wraparound: 1 goes to 0 and 0 to 2.
		buildingIndex = (buildingIndex+2)%3; 
		BuildingIndexChange();
	}
	void Right(GameObject go)
	{
		buildingIndex = (buildingIndex+1)%3;
		BuildingIndexChange();
	}
	
	/// <summary>
	/// Buildings before the current task show complete (100), later ones show -1, and the current
	/// one is rebuilt by UpdateHackData, which resets buildingIndex from the data.
	/// </summary>
	void BuildingIndexChange()
	{
		if(buildingIndex < currentUpdateIndex){
			gameView.ShowBuilding(buildingIndex, 100);
			SetLeftRightBt();
		}else if(buildingIndex > currentUpdateIndex){
			gameView.ShowBuilding(buildingIndex, -1);
			SetLeftRightBt();
		}else {
			// update
			UpdateHackData();
		}
	}
	
	void SetLeftRightBt()
	{
		// Arrows hide at the ends, left at 0 and right at 2, so browsing stays within the three
		// buildings.
		if(buildingIndex == 0){
			gameView.left.SetActiveRecursively(false);
		}else {
			gameView.left.SetActiveRecursively(true);
		}
		
		if(buildingIndex == 2){
			gameView.right.SetActiveRecursively(false);
		}else {
			gameView.right.SetActiveRecursively(true);
		}
	}
}
