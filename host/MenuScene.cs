// Scene 0, the menus: UIScene with its cameras, UIManager with every window, the hub's 3D parts and
// the level map; and the window views' prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		// UIManager's field, the window's class and its view's class.
		static readonly (string field, Type win, Type view)[] windows =
		{
			("playWin", typeof(PlayWin), typeof(PlayWinView)),
			("gameWin", typeof(GameWin), typeof(GameWinView)),
			("mainWin", typeof(MainWin), typeof(MainWinView)),
			("settingWin", typeof(SettingWin), typeof(SettingWinView)),
			("saveMeWin", typeof(SaveMeWin), typeof(SaveMeView)),
			("pauseWin", typeof(PauseWin), typeof(PauseWinView)),
			("shopWin", typeof(ShopWin), typeof(ShopWinView)),
			("dailyMissionWin", typeof(DailyMissionWin), typeof(DailyMissionView)),
			("openBoxWin", typeof(OpenBoxWin), typeof(OpenBoxView)),
			("characterWin", typeof(CharacterWin), typeof(CharacterWinView)),
			("missionWin", typeof(MissionWin), typeof(MissionView)),
			("superPowerWin", typeof(SuperPowerWin), typeof(SuperPowerView)),
			("uavWin", typeof(UAVWin), typeof(UAVWinView)),
			("skateWin", typeof(SkateWin), typeof(SkateWinView)),
			("boxesWin", typeof(BoxesWin), typeof(BoxesWinView)),
			("resultWin", typeof(ResultWin), typeof(ResultView)),
			("dialogWin", typeof(DialogWin), typeof(DialogView)),
			("dialyRewardWin", typeof(DailyRewardWin), typeof(DailyRewardView)),
			("saleWin", typeof(SaleWin), typeof(SaleView)),
			("exitWin", typeof(ExitWin), typeof(ExitView)),
			("infoWin", typeof(InfoWin), typeof(InfoWinView)),
		};

		// Each view's arrays and parts that the code needs to be specific, by view class.
		static readonly Dictionary<Type, Action<WindowView>> viewParts = new Dictionary<Type, Action<WindowView>>();

		static void MenuPrefabs()
		{
			foreach (var w in windows)
			{
				GameObject view = Prefab("View/" + w.win.Name, typeof(UIPanel), w.view);
				view.name = w.view.Name;
				view.layer = UILayer;
				Action<WindowView> parts;
				if (viewParts.TryGetValue(w.view, out parts)) parts((WindowView)view.GetComponent(w.view));
				SetLayer(view, UILayer);
			}
		}

		// The UI root: its camera, UIManager and a child object for each window.
		static UIManager UIRoot()
		{
			GameObject root = Obj("UI Root", null);
			root.layer = UILayer;
			Camera uiCam = Add<Camera>("UICamera", root.transform);
			uiCam.cullingMask = 1 << UILayer;
			uiCam.gameObject.AddComponent<UICamera>();
			UIManager ui = Add<UIManager>("UIManager", root.transform);
			foreach (var w in windows)
			{
				WindowBase win = (WindowBase)Obj(w.win.Name, ui.transform, w.win).GetComponent(w.win);
				win.viewPrefabPath = "View/" + w.win.Name;
				typeof(UIManager).GetField(w.field).SetValue(ui, win);
			}
			ui.tipsGameObject = Obj("tips", ui.transform, typeof(UISprite));
			ui.tipsLabel = Add<UILabel>("tipsLabel", ui.tipsGameObject.transform);
			ui.tipsGameObject.SetActiveRecursively(false);
			return ui;
		}

		static void MenuScene()
		{
			// The level map's camera, seen through by LevelClick; the UI has its own layer and camera.
			GameObject mainCam = Obj("Main Camera", null, typeof(Camera), typeof(UICamera));
			mainCam.tag = "MainCamera";
			mainCam.camera.cullingMask = ~(1 << UILayer);
			GameObject showCam = Obj("ObjectShowCamera", null, typeof(Camera), typeof(UICamera));
			showCam.camera.cullingMask = 0;
			GameObject sceneRoot = Obj("UIScene", null, typeof(GameScene), typeof(UIScene));
			UIScene scene = sceneRoot.GetComponent<UIScene>();
			scene.sceneMainCamera = mainCam;
			scene.objectShowCamera = showCam;
			UIManager ui = UIRoot();
			MenuSceneHub(ui);
			MenuSceneShop(ui);
			Add<AudioManager>("AudioManager", null);
			Add<AlarmManager>("AlarmManager", null);
			PlayWin3D hub3D = Add<PlayWin3D>("PlayWin3D", null);
			Items(hub3D, "buildings", 3);
			// The title's road: the runner's speed and each building's length along it.
			hub3D.speed = 10f;
			foreach (Building b in hub3D.buildings) b.length = 50f;
			MenuSceneEffects(ui);
		}
	}
}
