/*
 * Fills the level detail popup for GlobalData.SelectedLevelIndex from the CSV mission rows: title,
 * earned stars, coin reward and three mission lines, and sets the start game mode. Play then loads
 * the game scene through the loading scene.
 */
using UnityEngine;

public class MissionWin : WindowBase {
	
	internal MissionView gameView;
	
	public override void Show ()
	{
		base.Show ();
		gameView = (MissionView)view;
		// SelectedLevelIndex is one-based and level is the zero-based row, so index 5 reads
		// missionData[4] and is titled "Level 05".
		int level = GlobalData.SelectedLevelIndex - 1;
		PlayerData playerData = PlayerDataManager.instance.playerData;
		MissionData data = CSVData.instance.missionData[level];
		int starNum = playerData.levelStar[level];
		gameView.title.text = string.Format("Level {0:00}", level + 1);
		gameView.SetStars(starNum);
		gameView.SetGetReward(starNum == 3);
		gameView.SetCoin(data.coins);
		SetContent(0, data.mission1, data.mission1_need, data.star1_number);
		SetContent(1, data.mission2, data.mission2_need, data.star2_number);
		SetContent(2, data.mission3, data.mission3_need, data.star3_number);
		// Scene 1 maps to GameMode.Running; any other value maps to GameMode.FLy.
		GlobalData.startGameMode = data.scene == 1 ? GameMode.Running : GameMode.FLy;
	}
	
	void SetContent(int index, int type, int itemID, int num)
	{
		// type is a one-based index into missionDescData. For type 1, itemID counts from 9001 into
		// patchData, so 9003 names patchData[2], and desc.en receives the count as {0} and the
		// name as {1}.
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
		gameView = (MissionView)view;
		UIEventListener.Get(gameView.closeBt).onClick += Close;
		UIEventListener.Get(gameView.playBt).onClick += Play;
	}
	
	void Play(GameObject go)
	{
		if (isShowFeatureView) {
			AndroidController.hideFeatureView();
		}
		Loading.nextLevel = GlobalDefine.Game_Scene;
		Application.LoadLevel(GlobalDefine.Loading_Scene);
	}
	
	void Close(GameObject go)
	{
		Hide();
	}
}
