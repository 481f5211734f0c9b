/*
 * Fills the end-of-level result window and animates its rewards. Show reads the player's run state
 * and credits the earned coins at once. It then works out a bonus in coinToAdd from the coin
 * multiplier and any first-three-star reward. In EndlessMode it hides the mission and star areas;
 * otherwise it fills the mission rows and starts the star coroutine. ShowStartIE reveals stars one
 * by one and then starts ShowCoinNum, which credits coinToAdd and counts the coin label up to the
 * new total. AfterBuyDoubleCoin sets coinToAdd to the current coin value and runs the same
 * count-up again.
 */
using UnityEngine;
using System.Collections;

public class ResultWin : WindowBase
{
	/// <summary>
	/// Cast from the base view in Register; Show and every click handler read their labels and
	/// buttons through it.
	/// </summary>
	internal ResultView gameView;

	/// <summary>
	/// Particle effect created once from Resources the first time a non-Low-quality win is shown,
	/// then reused for every star; it stays null on Low quality, and SetStarBoom then does nothing.
	/// </summary>
	GameObject starBoom;

	/// <summary>
	/// Coins counted in the run; once ShowCoinNum finishes, it holds the displayed total including
	/// the bonus.
	/// </summary>
	int coin;
	/// <summary>
	/// Coins still to be added by ShowCoinNum; zero or less skips the count-up.
	/// </summary>
	int coinToAdd;
	/// <summary>
	/// Multiplier from the player state, doubled once if double coins were bought; only the part
	/// above 1 turns into bonus coins.
	/// </summary>
	float coinMultiply;
	/// <summary>
	/// Positions for the star burst, one for each star index from 0 to 2.
	/// </summary>
	Vector3[] boomPos = new Vector3[] {
	 	new Vector3(-0.2763f ,0.7085f,0),
        new Vector3(-0.0156f ,0.7363f, 0),
        new Vector3(0.2725f , 0.6774f, 0)
	};
	
    public ResultWin()
    {
    }

    public override void Show()
    {
        base.Show();

        // Hack to make sure player is disapeared when showing the win.
        PlayerData playerData = PlayerDataManager.instance.playerData;
        GameController.instance.playerController.DoTransition(StateID.Showing);

        GameController.instance.inResultWin = true;
        UIManager.instance.SetResultBG(true);
        PlayerState playerState = GameController.instance.playerController.playerState;

        coinMultiply = playerState.coinMultiply;
        if (playerData.hasBoughtDoubleCoins)
        {
            coinMultiply *= 2;
        }

        coin = playerState.coin;
        // The base coins are credited here right away; the bonus is credited separately in
        // ShowCoinNum.
        PlayerDataManager.instance.CoinNum += coin;

        // Bonus is the extra from the multiplier: 100 coins at a multiplier of 1.5, doubled to 3,
        // gives (3 - 1) * 100 = 200. The cast drops any fraction, and a multiplier of 1 gives 0
        // unless the three-star reward adds some.
        coinToAdd = (int)((coinMultiply-1) * (coin));
        if (GameController.first3Star)
        {// 首次三星奖励
            // SelectedLevelIndex is 1-based, hence the -1 when indexing missionData.
            coinToAdd += CSVData.instance.missionData[GlobalData.SelectedLevelIndex - 1].coins;
        }

        gameView.scoreTxt.text = playerState.score.ToString();
        // The label starts at the base coins; ShowCoinNum counts it up later.
        gameView.coinTxt.text = coin.ToString();

        // The full-screen ad is shown at most once, guarded by HasShowResultAd, and only when the
        // loaded scene is the game scene.
        if (GlobalData.ShouldShowResultAd && !GlobalData.HasShowResultAd && Application.loadedLevel == GlobalDefine.Game_Scene)
        {
            AndroidController.showFullScreenSmall();
            GlobalData.HasShowResultAd = true;
        }

        // The double-coins offer is hidden once bought, because the multiplier already includes
        // the doubling.
        if (playerData.hasBoughtDoubleCoins)
        {
            gameView.doubleCoinsBt.SetActiveRecursively(false);
        }
        else
        {
            gameView.doubleCoinsBt.SetActiveRecursively(true);
        }

        // Mission rows only exist outside EndlessMode; in EndlessMode the whole item list is
        // hidden.
        if (GlobalData.startGameMode != GameMode.EndlessMode)
        {
            int levelIndex = GlobalData.SelectedLevelIndex;
            MissionData missionData = CSVData.instance.missionData[levelIndex - 1];
            // Each row takes its mission type, required item id and count from the level's mission
            // data; SetContent turns these into text.
            SetContent(0, missionData.mission1, missionData.mission1_need, missionData.star1_number);
            SetContent(1, missionData.mission2, missionData.mission2_need, missionData.star2_number);
            SetContent(2, missionData.mission3, missionData.mission3_need, missionData.star3_number);
        }
        else
        {
            gameView.itemsRoot.SetActiveRecursively(false);
        }

        if (GlobalData.startGameMode == GameMode.EndlessMode)
        {
            // In EndlessMode there is no next level, so Retry takes the Next button's place.
            gameView.retryBt.transform.position = gameView.nextBt.transform.position;
            gameView.nextBt.SetActiveRecursively(false);
        }

        if (GlobalData.startGameMode == GameMode.EndlessMode)
        {
            gameView.starsRoot.SetActiveRecursively(false);
            // With no stars in EndlessMode, the count-up starts at once.
            if (coinToAdd > 0)
                StartCoroutine(ShowCoinNum());
        }
        else
        {// Star
            if (QualityManager.CurrentQuality != Quality.Low)//不是简约模式才加载星星爆炸.
            {
                if (starBoom == null)
                {
                    Object prefab = Resources.Load("UI/StarBoom");
                    if (prefab == null)
                    {
                        // If the prefab cannot be loaded, Show returns here, and the stars, the
                        // pass/fail marks and the coin count-up below are all skipped for this
                        // showing.
                        return;
                    }
                    starBoom = Instantiate(prefab) as GameObject;
                    // Kept inactive until SetStarBoom places it and plays it.
                    starBoom.active = false;
                }
            }

            int star = GameController.instance.GetStars();

            gameView.SetPassFail(0, GameController.instance.IsMissionFinished(0));
            gameView.SetPassFail(1, GameController.instance.IsMissionFinished(1));
            gameView.SetPassFail(2, GameController.instance.IsMissionFinished(2));

            // Stars start at zero so ShowStartIE can switch them on one at a time.
            gameView.SetStars(0);
            if (star > 0)
            {
                // With at least one star, the coin count-up runs at the end of the star animation;
                // with none, it starts at once.
                StartCoroutine(ShowStartIE(star));
                gameView.nextBt.animation.enabled = true;
            }
            else
            {
                if(coinToAdd > 0)
                    StartCoroutine(ShowCoinNum());
            }
        }
    }

    /// <summary>
    /// Credits coinToAdd to the saved total first, then animates the label from coin to coin +
    /// coinToAdd at 20 coins per second, capped at one second. A 10-coin bonus takes 0.5 s and a
    /// 200-coin bonus takes 1 s. A non-positive duration skips the loop and jumps straight to the
    /// final value.
    /// </summary>
    IEnumerator ShowCoinNum()
    {
        float fromCoin = coin;
        float toCoin = coin + coinToAdd;

        float time = (toCoin - coin) / 20;
        time = Mathf.Min(time, 1);

        float endTime = Time.time + time;
        float startTime = Time.time;

        PlayerDataManager.instance.CoinNum += coinToAdd;

        while (time > 0 && Time.time < endTime)
        {
            gameView.coinTxt.text = ((int)Mathf.Lerp(fromCoin, toCoin, (Time.time - startTime) / time)).ToString();
            yield return null;
        }

        // The label ends on toCoin, which becomes the new base for a later double-coin count-up.
        gameView.coinTxt.text = ((int)toCoin).ToString();
        coin = (int)toCoin;
    }

    /// <summary>
    /// pos indexes boomPos, so it must be 0 to 2; the one effect object is moved and replayed, so
    /// each star restarts the same burst.
    /// </summary>
    void SetStarBoom(int pos)
    {
        if (starBoom == null)
            return;

        starBoom.transform.position = boomPos[pos];
        starBoom.gameObject.active = true;
        starBoom.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Shows starNum stars in order. Each waits 0.12 s before its burst and sound and 0.25 s after,
    /// so three stars take about 1.11 s before the coin count-up. Star 0 is always shown, and
    /// boomPos has three entries, so starNum is expected to be 1 to 3.
    /// </summary>
    IEnumerator ShowStartIE(int starNum)
    {
        gameView.threeStars[0].active = true;
        yield return new WaitForSeconds(0.12f);
        SetStarBoom(0);
        AudioManager.Instance.PlayStar(0);
        yield return new WaitForSeconds(0.25f);

        for (int i = 1; i < starNum; i++)
        {// Star number > 1
            gameView.threeStars[i].active = true;
            yield return new WaitForSeconds(0.12f);
            SetStarBoom(i);
            AudioManager.Instance.PlayStar(i);
            yield return new WaitForSeconds(0.25f);


        }

        if (coinToAdd > 0)
            StartCoroutine(ShowCoinNum());
    }

    /// <summary>
    /// Adds the current coin value again; coin already includes any earlier bonus, because
    /// ShowCoinNum stores toCoin back into it. For example, 100 coins plus a 50 bonus shows 150,
    /// and buying then adds 150 more.
    /// </summary>
    public void AfterBuyDoubleCoin()
    {
        gameView.doubleCoinsBt.SetActiveRecursively(false);

        coinToAdd = coin;
        if (coinToAdd > 0)
            StartCoroutine(ShowCoinNum());
    }

    public override void OnEscape()
    {
    }

    /// <summary>
    /// Builds one mission row's text from the description template picked by type, which is
    /// 1-based. Type 1 is a collect mission: subtracting 9001 from itemID gives a patchData index,
    /// and the template gets the count and that item's name. Other types use the template unchanged
    /// when itemID and num are both 0, or fill in num when only itemID is 0. Any other combination
    /// leaves content null.
    /// </summary>
    void SetContent(int index, int type, int itemID, int num)
    {
        MissionDescData missionDesc = CSVData.instance.missionDescData[type - 1];
        string content = null;

        if (type == 1)
        {// collect
            int id = itemID - 9001;
            string what = CSVData.instance.patchData[id].name;
            content = string.Format(missionDesc.en, num, what);
        }
        else if (itemID == 0 && num == 0)
        {
            content = missionDesc.en;
        }
        else if (itemID == 0)
        {
            content = string.Format(missionDesc.en, num);
        }

        gameView.SetContent(index, content);
    }

    /// <summary>
    /// Handlers are added with +=, so each extra call to Register would attach every handler once
    /// more.
    /// </summary>
    protected override void Register()
    {
        base.Register();
        gameView = (ResultView)view;

        UIEventListener.Get(gameView.menuBt).onClick += BackToMenu;
        UIEventListener.Get(gameView.boostBt).onClick += BoostUpdate;
        UIEventListener.Get(gameView.nextBt).onClick += Next;
        UIEventListener.Get(gameView.doubleCoinsBt).onClick += BuyDoubleCoin;
        UIEventListener.Get(gameView.retryBt).onClick += Retry;
    }
    void BuyDoubleCoin(GameObject go)
    {
        // The dialog type is a static on DialogWin and is set before ShowPopWin opens the dialog.
        DialogWin.dialogType = DialogType.BuyDoubleCoin;
        UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
    }
    void BackToMenu(GameObject go)
    {
        Hide();
        Application.LoadLevel(GlobalDefine.UI_Scene);
    }
    /// <summary>
    /// Differs from BackToMenu only in setting GlobalData.ShowBoost before the UI scene loads.
    /// </summary>
    void BoostUpdate(GameObject go)
    {
        GlobalData.ShowBoost = true;
        Hide();
        Application.LoadLevel(GlobalDefine.UI_Scene);
    }
    void Next(GameObject go)
    {
        FlurryManager.PlayLevelNext(GlobalData.SelectedLevelIndex);
        Hide();
        // In EndlessMode there is no level briefing, so the game scene is simply reloaded for a
        // new run.
        if (GlobalData.startGameMode == GameMode.EndlessMode)
        {
            Application.LoadLevel(GlobalDefine.Game_Scene);
        }
        else
        {
            AndroidController.hideFeatureView();
            GlobalData.ShowLevel = true;
            Loading.nextLevel = GlobalDefine.UI_Scene;
            // Outside EndlessMode, Next goes through the loading scene (2) back to the UI scene;
            // ShowLevel makes it open the level briefing.
            Application.LoadLevel(GlobalDefine.Loading_Scene);
        }
    }
    /// <summary>
    /// Reloads the current scene without calling Hide, which restarts the same level.
    /// </summary>
    public void Retry(GameObject go)
    {
        FlurryManager.PlayLevelRetry(GlobalData.SelectedLevelIndex);
        AndroidController.hideFeatureView();
        Application.LoadLevel(Application.loadedLevel);
    }

}
