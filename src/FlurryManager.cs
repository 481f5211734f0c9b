/*
 * Static reporting helpers: each method turns a game event into one call to
 * AndroidController.FlurryLog. It passes an event name and, for most, a single key and value, with
 * numbers converted by ToString. The level methods differ only in event name and all report under
 * the key Level. None of the methods keeps state or returns a value.
 */
using UnityEngine;

public class FlurryManager
{
    public static void CPULog()
    {
        // Sends the processor description from SystemInfo as the value.
        AndroidController.FlurryLog("CPU", "Type", SystemInfo.processorType);
    }

	public static void Tutorial(int step)
	{
		AndroidController.FlurryLog("Tutorial", "Step", step.ToString());
	}

	public static void PlayLevel(int lv)
	{
		AndroidController.FlurryLog("Level_start", "Level", lv.ToString());
	}
	public static void PlayLevelFirstWin(int lv)
	{
		AndroidController.FlurryLog("Level_firstwin", "Level", lv.ToString());
	}
	public static void PlayLevelFirst(int lv)
	{
		AndroidController.FlurryLog("Level_firstplay", "Level", lv.ToString());
	}


	public static void PlayLevelWin(int lv)
	{
		AndroidController.FlurryLog("Level_win", "Level", lv.ToString());
	}

	public static void PlayLevelFail(int lv)
	{
		AndroidController.FlurryLog("Level_fail", "Level", lv.ToString());
	}

	public static void PlayLevelRetry(int lv)
	{
		AndroidController.FlurryLog("Level_retry", "Level", lv.ToString());
	}

	public static void PlayLevelExit(int lv)
	{
		AndroidController.FlurryLog("Level_exit", "Level", lv.ToString());
	}
	public static void PlayLevelNext(int lv)
	{
		AndroidController.FlurryLog("Level_next", "Level", lv.ToString());
	}

	public static void PlayLevelStar(int lv)
	{
		AndroidController.FlurryLog("Level_star", "Level", lv.ToString());
	}


	public static void PlayEndlessMode()
	{
		// Passes only an event name, with no key or value.
		AndroidController.FlurryLog("Endless");
	}

	/// <summary>
	/// Reduces a time to one of four labels: below 1 gives "1", 1 to 4 give "1-5", 5 to 9 give
	/// "5-10", and 10 or more give "&gt;10". For example, 7 reports "5-10".
	/// </summary>
	public static void PlayEndlessModeTime(int time)
	{
		string timeperiod = string.Empty;
		if (time < 1)
		{
			timeperiod = "1";
		}
		else if (time < 5)
		{
			timeperiod = "1-5";
		}
		else if (time < 10)
		{
			timeperiod = "5-10";
		}
		else
			timeperiod = ">10";
		
		
		AndroidController.FlurryLog("Endless_time", "time", timeperiod);
	}

	public static void BuyCharacter()
	{
		AndroidController.FlurryLog("Character");
	}
	public static void BuySkate(int i)
	{
		AndroidController.FlurryLog("Skate", "SkateID", i.ToString());
    }

    public static void SkateLvUp(int skateID,int lv)
    {
        // Unlike most methods, the skate's ID itself is the key and the level is its value, so
        // each skate reports under its own key.
        AndroidController.FlurryLog("SkateLevelUP", skateID.ToString(), lv.ToString());
    }

	public static void UAVLvUp(int lv)
	{
        AndroidController.FlurryLog("UAV", "Level", lv.ToString());
    }

	public static void SuperpwerLvUp(int lv)
	{
        AndroidController.FlurryLog("Superpower", "Level", lv.ToString());
    }
	/// <summary>
	/// 打开道具面板
	/// </summary>
	/// <param name="id"></param>
	public static void OpenItem(int id)
	{
		AndroidController.FlurryLog("OpenItem", "ID", id.ToString());
	}
	/// <summary>
	/// 更新道具
	/// </summary>
	/// <param name="ID"></param>
	public static void BoostUpdate(int ID,int lv)
	{
		// Same pattern as SkateLvUp: the ID is the key and the level is the value.
		AndroidController.FlurryLog("Boosts", ID.ToString(), lv.ToString());
	}

	public static void ItemBuy(int ID)
	{
		AndroidController.FlurryLog("ItemBuyNumber", "ItemBuy", ID.ToString());
	}

	public static void Buy(string goodID)
	{
		AndroidController.FlurryLog("Buy", "good", goodID);
	}

	public static void ChestGet(int id)
	{
		//宝箱的类型
		AndroidController.FlurryLog("ChestGet","Type", id.ToString());
	}

	public static void ChestOpen(int id)
	{
		//宝箱的类型
		AndroidController.FlurryLog("ChestOpen", "Type", id.ToString());

		
	}


	
	/// <summary>
	/// 功能
	/// </summary>
	/// <param name="name"></param>
	public static void Function(string name)
	{
		AndroidController.FlurryLog("Funcion", "Name", name);
	}

	/// <summary>
	/// 任务
	/// </summary>
	/// <param name="lv"></param>
	public static void Task(int lv)
	{
		AndroidController.FlurryLog("Task", "level", lv.ToString());
	}

	public static void DailyTask()
	{
		AndroidController.FlurryLog("DailyTask");
	}
	/// <summary>
	/// 限时优惠
	/// </summary>
	/// <param name="type"></param>
	public static void LTO(string type)
	{
		AndroidController.FlurryLog("LTO", "Type", type);

	}

	/// <summary>
	/// 查看更多游戏
	/// </summary>
	public static void MoreGame()
	{
		// MoreGame, DailyBonus and AddShow share the event name View and differ by key; here the
		// value repeats the key.
		AndroidController.FlurryLog("View", "MoreGame", "MoreGame");
	}
	/// <summary>
	/// 每日奖励
	/// </summary>
	/// <param name="day"></param>
	public static void DailyBonus(int day)
	{
		// The day number is the value under the Dailybonus key.
		AndroidController.FlurryLog("View", "Dailybonus", day.ToString());
	}
	/// <summary>
	/// 广告奖励
	/// </summary>
	/// <param name="day"></param>
	public static void AddShow(int day)
	{
		AndroidController.FlurryLog("View", "Adsshow", "Adsshow");
	}
}
