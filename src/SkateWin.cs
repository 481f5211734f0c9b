/*
 * Runs the skateboard screen: browsing ten skates, buying them with patches, coins or gems,
 * upgrading them and choosing the one to ride. currentSkate is the skate being viewed and
 * selectedSkate the one in use; Show sets both from PlayerData. ShowSkateInfo redraws the buttons,
 * stats, 3D model and red signs for the viewed skate. Every buy or upgrade handler changes
 * PlayerData and then calls ShowSkateInfo. CheckSkate is the shared test for whether a skate can
 * be bought or upgraded right now; CheckStates applies it to all ten.
 */
using UnityEngine;

public class SkateWin : WindowBase
{
	internal SkateWinView gameView;
    /// <summary>
    /// Index of the skate shown in the panel; changes as the player taps the list.
    /// </summary>
    public int currentSkate;
    /// <summary>
    /// Index of the skate in use, kept equal to PlayerData.currentSkate by Show and Select.
    /// </summary>
    public int selectedSkate;

    public SkateWin()
    {

    }

    public override void Show()
    {
        FlurryManager.Function("Skate");
        base.Show();
        gameView = (SkateWinView)view;

        currentSkate = PlayerDataManager.instance.playerData.currentSkate;
        selectedSkate = currentSkate;
        ShowSkateInfo();
        ShowSelectedSkate();
        UIManager.instance.SetUIBG(true);
    }

    /// <summary>
    /// Returns true as soon as any of skates 0 to 9 passes CheckSkate, so one affordable purchase
    /// or upgrade is enough.
    /// </summary>
    public static bool CheckStates()
    {
        for (int i = 0; i < 10; i++)
        {
            if (CheckSkate(i))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// For a bought skate, returns true when it is below the maximum level (the length of
    /// upgradeAddAbilityPerLevel) and both the patches and the coins for the next level are on
    /// hand; level indexes upgradePatch and upgradePrice directly. For an unbought skate, returns
    /// true if enough patches are owned, or if a positive coin price or gem price is affordable; a
    /// price of 0 never counts.
    /// </summary>
    static bool CheckSkate(int idx)
    {
        PlayerData playerData = PlayerDataManager.instance.playerData;
        SkateData skateData = CSVData.instance.skateData[idx];

        int coinNum = PlayerDataManager.instance.CoinNum;
        int gemNum = PlayerDataManager.instance.GemNum;
        int skatePatch = playerData.skatePatch[idx];

        if (playerData.hasBoughtSkates[idx])
        {// 已经购买的
            int level = playerData.skatesLv[idx];

            if (level == skateData.upgradeAddAbilityPerLevel.Length)
            {// 不能更新
                return false;
            }

            //尝试更新
            int needSkatePatch = skateData.upgradePatch[level];
            int needCoin = skateData.upgradePrice[level];

            if (skatePatch >= needSkatePatch && coinNum >= needCoin)
            {
                return true;
            }
        }
        else
        {// 没购买的
            if (skateData.patch <= skatePatch)
            {
                return true;
            }

            if (skateData.price > 0 && coinNum >= skateData.price)
            {
                return true;
            }

            if (skateData.gems > 0 && gemNum >= skateData.gems)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Also removes the viewed skate's model and the upgrade effect that ShowSkateInfo loads into
    /// the 3D scene.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        UI3DLoader.instance.HideUIUpdate();
        UI3DLoader.instance.HideSkate(currentSkate);
        UIManager.instance.SetUIBG(false);
    }

    protected override void Register()
    {
        gameView = (SkateWinView)view;

        UIEventListener.Get(gameView.characterBt).onClick += Character;
        UIEventListener.Get(gameView.backBt).onClick += Back;
        UIEventListener.Get(gameView.superPowerBt).onClick += Superpower;
        UIEventListener.Get(gameView.UAV).onClick += UAV;
        UIEventListener.Get(gameView.addJewsBt).onClick += AddGem;
        UIEventListener.Get(gameView.buyButton1).onClick += Buy1;
        UIEventListener.Get(gameView.buyButton2).onClick += Buy2;
        UIEventListener.Get(gameView.selectButton).onClick += Select;
        UIEventListener.Get(gameView.upgradeButton).onClick += UpdateItem;

        // uiTrigger
        for (int i = 0; i < gameView.skateSelectButton.Length; ++i)
        {
            // All list entries share ShowSkate, which finds the tapped index by comparing the
            // sender with each button.
            UIEventListener.Get(gameView.skateSelectButton[i]).onClick += ShowSkate;
        }
    }

    /// <summary>
    /// Marks the selected skate and scrolls the list toward the viewed skate. The offset is 100
    /// minus 78 per index, clamped to -456..0, and the panel moves opposite to its clip offset.
    /// Index 3 gives 100 - 234 = -134 and a posY of 200; index 0 gives 100, clamped to 0, and a
    /// posY of 66.
    /// </summary>
    void ShowSelectedSkate()
    {
        gameView.selectedSign[selectedSkate].enabled = true;
        gameView.scrollView.GetComponent<UIScrollView>().Stop();
        float offset = 100 - 78 * currentSkate;
        offset = Mathf.Clamp(offset, -456, 0);
        float posY = 66 - offset;
        gameView.scrollView.transform.SetLocalPositionY(posY);
        gameView.scrollView.clipOffset = new Vector2(0, offset);
    }

    /// <summary>
    /// Redraws the panel for currentSkate. A bought skate shows Select, plus Upgrade unless it is
    /// at maximum level, and its coin and score values grow by the per-level additions. An unbought
    /// skate shows both buy buttons with their patch, coin and gem costs. Then the model is loaded,
    /// all ten red signs are refreshed through CheckSkate, and the upgrade effect appears only if
    /// the viewed skate can be upgraded now and quality is not Low.
    /// </summary>
    void ShowSkateInfo()
    {
        PlayerData playerData = PlayerDataManager.instance.playerData;
        SkateData skateData = CSVData.instance.skateData[currentSkate];
        bool showUIUpdateEffect = false;

        gameView.SetName(skateData.name);

        float coinValue = skateData.coins;
        float scoreValue = skateData.score;

        UI3DLoader.instance.HideUIUpdate();
        if (playerData.hasBoughtSkates[currentSkate])
        {// 这个角色已经购买
            gameView.selectButton.SetActiveRecursively(true);
            gameView.buyButton1.SetActiveRecursively(false);
            gameView.buyButton2.SetActiveRecursively(false);

            int level = playerData.skatesLv[currentSkate];
            if (level == skateData.upgradeAddAbilityPerLevel.Length)
            {// 已经满级，不可以升级
                gameView.upgradeButton.SetActiveRecursively(false);
            }
            else
            {// 可以升级
                gameView.upgradeButton.SetActiveRecursively(true);

                int skatePatchNeed = skateData.upgradePatch[level];
                int coinNeed = skateData.upgradePrice[level];

                int skatePatchNum = playerData.skatePatch[currentSkate];

                gameView.SetUpdateNum(skatePatchNeed, skatePatchNum, coinNeed, PlayerDataManager.instance.CoinNum);
                if (QualityManager.CurrentQuality != Quality.Low && CheckSkate(currentSkate))
                {// 中、高等画面才显示更新的效果
                    showUIUpdateEffect = true;
                }
            }

            gameView.lvTxt.gameObject.active = true;
            // Levels are stored from 0, so the label shows level + 1.
            gameView.SetLv(level + 1);

            if (currentSkate == selectedSkate)
            {// Current skate
                gameView.Select(true);
            }
            else
            {
                gameView.Select(false);
            }

            // Adds the sum of the first level entries: at level 2 with additions {0.5, 0.5, 1},
            // both values grow by 1.0.
            float totalAdd = GetTotalNum(skateData.upgradeAddAbilityPerLevel, level);
            coinValue += totalAdd;
            scoreValue += totalAdd;
        }
        else
        {// 这个角色还没有购买
            gameView.selectButton.SetActiveRecursively(false);
            gameView.upgradeButton.SetActiveRecursively(false);
            gameView.buyButton1.SetActiveRecursively(true);
            gameView.buyButton2.SetActiveRecursively(true);
            gameView.lvTxt.gameObject.active = false;

            int skatePatchNum = playerData.skatePatch[currentSkate];
            gameView.SetBuyNum(skateData.patch, skatePatchNum, skateData.price, skateData.gems);
        }

        gameView.SetData(coinValue, scoreValue, 15);

        UI3DLoader.instance.LoadSkate(currentSkate);

        for (int i = 0; i < 10; i++)
        {
            gameView.redSigns[i].enabled = CheckSkate(i);
        }

        gameView.bottomItemSign.SetSign();

        if (showUIUpdateEffect)
        {
            UI3DLoader.instance.LoadUIUpdate();
        }
        else
        {
            UI3DLoader.instance.HideUIUpdate();
        }
    }

    /// <summary>
    /// Sums array[0] through array[index - 1]; index 0 gives 0, and index must not exceed the array
    /// length.
    /// </summary>
    float GetTotalNum(float[] array, int index)
    {
        float result = 0;
        for (int i = 0; i < index; ++i)
        {
            result += array[i];
        }
        return result;
    }

    void ShowCharacter1(GameObject go)
    {
        if (currentSkate == 0)
        {
            return;
        }
        currentSkate = 0;
        ShowSkateInfo();
    }

    /// <summary>
    /// Hides the old model before switching, so only the newly viewed skate stays loaded; tapping
    /// the skate already on view does nothing.
    /// </summary>
    void ShowSkate(GameObject go)
    {
        for (int i = 0; i < gameView.skateSelectButton.Length; i++)
        {
            if (gameView.skateSelectButton[i] == go)
            {
                if (i == currentSkate)
                {
                    return;
                }

                UI3DLoader.instance.HideSkate(currentSkate);

                currentSkate = i;
                ShowSkateInfo();
            }
        }
    }

    public override void OnEscape()
    {
        // The back key acts like the Back button.
        Back(null);
    }

    /// <summary>
    /// Buys the viewed skate with patches. Too few opens the no-patch dialog; otherwise, if the
    /// skate is not yet owned, it is marked bought and the required patches are deducted.
    /// </summary>
    void Buy1(GameObject go)
    {
        PlayerData playerData = PlayerDataManager.instance.playerData;
        SkateData skateData = CSVData.instance.skateData[currentSkate];

        int level = playerData.skatesLv[currentSkate];

        int skatePatchNeedNum = skateData.patch;
        int skatePatchNum = playerData.skatePatch[currentSkate];

        if (skatePatchNum < skatePatchNeedNum)
        {// 滑板碎片不够
            DialogWin.dialogType = DialogType.NoPatch;
            UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
        }
        else
        {
            if (!playerData.hasBoughtSkates[currentSkate] && skatePatchNum >= skatePatchNeedNum)
            {// 没有买
                AudioManager.Instance.PlayBuy(true);
                // 设置为已经购买
                playerData.hasBoughtSkates[currentSkate] = true;
                // Skates are reported 1-based, as index plus one.
                FlurryManager.BuySkate(currentSkate + 1);
                playerData.skatePatch[currentSkate] -= skatePatchNeedNum;
                ShowSkateInfo();
            }
        }
    }

    /// <summary>
    /// Checks the coin price and then the gem price, each only when positive. A short balance opens
    /// the matching dialog; otherwise the skate is marked bought, that currency is deducted and the
    /// panel is redrawn.
    /// </summary>
    void Buy2(GameObject go)
    {
        PlayerData playerData = PlayerDataManager.instance.playerData;
        SkateData skateData = CSVData.instance.skateData[currentSkate];

        int coinNum = PlayerDataManager.instance.CoinNum;
        int gemNum = PlayerDataManager.instance.GemNum;

        if (skateData.price > 0)
        {
            if (coinNum < skateData.price)
            {
                DialogWin.dialogType = DialogType.NoCoin;
                UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
            }
            else
            {
                AudioManager.Instance.PlayBuy(true);
                playerData.hasBoughtSkates[currentSkate] = true;
                FlurryManager.BuySkate(currentSkate + 1);
                PlayerDataManager.instance.CoinNum -= skateData.price;
                ShowSkateInfo();
            }
        }

        if (skateData.gems > 0)
        {
            if (gemNum < skateData.gems)
            {
                DialogWin.dialogType = DialogType.NoGem;
                UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
            }
            else
            {
                AudioManager.Instance.PlayBuy(true);
                playerData.hasBoughtSkates[currentSkate] = true;
                FlurryManager.BuySkate(currentSkate + 1);
                PlayerDataManager.instance.GemNum -= skateData.gems;
                ShowSkateInfo();
            }
        }
    }

    void Back(GameObject go)
    {
        UIManager.instance.ChangeToNextWin(UIManager.instance.mainWin);
    }

    void Character(GameObject go)
    {
        UIManager.instance.ChangeToNextWin(UIManager.instance.characterWin);
    }

    void Superpower(GameObject go)
    {
        UIManager.instance.ChangeToNextWin(UIManager.instance.superPowerWin);
    }

    void UAV(GameObject go)
    {
        UIManager.instance.ChangeToNextWin(UIManager.instance.uavWin);
    }

    void AddGem(GameObject go)
    {
        UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
    }

    /// <summary>
    /// Only a bought skate that differs from the one in use can be selected; the old marker is
    /// cleared before selectedSkate moves, so only one marker shows.
    /// </summary>
    void Select(GameObject go)
    {
        PlayerData playerData = PlayerDataManager.instance.playerData;

        if (playerData.hasBoughtSkates[currentSkate] && playerData.currentSkate != currentSkate)
        {// 买的了而且不是同一个
            gameView.selectedSign[selectedSkate].enabled = false;
            playerData.currentSkate = currentSkate;
            selectedSkate = currentSkate;
            gameView.Select(true);
            gameView.selectedSign[selectedSkate].enabled = true;
        }
    }

    /// <summary>
    /// Coins are checked before patches, so when both are short the no-coin dialog wins. On success
    /// it deducts the patches and coins for the current level, raises the level by one and redraws;
    /// ShowSkateInfo hides this button at maximum level.
    /// </summary>
    void UpdateItem(GameObject go)
    {
        PlayerData playerData = PlayerDataManager.instance.playerData;
        SkateData skateData = CSVData.instance.skateData[currentSkate];

        int level = playerData.skatesLv[currentSkate];

        int skatePatchNeedNum = skateData.upgradePatch[level];
        int coinNeed = skateData.upgradePrice[level];

        int skatePatchNum = playerData.skatePatch[currentSkate];

        if (PlayerDataManager.instance.CoinNum < coinNeed)
        {
            DialogWin.dialogType = DialogType.NoCoin;
            UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
        }
        else if (skatePatchNum < skatePatchNeedNum)
        {
            DialogWin.dialogType = DialogType.NoPatch;
            UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
        }
        else
        {
            if (PlayerDataManager.instance.CoinNum >= coinNeed && skatePatchNum >= skatePatchNeedNum)
            {
                AudioManager.Instance.PlayLevelUp(true);
                playerData.skatePatch[currentSkate] -= skatePatchNeedNum;
                PlayerDataManager.instance.CoinNum -= coinNeed;
                playerData.skatesLv[currentSkate] += 1;
                FlurryManager.SkateLvUp(currentSkate + 1, playerData.skatesLv[currentSkate]);
                ShowSkateInfo();
            }
        }
    }

    /// <summary>
    /// Redraws after a pop-up closes, so costs and buttons reflect any coins or gems gained there.
    /// </summary>
    public override void ChildWinBack(WindowBase child)
    {
        ShowSkateInfo();
    }
}
