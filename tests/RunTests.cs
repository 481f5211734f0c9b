// A level run (scene 1): start, controls, track, coins, boosts, obstacles, revive, results, pause,
// missions and camera, played from the title through the briefing's Play.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static PlayerController Rider { get { return GameController.instance.playerController; } }
	static PlayerState State { get { return GameController.instance.playerState; } }

	// The title's Play: a first-time player goes straight into level 1.
	static Play FirstRun()
	{
		Play p = new Play();
		p.Do("wait 4", "tap playButton", "wait 2.5");
		return p;
	}

	// A returning player picks a level on the map (tap levelN: its briefing), then the briefing's Play
	// loads it through the Loading scene.
	public static Play Level(int level, Action<PlayerData> save = null)
	{
		Play p = Play.Returning(d =>
		{
			d.nextLevel = level;
			d.hasShowRate = true;
			for (int i = 0; i < level - 1; i++) d.levelStar[i] = Math.Max(d.levelStar[i], 1);
			if (save != null) save(d);
		});
		p.Do("tap playButton", "wait 1", "tap level" + level, "wait 0.5", "tap playBt", "wait 2.5");
		return p;
	}

	// Rides on until the rider is past z.
	public static void RideTo(Play p, float z)
	{
		for (int i = 0; i < 600 && Rider.transform.position.z < z; i++) p.Do("wait 0.1");
	}

	public static T[] Live<T>() where T : Component
	{
		return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
	}

	// Rides on until the rider has crashed (the revive offer opens); now and then a random track keeps
	// the middle lane clear for over a minute.
	public static void RideToCrash(Play p)
	{
		for (int i = 0; i < 3000 && Rider.fsm.CurrentStateID != StateID.Die; i++) p.Do("wait 0.1");
		p.Do("wait 0.5");
	}

	[Fact]
	public void StartLevel()
	{
		using (Play p = FirstRun())
		{
			string s = p.Screen();
			Assert.Contains("windows: GameWin", s);
			Assert.Contains("contentTxt0: Jump 3 times", s);
			Assert.Contains("state Rock", s);
			Assert.NotNull(Tutorial.instance);
		}
		// Later levels: the mission intro, then the offer of the start props the player owns.
		using (Play p = Level(2, d => d.shopStartItems[0] = 1))
		{
			Assert.True(UIManager.instance.gameWin.gameView.missionObj.activeSelf);
			Assert.DoesNotContain("startPropBt", p.Screen());
			p.Do("wait 4");
			Assert.Contains("startPropBt1", p.Screen());
			p.Do("tap startPropBt1");
			Assert.True(State.useOneDoubleScore);
			Assert.Equal(0, PlayerDataManager.instance.playerData.shopStartItems[0]);
		}
	}

	[Fact]
	public void SwipesSteerTheRiderAndATapFiresTheDrone()
	{
		using (Play p = Level(2))
		{
			RideTo(p, 25f);
			p.Do("swipe left");
			Assert.Contains("lane Left", p.Screen());
			Assert.Equal(StateID.MoveLeft, Rider.fsm.CurrentStateID);
			p.Do("wait 0.5", "swipe right", "wait 0.5");
			Assert.Contains("lane Middle", p.Screen());
			p.Do("swipe up", "wait 0.3");
			Assert.Equal(StateID.Jump, Rider.fsm.CurrentStateID);
			Assert.True(Rider.transform.position.y > 0.5f);
			p.Do("wait 1", "swipe down");
			Assert.Equal(StateID.Down, Rider.fsm.CurrentStateID);
			Assert.True(Rider.playerAnimation.IsPlay(AnimationType.Squat));
			p.Do("wait 1.5");
			Assert.Contains("state Rock", p.Screen());
		}
		// Level 5 opens with the drone's targets: a tap shoots the one ahead.
		using (Play p = Level(5))
		{
			RideTo(p, 60f);
			p.Do("tap", "wait 1");
			Assert.Contains("uavHave: 2", p.Screen());
			Assert.Equal(1, State.shootCnt);
		}
	}

	[Fact]
	public void TrackStreamsSectionsAheadRemovesThemBehindAndSpeedsUp()
	{
		using (Play p = Level(2))
		{
			RideTo(p, 25f);
			p.Do("swipe left");
			RideTo(p, 250f);
			float cam = Camera.main.transform.position.z;
			Building[] pieces = Live<Building>();
			Assert.Contains(pieces, b => b.transform.position.z > cam + 60f);
			Assert.DoesNotContain(pieces, b => b.transform.position.z + b.length < cam - 1f);
			GameItem[] items = Live<GameItem>();
			Assert.DoesNotContain(items, i => i.itemName == ItemName.Barrier1 && i.transform.position.z < cam - 5f);
			Assert.Equal(9f, Rider.gameSpeed);
			// The parked car carries its coins on its roof: a jump just before the car lands on it,
			// takes them all and rides off its end.
			CarWithCoin car = Live<CarWithCoin>().Single();
			int roof = car.coinLine.GetComponentsInChildren<Coin>().Length, coins = State.coin;
			Assert.True(roof > 1);
			RideTo(p, 258f);
			p.Do("swipe down");
			RideTo(p, car.transform.position.z - 5f);
			p.Do("swipe up");
			RideTo(p, car.transform.position.z + 12f);
			Assert.Equal(coins + roof, State.coin);
			Assert.Contains("coinLabel: " + State.coin + "\n", p.Screen());
			Assert.NotEqual(StateID.Die, Rider.fsm.CurrentStateID);
		}
	}

	[Fact]
	public void CoinsAreCountedOnTheHud()
	{
		using (Play p = Level(2))
		{
			RideTo(p, 60f);
			Assert.Equal(5, State.coin);
			p.Do("wait 0.3");
			Assert.Contains("coinLabel: 5", p.Screen());
			// The curve of coins over the barrier is caught by jumping it.
			RideTo(p, 65f);
			p.Do("swipe up");
			RideTo(p, 75f);
			Assert.True(State.coin > 8);
			Assert.NotEqual(StateID.Die, Rider.fsm.CurrentStateID);
		}
	}

	[Fact]
	public void BoostsRunOnHudTimers()
	{
		using (Play p = Level(2))
		{
			RideTo(p, 25f);
			p.Do("swipe left");
			RideTo(p, 100f);
			Assert.Equal(1, State.magnetCnt);
			Assert.True(State.IsBoostStateOn(PlayerState.BoostState.Magnet));
			Assert.Contains(UIManager.instance.gameWin.gameView.boostCDArray, b => b.isShowBoostCD && b.boostIcon.spriteName == GlobalDefine.magnetSpriteName);
			// The magnet pulls in the coin line of the far lane.
			RideTo(p, 130f);
			Assert.True(State.coin >= 6);
			RideTo(p, 160f);
			Assert.False(State.IsBoostStateOn(PlayerState.BoostState.Magnet));
			Assert.DoesNotContain(UIManager.instance.gameWin.gameView.boostCDArray, b => b.isShowBoostCD);
			// Double score in the far right lane of the next section, past the bar to roll under.
			RideTo(p, 258f);
			p.Do("swipe down");
			RideTo(p, 280f);
			int multiply = State.multiply;
			p.Do("swipe right", "wait 0.3", "swipe right");
			RideTo(p, 300f);
			Assert.Equal(1, State.doubleScoreCnt);
			Assert.Equal(2 * multiply, State.multiply);
			Assert.True(State.IsBoostStateOn(PlayerState.BoostState.DoubleScore));
		}
	}

	[Fact]
	public void ObstaclesAreRolledUnderOrCrashInto()
	{
		using (Play p = Level(2))
		{
			RideTo(p, 25f);
			p.Do("swipe left");
			RideTo(p, 258f);
			p.Do("swipe down");
			RideTo(p, 270f);
			Assert.NotEqual(StateID.Die, Rider.fsm.CurrentStateID);
			// The parked car in this lane stops the ride: the revive offer opens.
			RideToCrash(p);
			Assert.True(Rider.transform.position.z < 313f);
			Assert.Contains("windows: SaveMeWin", p.Screen());
		}
	}

	// A missile lies still until the rider is its flight time away from its spot, then flies to meet
	// the rider there (Slow: laid 30 ahead of its spot, 10 a second).
	[Fact]
	public void MissileSetsOffToMeetTheRiderAtItsSpot()
	{
		using (Play p = Level(2))
		{
			RideTo(p, 25f);
			p.Do("swipe left");
			RideTo(p, 258f);
			p.Do("swipe down");
			RideTo(p, 290f);
			p.Do("swipe right");
			RideTo(p, 310f);
			Transform missile = Live<MissileMove>().Single().transform;
			float spot = missile.position.z - 30f;
			// The dog on the way may walk into the lane: a crash there is revived.
			for (int i = 0; i < 900 && missile.position.z == spot + 30f; i++)
				p.Do(UIManager.instance.saveMeWin.isShowing ? "tap saveMeBt" : "wait 0.034");
			Assert.InRange(Rider.transform.position.z - (spot - 3f * Rider.gameSpeed), -1f, 1f);
			RideToCrash(p);
			Assert.InRange(Rider.transform.position.z - spot, -1f, 1f);
		}
	}

	[Fact]
	public void ReviveIsFreeEarlyThenCostsTwoGemsOrAnAd()
	{
		using (Play p = Level(2))
		{
			RideToCrash(p);
			Assert.Contains("cdTimeLabel: 3", p.Screen());
			p.Do("tap saveMeBt", "wait 0.5");
			Assert.Contains("windows: GameWin", p.Screen());
			Assert.True(UIManager.instance.cameraFade.isRunning);
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
		}
		using (Play p = Level(6, d => d.gem = 5))
		{
			RideToCrash(p);
			p.Do("tap saveMeBt", "wait 0.5");
			Assert.Equal(3, PlayerDataManager.instance.GemNum);
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
			RideToCrash(p);
			p.Do("tap watchMovie", "wait 0.5");
			Assert.True(GameController.hasUseAd);
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
		}
	}

	[Fact]
	public void TooFewGemsOfferTheShopAndTheCountdownEndsTheRun()
	{
		using (Play p = Level(6, d => d.gem = 1))
		{
			RideToCrash(p);
			p.Do("tap saveMeBt", "wait 0.5");
			Assert.Contains("DialogWin", p.Screen());
			Assert.Equal(1, PlayerDataManager.instance.GemNum);
		}
		using (Play p = Level(6))
		{
			RideToCrash(p);
			p.Do("wait 4");
			Assert.Contains("windows: ResultWin", p.Screen());
		}
	}

	[Fact]
	public void ResultsCreditCoinsAndSaveStars()
	{
		using (Play p = Level(2))
		{
			int before = PlayerDataManager.instance.CoinNum;
			for (int i = 0; i < 5; i++) p.Do("wait 0.3", "swipe up", "wait 1.2");
			RideToCrash(p);
			p.Do("tap closeBt", "wait 2");
			string s = p.Screen();
			Assert.Contains("windows: ResultWin", s);
			Assert.Contains("coinTxt: " + State.coin, s);
			Assert.True(PlayerDataManager.instance.CoinNum >= before + State.coin);
			Assert.True(UIManager.instance.resultWin.gameView.passTex[0].activeSelf);
			Assert.True(UIManager.instance.resultWin.gameView.failTex[1].activeSelf);
			Assert.Equal(1, PlayerDataManager.instance.playerData.levelStar[1]);
			Assert.Equal(3, PlayerDataManager.instance.playerData.nextLevel);
			p.Do("tap retryBt", "wait 2");
			Assert.Contains("windows: GameWin", p.Screen());
			p.Do("quit");
			p.Start();
			Assert.Equal(1, PlayerDataManager.instance.playerData.levelStar[1]);
		}
	}

	[Fact]
	public void PauseShowsMissionsAndResumesOrGoesHome()
	{
		using (Play p = Level(2))
		{
			p.Do("tap pauseButton", "wait 0.5");
			string s = p.Screen();
			Assert.Contains("windows: PauseWin", s);
			Assert.Contains("contentTxt1: Collect 30 coins", s);
			Assert.Equal(0f, Time.timeScale);
			float z = Rider.transform.position.z;
			p.Do("wait 1");
			Assert.Equal(z, Rider.transform.position.z);
			p.Do("tap resumeBt", "wait 1");
			Assert.Contains("windows: GameWin", p.Screen());
			Assert.True(Rider.transform.position.z > z);
			p.Do("tap pauseButton", "wait 0.5", "tap homeBt", "wait 3");
			Assert.Equal(0, Application.loadedLevel);
		}
	}

	[Fact]
	public void AllThreeMissionsWinTheLevel()
	{
		using (Play p = FirstRun())
		{
			// The lesson's jumps and lane changes; the score mission is done on the way.
			foreach (var (z, dir) in new[] { (58f, "up"), (72f, "up"), (86f, "up"), (100f, "left"), (124f, "right"), (138f, "right") })
			{
				RideTo(p, z);
				p.Do("swipe " + dir);
			}
			// Earned stars stay on the HUD after a pause.
			p.Do("tap pauseButton", "wait 0.3", "tap resumeBt", "wait 0.3");
			Assert.True(UIManager.instance.gameWin.gameView.progressStars[1].activeSelf);
			RideTo(p, 150f);
			p.Do("wait 4");
			Assert.True(GameController.instance.isGameWin);
			Assert.Equal(3, PlayerDataManager.instance.playerData.levelStar[0]);
			Assert.Equal(2, PlayerDataManager.instance.playerData.nextLevel);
			// The level's chest, closed, gives way to the results, whose coin label counts up to the
			// coins credited.
			Assert.Contains("windows: OpenBoxWin", p.Screen());
			p.Do("tap closeBt");
			Assert.Contains("windows: ResultWin", p.Screen());
			int credited = PlayerDataManager.instance.CoinNum;
			p.Do("wait 5");
			credited = PlayerDataManager.instance.CoinNum - credited;
			Assert.True(credited > 0);
			Assert.Contains("coinTxt: " + (State.coin + credited) + "\n", p.Screen());
		}
	}

	[Fact]
	public void CameraFollowsTheRiderAndMovesForTricks()
	{
		using (Play p = Level(2))
		{
			RideTo(p, 4.5f);
			p.Do("wait 0.3");
			Assert.Equal(StateID.CamTrick, CameraController.instance.fsm.CurrentStateID);
			RideTo(p, 30f);
			Assert.Equal(StateID.CamFollowOnGround, CameraController.instance.fsm.CurrentStateID);
			Assert.False(UIManager.instance.cameraFade.isRunning);
			Transform cam = Camera.main.transform;
			Assert.Equal(Rider.transform.position.z - 4f, cam.position.z, 1);
			Assert.Equal(2.5f, cam.position.y, 1);
		}
	}
}
