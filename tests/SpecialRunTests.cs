// The special runs: endless mode, start props and sprint, fly mode, the tall building and the drone,
// each reached from the hub as a player does.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialRunTests
{
	static PlayerController Rider { get { return GameController.instance.playerController; } }
	static PlayerState State { get { return GameController.instance.playerState; } }
	static PlayerData Data { get { return PlayerDataManager.instance.playerData; } }
	static GameWinView Hud { get { return UIManager.instance.gameWin.gameView; } }

	// Rides on, reviving with gems at each crash, until done.
	static void Ride(Play p, Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++)
			p.Do(UIManager.instance.saveMeWin.isShowing ? "tap saveMeBt" : "wait 0.1");
	}

	[Fact]
	public void EndlessModeRunsTheEndlessSectionsWithoutMissionsAndSpeedsUp()
	{
		using (Play p = Play.Hub(d => { d.levelStar[6] = 1; d.nextLevel = 8; d.gem = 40; d.hasBoughtDoubleCoins = true; }))
		{
			int coins = Data.coin;
			p.Do("tap staging", "wait 1", "tap BoxesWinView/endlessMode", "wait 3");
			Assert.Equal(GameMode.EndlessMode, GlobalData.startGameMode);
			Assert.Equal(CSVData.instance.endlessModeData[0].mode, DataManager.instance.GetAvailableMode());
			Assert.Empty(GameController.instance.gameMissions);
			Assert.False(Hud.progressObj.activeInHierarchy);
			Assert.Equal(9f, Rider.gameSpeed);
			float start = Time.time;
			Ride(p, () => Time.time > start + 30f);
			Assert.Equal(10f, Rider.gameSpeed);
			Ride(p, () => new[] { 100, 110, 1002 }.Contains(SceneManager.instance.currentMode));
			Assert.Contains(SceneManager.instance.currentMode, CSVData.instance.endlessModeData[0].mode);
			// The result: score and coins, doubled as bought, no stars.
			p.Do("tap pauseButton", "wait 0.3");
			Assert.DoesNotContain("contentTxt", p.Screen());
			p.Do("tap resumeBt", "wait 1");
			Data.gem = 0;
			Ride(p, () => UIManager.instance.saveMeWin.isShowing);
			p.Do("tap closeBt", "wait 2");
			string s = p.Screen();
			Assert.Contains("windows: ResultWin", s);
			Assert.Contains("scoreTxt: " + State.score, s);
			Assert.Equal(coins + 2 * State.coin, Data.coin);
			Assert.False(UIManager.instance.resultWin.gameView.starsRoot.activeInHierarchy);
		}
	}

	[Fact]
	public void StartPropsBoughtInTheShopSprintAndReviveFromTheHud()
	{
		using (Play p = Play.Hub(d => { d.coin = 2000; d.nextLevel = 3; d.levelStar[0] = d.levelStar[1] = 1; }))
		{
			p.Do("tap shop", "tap boostBt", "tap item6/itemBt", "tap item7/itemBt", "key Escape", "tap level3", "tap playBt", "wait 6.5");
			Assert.Equal(2000 - 500 - 400, Data.coin);
			// Two props: packed from the first slot, the extra life then the 500 m start.
			Assert.Contains("startPropBt1", p.Screen());
			p.Do("tap startPropBt1", "wait 1");
			Assert.Equal(StateID.Sprint, Rider.fsm.CurrentStateID);
			Assert.True(Rider.invincible);
			float z = Rider.transform.position.z;
			p.Do("wait 5");
			Assert.True(Rider.transform.position.z - z > 250f);
			for (int i = 0; i < 30 && Rider.fsm.CurrentStateID == StateID.Sprint; i++) p.Do("wait 0.1");
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
			Assert.False(Rider.invincible);
			Assert.Equal(0, Data.shopStartItems[2]);
			// Next run: the extra life alone sits in its own slot; the crash's countdown revives for free.
			p.Do("tap pauseButton", "tap homeBt", "wait 3", "tap level3", "tap playBt", "wait 6.5", "tap startPropBt2");
			Assert.True(State.hasStartRevive);
			Ride(p, () => Rider.fsm.CurrentStateID == StateID.Die);
			p.Do("wait 1");
			Assert.False(UIManager.instance.saveMeWin.gameView.saveMeBt.activeSelf);
			p.Do("wait 4");
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
			Assert.Equal(0, Data.shopStartItems[1]);
		}
	}

	[Fact]
	public void FlyBoostLiftsTheRiderAboveTheCloudsAndBringsItBackAndFlyLevelsFlyThroughout()
	{
		// Level 3 laid with section 4 only: the fly boost lies in the middle lane.
		using (Play p = Play.Hub(d => { d.nextLevel = 3; d.levelStar[0] = d.levelStar[1] = 1; }, () => CSVData.instance.missionData[2].mode = new[] { 4 }))
		{
			p.Do("tap level3", "tap playBt", "wait 2.5");
			RunTests.RideTo(p, 53f);
			p.Do("wait 0.1");
			Assert.Equal(StateID.Fly, Rider.fsm.CurrentStateID);
			Assert.True(PlaneController.instance.plane.gameObject.activeInHierarchy);
			p.Do("wait 3");
			Assert.Equal(FlyModeManager.instance.FlyCharacterHeight, Rider.transform.position.y, 0);
			Assert.Equal(StateID.CamFollowOnCloud, CameraController.instance.fsm.CurrentStateID);
			Assert.Contains(RunTests.Live<Building>(), b => b.type == BuildingType.Cloud);
			Assert.Contains(RunTests.Live<Coin>(), c => c.transform.position.y > 99f);
			int coins = State.coin;
			// The landing slows the flight right down, then the rider is back on the street.
			float slowest = 100f;
			for (int i = 0; i < 400 && FlyModeManager.instance.isInFlyMode; i++)
			{
				p.Do("wait 0.034");
				slowest = Mathf.Min(slowest, Rider.currentSpeed);
			}
			Assert.True(slowest < 10f);
			Assert.True(State.coin > coins);
			p.Do("wait 2");
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
			Assert.Equal(0f, Rider.transform.position.y, 1);
			Assert.Equal(1, State.superFlyCnt);
			Assert.Equal(StateID.CamFollowOnGround, CameraController.instance.fsm.CurrentStateID);
		}
		// Level 10 flies from the start through its fly sections (200, 201), with no drone.
		using (Play p = Play.Hub(d => { d.nextLevel = 10; d.levelStar[8] = 1; }))
		{
			p.Do("tap level10", "tap playBt", "wait 6");
			Assert.Equal(StateID.Fly, Rider.fsm.CurrentStateID);
			Assert.Contains(SceneManager.instance.currentMode, new[] { 200, 201 });
			Assert.Equal(FlyModeManager.instance.FlyCharacterHeight, Rider.transform.position.y, 1);
			Assert.Null(Rider.pet);
			p.Do("swipe left", "wait 1");
			Assert.Equal(-4f, Rider.transform.position.x, 1);
			// Section 200's first coins are in the middle, 201's on the left.
			if (SceneManager.instance.currentMode == 200) p.Do("swipe right");
			p.Do("wait 10");
			Assert.True(State.coin > 0);
		}
	}

	// Level 8 laid with sections 1 and 120 (the tall building comes second), ridden in the left lane
	// past section 1's obstacles up to the leap off the roof.
	static Play ToTheLeap(Action<Play> inside = null)
	{
		Play p = Play.Hub(d => { d.nextLevel = 8; d.levelStar[6] = 1; d.gem = 10; }, () => CSVData.instance.missionData[7].mode = new[] { 1, 120 });
		p.Do("tap level8", "tap playBt", "wait 2.5");
		RunTests.RideTo(p, 55f);
		p.Do("swipe left");
		Func<BuildingModeState, bool> at = s => BuildingModeMgr.instance != null && BuildingModeMgr.instance.isEnable && BuildingModeMgr.instance.currentState == s;
		for (int i = 0; i < 900 && !at(BuildingModeState.InElevator); i++) p.Do("wait 0.1");
		if (inside != null) inside(p);
		for (int i = 0; i < 900 && !at(BuildingModeState.JumpDown); i++) p.Do("wait 0.1");
		return p;
	}

	[Fact]
	public void TallBuildingTakesTheElevatorToTheRoofAndTheFallIsSteeredByTilt()
	{
		using (Play p = ToTheLeap(q =>
		{
			// The door took the rider in: the elevator's camera shows the ride up, the street's is off.
			Assert.True(BuildingModeMgr.instance.elevator.camera.enabled);
			Assert.False(Camera.main.enabled);
			Assert.Equal(GameMode.Building, GlobalData.currentGameMode);
			Assert.Equal(120, SceneManager.instance.currentMode);
		}))
		{
			Assert.True(Camera.main.enabled);
			Assert.True(State.coin >= 10);
			int coins = State.coin;
			// Tilted right, the rider falls past the beam in the middle through the right lane's coins.
			p.Do("tilt 8");
			for (int i = 0; i < 100 && BuildingModeMgr.instance.isEnable; i++) p.Do("wait 0.1");
			p.Do("tilt 0", "wait 1");
			Assert.Equal(3, State.coin - coins);
			Assert.Contains("lane Right height 0.0", p.Screen());
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
			Assert.Equal(1, State.buildingCnt);
			Assert.Equal(GameMode.Running, GlobalData.currentGameMode);
			Assert.Equal(StateID.CamFollowOnGround, CameraController.instance.fsm.CurrentStateID);
			// The track streams on after the building.
			Assert.Equal(1, SceneManager.instance.currentMode);
			Assert.Contains(RunTests.Live<Building>(), b => b.transform.position.z > Rider.transform.position.z + 30f);
		}
		// Level: the rider falls into the beam; the revive sets it on the ground past the building.
		using (Play p = ToTheLeap())
		{
			for (int i = 0; i < 100 && Rider.fsm.CurrentStateID != StateID.Die; i++) p.Do("wait 0.1");
			Assert.Equal(BuildingModeState.Fall, BuildingModeMgr.instance.currentState);
			p.Do("wait 0.5", "tap saveMeBt", "wait 1");
			Assert.Equal(StateID.Rock, Rider.fsm.CurrentStateID);
			Assert.False(BuildingModeMgr.instance.isEnable);
			Assert.Equal(8, Data.gem);
			Assert.Equal(0f, Rider.transform.position.y, 0);
		}
	}

	[Fact]
	public void ARiderRevivedFromTheFallOffATallBuildingOnTheSlopeRidesOnAtTheSlopesHeight()
	{
		// Level 4 lays its sections in order: up the slope, the tall building on it, the way down.
		using (Play p = Play.Hub(d => { d.nextLevel = 4; d.levelStar[0] = d.levelStar[1] = d.levelStar[2] = 1; }, () => CSVData.instance.missionData[3].mode = new[] { 1, 110, 120, 110 }))
		{
			p.Do("tap level4", "tap playBt", "wait 2.5");
			RunTests.RideTo(p, 55f);
			p.Do("swipe left");
			for (int i = 0; i < 900 && Rider.fsm.CurrentStateID != StateID.Die; i++) p.Do("wait 0.1");
			Assert.Equal(BuildingModeState.Fall, BuildingModeMgr.instance.currentState);
			p.Do("wait 0.5", "tap saveMeBt", "wait 0.5");
			Assert.Equal(GlobalDefine.SlopeHeight, Rider.transform.position.y, 1);
		}
	}

	[Fact]
	public void DroneShootsTheTargetsOfLevel5WithTheAmmoOfItsLevel()
	{
		// Drone level 2: uava.csv's 3 shots and one more per level.
		using (Play p = Play.Hub(d => { d.nextLevel = 5; d.levelStar[3] = 1; d.uavLv = 2; d.shopStartItems[0] = 1; }))
		{
			p.Do("tap level5", "tap playBt", "wait 2.5");
			Assert.Equal(1002, SceneManager.instance.currentMode);
			Assert.Contains("uavHave: 5", p.Screen());
			// Nothing in sight: a tap spends no shot.
			p.Do("tap");
			Assert.Contains("uavHave: 5", p.Screen());
			// The first target turns to face the rider: the tap hint shows, and a tap shoots it down.
			RunTests.RideTo(p, 50f);
			Assert.True(Hud.clickObj.activeSelf);
			int coins = State.coin;
			p.Do("tap", "wait 1.5");
			Assert.Contains("uavHave: 4", p.Screen());
			Assert.Equal(1, State.shootCnt);
			Assert.False(Hud.clickObj.activeSelf);
			Assert.Equal(coins + 7, State.coin);
			// Level 5 teaches the drone: no start props are offered.
			Assert.DoesNotContain("startPropBt", p.Screen());
			// The section comes round again, the fourth time with targets used before from the
			// pool: they turn to face the rider at their new spot too.
			int passes = 1, last = 1002;
			while (Rider.transform.position.z < 3000f && !(passes == 4 && Hud.clickObj.activeSelf))
			{
				p.Do(UIManager.instance.saveMeWin.isShowing ? "tap saveMeBt" : "wait 0.034");
				if (SceneManager.instance.currentMode != last && SceneManager.instance.currentMode == 1002) passes++;
				last = SceneManager.instance.currentMode;
			}
			Assert.Equal(4, passes);
			Assert.True(Hud.clickObj.activeSelf);
		}
	}

	[Fact]
	public void EndlessIsLockedOnTheChestScreenAndOnlyOwnedPropsAreOfferedAndTheSprintSkipsTheFlyBoost()
	{
		using (Play p = Play.Hub(d => { d.nextLevel = 3; d.levelStar[0] = d.levelStar[1] = 1; d.shopStartItems[3] = 1; }, () => CSVData.instance.missionData[2].mode = new[] { 4 }))
		{
			p.Do("tap staging", "wait 1", "tap BoxesWinView/endlessMode");
			Assert.Contains("tipsLabel: Complete level 7 to unlock!", p.Screen());
			Assert.Equal(0, Application.loadedLevel);
			p.Do("key Escape", "wait 1", "tap level3", "tap playBt", "wait 6.5");
			// The 1000 m start alone, in its own slot.
			string s = p.Screen();
			Assert.Contains("startPropBt3", s);
			Assert.DoesNotContain("startPropBt0", s);
			Assert.Contains("nothing to tap named startPropBt0", p.Do("tap startPropBt0"));
			p.Do("tap startPropBt3");
			// The sprint runs through the fly boost without taking off.
			RunTests.RideTo(p, 60f);
			Assert.Equal(StateID.Sprint, Rider.fsm.CurrentStateID);
			Assert.False(FlyModeManager.instance.isInFlyMode);
			Assert.Equal(0, State.superFlyCnt);
		}
	}

	[Fact]
	public void APooledBoostForgetsTheChestOfItsLastUse()
	{
		using (Play p = Play.Hub(d => { d.nextLevel = 2; d.levelStar[0] = 1; }))
		{
			p.Do("tap level2", "tap playBt", "wait 2.5");
			// A boost item that held a chest, placed again as a chest-type pickup with no chest in it.
			BoostItem b = GameItemManager.instance.GetPool(ItemName.Boost).GetOne().GetComponent<BoostItem>();
			typeof(BoostItem).GetField("itemIdx", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(b, 0);
			b.boostType = BoostType.Chest;
			b.Show();
			State.GetItem(b.boostType, b.gameObject);
			Assert.Equal(0, Data.chestNum[0]);
		}
	}
}
