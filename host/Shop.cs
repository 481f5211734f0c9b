// Scene 0's shop area: the shop, the character, board, super power and drone screens with their
// bottom tabs, the chest slots, chest opening and daily mission views' parts; the 3D previews that
// UI3DLoader loads on the object-show camera; the chest models of 3DUI.
using System;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		// The layer of the 3D previews: seen (and touched) through the object-show camera only.
		public const int PreviewLayer = 12;

		// UI3DLoader's paths, by what they show.
		static readonly string[] previewPlayers = { "Model/UI/Woman", "Model/UI/Man" };
		static readonly string[] previewSkates = { "Model/UI/Board1", "Model/UI/Board2", "Model/UI/Board3", "Model/UI/Board4", "Model/UI/Board5",
			"Model/UI/Board6", "Model/UI/Board7", "Model/UI/Board8", "Model/UI/Board9", "Model/UI/Board10" };
		const string previewUAV = "Model/UI/Drone", previewSuperPower = "Model/UI/SuperPower";
		const string previewUpgrade = "Model/UI/CharacterUpgrade", previewUIUpdate = "Model/UI/UIUpdate";

		static partial void MenuPartsShop()
		{
			viewParts[typeof(ShopWinView)] = v => ShopParts((ShopWinView)v);
			viewParts[typeof(CharacterWinView)] = v =>
			{
				CharacterWinView c = (CharacterWinView)v;
				Tabs(c);
				Items(c, "characterSelectButton", 2);
				Items(c, "redSigns", 2);
				BuyButtons(c);
			};
			viewParts[typeof(SkateWinView)] = v =>
			{
				SkateWinView s = (SkateWinView)v;
				Tabs(s);
				s.scrollView = Add<UIPanel>("scrollView", s.transform);
				s.scrollView.gameObject.AddComponent<UIScrollView>();
				Items(s, "skateSelectButton", 10, s.scrollView.transform);
				Items(s, "redSigns", 10, s.scrollView.transform);
				Items(s, "selectedSign", 10, s.scrollView.transform);
				BuyButtons(s);
			};
			viewParts[typeof(SuperPowerView)] = v => { Tabs(v); Button(v, "upgradeButton", "update1Txt", "update2Txt"); };
			viewParts[typeof(UAVWinView)] = v => { Tabs(v); Button(v, "upgradeButton", "update1Txt", "update2Txt"); };
			viewParts[typeof(BoxesWinView)] = v =>
			{
				Array items = Items(v, "chestItem", 4);
				for (int i = 0; i < 4; i++)
				{
					ChestItem c = (ChestItem)items.GetValue(i);
					c.chestIdx = i;
					c.timeGo = Obj("timeGo", c.transform);
					c.timeLeftTxt = (UILabel)Obj("timeLeftTxt", c.timeGo.transform, typeof(UILabel), typeof(CountDownLabel)).GetComponent<UILabel>();
				}
			};
			viewParts[typeof(OpenBoxView)] = v =>
			{
				OpenBoxView o = (OpenBoxView)v;
				Transform pile = Obj("cards", o.transform).transform;
				o.smallCard = Obj("smallCard", pile, typeof(UISprite));
				Add<UILabel>("smallCardNum", o.smallCard.transform);
				o.cardInfo = Obj("cardInfo", o.transform);
				o.lvTxt = Add<UILabel>("lvTxt", o.cardInfo.transform);
				o.progressTex = Add<UISprite>("progressTex", o.cardInfo.transform);
				o.flagTex = Add<UISprite>("flagTex", o.cardInfo.transform);
				o.hideIfMoney = new UIWidget[] { o.lvTxt, o.progressTex, o.flagTex };
				o.nameTxt = Add<UILabel>("nameTxt", o.cardInfo.transform);
				o.numTxt = Add<UILabel>("numTxt", o.cardInfo.transform);
				o.iconTex = Add<UISprite>("iconTex", o.cardInfo.transform);
			};
			viewParts[typeof(DailyMissionView)] = v =>
			{
				DailyMissionView d = (DailyMissionView)v;
				Array tex = Items(d, "buildingsTex", 3);
				d.buildings = new GameObject[3];
				for (int i = 0; i < 3; i++) d.buildings[i] = ((UISprite)tex.GetValue(i)).gameObject;
				d.percentTrans = Obj("percentTrans", d.transform).transform;
				d.percentTxt = Add<UILabel>("percentTxt", d.percentTrans);
				d.itemNeedGObj = Obj("itemNeedGObj", d.transform);
				d.itemNeedTxt = Add<UILabel>("itemNeedTxt", d.itemNeedGObj.transform);
				d.itemNeedIcon = Add<UISprite>("itemNeedIcon", d.itemNeedGObj.transform);
				d.refreshTimeGObj = Obj("refreshTimeGObj", d.transform);
				d.refreshTimeTxt = (UILabel)Obj("refreshTimeTxt", d.refreshTimeGObj.transform, typeof(UILabel), typeof(CountDownLabel)).GetComponent<UILabel>();
			};

			for (int i = 1; i <= 3; i++) Prefab("3DUI/box" + i, typeof(Box));
			foreach (string path in previewPlayers) Preview(path, typeof(DragRotation), typeof(BoxCollider));
			foreach (string path in previewSkates) Preview(path, typeof(DragRotation), typeof(BoxCollider));
			Preview(previewUAV, typeof(DragRotation), typeof(BoxCollider));
			Preview(previewSuperPower, typeof(DragRotation), typeof(BoxCollider));
			Preview(previewUpgrade);
			Preview(previewUIUpdate);
		}

		static void Preview(string path, params Type[] components)
		{
			Prefab(path, components).layer = PreviewLayer;
		}

		// The shop tab holds the coin and gem packs, the boost tab the thirteen items of itemshop.csv.
		static void ShopParts(ShopWinView s)
		{
			s.shop = Obj("shop", s.transform);
			s.boost = Obj("boost", s.transform);
			s.shopScrollContent = Obj("shopScrollContent", s.shop.transform, typeof(UIPanel), typeof(UIScrollView)).transform;
			s.boostScrollContent = Obj("boostScrollContent", s.boost.transform, typeof(UIPanel), typeof(UIScrollView)).transform;
			for (int i = 0; i < 13; i++)
			{
				ShopItem item = Add<ShopItem>("item" + i, s.boostScrollContent);
				item.index = i;
				Obj("itemBt", item.transform, typeof(BoxCollider), typeof(UIButtonScale));
				item.gemTxt = Add<UILabel>("gemTxt", Obj("price", item.transform).transform);
			}
			// Packs 0-5 are coins, 6-11 gems: the goods the platform sells by id (12-14 are double
			// coins, super life and the sale).
			for (int i = 0; i < 12; i++)
			{
				GoodItem good = Add<GoodItem>((i < 6 ? "coinPack" : "gemPack") + i % 6, s.shopScrollContent);
				good.goodID = i;
				good.good = i < 6 ? GoodType.Coin : GoodType.Gem;
				good.money = MoneyType.Dollar;
			}
		}

		// A button of the view with its labels on it, so they show and hide with it.
		static GameObject Button(WindowView v, string button, params string[] labels)
		{
			GameObject b = Obj(button, v.transform);
			v.GetType().GetField(button).SetValue(v, b);
			foreach (string label in labels) v.GetType().GetField(label).SetValue(v, Add<UILabel>(label, b.transform));
			return b;
		}
		// The buy, select and upgrade buttons of the character and board screens.
		static void BuyButtons(WindowView v)
		{
			Button(v, "buyButton1", "buyBt1Txt");
			Button(v, "buyButton2", "buyBt2Txt");
			Button(v, "upgradeButton", "update1Txt", "update2Txt");
			Button(v, "selectButton", "selectTxt").AddComponent<UISprite>();
		}

		// The bottom tabs between the character, board, super power and drone screens, and their
		// badges.
		static void Tabs(WindowView v)
		{
			foreach (string tab in new[] { "characterBt", "skateButton", "superPowerBt", "UAV" })
				v.GetType().GetField(tab).SetValue(v, Obj(tab, v.transform, typeof(BottomItem)));
			BottomItemSign sign = Add<BottomItemSign>("bottomItemSign", v.transform);
			Items(sign, "itemSign", 4);
			v.GetType().GetField("bottomItemSign").SetValue(v, sign);
		}

		static partial void MenuSceneShop(UIManager ui)
		{
			// UI3DLoader lives on the object-show camera and turns it on while a preview shows; the
			// level map's camera does not see the previews.
			GameObject showCam = GameObject.Find("ObjectShowCamera");
			showCam.camera.cullingMask = 1 << PreviewLayer;
			Camera.main.cullingMask &= ~(1 << PreviewLayer);
			UI3DLoader loader = showCam.AddComponent<UI3DLoader>();
			loader.playerPrefabPath = previewPlayers;
			loader.skatePrefabPath = previewSkates;
			loader.uavPrefabPath = previewUAV;
			loader.superPowerPath = previewSuperPower;
			loader.characterUpgrade = previewUpgrade;
			loader.uiUpdatePath = previewUIUpdate;
		}
	}
}
