/*
 * Runs the title window. The first Show hides the platform loading screen after 0.5 s; each Show
 * plays any pending fullscreen ad and sets the more-games dot. Play is ignored until that loading
 * screen is gone; on the first entry it loads level 1 directly, and otherwise it switches to the
 * main window. Hide fades to black and finishes 0.3 s later.
 */
using UnityEngine;

public class PlayWin : WindowBase {

	internal PlayWinView gameView;
	
	private bool isFirst;
	
	public override void Show ()
	{
		base.Show ();
		if (PlayerDataManager.isFirstEnter) {
			// Clearing the shared flag here means MainWin.Show later sees it as false.
			isFirst = true;
			PlayerDataManager.isFirstEnter = false;
		}
		DailyMissionWin.CheckDailyMission ();
		ShowAd();
		ShowMoreGameDot();
		PlayWin3D.instance.Show();
		if (!hasHideLoading) {
			Invoke ("_HideLoading", 0.5f);
		}
	}
	
	/// <summary>
	/// Static, so the loading screen is hidden only on the first Show while the app runs.
	/// </summary>
	static bool hasHideLoading = false;	//hide loading box while opened first time.
	
	void _HideLoading()
	{
		AndroidController.HideLoading();
		hasHideLoading = true;
	}
	
	public override void Hide ()
	{
		UIManager.instance.cameraFade.FadeToBlack(0.3f);
		// isHiding makes escape do nothing until _Hide finishes the fade.
		isHiding = true;
		Invoke("_Hide", 0.3f);
	}
	
	void _Hide()
	{
		base.Hide();
		isHiding = false;
		PlayWin3D.instance.Hide();
		UIManager.instance.cameraFade.FadeToLight(0.2f);
	}
	
	void ShowMoreGameDot ()
	{
		if (AndroidController.IsConnectServer() && !PlayerDataManager.instance.playerData.hasShowRedDot && !isFirst) {
			gameView.redDot.enabled = true;
		} else {
			gameView.redDot.enabled = false;
		}
	}
	
	void ShowAd()
	{
		if (GlobalData.ShowAd) {
			AndroidController.showFullScreenSmall();
			GlobalData.ShowAd = false;
		}
	}

	protected override void Register ()
	{
		gameView = (PlayWinView)view;
		UIEventListener.Get(gameView.playButton).onClick += Play;
		UIEventListener.Get(gameView.moreGamesButton).onClick += MoreGame;
	}
	
	public override void OnEscape()
	{
		if (isHiding) {
			return;
		}
		UIManager.instance.ShowPopWin(UIManager.instance.exitWin);
	}
	
	public void Play(GameObject go)
	{
		FlurryManager.Function("Play");
		if (!hasHideLoading) {
			return;
		}
		if (isFirst) {
			FlurryManager.Tutorial(1);
			GlobalData.SelectedLevelIndex = 1;
			Loading.nextLevel = GlobalDefine.Game_Scene;
			Application.LoadLevel (GlobalDefine.Loading_Scene);
			if (isShowFeatureView) {
				AndroidController.hideFeatureView();	//hide back button
			}
		} else {			
			UIManager.instance.ChangeToNextWin (UIManager.instance.mainWin);
		}
	}
	
	public void MoreGame(GameObject go)
	{
		FlurryManager.Function("MoreGame");
		// The dot counts as seen only when the server is reachable; ShowMoreGameDot then refreshes
		// it.
		if (AndroidController.IsConnectServer())
			PlayerDataManager.instance.playerData.hasShowRedDot = true;
		AndroidController.showMoreGames ();
		
		ShowMoreGameDot();
	}
}
