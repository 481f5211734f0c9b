/*
 * Shows a seven-day login reward chart and pays the day's reward. Show marks the checked days from
 * the server's login day when connected, otherwise from PlayerDataManager.LastCheckDay. Collect
 * pays by day, records LastCheckDay, animates that day's check and hides the window two seconds
 * later.
 */
using UnityEngine;

public class DailyRewardWin :WindowBase
{
	
	internal DailyRewardView gameView;
	bool IsCollected = false;
	
	public DailyRewardWin()
	{
	}
	
	protected override void Register ()
	{
		base.Register ();
				
		gameView = (DailyRewardView)view;
		// reward
		UIEventListener.Get(gameView.collectBt).onClick += new UIEventListener.VoidDelegate(Collect);	
		UIEventListener.Get(gameView.closeBt).onClick += new UIEventListener.VoidDelegate(Close);	
	}
	
	public override void Show()
	{
		base.Show();
		
		if(AndroidController.IsConnectServer())
		{
			int day = AndroidController.GetLoginDay();
			
			// A negative login day means no reward is ready, so the stored last checked day is
			// shown.
			if(day<0)
			{
				gameView.ShowCheck(PlayerDataManager.LastCheckDay);
			}else 
			{
				gameView.ShowCheck(day-1);
			}
		}else{
			gameView.ShowCheck(PlayerDataManager.LastCheckDay);
		}
		
		GlobalData.ShowDaily = true;
	}
	
	public void Collect(GameObject go)
	{
		// 没有网络连接
		if(!AndroidController.IsConnectServer())
		{
			UIManager.instance.ShowTips("No Network!", 200, 1.0f);
			return ;
		}
		
		
		int day = AndroidController.GetLoginDay();
		// not ready
		if(day<0)
		{
			UIManager.instance.ShowTips("Not Ready!", 200, 1.0f);
			return ;
		}
		FlurryManager.DailyBonus(day+1);
		// Get Reward!!!
		PlayerData pd = PlayerDataManager.instance.playerData;
		// day is zero-based, so day 0 pays case 1, 500 coins, and day 6 pays case 7.
		switch(day+1)
		{
		case 1:
			PlayerDataManager.instance.CoinNum += 500;
			break;
		case 2:
			pd.shopStartItems[0]  += 2;
			break;
		case 3:
			PlayerDataManager.instance.CoinNum += 1000;
			break;
		case 4:
			PlayerDataManager.instance.GemNum += 5;
			break;
		case 5:
			pd.shopStartItems[2]  += 2;
			break;
		case 6:
			PlayerDataManager.instance.CoinNum += 2000;
			break;
		case 7:
			pd.hasBoughtSkates[5] = true;
			FlurryManager.BuySkate(6);
			break;
		}
		
		
		// reward Toast
		UIManager.instance.ShowTips("Get Reward!", 200, 1.0f);
		
		AndroidController.OnGetBonus();
		
		// set Checked
		PlayerDataManager.LastCheckDay = day;
		
		PlayTween(day);
		
		// After the seventh day's reward the daily window is flagged not to show again.
		if(day == 6)
		{
			PlayerDataManager.instance.playerData.shouldShowDaily = false;
		}
		
		Invoke("Hide", 2.0f);
	}
	
	public void PlayTween(int day)
	{
		// Every tweener on that day's check is enabled before the check is activated.
		UITweener[] tweens = gameView.check[day].GetComponents<UITweener>();
		
		for(int i=0; i<tweens.Length; i ++)
		{
			tweens[i].enabled = true;
		}
		
		gameView.check[day].active = true;
	}
	
	public void Close(GameObject go)
	{
		Hide();
	}
}
