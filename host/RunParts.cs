// The run's window views (their arrays and parts) and DataManager's section layouts: the level data
// that scene 1 holds, one plain layout per section id that mission.csv and endlessmode.csv name.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RunPartsMain()
		{
			viewParts[typeof(GameWinView)] = w =>
			{
				GameWinView v = (GameWinView)w;
				v.startPropRoot = Obj("startPropRoot", v.transform);
				Items(v, "startPropBt", 4, v.startPropRoot.transform);
				Items(v, "propTex", 4);
				Items(v, "boostCDArray", 6);
				Items(v, "contentTxt", 3);
				Items(v, "stars", 3);
				Items(v, "unStars", 3);
				Items(v, "progressStars", 3);
			};
			viewParts[typeof(PauseWinView)] = w =>
			{
				PauseWinView v = (PauseWinView)w;
				Items(v, "contentTxt", 3);
				Items(v, "finishedContent", 3);
				Items(v, "stars", 3);
				Items(v, "unStars", 3);
			};
			viewParts[typeof(ResultView)] = w =>
			{
				ResultView v = (ResultView)w;
				foreach (string f in new[] { "threeStars", "threeUnStars", "passTex", "failTex", "contents" }) Items(v, f, 3);
				v.nextBt = Obj("nextBt", v.transform, typeof(Animation));
			};
		}

		// A layout: "Name x z [extend [extend2 [y]]]" per item, ';' between items; x may be a lane
		// (L, M, R). For vehicles extend is the BusMoveType, for a coin line its length, for a boost its
		// BoostType (0 = chosen by the game), for Car3 extend2 1 puts coins on its roof.
		static ItemPattern Layout(float length, string items)
		{
			List<ItemInfo> list = new List<ItemInfo>();
			foreach (string item in items.Split(';'))
			{
				string[] w = item.Trim().Split(' ');
				float[] f = new float[5];
				for (int i = 1; i < w.Length; i++)
					f[i - 1] = w[i] == "L" ? -GlobalDefine.PlayerGroundLaneOffset : w[i] == "R" ? GlobalDefine.PlayerGroundLaneOffset : w[i] == "M" ? 0f : float.Parse(w[i], CultureInfo.InvariantCulture);
				list.Add(new ItemInfo { name = (ItemName)System.Enum.Parse(typeof(ItemName), w[0]), position = new Vector3(f[0], f[4], f[1]), extend = f[2], extend2 = f[3] });
			}
			return new ItemPattern { itemArray = list.ToArray(), length = length };
		}
		// Coins in a row or line lie closer than AudioManager's chain window (CoinTime: 1.6 units of the
		// run), so riding along one plays the rising coin sequence.
		const float CoinSpacing = 1.2f;
		static string Coins(string lane, int from, int count)
		{
			string s = "";
			for (int i = 0; i < count; i++) s += (s.Length > 0 ? ";" : "") + "Coin " + lane + " " + (from + i * CoinSpacing);
			return s;
		}

		static void RunLayouts(DataManager d)
		{
			// Running sections 1-6 (ids 1-6); the trick ramps in 4-6 serve the trick missions.
			d.runningModes = new[]
			{
				Layout(150f, Coins("M", 10, 5) + ";CoinCurve M 34;Barrier1 M 38;Boost L 60 1;" + Coins("L", 66, 4) + ";CoinLine R 80 30;Fence1 M 100;Coin L 104;Coin R 104;Boost M 120;Box1 M 135"),
				Layout(150f, Coins("L", 10, 5) + ";Car1 R 30 0;Bus1 M 60 1;Barrier2 L 80;Men1 R 95;Boost R 110 2;CoinLine M 118 30;Car3 L 130 3 1"),
				Layout(150f, Coins("R", 10, 5) + ";Dog1 L 40;Zhuzi R 60;Missile M 90 1;Boost M 110 3;Container1 L 130;Fence2 R 130"),
				Layout(150f, Coins("M", 8, 4) + ";Boost M 20 4;Barrier1 L 50;Barrier1 R 50;Car2 M 80 2;Trick02 M 95;ShoolBus1 L 110 3;Men2 M 130"),
				Layout(150f, Coins("M", 10, 8) + ";Box1 M 40;Trick01 M 60;Men3 L 70;Men4 R 90;Boost L 110;Barrier3 M 130"),
				Layout(150f, "CoinLine M 20 45;Fence2 L 30;Fence1 R 30;Trick03 M 60;Car1 M 90 3;Boost M 120;" + Coins("R", 124, 5)),
			};
			// The bridge (100), the flights (200-202, items at fly height, x stretched to the fly lanes)
			// and the fly boost's bonus run.
			d.bridgeModes = new[] { Layout(125f, Coins("M", 10, 6) + ";Barrier1 M 40;CoinCurve M 36;Boost R 70;Barrier2 L 95;" + Coins("R", 100, 5)) };
			d.flyModes = new[]
			{
				Layout(450f, "CoinLine M 20 75;CoinLine L 200 75;Boost R 320 1;CoinLine R 340 75"),
				Layout(450f, "CoinLine L 20 75;CoinLine R 200 75;Boost M 380 2"),
				Layout(450f, "CoinLine R 20 75;CoinLine M 150 75;CoinLine L 320 75"),
			};
			d.flyBonusModes = new[] { Layout(450f, "CoinLine M 50 75;CoinLine L 180 75;CoinLine R 300 75") };
			// The tall building: the items of the fall (down the root's y: the middle lane's coins, then a beam
			// in the middle, the right lane's coins and a tape on the left) and of the roof (coins).
			d.buildingModes = new[] { Layout(0f, "Coin M 0 0 0 -20;Coin M 0 0 0 -30;TiaoLou_GangGin M 0 0 0 -45;Coin R 0 0 0 -55;Coin R 0 0 0 -65;TiaoLou_JingJieXian1 L 0 0 0 -75;Coin R 0 0 0 -85") };
			d.buildingTop = new[] { Layout(0f, Coins("M", 5, 5)) };
			// Level 1's lesson (1001): jumps, lane changes, rolls and the drone's targets where Tutorial
			// prompts them (the section starts 32 units down the track).
			d.beginMode = Layout(360f, Coins("M", 5, 5) + ";CoinCurve M 26;Barrier1 M 30;CoinCurve M 40;Barrier1 M 44;" + Coins("L", 60, 4)
				+ ";Fence1 M 76;Fence1 R 76;Fence1 L 98;Coin R 98;Fence1 M 112;Fence1 R 133;" + Coins("M", 140, 4)
				+ ";Barrier2 M 163;Barrier2 L 163;Barrier2 R 163;Barrier2 M 179;Barrier2 L 179;Barrier2 R 179;" + Coins("M", 200, 10)
				+ ";Target M 268;Target M 303;Target M 338");
			// The drone's section (1002).
			d.shootMode = Layout(150f, Coins("M", 10, 5) + ";Target M 40;Target L 80;Target R 120");
		}
	}
}
