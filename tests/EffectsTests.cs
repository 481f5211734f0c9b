// Sound (J4), effects and helpers (J42) and the developer test scripts (J43).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	static T One<T>() where T : Component { return Engine.Objects.Select(g => g.GetComponent<T>()).First(c => c != null); }
	static AudioManager Am { get { return AudioManager.Instance; } }

	// J4: music plays, buttons click, the UI clips come from AudioClip/...; the settings turn sound and
	// music off.
	[Fact]
	public void SoundFollowsSettings()
	{
		using (Play p = new Play())
		{
			p.Do("wait 4");
			Assert.True(Am.music.activeSelf && Am.music.audio.isPlaying);
			Assert.Equal("buy", Am.buy.name);
			p.Do("tap moreGamesButton");
			Assert.True(Am.sound.clip == Am.buttonClick && Am.sound.isPlaying);
			UIManager.instance.ShowPopWin(UIManager.instance.settingWin);
			p.Do("wait 2", "tap soundBt", "tap musicBt", "wait 1.1", "tap okBt");
			Assert.False(Am.sound.isPlaying || Am.music.activeSelf || Am.music.audio.isPlaying);
		}
	}

	// J4 in a run on a high-quality phone: riding along a row of coins, each sounds where it was taken,
	// higher than the one before; the next coin, past a gap, starts the chain again at pitch 1.
	[Fact]
	public void CoinSequenceRisesAndRestarts()
	{
		using (Play p = RunTests.Level(2))
		{
			Assert.Equal(Quality.High, QualityManager.CurrentQuality);
			PlayerState ps = GameController.instance.playerState;
			float[] pitches = new float[6];
			for (int i = 0, frames = 0; i < 6 && frames < 600; frames++)
			{
				int coins = ps.coin;
				p.Do("wait 0.034");
				if (ps.coin == coins) continue;
				AudioSource src = Am.audioList.Select(a => a.audioSource).Where(a => a.isPlaying).OrderBy(a => a.timeSamples).First();
				Assert.InRange(src.transform.position.z - ps.transform.position.z, -1.5f, 1.5f);
				pitches[i++] = src.pitch;
			}
			Assert.True(pitches[0] == 1f && pitches[1] > 1f && pitches[2] > pitches[1] && pitches[3] > pitches[2] && pitches[4] > pitches[3] && pitches[5] == 1f);
		}
	}

	// A click repeated within 30% of the clip does not restart it; a later one does.
	[Fact]
	public void ClickRestartsOnlyAfterAThirdOfTheClip()
	{
		using (Play p = new Play())
		{
			p.Do("wait 4", "tap moreGamesButton", "wait 0.2", "tap moreGamesButton");
			Assert.True(Am.sound.timeSamples > 0.2f * Am.buttonClick.frequency);
			p.Do("wait 0.2", "tap moreGamesButton");
			Assert.True(Am.sound.isPlaying && Am.sound.timeSamples < 0.1f * Am.buttonClick.frequency);
		}
	}

	// A poor phone (Low): no clips are loaded, no pool of positional sources, no runner's shadow.
	[Fact]
	public void PoorPhoneLoadsNoClipsAndDropsTheShadow()
	{
		int memory = SystemInfo.systemMemorySize;
		SystemInfo.systemMemorySize = 256;
		try
		{
			using (Play p = new Play())
			{
				p.Do("wait 4");
				Assert.True(Am.buy == null && Am.openBox == null && Am.audioList.Count == 0);
				Assert.False(One<PlayWin3D>().playerShadow.activeSelf);
			}
		}
		finally { SystemInfo.systemMemorySize = memory; }
	}

	// J42 on the title: the runner's projected shadow sized to its model, lightmapped buildings, the
	// preview camera's viewport, the frame counter when turned on, the click sound on the buttons.
	[Fact]
	public void EffectsOnTheTitle()
	{
		using (Play p = new Play())
		{
			p.Do("wait 4");
			Projector proj = One<Projector>();
			Assert.Equal(0.65f, proj.orthographicSize, 3);
			Assert.Equal(1 << One<PlayWin3D>().player.gameObject.layer, proj.GetComponent<Camera>().cullingMask);
			Assert.All(One<PlayWin3D>().buildings, b => Assert.Equal(0, b.renderer.lightmapIndex));
			Camera show = GameObject.Find("ObjectShowCamera").camera;
			Assert.True(show.rect.width > 0.3f && show.rect.height > 0.3f && show.rect.y > 0f);
			// Turned on, off and on again, it reads only after a whole second of frames.
			One<ShowFPS>().enabled = true;
			p.Do("wait 1.6");
			Assert.Equal("30.00", GameObject.Find("FPS_Display").guiText.text);
			One<ShowFPS>().enabled = false;
			One<ShowFPS>().enabled = true;
			p.Do("wait 0.5");
			Assert.Equal("", GameObject.Find("FPS_Display").guiText.text);
			p.Do("wait 0.6");
			Assert.Equal("30.00", GameObject.Find("FPS_Display").guiText.text);
			Assert.NotNull(GameObject.Find("playButton").GetComponent<ButtonClick>());
		}
	}

	// J42 in the hub and the runs: the bottom bar scaled to the screen, coin labels that follow the
	// purchases, a tab lit while held; in level 5 the rider's shadow, spinning coins and drone
	// propeller, the pickup sparkle, the targets' blast and the star's burst, each off when done; in
	// level 6 the revive's ad button greyed while no ad is loaded.
	[Fact]
	public void EffectsInTheHubAndTheRun()
	{
		using (Play p = Play.Hub(d =>
		{
			d.nextLevel = 5;
			d.coin = 1000;
			for (int i = 0; i < 4; i++) d.levelStar[i] = 1;
		}))
		{
			Transform bar = One<MainWinView>().uiScale.transform;
			Assert.Equal(1280f / 432f, bar.localScale.x, 3);
			Assert.Equal(-360f + (1280f / 432f - 1f) * 40f, bar.localPosition.y, 2);
			p.Do("tap shop", "tap boostBt", "tap item5/itemBt");
			Assert.Contains("coinLabel: 700", p.Screen());
			p.Do("key Escape", "wait 1", "tap character", "wait 1");
			UISprite lit = Host.GameHost.FindTouchable("skateButton").GetComponent<BottomItem>().selectedSprite;
			UICamera.Press(lit.transform.parent.gameObject, true);
			Assert.True(lit.enabled);
			p.Do("press skateButton");
			Assert.False(lit.enabled);
			p.Do("key Escape", "wait 1", "tap level5", "tap playBt", "wait 2.5");
			PlayerState ps = GameController.instance.playerState;
			Projector shadow = GameController.instance.playerController.shadowProject.GetComponentInChildren<Projector>();
			Assert.Equal(0.65f, shadow.orthographicSize, 3);
			Transform coin = One<Rotation>().transform, propeller = One<Propeller>().transform;
			// 60 and 360 degrees a second.
			Vector3 c0 = coin.forward;
			Quaternion p0 = propeller.localRotation;
			p.Do("wait 0.5");
			Assert.True(Vector3.Distance(Quaternion.AngleAxis(30f, Vector3.up) * c0, coin.forward) < 0.01f);
			Assert.True(Vector3.Distance(p0 * Quaternion.AngleAxis(180f, Vector3.up) * Vector3.forward, propeller.localRotation * Vector3.forward) < 0.01f);
			// The pickup sparkle rises from below the rider and is off 0.2 s after it came on.
			GameObject sparkle = ps.coinCollectedParticle;
			for (int i = 0; i < 300 && !sparkle.activeSelf; i++) p.Do("wait 0.034");
			float t0 = Time.time, y = sparkle.transform.localPosition.y;
			p.Do("wait 0.1");
			Assert.True(sparkle.activeSelf && sparkle.transform.localPosition.y > y);
			for (int i = 0; i < 10 && sparkle.activeSelf; i++) p.Do("wait 0.034");
			Assert.Equal(0.2f, Time.time - t0, 1);
			GameObject boom = SceneObjectsManager.instance.boom;
			// The three targets in their lanes (mission: a star): each blast is off once its particles die.
			foreach (var shot in new[] { Tuple.Create(60f, "wait 0"), Tuple.Create(100f, "swipe left"), Tuple.Create(140f, "swipe right") })
			{
				p.Do(shot.Item2, shot.Item2);
				RunTests.RideTo(p, shot.Item1);
				p.Do("tap");
				for (int i = 0; i < 60 && !boom.activeSelf; i++) p.Do("wait 0.034");
				p.Do("wait 0.9");
				Assert.True(boom.activeSelf);
				p.Do("wait 0.15");
				Assert.False(boom.activeSelf);
			}
			RunTests.RideToCrash(p);
			p.Do("tap closeBt");
			GameObject burst = null;
			for (int i = 0; i < 90 && (burst == null || !burst.activeSelf); i++) { p.Do("wait 0.034"); burst = GameObject.Find("StarBoom(Clone)"); }
			Assert.True(burst.activeSelf);
			p.Do("wait 1.05");
			Assert.False(burst.activeSelf);
			p.Do("tap nextBt", "wait 3", "tap playBt", "wait 3");
			RunTests.RideToCrash(p);
			UIButton ad = Host.GameHost.FindTouchable("watchMovie").GetComponent<UIButton>();
			Assert.True(ad.isEnabled && ad.animation.enabled);
			try
			{
				AndroidController.isUnityAdReady = false;
				p.Do("wait 0.1");
				Assert.False(ad.isEnabled || ad.animation.enabled);
				AndroidController.isUnityAdReady = true;
				p.Do("wait 1");
				Assert.True(ad.isEnabled && ad.animation.enabled);
			}
			finally { AndroidController.isUnityAdReady = true; }
		}
	}

	// J43: the developer's test scene (scene 3), each test script with what it prints.
	[Fact]
	public void DeveloperTestScripts()
	{
		using (Play p = new Play(false))
		{
			p.Start(Host.Scenes.TestScene);
			string log = p.Do("wait 1");
			// Pitch rises 0.1 a second; the skinned quad's lower bone is at z 3 at the first second.
			Assert.Equal(1.1f, GameObject.Find("TestAudio").audio.pitch, 2);
			GameObject bones = GameObject.Find("TestBones");
			Assert.Equal("Diffuse", bones.renderer.material.shader.name);
			Assert.Equal(3f, bones.transform.Find("Lower").localPosition.z, 1);
			Assert.False(GameObject.Find("TestPhysics").rigidbody.detectCollisions);
			foreach (string s in new[] { "111\n", "aaaa\n Interanl ...........: 3\n3\n", "(0.0, 0.0, 0.0)\n", "(1.9, 23.7, -7.5)\n", "(0.0, 1.0, 0.0) -1\n0\n", "(2.0, 2.0, 2.0, 0.0)\n" })
				Assert.Contains(s, log);
			// Squat, then a cross-fade into jump1 a quarter second before jump1's length.
			string fade = string.Join("\n", log.Split('\n').Where(l => l == "30" || l == "1" || l.StartsWith("Squat") || l.StartsWith("*") || l.StartsWith("jump1")));
			Assert.Matches(@"^30\n(Squat: .*\n)+1\n(Squat: .*\n)+\*+Jump\*+\njump1: ", fade);
			// The root bone's move over one play of the walk clip, between its start and end events.
			log += p.Do("wait 0.5");
			Assert.Matches(@"Get the start\n(.*\n)*0 0 (2|1\.99\d*)\nGet the end", log);
			Assert.StartsWith("PCount   :" + SystemInfo.processorCount, GameObject.Find("label").GetComponent<UILabel>().text);
			Assert.Contains("Euler Angle: (0.0, 0.0, 0.0)", p.Do("tap TestRotation"));
			// The chip joins halfway through jump1; jump1's end reloads the scene.
			GameObject go = GameObject.Find("TestClip");
			Assert.True(go.animation["Jumpchip"].enabled && go.animation["Jumpchip"].layer == 10);
			Assert.Contains("Get the start", p.Do("wait 0.6"));
			Assert.True(go == null && Application.loadedLevel == Host.Scenes.TestScene);
		}
	}
}
