// Stand-in for the phone's native bridge (ads, billing, analytics, notifications and the login-day
// server): written for this project. Calls are logged; purchases are answered unpaid (no success call
// ever comes from here); the rewarded ad completes and calls back by message; the login-day server
// answers from this machine's date.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidController
{
	public static bool isAdfree;
	public static bool canShowUnityAds = true;
	public static bool isUnityAdReady = true;
	// Every line logged, for a reader (the tests) to check what reached the bridge.
	public static readonly List<string> Calls = new List<string>();

	static void Log(string line)
	{
		Calls.Add(line);
		Debug.Log("[Platform] " + line);
	}

	public static void FlurryLog(string eventName) { Log("Flurry " + eventName); }
	public static void FlurryLog(string eventName, string key, string value) { Log("Flurry " + eventName + " " + key + "=" + value); }
	public static void SetAlarm(bool preMailIsOK, int loginDayMinutes, int freeBoxMinutes, int saleMinutes)
	{
		Log("SetAlarm mail=" + preMailIsOK + " loginDay=" + loginDayMinutes + "min freeBox=" + freeBoxMinutes + "min sale=" + saleMinutes + "min");
	}
	public static void showFeatureView(Enum pos) { Log("showFeatureView " + pos); }
	public static void hideFeatureView() { Log("hideFeatureView"); }
	public static void showFullScreenSmall() { Log("showFullScreenSmall"); }
	public static bool isFullScreenSmallShowing() { return false; }
	public static void showExitSmall() { Log("showExitSmall"); }
	public static void hideExitSmall() { Log("hideExitSmall"); }
	public static void showMoreGames() { Log("showMoreGames"); }
	public static void Rating() { Log("Rating"); }
	public static void HideLoading() { Log("HideLoading"); }
	public static void buyGood(int goodID) { buyGood(goodID.ToString()); }
	public static void buyGood(string goodID) { Log("buyGood " + goodID + " unpaid"); }
	public static bool CheckUnityAdReady() { return isUnityAdReady; }
	public static void PlayUnityAd()
	{
		Log("PlayUnityAd completed");
		Engine.SendToAll("AfterWatchAd");
	}

	// The login-day server: the day of a seven-day round counted from the first day asked, or -1
	// when today's bonus was taken already.
	public static bool IsConnectServer() { return true; }
	static string DayFile { get { return System.IO.Path.Combine(Application.persistentDataPath, "loginday.txt"); } }
	static DateTime[] ReadDays()
	{
		DateTime first = DateTime.Today, taken = DateTime.MinValue;
		if (System.IO.File.Exists(DayFile))
		{
			string[] parts = System.IO.File.ReadAllText(DayFile).Split(' ');
			first = DateTime.Parse(parts[0]);
			taken = DateTime.Parse(parts[1]);
		}
		return new DateTime[] { first, taken };
	}
	static void WriteDays(DateTime first, DateTime taken)
	{
		System.IO.File.WriteAllText(DayFile, first.ToString("yyyy-MM-dd") + " " + taken.ToString("yyyy-MM-dd"));
	}
	public static int GetLoginDay()
	{
		DateTime[] d = ReadDays();
		if (!System.IO.File.Exists(DayFile)) WriteDays(d[0], d[1]);
		if (d[1] == DateTime.Today) return -1;
		return (int)(DateTime.Today - d[0]).TotalDays % 7;
	}
	public static void OnGetBonus()
	{
		DateTime[] d = ReadDays();
		WriteDays(d[0], DateTime.Today);
		Log("OnGetBonus");
	}
}

// The iPhone bridge: the scripts call it only under UNITY_IPHONE, which this build does not define.
public class IOSController
{
	public static void buyGood(int goodID) { AndroidController.buyGood(goodID); }
	public static void hideFeatureView() { AndroidController.hideFeatureView(); }
}

// The native plug-in's namespace, which AlarmManager imports; the scripts call nothing in it.
namespace boxdata { public static class Plugin { } }
