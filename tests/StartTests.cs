// The start: boot, save and load, device quality, analytics and alarms, title screen and the Loading
// scene, exit dialog.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Read through the getter on each use, so after p.Start() the asserts see the freshly loaded
	/// save rather than an earlier instance.
	/// </summary>
	static PlayerData Data { get { return PlayerDataManager.instance.playerData; } }

	[Fact]
	public void BootShowsTheTitleAfterTheLoadDelay()
	{
		using (Play p = new Play())
		{
			// The 14 tables, each through its own check.
			CSVData d = CSVData.instance;
			// The mission table holds one row per level; the four tables with a CheckData method
			// must also pass it.
			Assert.Equal(GlobalDefine.TotalLevels, d.missionData.Length);
			Assert.Equal(137, d.chestData.Length);
			Assert.All(new Array[] { d.characterData, d.skateData, d.itemShopData, d.taskData, d.superPowerData, d.uavaData, d.uavbData, d.dailyTaskData, d.secretBoxData, d.missionDescData, d.patchData, d.endlessModeData },
				Assert.NotEmpty);
			Assert.True(TaskData.CheckData(d.taskData) && MissionData.CheckData(d.missionData) && ChestData.CheckData(d.chestData) && SkateData.CheckData(d.skateData));
			Assert.Equal(0, Data.coin);
			p.Do("wait 0.5");
			// At 0.5 s the title is still loading, so the window list is empty; by 3.5 s only
			// PlayWin is open.
			Assert.Contains("windows: \n", p.Screen());
			p.Do("wait 3");
			Assert.Contains("windows: PlayWin\n", p.Screen());
			Assert.Contains("tap: playButton moreGamesButton", p.Screen());
		}
	}

	[Fact]
	public void MoneyAndPrefsSurviveAQuit()
	{
		using (Play p = new Play())
		{
			p.Do("wait 4", "quit");
			Assert.Equal(1, PlayerPrefs.GetInt("FirstEnter"));
			string tick = PlayerPrefs.GetString("EnterTick");
			// Start again on the same prefs: the second session collects the reward, and the third
			// must load 500 coins, keep the first EnterTick and no longer count as a first entry.
			p.Start();
			p.Do("wait 4", "tap playButton", "wait 1", "tap collectBt", "wait 3", "quit");
			p.Start();
			Assert.Equal(500, Data.coin);
			Assert.Equal(0, PlayerDataManager.LastCheckDay);
			Assert.Equal(tick, PlayerPrefs.GetString("EnterTick"));
			Assert.False(PlayerDataManager.isFirstEnter);
		}
	}

	// Low (under 500 MB), Medium (under 900 MB), High; the graphics memory lowers a grade at most one step.
	[Fact]
	public void QualityGradeSetsDelaySoundsSceneryAndFreedViews()
	{
		int memory = SystemInfo.systemMemorySize, graphics = SystemInfo.graphicsMemorySize;
		try
		{
			// Each tuple is system memory, graphics memory and the expected title delay; for
			// example 4000 MB alone gives 3 s, but with 200 MB of graphics memory it gives 2 s.
			foreach (var (mb, gmb, delay) in new[] { (400, 512, 1f), (700, 512, 2f), (4000, 512, 3f), (4000, 200, 2f) })
			{
				SystemInfo.systemMemorySize = mb;
				SystemInfo.graphicsMemorySize = gmb;
				using (Play p = new Play())
				{
					// The title must still be hidden 0.1 s before the delay and shown 0.1 s after
					// it.
					p.Do("wait " + (delay - 0.1f));
					Assert.DoesNotContain("PlayWin", p.Screen());
					p.Do("wait 0.2");
					Assert.Contains("PlayWin", p.Screen());
					// Only the lowest grade drops the scenery object and turns off music and
					// sound.
					Assert.Equal(mb == 400, GameObject.Find("scenery") == null && !Data.isMusicOn && !Data.isSoundOn);
					p.Do("quit");
					p.Start();
					p.Do("wait 4", "tap playButton", "wait 1");
					// Only the lowest grade leaves the play window without a view, yet going back
					// and pressing play still opens the hub.
					Assert.Equal(mb == 400, UIManager.instance.playWin.view == null);
					p.Do("key Escape", "wait 1", "tap playButton", "wait 1");
					Assert.True(UIManager.instance.mainWin.isShowing);
				}
			}
		}
		finally { SystemInfo.systemMemorySize = memory; SystemInfo.graphicsMemorySize = graphics; }
	}

	[Fact]
	public void AnalyticsLinesAndTheThreeAlarmsOnQuit()
	{
		using (Play p = new Play())
		{
			p.Do("wait 4", "tap moreGamesButton");
			Assert.Contains("[Platform] Flurry Funcion Name=MoreGame", p.Log);
			Assert.Contains("[Platform] showFullScreenSmall", p.Log);
			// The free chest's alarm at 8:00, the sale's 44 hours after the first entry, no chest timing.
			DateTime now = DateTime.Now;
			// The next 8:00 is today's if it is not yet 8:00, else tomorrow's (Today + 32 h); at
			// 14:30 that is 17.5 h, 1050 minutes.
			int free = (int)((now.Hour < 8 ? DateTime.Today.AddHours(8) : DateTime.Today.AddHours(32)) - now).TotalMinutes;
			string alarm = p.Do("quit").Split('\n').First(l => l.Contains("SetAlarm"));
			// Each value allows one minute of slack for the clock moving between this computation
			// and the quit; 44 h is 2640 minutes.
			Assert.Matches("mail=False loginDay=-9min freeBox=(" + free + "|" + (free + 1) + ")min sale=26(39|40)min", alarm);

			p.Start();
			// A chest set to finish in 30 minutes, with the sale turned off, must change the alarm
			// line.
			Data.chestNum[1] = 1;
			Data.chestTime[1] = DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");
			Data.shouldShowSale = false;
			alarm = p.Do("wait 4", "quit").Split('\n').First(l => l.Contains("SetAlarm"));
			Assert.Matches("mail=False loginDay=(29|30)min", alarm);
			Assert.EndsWith("sale=0min", alarm.Trim());
		}
	}

	[Fact]
	public void TitlePlaysLevelOneFirstThenOpensTheHub()
	{
		using (Play p = new Play())
		{
			p.Do("wait 4");
			Assert.False(UIManager.instance.playWin.gameView.redDot.enabled);
			p.Do("key Escape");
			Assert.Contains("windows: PlayWin, ExitWin", p.Screen());
			// The first press of play goes through the Loading scene into level 1 and logs the
			// first tutorial step.
			p.Do("tap noBt", "tap playButton");
			Assert.Contains("Flurry Tutorial Step=1", p.Log);
			Assert.Equal(GlobalDefine.Loading_Scene, Application.loadedLevel);
			p.Do("wait 2");
			Assert.Equal(GlobalDefine.Game_Scene, Application.loadedLevel);
			Assert.Equal(1, GlobalData.SelectedLevelIndex);
			p.Do("quit");

			p.Start();
			p.Do("wait 4");
			// From the second boot the red dot shows until more games is tapped, and later presses
			// of play open the hub instead of level 1.
			Assert.True(UIManager.instance.playWin.gameView.redDot.enabled);
			p.Do("tap moreGamesButton");
			Assert.False(UIManager.instance.playWin.gameView.redDot.enabled);
			Assert.True(Data.hasShowRedDot);
			p.Do("tap playButton", "wait 1");
			Assert.StartsWith("scene: 0\nwindows: MainWin", p.Screen());
		}
	}

	[Fact]
	public void ExitDialogClosesShowsMoreGamesAndQuitsSaving()
	{
		using (Play p = new Play())
		{
			p.Do("wait 4", "key Escape", "tap noBt");
			Assert.Contains("windows: PlayWin\n", p.Screen());
			p.Do("key Escape", "tap moreGameBt");
			Assert.Contains("[Platform] showMoreGames", p.Log);
			Assert.Contains("quit", p.Do("tap yesBt"));
			// Confirming the exit ends the host, sets the alarms and leaves a save that loads
			// again.
			Assert.True(p.Host.Ended);
			Assert.Contains(AndroidController.Calls, c => c.StartsWith("SetAlarm"));
			Assert.NotNull(DataHelper.Load());
		}
	}
}
