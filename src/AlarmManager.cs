/*
 * Computes minute delays for three reminders, plus a mail flag, and passes them to
 * AndroidController.SetAlarm; OnApplicationQuit calls it as the app exits.
 */
using UnityEngine;

using System;
using boxdata;

// class - AlarmManager
public class AlarmManager : MonoBehaviour {

	// method - SetAlarm
	public static void SetAlarm() {

		double loggineDayAfter = 0;
		bool preMailIsOK = false;
		BoxesWin.CheckBoxes (ref preMailIsOK, ref loggineDayAfter);

		double freeboxAfter = 0;
		// Before 08:00 the free box waits for today's 08:00; otherwise today plus 32 hours is
		// tomorrow's 08:00, so at 14:00 the delay is 1080 minutes.
		if (DateTime.Now.Hour < 8)
		{
			DateTime tmpFree = DateTime.Today.AddHours (8);
			freeboxAfter = (tmpFree - DateTime.Now).TotalMinutes;
		}
		else
		{
			DateTime tmpFree = DateTime.Today.AddHours (32);
			freeboxAfter = (tmpFree - DateTime.Now).TotalMinutes;
		}

		// 优惠礼包
		double saleAfter = 0;
		if(PlayerDataManager.instance.playerData.shouldShowSale)
		{
			DateTime hasShowDateTime = DateTime.Parse(PlayerPrefs.GetString("EnterTick"));
			DateTime targetDateTime = hasShowDateTime.AddHours(44);
			if (targetDateTime > DateTime.Now) {
				saleAfter = (targetDateTime - DateTime.Now).TotalMinutes;
			}
		}
		// The 0.1 added before each int cast keeps a value such as 59.97 from truncating to 59;
		// saleAfter stays 0 when the sale is off or its 44 hours have passed.
		AndroidController.SetAlarm (preMailIsOK, (int)(loggineDayAfter + 0.1), (int)(freeboxAfter + 0.1), (int)(saleAfter + 0.1));
	}

	// method - OnApplicationQuit
	private void OnApplicationQuit() {

		SetAlarm ();
	}
}
