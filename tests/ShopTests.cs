// The shop, characters, boards, super power and drone, chests, daily mission and 3D previews, each
// reached from the hub as a player does.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a hub through Play.Hub with the save fields it needs. It taps as a player
/// would, then checks the saved PlayerData and the printed screen.
/// </summary>
public class ShopTests
{
	// A second start (the first one takes the title's first entry) on a save set up by save, then
	// Play to the hub, with the sale, login and chest-tutorial popups already seen.
	static PlayerData Data { get { return PlayerDataManager.instance.playerData; } }
	/// <summary>
	/// Returns null when nothing touchable has that name, as the Assert.Null checks rely on.
	/// </summary>
	static GameObject Find(string name) { return Host.GameHost.FindTouchable(name); }
	/// <summary>
	/// Gives the same wall-clock format that chest times are parsed from. A negative count gives a
	/// past time, e.g. Soon(-60) is a chest ready a minute ago.
	/// </summary>
	static string Soon(double seconds) { return DateTime.Now.AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss"); }
	// Patches and start items in the order of the chest's item ids (16001 + index).
	static int[] Goods(PlayerData pd)
	{
		// For example, item id 16001 maps to index 0, which is characterPatch[0].
		return pd.characterPatch.Concat(new[] { pd.superPowerPatch, pd.uavPatch }).Concat(pd.skatePatch).Concat(pd.shopStartItems).ToArray();
	}
	/// <summary>
	/// Asserts that the tap brought up a dialog with the message. It then closes it with the
	/// dialog's noBt, so the caller's screen is open again.
	/// </summary>
	static void Refused(Play p, string tap, string says)
	{
		p.Do(tap);
		string s = p.Screen();
		Assert.Contains("DialogWin", s);
		Assert.Contains(says, s);
		p.Do("tap DialogView/noBt");
	}

	[Fact]
	public void ShopSellsStartItemsUpgradesAndChestsAndLeavesPacksUnpaid()
	{
		using (Play p = Play.Hub(pd => { pd.coin = 1000; pd.gem = 25; }))
		{
			// Money packs go to the platform as goods 6 and 2, which are recorded unpaid and
			// credit nothing.
			p.Do("tap shop", "tap gemPack0/bt", "tap coinPack2/bt");
			Assert.Contains("buyGood 6 unpaid", AndroidController.Calls);
			Assert.Contains("buyGood 2 unpaid", AndroidController.Calls);
			Assert.Equal(1000, Data.coin);
			// Item 5 is bought twice at 300 coins and item 9 once at 200: 1000 - 600 - 200 = 200
			// left.
			p.Do("tap boostBt", "tap item5/itemBt", "tap item5/itemBt", "tap item9/itemBt");
			Assert.Equal(1000 - 2 * 300 - 200, Data.coin);
			Assert.Equal(2, Data.shopStartItems[0]);
			Assert.Equal(1, Data.updateItemsLv[0]);
			string s = p.Screen();
			Assert.Contains("extendTxt: own:2", s);
			// The label shows one above the stored level, so stored 1 prints "lv:2".
			Assert.Contains("extendTxt: lv:2", s);
			// Item 4 costs 20 gems (25 down to 5) and opens a chest showing the box3 model.
			p.Do("tap item4/itemBt");
			Assert.Equal(5, Data.gem);
			Assert.Contains("OpenBoxWin", p.Screen());
			Assert.NotNull(Find("box3(Clone)"));
		}
	}

	[Fact]
	public void ShopRefusesTooLittleMoneyAndMaxLevel()
	{
		// Upgrade 1 starts at level 5, where the shop prints MAX.
		using (Play p = Play.Hub(pd => { pd.coin = 799; pd.updateItemsLv[1] = 5; }))
		{
			p.Do("tap shop", "tap boostBt");
			// The three refusals leave coins and start-item counts unchanged.
			Refused(p, "tap item8/itemBt", "Not enough Coins");
			Refused(p, "tap item3/itemBt", "Not enough Coins");
			Refused(p, "tap item4/itemBt", "Not enough Gems");
			Assert.Equal(799, Data.coin);
			Assert.Equal(0, Data.shopStartItems[3]);
			Assert.Contains("extendTxt: MAX", p.Screen());
			// At MAX the button no longer takes touches, and the level stays 5.
			p.Do("tap item10/itemBt");
			Assert.False(UICamera.CanTouch(Find("item10/itemBt")));
			Assert.Equal(5, Data.updateItemsLv[1]);
		}
	}

	[Fact]
	public void CharactersUpgradeBuyWithCoinsAndSelect()
	{
		using (Play p = Play.Hub(pd => { pd.coin = 6000; pd.characterPatch[0] = 5; }))
		{
			// The upgrade costs 500 coins (6000 down to 5500). Level 1 is printed as "Lv.2".
			p.Do("tap character", "wait 1", "tap upgradeButton");
			Assert.Equal(1, Data.charactersLv[0]);
			Assert.Equal(5500, Data.coin);
			Assert.NotNull(Find("CharacterUpgrade(Clone)"));
			Assert.Contains("lvTxt: Lv.2", p.Screen());
			p.Do("tap characterSelectButton1");
			Assert.Contains("nameTxt: Jack", p.Screen());
			// The coin price of character 1 takes 5500 down to 500. selectButton then makes it
			// current.
			p.Do("tap buyButton2", "tap selectButton");
			Assert.True(Data.hasBoughtCharacters[1]);
			Assert.Equal(500, Data.coin);
			Assert.Equal(1, Data.currentCharacter);
			Assert.Contains("selectTxt: Selected", p.Screen());
		}
	}

	[Fact]
	public void CharacterRefusalsThenBuyWithPatches()
	{
		// 4999 coins is one short of the 5000 coin price, and 29 clips one short of 30.
		using (Play p = Play.Hub(pd => { pd.coin = 4999; pd.characterPatch[1] = 29; }))
		{
			p.Do("tap character", "wait 1", "tap characterSelectButton1");
			Refused(p, "tap buyButton2", "Not enough Coins");
			Refused(p, "tap buyButton1", "Not enough Clips");
			Assert.False(Data.hasBoughtCharacters[1]);
			Data.characterPatch[1] = 30;
			// With 30 clips the patch purchase uses them all and leaves coins alone.
			p.Do("tap buyButton1");
			Assert.True(Data.hasBoughtCharacters[1]);
			Assert.Equal(0, Data.characterPatch[1]);
			Assert.Equal(4999, Data.coin);
			// The new character's upgrade is refused for clips because its patches are now 0.
			Refused(p, "tap upgradeButton", "Not enough Clips");
			Assert.Equal(0, Data.charactersLv[1]);
		}
	}

	[Fact]
	public void BoardsBrowseAllTenBuyWithCoinsAndGemsSelectAndUpgrade()
	{
		using (Play p = Play.Hub(pd => { pd.coin = 1300; pd.gem = 20; pd.skatePatch[0] = 3; }))
		{
			p.Do("tap character", "wait 1", "tap skateButton", "wait 1");
			// The loop runs downward so board 0 is selected at the end for the upgrade. The
			// "screen" command makes Do return the screen text.
			for (int i = 9; i >= 0; i--)
				Assert.Contains("nameTxt: " + CSVData.instance.skateData[i].name, p.Do("tap skateSelectButton" + i, "screen"));
			p.Do("tap upgradeButton");
			Assert.Equal(1, Data.skatesLv[0]);
			// Board 1 is selected before board 2 is browsed. So board 1 stays current, and buying
			// board 2 with gems does not select it.
			p.Do("tap skateSelectButton1", "tap buyButton2", "tap selectButton", "tap skateSelectButton2", "tap buyButton2");
			// The upgrade and board 1 use up all 1300 coins, and board 2 all 20 gems.
			Assert.Equal(0, Data.coin);
			Assert.Equal(0, Data.gem);
			Assert.True(Data.hasBoughtSkates[1] && Data.hasBoughtSkates[2]);
			Assert.Equal(1, Data.currentSkate);
			Assert.True(Find("selectedSign1").GetComponent<UISprite>().enabled);
			Assert.False(Find("selectedSign0").GetComponent<UISprite>().enabled);
		}
	}

	[Fact]
	public void BoardRefusalsThenBuyWithPatches()
	{
		using (Play p = Play.Hub(pd => { pd.coin = 100; pd.skatePatch[3] = 20; }))
		{
			p.Do("tap character", "wait 1", "tap skateButton", "wait 1");
			Refused(p, "tap upgradeButton", "Not enough Coins");
			// Board 4 is refused for gems and board 3 for coins. Board 3 is then bought with its
			// 20 patches, and coins stay at 100.
			p.Do("tap skateSelectButton4");
			Refused(p, "tap buyButton2", "Not enough Gems");
			p.Do("tap skateSelectButton3");
			Refused(p, "tap buyButton2", "Not enough Coins");
			p.Do("tap buyButton1");
			Assert.True(Data.hasBoughtSkates[3]);
			Assert.False(Data.hasBoughtSkates[4]);
			Assert.Equal(0, Data.skatePatch[3]);
			Assert.Equal(100, Data.coin);
		}
	}

	[Fact]
	public void SuperPowerAndDroneUpgradeAcrossTheBottomTabs()
	{
		// The level 5 star unlocks the drone's upgrade (see the next test). The two upgrades
		// together use up the 1000 coins.
		using (Play p = Play.Hub(pd => { pd.coin = 1000; pd.superPowerPatch = 5; pd.uavPatch = 5; pd.levelStar[4] = 1; }))
		{
			p.Do("tap character", "wait 1", "tap superPowerBt", "wait 1");
			// Duration rises one second a level: 8s at level 0, 9s at level 1, so 13s at level 5.
			Assert.Contains("superpowerTxt: 8s", p.Screen());
			p.Do("tap upgradeButton");
			Assert.Contains("superpowerTxt: 9s", p.Screen());
			Assert.Equal(1, Data.superPowerLv);
			p.Do("tap UAV", "wait 1", "tap upgradeButton");
			Assert.Equal(1, Data.uavLv);
			Assert.Equal(0, Data.coin);
			Assert.Contains("ammoTxt: 4", p.Screen());
			foreach (string tab in new[] { "skateButton/SkateWin", "characterBt/CharacterWin", "UAV/UAVWin", "superPowerBt/SuperPowerWin" })
			{
				// Each entry splits into the tab button to tap and the window it must open.
				string[] t = tab.Split('/');
				Assert.Contains("windows: " + t[1], p.Do("tap " + t[0], "wait 1", "screen"));
			}
		}
	}

	[Fact]
	public void DroneBadgeWaitsForLevelFiveStarAndMaxLevelHidesUpgrade()
	{
		using (Play p = Play.Hub(pd => { pd.coin = 1000; pd.uavPatch = 5; pd.superPowerLv = 5; }))
		{
			p.Do("tap character", "wait 1", "tap superPowerBt", "wait 1");
			// At superPowerLv 5 the upgrade button is gone altogether.
			Assert.DoesNotContain("upgradeButton", p.Screen());
			Assert.Contains("superpowerTxt: 13s", p.Screen());
			p.Do("tap UAV", "wait 1");
			// Without a star on level 5, the drone's badge is off and no UIUpdate effect appears.
			Assert.False(Find("UAVWinView/itemSign3").GetComponent<UISprite>().enabled);
			Assert.Null(Find("UIUpdate(Clone)"));
			Data.levelStar[4] = 1;
			// Switching tabs away and back shows the drone window again after the star is set.
			p.Do("tap characterBt", "wait 1", "tap UAV", "wait 1");
			Assert.True(Find("UAVWinView/itemSign3").GetComponent<UISprite>().enabled);
			Assert.NotNull(Find("UIUpdate(Clone)"));
			// With coins zeroed, the upgrade now available is refused.
			Data.coin = 0;
			Refused(p, "tap upgradeButton", "Not enough Coins");
		}
	}

	[Fact]
	public void ChestSlotsUnlockCountDownAndOpenWhenReady()
	{
		// Slots 0 and 3 are ready in two seconds, and slot 1 has no time yet.
		using (Play p = Play.Hub(pd => { pd.chestNum[0] = 2; pd.chestNum[1] = 1; pd.chestTime[0] = Soon(2); pd.chestTime[3] = Soon(2); }))
		{
			p.Do("tap staging", "wait 1", "tap chestItem1/unlockBt");
			// Unlocking slot 1 stores a time three hours ahead, so the label starts at 02:59:5x.
			Assert.InRange((DateTime.Parse(Data.chestTime[1]) - DateTime.Now).TotalHours, 2.99, 3);
			Assert.Contains("timeLeftTxt: 02:59:5", p.Screen());
			// Before the two seconds pass, neither open button can be tapped, and slot 2 offers
			// shopBt instead of an unlock button.
			Assert.Contains("nothing to tap", p.Do("tap chestItem0/openBt", "tap chestItem3/openBt", "tap chestItem2/unlockBt"));
			Assert.NotNull(Find("chestItem2/shopBt"));
			// This is real sleep, because chest times are wall-clock strings compared with
			// DateTime.Now.
			Thread.Sleep(2100);
			string s = p.Do("wait 0.1", "tap chestItem0/openBt");
			Assert.DoesNotContain("Exception", s);
			// Opening slot 0 takes one from chestNum[0] (2 down to 1) and clears its time to an
			// empty string.
			Assert.Equal(1, Data.chestNum[0]);
			Assert.Equal("", Data.chestTime[0]);
			Assert.Contains("OpenBoxWin", p.Screen());
			p.Do("tap OpenBoxView/closeBt", "tap chestItem3/openBt");
			// Slot 3's openBt gives a twelve-hour time, and the chest row selected is level 1.
			Assert.InRange((DateTime.Parse(Data.chestTime[3]) - DateTime.Now).TotalHours, 11.99, 12);
			Assert.Equal(1, CSVData.instance.chestData[OpenBoxWin.boxIdx].caseLevel);
		}
	}

	[Fact]
	public void ChestOpeningDealsACardATapAndCreditsTheRow()
	{
		// The time lies a minute in the past, so slot 2 opens straight away.
		using (Play p = Play.Hub(pd => { pd.chestNum[2] = 1; pd.chestTime[2] = Soon(-60); }))
		{
			int[] before = Goods(Data);
			p.Do("tap staging", "wait 1", "tap chestItem2/openBt", "wait 0.2");
			ChestData row = CSVData.instance.chestData[OpenBoxWin.boxIdx];
			Assert.Equal(3, row.caseLevel);
			Assert.NotNull(Find("box3(Clone)"));
			// Coins arrive on opening, inside the row's range. Gems wait for the second card.
			Assert.InRange(Data.coin, row.coins_min, row.coins_max);
			Assert.Equal(0, Data.gem);
			p.Do("tap clickTrigger", "wait 0.6", "tap clickTrigger");
			Assert.Equal(row.gems, Data.gem);
			// Each item takes one more tap, 0.6 seconds apart. The window stays until one last
			// tap.
			for (int i = 2; i < row.itemNumber + 2; i++) p.Do("wait 0.6", "tap clickTrigger");
			Assert.Contains("OpenBoxWin", p.Do("wait 0.6", "screen"));
			p.Do("tap clickTrigger");
			Assert.DoesNotContain("OpenBoxWin", p.Screen());
			int[] items = { row.item1, row.item2, row.item3, row.item4, row.item5, row.item6 };
			// Each dealt id adds one at index id - 16001, so a repeated id counts twice.
			foreach (int item in items.Take(row.itemNumber)) before[item - 16001]++;
			int coin = Data.coin;
			// A fresh start on the same folder reloads the save, which proves the credits were
			// written.
			p.Start();
			Assert.Equal(before, Goods(Data));
			Assert.Equal(row.gems, Data.gem);
			Assert.Equal(coin, Data.coin);
			Assert.Equal(0, Data.chestNum[2]);
		}
	}

	[Fact]
	public void DailyMissionRewardsABigChestAndBuildsWithStarsAndCoins()
	{
		using (Play p = Play.Hub(pd => { pd.coin = 200; pd.starsRemain = 5; }))
		{
			p.Do("tap missions", "wait 1");
			// Progress starts at 0 of missionNeedNum, so the reward is refused.
			Assert.Contains("itemNeedTxt: 0/" + Data.missionNeedNum, p.Screen());
			Refused(p, "tap dailyReward", "Not enough items");
			// One build spends all 5 stars and 200 coins, reaching mission level 1 and 25%.
			p.Do("tap hackItBt");
			Assert.Equal(1, Data.currentMissionLevel);
			Assert.Equal(0, Data.coin);
			Assert.Equal(0, Data.starsRemain);
			Assert.Contains("percentTxt: 25%", p.Screen());
			// The next build is refused for stars; with stars restored, it is refused for coins.
			Refused(p, "tap hackItBt", "Not enough stars");
			Data.starsRemain = 5;
			Refused(p, "tap hackItBt", "Not enough Coins");
			// Filling the item count lets the reward open a level-2 chest and turns the daily
			// mission off.
			Data.missionHaveNum = Data.missionNeedNum;
			p.Do("tap dailyReward", "wait 0.2");
			Assert.Equal(2, CSVData.instance.chestData[OpenBoxWin.boxIdx].caseLevel);
			Assert.NotNull(Find("box2(Clone)"));
			Assert.False(Data.isDailyMissionOn);
			p.Do("tap OpenBoxView/closeBt");
			Assert.Contains("refreshTimeTxt: ", p.Screen());
		}
	}

	[Fact]
	public void PreviewsShowTheChosenModelsAndTurnByDrag()
	{
		using (Play p = Play.Hub())
		{
			p.Do("tap character", "wait 1");
			GameObject woman = Find("Woman(Clone)");
			Assert.Equal("ObjectShowCamera", woman.transform.parent.name);
			// A 64-unit drag leaves the model at a yaw of 340 degrees, to two decimals.
			p.Do("drag Woman(Clone) 64 0");
			Assert.Equal(340f, woman.transform.eulerAngles.y, 2);
			// Selecting character 1 hides the Woman model and shows Man.
			p.Do("tap characterSelectButton1");
			Assert.False(woman.activeInHierarchy);
			Assert.NotNull(Find("Man(Clone)"));
			GameObject model = null;
			// Each tab shows its own touchable model. model keeps the last one, the drone, for the
			// check after backBt.
			foreach (string screen in new[] { "skateButton/Board1", "superPowerBt/SuperPower", "UAV/Drone" })
			{
				string[] s = screen.Split('/');
				p.Do("tap " + s[0], "wait 1");
				model = Find(s[1] + "(Clone)");
				Assert.True(UICamera.CanTouch(model));
			}
			// Leaving the character screens turns off the preview camera and hides the model.
			p.Do("tap backBt", "wait 1");
			Assert.False(Find("ObjectShowCamera").camera.enabled);
			Assert.False(model.activeInHierarchy);
			p.Do("tap back", "wait 1");
			Transform runner = PlayWin3D.instance.player;
			// Back on the title, the runner moves 10 units a second toward smaller z, checked to
			// one decimal.
			float z = runner.position.z;
			p.Do("wait 1");
			Assert.Equal(z - 10f, runner.position.z, 1);
		}
	}
}
