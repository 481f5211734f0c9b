// A level run (scene 1): start, controls, track, coins, boosts, obstacles, revive, results, pause,
// missions and camera, played from the title through the briefing's Play.
using System;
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

	// A returning player picks a level on the map (LevelClick's tap: the level and its briefing),
	// then the briefing's Play loads it through the Loading scene.
	public static Play Level(int level, Action<PlayerData> save = null)
	{
		Play p = new Play();
		p.Do("wait 4", "quit");
		p.Start();
		p.Do("wait 4", "tap playButton", "wait 1");
		if (save != null) save(PlayerDataManager.instance.playerData);
		GlobalData.SelectedLevelIndex = level;
		UIManager.instance.ShowPopWin(UIManager.instance.missionWin);
		p.Do("wait 0.5", "tap playBt", "wait 2.5");
		return p;
	}

	// Rides on until the rider is past z.
	public static void RideTo(Play p, float z)
	{
		for (int i = 0; i < 600 && Rider.transform.position.z < z; i++) p.Do("wait 0.1");
	}

	// Rides on until the rider has crashed (the revive offer opens).
	static void RideToCrash(Play p)
	{
		for (int i = 0; i < 600 && Rider.fsm.CurrentStateID != StateID.Die; i++) p.Do("wait 0.1");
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

}
