/*
 * Runs the exit confirmation: yes quits the application, no hides the window. While shown it polls
 * every 0.2 s whether the small ad is visible and moves its upper and lower parts between two
 * layouts to fit. Hide stops the polling and hides any ad.
 */
using UnityEngine;

public class ExitWin : WindowBase
{
	internal ExitView gameView;
	
	public bool showingAD = false;
	
	public ExitWin()
	{
	}
	
	public override void Hide()
	{
		base.Hide();
		if(AndroidController.isFullScreenSmallShowing())
		{
			AndroidController.hideExitSmall();
		}
		// Without cancelling, the polling would keep running after the window hides.
		CancelInvoke("CheckUpdate");
	}
	
	protected override void Register ()
	{
		base.Register ();
		
		gameView = (ExitView)view;
		
		UIEventListener.Get(gameView.yesBt).onClick += YesBtOnClick; 
		UIEventListener.Get(gameView.noBt).onClick += NoBtOnClick; 
		UIEventListener.Get(gameView.moreGameBt).onClick += MoregameBtOnClick; 
	}
	
	public override void Show ()
	{
		base.Show ();
		AndroidController.showExitSmall();
		
		InvokeRepeating("CheckUpdate", 0f, 0.2f);
	}
	
	void CheckUpdate()
	{
	
		// showingAD makes each layout change happen once per ad show or hide, not on every poll.
		if(!showingAD && AndroidController.isFullScreenSmallShowing())
		{
			showingAD = true;
			ShowWithAd();
		}
		if(showingAD && !AndroidController.isFullScreenSmallShowing())
		{
			showingAD = false;
			ShowWithoutAd();
		}
	}
	
	void ShowWithAd()
	{
		gameView.upObj.localPosition = new Vector3(0, 257.6f, 0);
		gameView.lowerObj.localPosition = new Vector3(0, 0, 0);
	}
	
	void ShowWithoutAd()
	{
		gameView.upObj.localPosition = new Vector3(0, 96.2f, 0);
		gameView.lowerObj.localPosition = new Vector3(0, 251.2f, 0);
	}
	
	public void YesBtOnClick(GameObject go)
	{
		Application.Quit();
	}
	
	public void NoBtOnClick(GameObject go)
	{
		Hide();
	}
	
	public void MoregameBtOnClick(GameObject go)
	{
		AndroidController.showMoreGames();
	}
}
