// Scene 1, the run, and its prefabs: the rider and its model, the camera, the track's managers with
// their item, building and cloud prefabs, the drone and the UI root with the run's windows.
using System;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		// The city pieces (BuildingController slots 0-5) and the special pieces that it loads by name
		// (slots 6-10: BuildingType Bridge, SlopeUp, SlopeDown, HighBuilding, Cloud).
		static readonly float[] cityLengths = { 15f, 15f, 20f, 20f, 15f, 20f };
		static readonly string[] specialBuildings = { "Building/Bridge", "Building/SlopeUp", "Building/SlopeDown", "Building/HighBuilding", "Building/Cloud" };
		static readonly float[] specialLengths = { GlobalDefine.BridgeLength, GlobalDefine.SlopeLength, GlobalDefine.SlopeLength, GlobalDefine.HighBuildingLength, FlyModeManager.CloudLength };

		// A prefab kept out of the scene that no Resources path names (the scene holds it).
		static GameObject Asset(string name, params Type[] components)
		{
			GameObject go = Obj(name, null, components);
			sceneAssets.Add(go);
			return go;
		}
		static readonly System.Collections.Generic.List<GameObject> sceneAssets = new System.Collections.Generic.List<GameObject>();
		static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
		{
			BoxCollider b = go.AddComponent<BoxCollider>();
			b.center = center; b.size = size; b.isTrigger = trigger;
			return b;
		}
		static AnimationClip Clip(string name, float length, WrapMode wrap = WrapMode.Once)
		{
			return new AnimationClip { name = name, length = length, wrapMode = wrap };
		}

		static void RunPrefabs()
		{
			// The rider's models: the bones the scripts name and every clip of the animation sets.
			riderAnimation = RiderAnimation();
			foreach (string m in new[] { "Model/Woman", "Model/Man" })
			{
				GameObject model = Prefab(m, typeof(Animation));
				model.animation.clips = riderClips;
				Obj("Bone002", Obj("Bone001", Obj("Bip001", model.transform).transform).transform);
			}
			for (int i = 1; i <= 10; i++)
			{
				string kind = i % 2 == 0 ? "sk" : "hb";
				Prefab("Model/" + kind + "_board" + i);
				Prefab("Model/" + kind + "_wheel" + i);
			}
			Prefab("Model/hb_effect", typeof(ParticleSystem));
			Prefab("Model/Effect_Sprint", typeof(ParticleSystem));
			foreach (string b in new[] { "Model/Box_Silver", "Model/Box_Gold", "Model/Box_Black" }) Prefab(b);
			// Level 1's prompts (Tutorial) and the building jump's hint.
			GameObject tutorial = Prefab("UI/TutorialRunning", typeof(Tutorial));
			tutorial.layer = UILayer;
			foreach (string f in new[] { "up", "down", "left", "right" }) typeof(Tutorial).GetField(f).SetValue(tutorial.GetComponent<Tutorial>(), Obj(f, tutorial.transform, typeof(UITweener)));
			SetLayer(tutorial, UILayer);
			Prefab("UI/TutorialBuilding", typeof(UISprite)).layer = UILayer;
			for (int i = 0; i < specialBuildings.Length; i++)
			{
				Building b = Prefab(specialBuildings[i], typeof(Building)).GetComponent<Building>();
				b.length = specialLengths[i];
				b.type = (BuildingType)(6 + i);
				Street(b);
				if (b.type == BuildingType.HighBuilding) TallBuilding(b);
			}
			// The slope up: steps of solid ground to the upper track, and the trigger that marks it.
			GameObject up = Resources.Load("Building/SlopeUp") as GameObject, down = Resources.Load("Building/SlopeDown") as GameObject;
			Box(Obj("street", up.transform), new Vector3(0f, -0.5f, 4f), new Vector3(6f, 1f, 8f), false);
			for (int i = 0; i < 28; i++)
			{
				float h = Mathf.Min(GlobalDefine.SlopeHeight, (i + 1) * 0.48f);
				Box(Obj("step" + i, up.transform), new Vector3(0f, h / 2f, 8f + i * 1.2f + 0.6f), new Vector3(6f, h, 1.2f), false);
			}
			Box(Obj("top", up.transform), new Vector3(0f, GlobalDefine.SlopeHeight / 2f, 50f), new Vector3(6f, GlobalDefine.SlopeHeight, 14f), false);
			Box(Obj("enter", up.transform, typeof(SlopeTrigger)), new Vector3(0f, 1f, 6f), new Vector3(6f, 2f, 1f), true);
			Box(Obj("leave", up.transform, typeof(SlopeTrigger)), new Vector3(0f, 14f, 52f), new Vector3(6f, 2f, 1f), true).GetComponent<SlopeTrigger>().enterSlope = false;
			// The slope down (laid at the upper height) runs on until it drops back to the street.
			Box(Obj("top", down.transform), new Vector3(0f, -0.5f, 20f), new Vector3(6f, 1f, 40f), false);
		}

		// The street under a piece: solid ground at the piece's height along its length.
		static void Street(Building b)
		{
			if (b.type != BuildingType.Cloud && b.type != BuildingType.SlopeUp && b.type != BuildingType.SlopeDown) Box(b.gameObject, new Vector3(0f, -0.5f, b.length / 2f), new Vector3(8f, 1f, b.length), false);
		}

		// ---- the rider's clips (PlayerAnimationData) ----
		static AnimationClip[] riderClips;
		static PlayerAnimationData riderAnimation;
		static PlayerAnimationData RiderAnimation()
		{
			PlayerAnimationData d = new PlayerAnimationData
			{
				begin = Clip("begin", 1f), idle1 = Clip("idle1", 0.667f, WrapMode.Loop),
				jump = new[] { Clip("jump1", 28 / 30f), Clip("jump2", 28 / 30f) },
				doubleJump = Clip("doubleJump", 0.8f), jumpClash = Clip("jumpClash", 0.5f), squat = Clip("squat", 1f),
				moveLeft = Clip("moveLeft", 0.4f), moveRight = Clip("moveRight", 0.4f),
				moveLeftBump = Clip("moveLeftBump", 0.4f), moveRightBump = Clip("moveRightBump", 0.4f),
				sprintBegin = Clip("sprintBegin", 0.5f), sprint = Clip("sprint", 0.667f, WrapMode.Loop), sprintEnd = Clip("sprintEnd", 0.5f),
				wait = Clip("wait", 1f, WrapMode.Loop), fallBegin = Clip("fallBegin", 0.5f), fall = Clip("fall", 0.667f, WrapMode.Loop),
				fallLeft = Clip("fallLeft", 0.667f, WrapMode.Loop), fallRight = Clip("fallRight", 0.667f, WrapMode.Loop), fallEnd = Clip("fallEnd", 0.5f),
				failForward = Clip("Fail_f", 1f), failBackward = Clip("Fail_b", 1f),
				summonUp = Clip("summonUp", 1.5f), summonDown = Clip("summonDown", 1.5f),
				trickAnimation = new[] { Clip("trick01", 1.26f), Clip("trick02", 1.41f), Clip("trick03", 1.78f), Clip("trick04", 2.24f) },
				jumpData = new JumpData { totalFrames = 28, startUpFrame = 4, topMostFrame = 15, OnGroundFrame = 24 },
				squatData = new DownData { totalFrames = 30, downStartFrame = 4, downEndFrame = 26 },
			};
			riderClips = new[] { d.begin, d.idle1, d.jump[0], d.jump[1], d.doubleJump, d.jumpClash, d.squat, d.moveLeft, d.moveRight, d.moveLeftBump,
				d.moveRightBump, d.sprintBegin, d.sprint, d.sprintEnd, d.wait, d.fallBegin, d.fall, d.fallLeft, d.fallRight, d.fallEnd,
				d.failForward, d.failBackward, d.summonUp, d.summonDown, d.trickAnimation[0], d.trickAnimation[1], d.trickAnimation[2], d.trickAnimation[3] };
			return d;
		}

		static void RunScene()
		{
			Add<GameScene>("GameScene", null);
			// The managers first: the rider's Awake reads FlyModeManager in a fly level.
			FlyModeManager fly = Add<FlyModeManager>("FlyModeManager", null);
			fly.cloudPrefab = Resources.Load("Building/Cloud");
			DataManager data = Add<DataManager>("DataManager", null);
			data.testMode = false;
			RunLayouts(data);

			// The camera that follows the rider, and the anchor its moves (clips) play under.
			GameObject camPos = Obj("CamPos", null);
			Animation camAnim = Add<Animation>("CamAnim", camPos.transform);
			camAnim.playAutomatically = false;
			camAnim.clips = new[] { CamClip("OverObstacles_01", 1.26f), CamClip("OverObstacles_02", 1.41f), CamClip("OverObstacles_03", 1.78f),
				CamClip("OverObstacles_04", 2.24f), CamClip("SummonUP", 1.5f), CamClip("SummonDown", 1.5f), CamClip("JumpDown", 1f), CamClip("Floor", 1f) };
			GameObject cam = Obj("Main Camera", null, typeof(Camera), typeof(CameraData), typeof(CameraController));
			cam.tag = "MainCamera";
			cam.camera.cullingMask = ~(1 << UILayer);
			cam.camera.farClipPlane = 100f;
			cam.camera.fov = 90f;
			CameraData cd = cam.GetComponent<CameraData>();
			cd.camPos = camPos.transform;
			cd.camAnim = camAnim.transform;
			cd.resultEffect = Obj("resultEffect", cam.transform, typeof(ParticleSystem));
			cd.speedEffect = Obj("speedEffect", cam.transform, typeof(ParticleSystem));
			cd.speedEffect.SetActiveRecursively(false);
			cd.resultEffect.SetActiveRecursively(false);

			// The rider.
			GameObject rider = Obj("Player", null, typeof(CharacterController), typeof(PlayerAnimation), typeof(PlayerState), typeof(PlayerController));
			rider.tag = "Player";
			CharacterController cc = rider.GetComponent<CharacterController>();
			cc.radius = 0.3f; cc.height = 1.6f; cc.center = new Vector3(0f, 0.8f, 0f);
			PlayerAnimation pa = rider.GetComponent<PlayerAnimation>();
			pa.skateAnimationData = pa.hoverAnimationData = riderAnimation;
			PlayerController pc = rider.GetComponent<PlayerController>();
			pc.invincibleSphere = Obj("invincibleSphere", rider.transform);
			pc.invincibleSphere.SetActiveRecursively(false);
			pc.coinTarget = Obj("coinTarget", rider.transform).transform;
			pc.coinTarget.localPosition = new Vector3(0f, 0.8f, 0f);
			PlayerState ps = rider.GetComponent<PlayerState>();
			// The magnet: a wide trigger around the rider that pulls coins in.
			ps.magnet = Obj("magnet", rider.transform, typeof(Rigidbody), typeof(Magnet));
			ps.magnet.rigidbody.isKinematic = true;
			Box(ps.magnet, new Vector3(0f, 1f, 3f), new Vector3(8f, 4f, 10f), true);
			ps.magnet.SetActiveRecursively(false);
			ps.coinCollectedParticle = Obj("coinCollectedParticle", rider.transform, typeof(ParticleSystem));

			Add<Pet>("Pet", null).transform.position = new Vector3(-0.5f, 2.6f, -0.3f);
			GameController gc = Add<GameController>("GameController", null);
			gc.player = rider.transform;

			GameItemManager items = Add<GameItemManager>("GameItemManager", null);
			RunItems(items);
			BuildingController bc = Add<BuildingController>("BuildingController", null);
			bc.buildingPrefabs = new UnityEngine.Object[6 + specialBuildings.Length];
			bc.buildingPoolSize = new int[bc.buildingPrefabs.Length];
			bc.prefabsName = specialBuildings;
			for (int i = 0; i < bc.buildingPrefabs.Length; i++)
			{
				// One tall building: its BuildingModeMgr is the one that wakes (BuildingModeMgr.instance).
				bc.buildingPoolSize[i] = i < 6 ? 10 : i == (int)BuildingType.HighBuilding ? 1 : 2;
				if (i >= 6) continue;
				Building b = Asset("City" + i, typeof(Building)).GetComponent<Building>();
				b.length = cityLengths[i];
				b.index = i;
				Street(b);
				bc.buildingPrefabs[i] = b.gameObject;
			}
			Add<SceneManager>("SceneManager", null);
			Add<SceneObjectsManager>("SceneObjectsManager", null).boom = Obj("boom", null, typeof(ParticleSystem));
			PlaneController plane = Add<PlaneController>("PlaneController", null);
			plane.planeAnim = Add<Animation>("planeAnim", plane.transform);
			plane.planeAnim.clips = new[] { Clip("SummonUP", 1.5f), Clip("SummonDown", 1.5f) };
			plane.plane = Obj("plane", plane.transform).transform;

			UIManager ui = UIRoot();
			ui.cameraFade = Add<CameraFade>("CameraFade", ui.transform);
			Add<AudioManager>("AudioManager", null);
			foreach (GameObject go in sceneAssets) Engine.MakeAsset(go);
			sceneAssets.Clear();
			RunSceneEffects();
		}

		// A camera move: the anchor set behind and above the rider for the clip's length.
		static AnimationClip CamClip(string name, float length)
		{
			AnimationClip c = Clip(name, length);
			c.SetCurve("", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0f, 2.5f), new Keyframe(length, 2.5f)));
			c.SetCurve("", typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0f, -4f), new Keyframe(length, -4f)));
			return c;
		}

		// GameItemManager: a prefab for each ItemName slot (the script and trigger each item needs), pool
		// sizes, and the patch and boost models it hangs on pickups.
		static void RunItems(GameItemManager items)
		{
			int n = (int)ItemName.MaxItem;
			items.itemPrefabs = new UnityEngine.Object[n];
			items.ItemPoolsSize = new int[n];
			for (int i = 0; i < n; i++)
			{
				ItemName name = (ItemName)i;
				GameObject go = Item(name);
				go.GetComponent<GameItem>().itemName = name;
				items.itemPrefabs[i] = go;
				items.ItemPoolsSize[i] = name == ItemName.Coin ? 240 : 8;
			}
			items.patchPrefab = new GameObject[GlobalDefine.FivePatchName.Length];
			for (int i = 0; i < items.patchPrefab.Length; i++) items.patchPrefab[i] = Asset("Patch" + i);
			items.boostPrefab = new GameObject[4];
			for (int i = 0; i < 4; i++) items.boostPrefab[i] = Asset(((BoostType)(i + 1)).ToString());
			items.boom = Obj("boom", items.transform, typeof(ParticleSystem));
		}

		static GameObject Item(ItemName name)
		{
			string s = name.ToString();
			switch (name)
			{
				case ItemName.Boost:
					{
						GameObject go = Asset(s, typeof(BoostItem));
						go.GetComponent<BoostItem>().debug = false;
						Box(go, new Vector3(0f, 0.8f, 0f), new Vector3(1f, 1f, 1f), true);
						return go;
					}
				case ItemName.Coin:
					{
						GameObject go = Asset(s, typeof(Coin));
						go.GetComponent<Coin>().boostType = BoostType.Coin;
						Box(go, new Vector3(0f, 0.6f, 0f), new Vector3(0.8f, 0.8f, 0.8f), true);
						Obj("model", go.transform, typeof(MeshRenderer), typeof(Rotation));
						return go;
					}
				case ItemName.CoinCurve: return Asset(s, typeof(CoinCurve));
				case ItemName.CoinLine:
					{
						GameObject go = Asset(s, typeof(CoinLine));
						go.GetComponent<CoinLine>().coinSpacing = CoinSpacing;
						return go;
					}
				case ItemName.Target:
					{
						GameObject go = Asset(s, typeof(ShootTarget));
						go.GetComponent<ShootTarget>().face = Obj("face", go.transform).transform;
						return go;
					}
				case ItemName.Trick01:
				case ItemName.Trick02:
				case ItemName.Trick03:
				case ItemName.Trick04:
					{
						// The start ramp: riding over it does the trick.
						GameObject go = Asset(s, typeof(GameItem));
						GameObject t = Obj("trigger", go.transform, typeof(TrickTrigger));
						t.GetComponent<TrickTrigger>().trickID = name - ItemName.Trick01;
						Box(t, new Vector3(0f, 0.5f, 0f), new Vector3(5.4f, 1f, 0.5f), true);
						return go;
					}
			}
			// Obstacles: the body, and the trigger that judges a touch (ObstacleTrigger).
			bool bus = name == ItemName.Bus1 || name == ItemName.ShoolBus1;
			bool vehicle = bus || name == ItemName.Car1 || name == ItemName.Car2 || name == ItemName.Car3;
			Type body = name == ItemName.Car3 ? typeof(CarWithCoin) : name == ItemName.Dog1 ? typeof(DogMove) : typeof(Obstacle);
			GameObject ob = Asset(s, body);
			// A car is low enough to jump onto; a bus is not.
			Vector3 size = vehicle ? new Vector3(1.6f, bus ? 2.4f : 1.2f, 8f)
				: name == ItemName.Missile || name == ItemName.Dog1 ? new Vector3(1f, 1f, 1f)
				: name == ItemName.Barrier1 || name == ItemName.Box1 ? new Vector3(1.6f, 1f, 0.5f) : new Vector3(1.6f, 3f, 0.5f);
			float bottom = name == ItemName.Barrier2 ? 1.2f : 0f;
			ObstacleTrigger trig = Obj("trigger", ob.transform, typeof(ObstacleTrigger)).GetComponent<ObstacleTrigger>();
			// A vehicle's trigger stops short of its roof, so a rider on the roof rides on.
			Vector3 box = vehicle ? size - new Vector3(0f, 0.2f, 0f) : size;
			Box(trig.gameObject, new Vector3(0f, bottom + box.y / 2f, size.z / 2f), box, true);
			ob.GetComponent<Obstacle>().length = size.z;
			trig.type = vehicle ? ObstacleType.Car : name == ItemName.Missile ? ObstacleType.Missile : name == ItemName.Barrier2 ? ObstacleType.Obstacle_Roll : ObstacleType.Obstacle;
			if (vehicle)
			{
				// A roof to land on, and the car's move.
				Box(ob, new Vector3(0f, size.y / 2f, size.z / 2f), new Vector3(size.x, size.y, size.z - 0.4f), false);
				ob.AddComponent<CarMove>();
				if (name == ItemName.Car3)
				{
					// Its coins along the roof.
					CoinLine line = ob.GetComponent<CarWithCoin>().coinLine = Obj("coinLine", ob.transform, typeof(CoinLine)).GetComponent<CoinLine>();
					line.transform.localPosition = new Vector3(0f, size.y, 0.2f);
					line.length = size.z - 0.4f;
					line.coinSpacing = CoinSpacing;
				}
			}
			if (name == ItemName.Missile) ob.AddComponent<MissileMove>();
			if (name == ItemName.Barrier1 || name == ItemName.Box1 || name == ItemName.Fence1)
				Box(Obj("jumpOver", ob.transform, typeof(JumpOverTrigger)), new Vector3(0f, 2.45f, size.z / 2f), new Vector3(1.6f, 1.5f, 0.3f), true);
			return ob;
		}
	}
}
