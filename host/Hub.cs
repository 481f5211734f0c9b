// The hub's parts of scene 0: the level map (LevelShow, its pages of levels, digit and star prefabs),
// TutorialBox, and the view parts of the title screen, hub, briefing, login reward, sale and the chest
// slots that the chest tutorial goes through.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static GameObject[] digitPrefabs;
		static GameObject starPrefab;

		// A label that counts down: CountDownLabel writes the UILabel on its own object.
		static CountDownLabel CountDown(string name, Transform parent)
		{
			return (CountDownLabel)Obj(name, parent, typeof(UILabel), typeof(CountDownLabel)).GetComponent(typeof(CountDownLabel));
		}

		static partial void MenuPartsHub()
		{
			viewParts[typeof(MainWinView)] = v =>
			{
				MainWinView m = (MainWinView)v;
				Items(m, "redSign", 3);
				m.sale = Obj("sale", m.transform);
				m.countDown = CountDown("countDown", m.sale.transform);
				// The level map's drag and camera follow the hub's view: shown with it, off with it.
				Obj("levelMap", m.transform, typeof(MoveCamera));
			};
			viewParts[typeof(SaleView)] = v => ((SaleView)v).countDown = CountDown("countDown", v.transform);
			viewParts[typeof(DailyRewardView)] = v => Items(v, "check", 7);
			viewParts[typeof(MissionView)] = v =>
			{
				Items(v, "contentLabels", 3);
				Items(v, "starTexs", 3);
			};

			digitPrefabs = new GameObject[10];
			for (int i = 0; i < 10; i++) prefabs.Add(digitPrefabs[i] = Obj("num" + i, null));
			prefabs.Add(starPrefab = Obj("star", null));
		}

		static partial void MenuSceneHub(UIManager ui)
		{
			// On a poor phone these windows free their views when hidden.
			ui.playWin.hideWhenPoorPhone = true;
			ui.mainWin.hideWhenPoorPhone = true;
			Add<TutorialBox>("TutorialBox", ui.transform.parent);

			// The level map: 11 pages of 9 tiles; a tile's background (named after its level) takes
			// the taps, seen by the main camera.
			LevelShow map = Add<LevelShow>("LevelShow", null);
			map.numPrefab = digitPrefabs;
			map.starPrefab = starPrefab;
			Array pages = Items(map, "levelTens", 11);
			for (int p = 0; p < pages.Length; p++)
			{
				Array tiles = Items((LevelTen)pages.GetValue(p), "Ten", 9);
				for (int i = 0; i < tiles.Length; i++)
				{
					LevelOne tile = (LevelOne)tiles.GetValue(i);
					int level = p * 9 + i + 1;
					tile.name = "tile" + level;
					tile.bg = Obj("level" + level, tile.transform, typeof(BoxCollider), typeof(LevelClick));
				}
			}
			// Scenery that a poor phone does without.
			Obj("scenery", map.transform, typeof(LowQualityDestory));
		}
	}
}

namespace Host
{
	public partial class GameHost
	{
		// The level map while its camera shows it: each open level's number and stars, the marker
		// (>) on the next level, and how many are locked.
		static string LevelMap(GameObject[] live)
		{
			if (UIScene.instance == null || !UIScene.instance.sceneMainCamera.camera.enabled) return "";
			List<string> tiles = new List<string>();
			int locked = 0;
			foreach (GameObject g in live)
			{
				LevelOne tile = g.GetComponent<LevelOne>();
				if (tile == null) continue;
				if (!tile.bg.activeInHierarchy) { locked++; continue; }
				Transform[] parts = g.GetComponentsInChildren<Transform>(false);
				string num = string.Concat(parts.Where(t => t.name.StartsWith("num")).Select(t => t.name[3]));
				string marker = parts.Any(t => t == LevelShow.instance.selectParticles) ? ">" : "";
				tiles.Add(marker + num + new string('*', parts.Count(t => t.name.StartsWith("star"))));
			}
			return tiles.Count == 0 ? "" : "map: " + string.Join(" ", tiles) + (locked > 0 ? " (" + locked + " locked)" : "") + Environment.NewLine;
		}
	}
}
