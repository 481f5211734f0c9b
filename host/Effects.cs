// Sound, effects and helpers: AudioManager's sources and clips (and the clips its Resources.Load paths
// name), the click sound and coin and gem labels on the menu views, the revive's ad button, and the
// effect scripts on the objects that carry them in scenes 0 and 1.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		// The clips AudioManager loads as "AudioClip/<name>" (its PreLoad_UI and PreLoad_Game).
		static readonly string[] sfxClips = { "OpenBox", "buy", "GetBoxItem", "LevelUp", "JumpDown", "JumpUp", "MoveRound", "BlastTarget", "Blast", "Shoot", "GetBoost", "Elevator", "WomanCollider", "ManCollider" };
		// The views that show the player's coins and gems.
		static readonly Type[] coinGemViews = { typeof(MainWinView), typeof(ShopWinView), typeof(CharacterWinView), typeof(SkateWinView), typeof(SuperPowerView), typeof(UAVWinView), typeof(BoxesWinView), typeof(DailyMissionView) };
		static readonly string[] hubButtons = { "back", "character", "shop", "staging", "endlessMode", "setting", "missions", "login", "sale" };

		static partial void PartsEffects()
		{
			foreach (string s in sfxClips) Resources.Register("AudioClip/" + s, new AudioClip { name = s });
			// The stars' burst on the result screen turns itself off after its second.
			Prefab("UI/StarBoom", typeof(ParticleSystem)).AddComponent<DisableParticle>().time = 1f;
			foreach (var w in windows) ViewParts(w.view, v => Buttons(v));
			foreach (Type t in coinGemViews) ViewParts(t, v => Obj("coinGem", v.transform, typeof(CoinGemUpdate)));
			// The revive's ad button follows the ad's readiness.
			ViewParts(typeof(SaveMeView), v =>
			{
				GameObject ad = ViewObject(v, "watchMovie");
				foreach (Type t in new[] { typeof(BoxCollider), typeof(UIButton), typeof(Animation), typeof(UnityAdShowBt) })
					if (ad.GetComponent(t) == null) ad.AddComponent(t);
			});
		}

		// Adds to what other areas set on a view's prefab (theirs first).
		static void ViewParts(Type view, Action<WindowView> parts)
		{
			Action<WindowView> before;
			viewParts.TryGetValue(view, out before);
			viewParts[view] = v => { if (before != null) before(v); parts(v); };
		}
		// A view's GameObject field: what is set already, else the blank object the scene would hold.
		static GameObject ViewObject(Component v, string field)
		{
			FieldInfo f = v.GetType().GetField(field);
			GameObject go = (GameObject)f.GetValue(v);
			if (go == null) { go = Obj(field, v.transform); f.SetValue(v, go); }
			return go;
		}
		// The click sound on the view's buttons.
		static void Buttons(WindowView v)
		{
			foreach (FieldInfo f in v.GetType().GetFields())
				if (f.FieldType == typeof(GameObject) && (f.Name.EndsWith("Bt") || f.Name.EndsWith("Button") || f.Name.EndsWith("button") || (v is MainWinView && Array.IndexOf(hubButtons, f.Name) >= 0)))
				{
					GameObject bt = ViewObject(v, f.Name);
					if (bt.GetComponent<ButtonClick>() == null) bt.AddComponent<ButtonClick>();
				}
		}

		// AudioManager's sources and the clips its scene sets; the others it loads itself.
		static void SetUpAudio(AudioManager am)
		{
			am.buttonClick = new AudioClip { name = "ButtonClick" };
			am.getCoin = new AudioClip { name = "GetCoin", length = 0.5f };
			am.star = new AudioClip[3];
			for (int i = 0; i < am.star.Length; i++) am.star[i] = new AudioClip { name = "Star" + i };
			Engine.LeaveEmpty(am, "moveRound", "jumpDown", "jumpUp", "blastTarget", "shoot", "blast", "getBoost", "elevator", "collider", "getBoxItem", "buy", "levelUp", "openBox");
			// The coin chain's pitch rises along the curve, fast at first, to one octave at 64 coins.
			am.compressCurve = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f));
			foreach (string s in new[] { "sound", "coinSound", "moveSound" })
			{
				AudioSource src = Add<AudioSource>(s, am.transform);
				src.playOnAwake = false;
				typeof(AudioManager).GetField(s).SetValue(am, src);
			}
			am.coinSound.clip = am.getCoin;
			am.music = Obj("music", am.transform);
			AudioSource music = am.music.AddComponent<AudioSource>();
			music.clip = new AudioClip { name = "Music", length = 60f };
			music.loop = true;
		}

		static T Find<T>() where T : Component
		{
			foreach (GameObject go in Engine.Objects)
			{
				T c = go.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		static partial void MenuSceneEffects(UIManager ui)
		{
			SetUpAudio(Find<AudioManager>());
			Camera mainCam = GameObject.FindGameObjectWithTag("MainCamera").camera;
			mainCam.gameObject.AddComponent<ShowFPS>();
			// The 3D preview camera draws into the part of the screen between two UI anchors.
			UIViewport port = GameObject.Find("ObjectShowCamera").AddComponent<UIViewport>();
			port.sourceCamera = ui.transform.parent.GetComponentInChildren<Camera>();
			port.topLeft = Obj("viewTopLeft", port.sourceCamera.transform).transform;
			port.topLeft.localPosition = new Vector3(-0.5f, 0.5f, 1f);
			port.bottomRight = Obj("viewBottomRight", port.sourceCamera.transform).transform;
			port.bottomRight.localPosition = new Vector3(0.5f, -0.3f, 1f);
			// The title's 3D city: lightmapped buildings, the runner (its model) and its projected shadow.
			PlayWin3D hub3D = Find<PlayWin3D>();
			foreach (Building b in hub3D.buildings)
			{
				if (b.renderer == null) b.gameObject.AddComponent<MeshRenderer>();
				b.gameObject.AddComponent<SetLightmap>();
			}
			if (hub3D.player == null) hub3D.player = Obj("player", hub3D.transform).transform;
			if (hub3D.player.GetComponentInChildren<Renderer>() == null) Obj("model", hub3D.player, typeof(SkinnedMeshRenderer));
			if (hub3D.playerShadow == null) hub3D.playerShadow = Obj("playerShadow", hub3D.transform);
			hub3D.playerShadow.AddComponent<ProjectorShadow>().targetTransform = hub3D.player;
		}

		static partial void RunSceneEffects()
		{
			SetUpAudio(Find<AudioManager>());
			// The rider's projected shadow (shadowProject, turned on with the model that PlayerController
			// loads; no target set: it follows that model).
			PlayerController pc = Find<PlayerController>();
			pc.shadowProject = Obj("shadowProject", pc.transform);
			Engine.LeaveEmpty(pc.shadowProject.AddComponent<ProjectorShadow>(), "targetTransform");
			pc.shadowProject.SetActiveRecursively(false);
			foreach (string m in new[] { "Model/Woman", "Model/Man" }) (Resources.Load(m) as GameObject).AddComponent<SkinnedMeshRenderer>();
			Find<PlayerState>().coinCollectedParticle.gameObject.AddComponent<ParticleAutoDisable>();
			Find<GameItemManager>().boom.AddComponent<ParticleAutoDestroy>();
			Find<SceneObjectsManager>().boom.AddComponent<ParticleAutoDestroy>();
			Obj("propeller", Find<Pet>().transform, typeof(Propeller));
		}
	}
}
