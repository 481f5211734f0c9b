// The menus: hub, level map, briefing, settings, dialogs, login reward, sale, info, chest tutorial.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static PlayerData Data { get { return PlayerDataManager.instance.playerData; } }
	static UIManager UI { get { return UIManager.instance; } }

	/// <summary>
	/// Takes the screen's second line, the one these tests compare whole, e.g. "windows: MainWin,
	/// DailyRewardWin, SaleWin". A screen of one line would throw IndexOutOfRangeException.
	/// </summary>
	static string Windows(Play p) { return p.Screen().Split('\n')[1]; }

	[Fact]
	public void HubShowsOnePopupAtATimeInPriorityOrder()
	{
		// The star on level 1 and the chest in slot 0 are saved before the quit and restart. So
		// the hub opens with the rating dialog, and a chest tutorial waits behind it.
		using (Play p = Play.Returning(d => { d.levelStar[0] = 1; d.chestNum[0] = 1; }))
		{
			p.Do("tap playButton", "wait 1");
			Assert.Equal("windows: MainWin, DialogWin", Windows(p));
			// Declining the dialog brings up the chest tutorial next, not the login and sale
			// popups that the second block gets.
			p.Do("tap noBt");
			Assert.Equal("windows: MainWin", Windows(p));
			Assert.True(TutorialBox.isShowingTutorial);
			Assert.True(UI.mainWin.gameView.redSign[1].enabled);
		}
		// Here GlobalData.ShowLevel and index 2 are set on the restarted game before Play. The hub
		// then opens the briefing printed as "Level 03" in place of the popups.
		using (Play p = Play.Returning(d => d.levelStar[1] = 1))
		{
			GlobalData.ShowLevel = true;
			GlobalData.SelectedLevelIndex = 2;
			p.Do("tap playButton", "wait 1");
			Assert.Equal("windows: MainWin, MissionWin", Windows(p));
			Assert.Contains("title: Level 03", p.Screen());
			// After the briefing closes, a second entry through playButton no longer shows a
			// briefing. It stacks the login reward and sale popups together.
			p.Do("tap closeBt", "key Escape", "wait 1", "tap playButton", "wait 1");
			Assert.Equal("windows: MainWin, DailyRewardWin, SaleWin", Windows(p));
		}
	}

	[Fact]
	public void HubButtonsOpenTheirScreensAndEndlessModeIsLocked()
	{
		using (Play p = Play.Returning())
		{
			// Both popups have a button named closeBt, so the view name before the slash picks
			// one. With no stars, endless mode only gives a tip.
			p.Do("tap playButton", "wait 1", "tap DailyRewardView/closeBt", "tap SaleView/closeBt", "tap endlessMode");
			Assert.Contains("tipsLabel: Complete level 7 to unlock ENDLESS MODE!", p.Screen());
			// Each hub button opens its window over MainWin. Escape closes it, so every pass
			// starts from MainWin alone.
			foreach (var (button, win) in new (string, string)[] { ("setting", "SettingWin"), ("missions", "DailyMissionWin"), ("login", "DailyRewardWin"), ("sale", "SaleWin") })
			{
				p.Do("tap " + button);
				Assert.Equal("windows: MainWin, " + win, Windows(p));
				p.Do("key Escape");
			}
			p.Do("tap back", "wait 1");
			Assert.Equal("windows: PlayWin", Windows(p));
			// The character screen leaves the hub: MainWin stops showing, and the log holds the
			// Flurry line naming Character.
			p.Do("tap playButton", "wait 1", "tap character", "wait 1");
			Assert.Contains("Flurry Funcion Name=Character", p.Log);
			Assert.False(UI.mainWin.isShowing);
		}
	}

	[Fact]
	public void LevelMapShowsNumbersStarsLocksAndTheMarkerAndOpensEndlessMode()
	{
		// Levels 1 to 11 get 1, 2, 3 stars in turn (i % 3 + 1), for example level 4 gets 0 % 3 + 1
		// = 1. hasShowRate keeps the rating dialog away.
		using (Play p = Play.Returning(d => { for (int i = 0; i < 11; i++) d.levelStar[i] = i % 3 + 1; d.nextLevel = 12; d.hasShowRate = true; }))
		{
			p.Do("tap playButton", "wait 1");
			// Traced: each starred level prints its number with that many asterisks, the next
			// level 12 gets the '>' marker, and the rest are counted in the parenthesis.
			Assert.Contains("map: 1* 2** 3*** 4* 5** 6*** 7* 8** 9*** 10* 11** >12 (87 locked)", p.Screen());
			// A locked level gives no button, so Do returns the host's "nothing to tap" message
			// instead of failing.
			Assert.Contains("nothing to tap named level13", p.Do("tap level13"));
			// A swipe up scrolls the map by moving the camera toward smaller z.
			float z = Camera.main.transform.position.z;
			p.Do("swipe up", "wait 1");
			Assert.True(Camera.main.transform.position.z < z);
			p.Do("tap level12");
			Assert.Contains("title: Level 12", p.Screen());
			// Level 7 has a star: endless mode opens.
			p.Do("tap MissionView/closeBt", "tap endlessMode");
			Assert.Equal(GameMode.EndlessMode, GlobalData.startGameMode);
			// Endless mode goes through the Loading scene with the start mode already set.
			Assert.Equal(GlobalDefine.Loading_Scene, Application.loadedLevel);
		}
	}

	[Fact]
	public void BriefingShowsTheLevelsMissionsAndPlaysIt()
	{
		// Nine levels have three stars each, so level 10 is open, and level 1's briefing shows a
		// full reward.
		using (Play p = Play.Returning(d => { for (int i = 0; i < 9; i++) d.levelStar[i] = 3; d.hasShowRate = true; }))
		{
			p.Do("tap playButton", "wait 1", "tap level1");
			string s = p.Screen();
			Assert.Contains("contentLabels0: Jump 3 times", s);
			Assert.Contains("contentLabels1: Collect 20 coins", s);
			Assert.Contains("contentLabels2: Score 1500 points", s);
			Assert.Contains("coinLabel: x100", s);
			Assert.True(UI.missionWin.gameView.starTexs[2].active && UI.missionWin.gameView.getRewardMark.active);
			p.Do("tap MissionView/closeBt", "tap level10");
			// The start mode is set as soon as a briefing opens, before Play, so each briefing can
			// be checked just by opening it.
			Assert.Equal(GameMode.FLy, GlobalData.startGameMode);
			p.Do("tap MissionView/closeBt", "tap level7");
			Assert.Contains("contentLabels0: Find Spray Can x2", p.Screen());
			Assert.Equal(GameMode.Running, GlobalData.startGameMode);
			// The two seconds allow for the pass through the Loading scene.
			p.Do("tap playBt", "wait 2");
			Assert.Equal(GlobalDefine.Game_Scene, Application.loadedLevel);
			Assert.Equal(7, GlobalData.SelectedLevelIndex);
		}
	}

	[Fact]
	public void SettingsAreKeptAndFollowedBySound()
	{
		using (Play p = Play.Returning())
		{
			// Music and sound are both turned off and confirmed with okBt. The AudioManager
			// follows at once.
			p.Do("tap playButton", "wait 1", "tap setting", "tap musicBt", "tap soundBt", "tap okBt");
			Assert.False(AudioManager.Instance.music.activeSelf);
			Assert.False(AudioManager.Instance.isSoundOn);
			Assert.Equal(SettingWinView.Sound_Off_Name, UI.settingWin.gameView.soundIcon.spriteName);
			// Quit and Start reuse the same save folder, so the next assertion reads the saved
			// flags and the muted audio that the new start set up from them.
			p.Do("quit");
			p.Start();
			p.Do("wait 1");
			Assert.False(Data.isMusicOn || Data.isSoundOn || AudioManager.Instance.music.activeSelf || AudioManager.Instance.isSoundOn);
			// The waits add up to Returning's four seconds on the title. Leaving by closeBt
			// instead of okBt still applies and keeps the music toggle.
			p.Do("wait 3", "tap playButton", "wait 1", "tap setting", "tap musicBt", "tap closeBt");
			Assert.True(AudioManager.Instance.music.activeSelf && Data.isMusicOn);
		}
	}

	[Fact]
	public void DialogsAnswerYesNoAndClose()
	{
		// One star on level 1 makes the first hub entry ask for a rating.
		using (Play p = Play.Returning(d => d.levelStar[0] = 1))
		{
			p.Do("tap playButton", "wait 1");
			Assert.Contains("rate us 5 stars", p.Screen());
			p.Do("tap yesBt");
			Assert.Contains("[Platform] Rating", p.Log);
			// The flag is set on a yes. Other setups set it beforehand to skip this dialog.
			Assert.True(Data.hasShowRate);
			p.Do("tap DailyRewardView/closeBt", "tap SaleView/closeBt");
			// The static type is set before ShowPopWin, so the window opens as that kind of
			// dialog. The named button then answers it.
			Action<DialogType, string> open = (type, answer) =>
			{
				DialogWin.dialogType = type;
				UI.ShowPopWin(UI.dialogWin);
				p.Do("tap " + answer);
			};
			open(DialogType.NoCoin, "noBt");
			Assert.False(DialogWin.yesClick || UI.dialogWin.isShowing);
			open(DialogType.NoGem, "DialogView/closeBt");
			Assert.False(DialogWin.yesClick || UI.dialogWin.isShowing);
			// On a shortage dialog, yes opens the shop at a scroll position and inShop flag per
			// type: coins at 0, gems at 320, patches at 150 outside the shop. The shop is hidden
			// between passes.
			foreach (var (type, position, inShop) in new[] { (DialogType.NoCoin, 0f, true), (DialogType.NoGem, 320f, true), (DialogType.NoPatch, 150f, false) })
			{
				open(type, "yesBt");
				Assert.True(UI.shopWin.isShowing && ShopWin.position == position && ShopWin.isInShop == inShop);
				UI.shopWin.Hide();
			}
			// Missions is opened under these dialogs, and a yes closes it as well.
			foreach (DialogType type in new[] { DialogType.NoItem, DialogType.NoStar })
			{
				p.Do("tap missions");
				open(type, "yesBt");
				Assert.False(UI.dailyMissionWin.isShowing);
			}
			// Good 12 is answered unpaid by the platform stub, so the double-coin flag stays off.
			open(DialogType.BuyDoubleCoin, "yesBt");
			Assert.Contains("[Platform] buyGood 12 unpaid", p.Log);
			Assert.False(Data.hasBoughtDoubleCoins);
		}
	}

	[Fact]
	public void LoginRewardOncePerDayWithDaysTicked()
	{
		using (Play p = Play.Returning())
		{
			p.Do("tap playButton", "wait 1");
			Assert.False(UI.dialyRewardWin.gameView.check[0].active);
			// Day 0's collect credits 500 coins to an empty save and ticks the day.
			p.Do("tap collectBt");
			Assert.Contains("tipsLabel: Get Reward!", p.Screen());
			Assert.Equal(500, Data.coin);
			Assert.True(UI.dialyRewardWin.gameView.check[0].active);
			// The login window closes by itself after about two seconds, leaving the sale popup.
			p.Do("wait 2.1");
			Assert.Equal("windows: MainWin, SaleWin", Windows(p));
			// A second collect on the same day is refused, and coins and LastCheckDay stay
			// unchanged.
			p.Do("tap SaleView/closeBt", "tap login", "tap collectBt");
			Assert.Contains("tipsLabel: Not Ready!", p.Screen());
			Assert.Equal(500, Data.coin);
			Assert.Equal(0, PlayerDataManager.LastCheckDay);

			// The seventh day (the server's day 6): a board, and the login reward is done with.
			File.WriteAllText(Path.Combine(p.Folder, "loginday.txt"), DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd") + " " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
			// Reopening the window after the file is written shows six days ticked and the seventh
			// unticked.
			p.Do("tap DailyRewardView/closeBt", "tap login");
			Assert.True(UI.dialyRewardWin.gameView.check[5].active && !UI.dialyRewardWin.gameView.check[6].active);
			p.Do("tap collectBt", "wait 2.1");
			// The seventh day gives board 5, turns off shouldShowDaily, stores day 6 and hides the
			// hub's login button.
			Assert.True(Data.hasBoughtSkates[5] && !Data.shouldShowDaily);
			Assert.Equal(6, PlayerDataManager.LastCheckDay);
			Assert.False(UI.mainWin.gameView.login.activeSelf);
		}
	}

	[Fact]
	public void SaleCountsDownAndItsBuyIsAnsweredUnpaid()
	{
		using (Play p = Play.Returning())
		{
			p.Do("tap playButton", "wait 1", "tap DailyRewardView/closeBt");
			// The countdown starts at 48 hours less the seconds since entry, so only the seconds
			// vary.
			Assert.Matches("countDown: 47:59:[0-5][0-9]", p.Screen());
			// Good 14 is answered unpaid, so no coins arrive and the window stays until closeBt.
			p.Do("tap buyBt");
			Assert.Contains("[Platform] buyGood 14 unpaid", p.Log);
			Assert.Equal(0, Data.coin);
			p.Do("tap SaleView/closeBt");
			Assert.Equal("windows: MainWin", Windows(p));
			// Paid (the test calls the success handler itself): the goods, then the offer is gone.
			p.Do("tap sale");
			UI.saleWin.SuccessBuy();
			p.Do("wait 1.1");
			// One paid offer yields 20000 coins, character 1 and board 4.
			Assert.True(Data.coin == 20000 && Data.hasBoughtCharacters[1] && Data.hasBoughtSkates[4]);
			Assert.Equal("windows: MainWin", Windows(p));
			Assert.False(UI.mainWin.gameView.sale.activeSelf);
		}
		// A day after the first entry the offer is over.
		using (Play p = Play.Returning())
		{
			// EnterTick is written to PlayerPrefs before the hub entry reads it. So the offer
			// counts as expired, and only the login popup opens.
			PlayerPrefs.SetString("EnterTick", DateTime.Now.AddHours(-25).ToString("yyyy-MM-dd HH:mm:ss"));
			p.Do("tap playButton", "wait 1");
			Assert.Equal("windows: MainWin, DailyRewardWin", Windows(p));
			Assert.False(UI.mainWin.gameView.sale.activeSelf);
		}
	}

	[Fact]
	public void InfoWindowCloses()
	{
		// This is a first start with no setup. The info window is shown directly over the title's
		// PlayWin.
		using (Play p = new Play())
		{
			p.Do("wait 4");
			// Both okBt and the view's closeBt dismiss it, leaving PlayWin alone.
			foreach (string button in new[] { "okBt", "InfoWinView/closeBt" })
			{
				UI.ShowPopWin(UI.infoWin);
				Assert.Equal("windows: PlayWin, InfoWin", Windows(p));
				p.Do("tap " + button);
				Assert.Equal("windows: PlayWin", Windows(p));
			}
		}
	}

	[Fact]
	public void ChestTutorialLeadsToUnlockingTheChest()
	{
		using (Play p = Play.Returning(d => d.chestNum[0] = 1))
		{
			// Escape clears the hub's popups. The tutorial's pointer then waits on the chest
			// button.
			p.Do("tap playButton", "wait 1", "key Escape", "wait 1");
			Assert.Equal("windows: MainWin", Windows(p));
			Assert.Equal("staging", TutorialBox.instance.clickTex.transform.parent.name);
			p.Do("tap staging", "wait 1");
			Assert.Equal("windows: BoxesWin", Windows(p));
			// Inside BoxesWin the pointer moves to slot 0's unlock button.
			Assert.Same(UI.boxesWin.gameView.chestItem[0].unlockBt.transform, TutorialBox.instance.clickTex.transform.parent);
			p.Do("tap chestItem0/unlockBt");
			Assert.Contains("tipsLabel: Chest is unlocking, come back later to get rewards", p.Screen());
			// Unlocking saves hasShowBoxTutorial and hides the tutorial panel.
			Assert.True(Data.hasShowBoxTutorial && !TutorialBox.isShowingTutorial && !TutorialBox.instance.bgPanel.activeSelf);
			// The unlock time is stored about 15 minutes ahead; the range allows for time spent in
			// the test.
			Assert.InRange((DateTime.Parse(Data.chestTime[0]) - DateTime.Now).TotalMinutes, 14, 15);
			p.Do("tap back", "wait 1");
			// With the tutorial done, the next hub entry shows the login and sale popups.
			Assert.Equal("windows: MainWin, DailyRewardWin, SaleWin", Windows(p));
		}
	}
}
