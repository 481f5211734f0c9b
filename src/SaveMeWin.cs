/*
 * Offers the player a revive after failing. Show picks the offer: no save-me button if a revive is
 * already pending, a free revive on the first five levels outside EndlessMode, and otherwise a
 * gem-priced revive plus an ad option when an ad is ready and none has been used. Each path ends
 * in GameController.instance.Revive, or in GameOver when the timer runs out with no pending
 * revive. Gem pop-ups nearly pause the game through Time.timeScale, and ChildWinBack restores it.
 */
using UnityEngine;

public class SaveMeWin : WindowBase
{
	internal SaveMeView gameView;

	/// <summary>
	/// True when this revive costs nothing; recomputed on every Show and read by SaveMe.
	/// </summary>
	bool isfree;

    protected override void Register()
    {
        gameView = (SaveMeView)view;

        UIEventListener.Get(gameView.closeBt).onClick += Close;
        UIEventListener.Get(gameView.buyGemsBt).onClick += BuyGems;
        UIEventListener.Get(gameView.saveMeBt).onClick += SaveMe;

		UIEventListener.Get (gameView.watchMovie).onClick += delegate(GameObject go) {
			AndroidController.PlayUnityAd();
			return;
		};

        // When the countdown ends, SaveMeTimeEnd runs, the same as closing the window.
        gameView.saveMeCD.onCDEnd += SaveMeTimeEnd;
    }

    public override void Show()
    {
        base.Show();

        // Start from level 5
        isfree = false;
        if (GlobalData.SelectedLevelIndex <= 5 && GlobalData.startGameMode != GameMode.EndlessMode)
        {
            isfree = true;
        }

        if (GameController.instance.playerState.hasStartRevive ||  GameController.instance.playerState.canRevive)
        {
            gameView.saveMeBt.SetActiveRecursively(false);
        }
        else
        {
			if (isfree)
            {
                gameView.ShowFree();
            }
            else
            {
				bool show=false;
				if(!GameController.hasUseAd && AndroidController.canShowUnityAds) 
					if(AndroidController.isUnityAdReady)
						show = true;
					else
						// In a few cases,  the AndroidController.isUnityAdReady remains false, here we check it again as a double verify.
						show = AndroidController.CheckUnityAdReady();
				gameView.ShowBuy(show);
            }
        }
    }

    public void AfterWatchAd()
    {
        GameController.hasUseAd = true;
        Revive();
    }

    public override void OnEscape()
    {
    }

    /// <summary>
    /// Hides first, then revives if either pending-revive flag is set, clearing that flag and
    /// spending one life. canRevive is checked before hasStartRevive, so only one flag is used per
    /// timeout.
    /// </summary>
    public void SaveMeTimeEnd()
    {
        Hide();
        if (GameController.instance.playerState.canRevive)
        {
            Revive();
            // Set him clamber then won't revive when you revive.
            GameController.instance.playerState.canRevive = false;
            GameController.instance.playerState.UseOneLife();
        }
        else if (GameController.instance.playerState.hasStartRevive)
        {
            Revive();
            // Set him clamber then won't revive when you revive.
            GameController.instance.playerState.hasStartRevive = false;
            GameController.instance.playerState.UseOneLife();
        }
        else
        {
            GameController.instance.GameOver(false);
        }
    }

    public void Close(GameObject go)
    {
        SaveMeTimeEnd();
    }

    public void SaveMe(GameObject go)
    {

        if (isfree)
        {
			Revive();
        }
        else
        {
            // A revive costs 2 gems. With fewer, the game is nearly paused and the no-gem dialog
            // opens; ChildWinBack runs when it closes.
            if (PlayerDataManager.instance.GemNum >= 2)
            {
                Revive();
                PlayerDataManager.instance.GemNum -= 2;
            }
            else
            {
				Time.timeScale = 0.0001f;
                DialogWin.dialogType = DialogType.NoGem;
                UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
            }
        }
    }

    void Revive()
    {
        Hide();
		GameController.instance.Revive();

    }

    public void BuyGems(GameObject go)
    {
		Time.timeScale = 0.0001f;
        ShopWin.isInShop = true;
        UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
    }

    /// <summary>
    /// If the child is the dialog and yes was clicked, the game stays slowed. Otherwise normal
    /// speed returns, and the player is revived automatically for 2 gems if they now have enough,
    /// for example after buying gems in the shop.
    /// </summary>
    public override void ChildWinBack(WindowBase child)
    {
        if (child == UIManager.instance.dialogWin && DialogWin.yesClick)
        {
            return;
        }
        else
        {
        	Time.timeScale = 1;
            if (PlayerDataManager.instance.GemNum >= 2)
            {
                Hide();
                GameController.instance.Revive();
                PlayerDataManager.instance.GemNum -= 2;
            }
        }
    }
}
