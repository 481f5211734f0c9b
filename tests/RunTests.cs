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

	[Fact]
	public void StartLevel()
	{
		using (Play p = FirstRun())
		{
			string s = p.Screen();
			Assert.Contains("windows: GameWin", s);
			Assert.Contains("contentTxt0: Jump 3 times", s);
			Assert.Contains("state Rock", s);
		}
	}
}
