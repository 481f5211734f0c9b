/*
 * Runs the main menu window. Register wires each button to a handler that either opens a popup
 * with ShowPopWin or swaps windows with ChangeToNextWin. Show picks at most one automatic popup
 * from an ordered chain of PlayerDataManager and GlobalData flags, then refreshes the sale
 * countdown, the login button and the red badges. When a child popup returns, the same state is
 * refreshed, or Show runs again after the dialog window so the next pending popup can appear. Show
 * enables the UI camera and Hide disables it.
 */
using UnityEngine;

public class MainWin : WindowBase
{
	internal MainWinView gameView;
	
	private static bool hasShowDaily = false;

	protected override void Register ()
	{
		gameView = (MainWinView)view;
		UIEventListener.Get(gameView.back).onClick += Back;
		UIEventListener.Get(gameView.character).onClick += Character;
		UIEventListener.Get(gameView.shop).onClick += Shop;
		UIEventListener.Get(gameView.staging).onClick += Staging;
		UIEventListener.Get(gameView.endlessMode).onClick += EndlessMode;
		UIEventListener.Get(gameView.setting).onClick += Setting;
		UIEventListener.Get(gameView.missions).onClick += Mission;
		// The login and sale handlers are attached only if their condition holds at registration;
		// CheckSaleAndDaily hides those buttons when it does not.
		if (PlayerDataManager.instance.playerData.shouldShowDaily)
			UIEventListener.Get(gameView.login).onClick += Login;
		if (PlayerDataManager.ShouldShowSale()) {
			UIEventListener.Get(gameView.sale).onClick += Sale;
		}
	}

	public override void Show ()
	{
		base.Show ();
		// The branches are exclusive, so one Show raises at most one automatic popup, and the very
		// first entry clears its flag and shows none.
		if (PlayerDataManager.isFirstEnter) {
			PlayerDataManager.isFirstEnter = false;
		} else if (PlayerDataManager.ShouldShowRate()) {
			DialogWin.dialogType = DialogType.ShowRate;
			UIManager.instance.ShowPopWin (UIManager.instance.dialogWin);
		} else if (PlayerDataManager.ShouldShowBoxTutorial) {
			TutorialBox.instance.ShowMainWainClick(gameView.boxItem, gameView.staging);
		} else if (GlobalData.ShowBoost) {
			GlobalData.ShowBoost = false;
			ShopWin.isInShop = false;
			UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
		} else if (GlobalData.ShowLevel) {
			// Picks the level the mission window opens on. SelectedLevelIndex is one-based, so
			// levelStar[level - 2] holds the selected level's stars. For example, with index 3,
			// level is 4 and levelStar[2] is read: zero stars keeps level 3, any star moves on to
			// level 4, capped at TotalLevels.
			int level = GlobalData.SelectedLevelIndex + 1;
			if (PlayerDataManager.instance.playerData.levelStar[level - 2] == 0) {
				level--;
			}
			GlobalData.SelectedLevelIndex = Mathf.Min(level, GlobalDefine.TotalLevels);
			UIManager.instance.ShowPopWin(UIManager.instance.missionWin);
			GlobalData.ShowLevel = false;
		} else if (Screen.width != 240) {
			SaleAndDailyPop();
		}
		CheckSaleAndDaily();
		CheckRedSign();
		Camera.main.GetComponent<UICamera>().enabled = true;
	}

	void CheckRedSign ()
	{
		// Badge 0 lights when CheckUpdate reports any of the character, skate, super power or UAV
		// windows, badge 1 follows the boxes and badge 2 the daily missions.
		gameView.redSign[0].enabled = CheckUpdate ();
		gameView.redSign[1].enabled = BoxesWin.CheckBoxes ();
		gameView.redSign[2].enabled = DailyMissionWin.CheckDailyMission ();
	}

	public static bool CheckUpdate ()
	{
		// The OR short-circuits, so the later windows are not checked once one returns true.
		return CharacterWin.CheckStates () || SkateWin.CheckStates () || SuperPowerWin.CheckStates () || UAVWin.CheckStates ();
	}

	void SaleAndDailyPop ()
	{
		// While these GlobalData flags stay set, later Show calls do not open the same popup
		// again.
		if (PlayerDataManager.ShouldShowSale () && !GlobalData.ShowSale) {
			UIManager.instance.ShowPopWin (UIManager.instance.saleWin);
			GlobalData.ShowSale = true;
		}

		if (PlayerDataManager.instance.playerData.shouldShowDaily && !GlobalData.ShowDaily && AndroidController.GetLoginDay () >= 0) {
			UIManager.instance.ShowPopWin (UIManager.instance.dialyRewardWin);
			GlobalData.ShowDaily = true;
		}
	}

	void CheckSaleAndDaily ()
	{
		if (!PlayerDataManager.ShouldShowSale ()) {
			gameView.sale.SetActiveRecursively (false);
		} else {
			// The sale countdown ends 48 hours after the enter tick.
			gameView.countDown.StartShow (gameObject, PlayerDataManager.GetEnterTick ().AddHours (48));
		}
		if (!PlayerDataManager.instance.playerData.shouldShowDaily) {
			gameView.login.SetActiveRecursively (false);
		}
	}

	public override void Hide ()
	{
		// Done before the base hide so the main camera's UICamera stops handling input until Show
		// enables it again.
		Camera.main.GetComponent<UICamera>().enabled = false;
		base.Hide ();
	}

	//escape the window
	public override void OnEscape ()
	{
		if (TutorialBox.isShowingTutorial) {
			return;
		} else {
			UIManager.instance.ChangeToNextWin (UIManager.instance.playWin);
		}
	}

	public void Setting (GameObject go)
	{
		FlurryManager.Function("Setting");
		UIManager.instance.ShowPopWin (UIManager.instance.settingWin);
	}

	public void Mission (GameObject go)
	{
		FlurryManager.Function("Missions");
		UIManager.instance.ShowPopWin (UIManager.instance.dailyMissionWin);
	}

	public void Login (GameObject go)
	{
		UIManager.instance.ShowPopWin (UIManager.instance.dialyRewardWin);
	}

	public void Sale (GameObject go)
	{
		UIManager.instance.ShowPopWin (UIManager.instance.saleWin);
	}

	public void Shop (GameObject go)
	{
		UIManager.instance.ShowPopWin (UIManager.instance.shopWin);
	}

	public void Back (GameObject go)
	{
		UIManager.instance.ChangeToNextWin (UIManager.instance.playWin);
	}

	public void Character (GameObject go)
	{
		FlurryManager.Function("Character");
		UIManager.instance.ChangeToNextWin (UIManager.instance.characterWin);
	}

	public void Staging (GameObject go)
	{
		FlurryManager.Function("Staging");
		UIManager.instance.ChangeToNextWin (UIManager.instance.boxesWin);
	}

	public void EndlessMode (GameObject go)
	{
		FlurryManager.Function("EndlessMode");
		// levelStar is zero-based, so index 6 holds level 7; without a star, only the tip is shown
		// and no scene loads.
		if (PlayerDataManager.instance.playerData.levelStar[6] < 1) {
			UIManager.instance.ShowTips ("Complete level 7 to unlock ENDLESS MODE!", 400, 1);
			return;
		}
		Hide();
		GlobalData.startGameMode = GameMode.EndlessMode;
		Loading.nextLevel = GlobalDefine.Game_Scene;
		Application.LoadLevel(GlobalDefine.Loading_Scene);
	}
	
	public override void ChildWinBack (WindowBase child)
	{
		base.ChildWinBack (child);
		// After the rate dialog closes, a full Show runs so the next popup in the chain can open;
		// other children only refresh the buttons and badges.
		if (child == UIManager.instance.dialogWin) {
			Show();
			return;
		}
		CheckSaleAndDaily ();
		CheckRedSign ();
	}
}
