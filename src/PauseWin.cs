/*
 * Runs the in-game pause popup. Show fills in the daily mission progress and, outside endless
 * mode, the current level's three mission lines with their finished state from GameController.
 * Home, Resume and escape all call GameController.Resume. Home then loads the UI scene through the
 * loading scene, while Resume returns to the game window.
 */
using UnityEngine;
using System;

//pause window when playing game
public class PauseWin : WindowBase {
	
	internal PauseWinView gameView;
	
	private PlayerData playerData;
	
	public override void Show ()
	{
		base.Show ();
		System.GC.Collect();
		// Show returns early, leaving the mission lines unset, when no player data is loaded.
		if (PlayerDataManager.instance == null || PlayerDataManager.instance.playerData == null) {
			return;
		}
		playerData = PlayerDataManager.instance.playerData;
		ShowDailyMission();
		if (GlobalData.startGameMode != GameMode.EndlessMode) {
			// SelectedLevelIndex is one-based, hence the row level - 1.
			int level = GlobalData.SelectedLevelIndex;
			MissionData data = CSVData.instance.missionData[level - 1];
			SetContent(0, data.mission1, data.mission1_need, data.star1_number);
			SetContent(1, data.mission2, data.mission2_need, data.star2_number);
			SetContent(2, data.mission3, data.mission3_need, data.star3_number);
			gameView.SetMissionContent(0, GameController.instance.IsMissionFinished(0));
			gameView.SetMissionContent(1, GameController.instance.IsMissionFinished(1));
			gameView.SetMissionContent(2, GameController.instance.IsMissionFinished(2));
		} else {
			gameView.missionPanel.SetActiveRecursively(false);
		}
	}
	
	void SetContent(int index, int type, int itemID, int num)
	{
		// Builds the text the same way as the mission window: type is one-based, and type 1 names
		// the patch at itemID - 9001.
		MissionDescData desc = CSVData.instance.missionDescData[type - 1];
		string content= null;
		if (type == 1) {
			int id = itemID - 9001;
			string name = CSVData.instance.patchData[id].name;
			content = string.Format(desc.en, num, name);		
		} else if (itemID == 0 && num == 0) {
			content = desc.en;
		} else if (itemID == 0) {
			content = string.Format(desc.en, num);
		}
		gameView.SetContent(index, content);
	}
	
	protected override void Register ()
	{
		gameView = (PauseWinView)view;
		UIEventListener.Get(gameView.homeBt).onClick += Home;
		UIEventListener.Get(gameView.settingBt).onClick += Setting;
		UIEventListener.Get(gameView.resumeBt).onClick += Resume;
	}
	
	void NewDailyMission()
	{
		playerData.lastMissionDate = System.DateTime.Now.ToString();
		// Integer Random.Range excludes its maximum, so missionNeedID is 0 to 4, indexing
		// FivePatchName, and missionNeedNum is 3 to 7.
		playerData.missionNeedID = UnityEngine.Random.Range(0, 5);
		playerData.missionHaveNum = PlayerDataManager.instance.playerData.missionHaveNum;
		playerData.missionNeedNum = UnityEngine.Random.Range(3, 8);
		playerData.isDailyMissionOn = true;
	}
	
	void ShowDailyMission()
	{
		if (playerData.isDailyMissionOn) {
			gameView.refreshTimeGObj.SetActiveRecursively(false);
			// An active mission hides the refresh timer and shows progress as have/need, such as
			// 2/5.
			gameView.itemNeedIcon.spriteName = GlobalDefine.FivePatchName[playerData.missionNeedID];
			gameView.itemNeedTxt.text = playerData.missionHaveNum + "/" + playerData.missionNeedNum;
		} else {
			gameView.itemNeedGObj.SetActiveRecursively(false);
			//time to refresh
			gameView.refreshTimeTxt.GetComponent<CountDownLabel>().StartShow(gameObject, System.DateTime.Today.AddDays(1));
		}
	}
	
	public override void OnEscape()
	{
		// Escape behaves like the resume button.
		Resume(null);
	}

	public void Home(GameObject go)
	{
		FlurryManager.PlayLevelExit(GlobalData.SelectedLevelIndex);
		if (isShowFeatureView) {
			AndroidController.hideFeatureView();	//hide back button;
		}
		// The controller is resumed before the scene changes.
		GameController.instance.Resume ();
		Loading.nextLevel = GlobalDefine.UI_Scene;
		Application.LoadLevel (GlobalDefine.Loading_Scene);
	}
	
	public void Setting(GameObject go)
	{
		UIManager.instance.ShowPopWin (UIManager.instance.settingWin);
	}
	
	public void Resume(GameObject go)
	{
		UIManager.instance.ChangeToNextWin (UIManager.instance.gameWin);
		GameController.instance.Resume ();
	}
}
