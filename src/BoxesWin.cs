/*
 * Manages four chest slots stored in PlayerData. Slots 0 to 2 each hold a count in chestNum and an
 * unlock deadline in chestTime, while slot 3 is a free chest driven only by chestTime[3]. Show,
 * Unlock, Open and ChestFinishCountDown redraw a slot through SetChest or SetFreeChest, which
 * choose the shop, unlock, open or countdown state from the stored count and time. Times are
 * written as yyyy-MM-dd HH:mm:ss strings and parsed back against local DateTime.Now. The static
 * CheckBoxes overloads read the same data without a view, and both store a free-chest time twelve
 * hours ahead if none exists. Register must run first, because it sets gameView for every handler.
 */
using UnityEngine;

public class BoxesWin : WindowBase 
{
	/// <summary>
	/// 0, 00:15:00
	/// 1, 03:00:00
	/// 2, 08:00:00
	/// 3, 12:00:00
	/// </summary>
	public double[] chestTimeInHour = {0.25, 3d, 8d, 12d};

	internal BoxesWinView gameView;

	public override void Show()
	{
		base.Show();
		
		// Only the three counted slots go through SetChest; slot 3 is drawn separately just below.
		for(int i = 0; i < 3; i++)
		{
			SetChest(i);
		}

		SetFreeChest();

		if(TutorialBox.isShowingTutorial == true)
		{
			if(PlayerDataManager.ShouldShowBoxTutorial == true)
			{
				TutorialBox.instance.OnBoxClick();

				// Finds the first slot holding at least one chest, so the tutorial points at that
				// slot's unlock button.
				int index = 0;
				for(index = 0; index < PlayerDataManager.instance.playerData.chestNum.Length; index ++)
				{
					if(PlayerDataManager.instance.playerData.chestNum[index] > 0)
					{
						break;
					}
				}
				TutorialBox.instance.ShowBoxWin(this.gameView.chestItem[index].unlockBt);
			}
		}
	}
	
	/// <summary>
	/// Returns true as soon as a held chest is unstarted or past its deadline, or the free chest is
	/// due. If the free-chest time is empty, this check writes a new time twelve hours ahead into
	/// PlayerData and that chest does not count as due.
	/// </summary>
	public static bool CheckBoxes()
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		string timeStr = null;
		System.DateTime dt;
		int count = 0;
		for(int i = 0; i < 3; i ++)
		{
			count = pd.chestNum[i];
			if(count <= 0)
			{
				continue;
			}

			timeStr = pd.chestTime[i];
			// A held chest with no stored time has not been started, and it counts as needing
			// attention.
			if(string.IsNullOrEmpty(timeStr) == true)
			{
				return true;
			}
			
			dt = System.DateTime.Parse(timeStr);
			if(dt <= System.DateTime.Now)
			{
				return true;
			}
		}

		timeStr = pd.chestTime[3];
		if(string.IsNullOrEmpty(timeStr) == true)
		{
			dt = System.DateTime.Now.AddHours(12f);
			pd.chestTime[3] = dt.ToString("yyyy-MM-dd HH:mm:ss");
		}
		else
		{
			dt = System.DateTime.Parse(timeStr);
			if(dt <= System.DateTime.Now)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Runs the same checks as the overload above and also reports, in leftTime, the fewest minutes
	/// left on any running timer. hasBox is set only for an unstarted chest; otherwise it keeps its
	/// value. Example: slot 1 finishing in 30 minutes and the free chest in 90 returns false with
	/// leftTime 30.
	/// </summary>
	public static bool CheckBoxes(ref bool hasBox, ref double leftTime)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		string timeStr = null;
		System.DateTime dt;
		int count = 0;

		// Sentinel start value, so any real remaining time is smaller and replaces it.
		leftTime = 1000000d;

		for(int i = 0; i < 3; i ++)
		{
			count = pd.chestNum[i];
			if(count <= 0)
			{
				continue;
			}

			timeStr = pd.chestTime[i];
			if(string.IsNullOrEmpty(timeStr) == true)
			{
				hasBox = true;
				return true;
			}
			
			dt = System.DateTime.Parse(timeStr);
			if(dt <= System.DateTime.Now)
			{
				leftTime = 0;
				return true;
			}

			double minutesLeft = (dt - System.DateTime.Now).TotalMinutes;
			if(minutesLeft < leftTime) leftTime = minutesLeft;
		}

		timeStr = pd.chestTime[3];
		if(string.IsNullOrEmpty(timeStr) == true)
		{
			dt = System.DateTime.Now.AddHours(12f);
			pd.chestTime[3] = dt.ToString("yyyy-MM-dd HH:mm:ss");
		}
		else
		{
			dt = System.DateTime.Parse(timeStr);
			if(dt <= System.DateTime.Now)
			{
				leftTime = 0;
				return true;
			}

			double minutesLeft = (dt - System.DateTime.Now).TotalMinutes;
			if(minutesLeft < leftTime) leftTime = minutesLeft;
		}

		// A value still near the sentinel means no timer was running, and that case is reported as
		// -10.
		if(leftTime > 999999d)
		{
			leftTime = -10;
		}
		
		return false;
	}

	/// <summary>
	/// Chooses the view for a counted slot. With no chest held it shows the shop button; with a
	/// chest but no time it shows unlock; past the deadline it shows open; otherwise it counts down
	/// to the stored time.
	/// </summary>
	private void SetChest(int i)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		string timeStr = null;
		System.DateTime dt;
		int count = pd.chestNum[i];
		if(count == 0)
		{
			this.gameView.chestItem[i].SetShop();
		}
		else
		{
			timeStr = pd.chestTime[i];
			if(string.IsNullOrEmpty(timeStr) == true)
			{
				this.gameView.chestItem[i].SetUnlock(count);
			}
			else
			{
				dt = System.DateTime.Parse(timeStr);
				if(dt <= System.DateTime.Now)
				{
					this.gameView.chestItem[i].SetOpen(count);
				}
				else
				{
					this.gameView.chestItem[i].SetLeftTime(dt, count);
				}
			}
		}
	}

	/// <summary>
	/// The free chest is never unlocked by hand, so it shows only open or a countdown. An empty
	/// time is first set twelve hours ahead and saved.
	/// </summary>
	private void SetFreeChest()
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		string timeStr = null;
		System.DateTime dt;

		timeStr = pd.chestTime[3];
		if(string.IsNullOrEmpty(timeStr) == true)
		{
			dt = System.DateTime.Now.AddHours(12f);
			pd.chestTime[3] = dt.ToString("yyyy-MM-dd HH:mm:ss");
		}
		else
		{
			dt = System.DateTime.Parse(timeStr);
		}
		
		if(dt <= System.DateTime.Now)
		{
			this.gameView.chestItem[3].SetOpen(0);
		}
		else
		{
			this.gameView.chestItem[3].SetLeftTime(dt, 0);
		}
	}

	protected override void Register ()
	{
		gameView = ((BoxesWinView)view);
		
		UIEventListener.Get(gameView.back).onClick 			+= Back;
		
		UIEventListener.Get(gameView.character).onClick 	+= Character;
		
		UIEventListener.Get(gameView.shop).onClick 			+= Shop;
		
		UIEventListener.Get(gameView.endlessMode).onClick 	+= EndlessMode;

		UIEventListener.Get(gameView.addGemBt).onClick 		+= GemAddOnClik;

		// Slot 3 gets only an open handler; shop and unlock are bound for slots 0 to 2.
		for(int i = 0; i < 4; i++)
		{
			if(i != 3)
			{
				UIEventListener.Get(gameView.chestItem[i].shopBt).onClick 		+= ItemShop;
			}

			if(i != 3)
			{
				UIEventListener.Get(gameView.chestItem[i].unlockBt).onClick 	+= Unlock;
			}
			
			UIEventListener.Get(gameView.chestItem[i].openBt).onClick 			+= Open;
		}
	}

	public void ItemShop(GameObject go)
	{
		ShopWin.isInShop = false;
		ShopWin.position = ShopWin.Chest_Position;
		UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
	}

	/// <summary>
	/// Finds the slot by comparing the clicked object with each unlock button. It then stores now
	/// plus that slot's hours as the deadline and redraws the slot. Example: slot 2 clicked at
	/// 10:00 stores 18:00 the same day.
	/// </summary>
	public void Unlock(GameObject go)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		for(int i = 0; i < 4; i++)
		{
			if(gameView.chestItem[i].unlockBt == go)
			{
				if(i == 3)
				{
					Debug.LogError("Unlock free!!!");
				}
				else
				{
					System.DateTime dt = System.DateTime.Now.AddHours(chestTimeInHour[i]);
					pd.chestTime[i] = dt.ToString("yyyy-MM-dd HH:mm:ss");

					SetChest(i);
				}

				break;
			}
		}
	}

	/// <summary>
	/// The free chest restarts its twelve-hour timer and passes box 1 to OpenBoxWin. A counted slot
	/// clears its time and loses one chest, so the next chest starts unstarted, and passes slot
	/// plus one. The popup is shown only after the data changes.
	/// </summary>
	public void Open(GameObject go)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		for(int i = 0; i < 4; i++)
		{
			if(gameView.chestItem[i].openBt == go)
			{
				FlurryManager.ChestOpen(i + 1);

				if(i == 3)
				{
					System.DateTime dt = System.DateTime.Now.AddHours(12f);
					pd.chestTime[3] = dt.ToString("yyyy-MM-dd HH:mm:ss");
					SetFreeChest();
					
					OpenBoxWin.SetBox(1, true);
				}
				else
				{
					pd.chestTime[i] = string.Empty;
					pd.chestNum[i] --;
					SetChest(i);

					OpenBoxWin.SetBox(i + 1, true);
				}
				
				UIManager.instance.ShowPopWin(UIManager.instance.openBoxWin);
				break;
			}
		}
	}

	public override void OnEscape()
	{
		// While the tutorial is showing, escape does nothing.
		if(TutorialBox.isShowingTutorial == true) return;

		UIManager.instance.ChangeToNextWin(UIManager.instance.mainWin);
	}

	public void Shop(GameObject go)
	{
		UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
	}

	public void Back(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.mainWin);
	}

	public void Character(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.characterWin);
	}

	public void EndlessMode(GameObject go)
	{
		// Endless mode needs at least one star on levelStar[6], the seventh level.
		if(PlayerDataManager.instance.playerData.levelStar[6] < 1)
		{
			UIManager.instance.ShowTips("Complete level 7 to unlock!", 200, 1f);
			return;
		}

		GlobalData.startGameMode = GameMode.EndlessMode;
		Loading.nextLevel = GlobalDefine.Game_Scene;
		Application.LoadLevel(GlobalDefine.Loading_Scene);
	}

	public void ChestFinishCountDown(int index)
	{
		// Slot 3 is the free chest, which has no count in chestNum.
		if(index == 3)
		{
			SetFreeChest();
		}
		else
		{
			SetChest(index);
		}
	}
	
	public void GemAddOnClik(GameObject go)
	{
		UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
	}
}
