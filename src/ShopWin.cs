/*
 * Shows the shop on one of two tabs, chosen by the static isInShop flag, at a scroll position read
 * from the static position field. Callers can set both before opening the window. Hide resets them
 * to the shop tab at position 0, so an opening without that setup starts there. ChildWinBack runs
 * Show again, so the tab is redrawn after a child window closes.
 */
using UnityEngine;

public class ShopWin : WindowBase
{
	internal ShopWinView gameView;
    public const float Chest_Position = 150;
    public const float Gem_Position = 320;

    public static bool isInShop = true;
    public static float position = 0;

    public override void Show()
    {
        base.Show();
        gameView = (ShopWinView)view;
        if (isInShop)
        {
            gameView.SetShop(position);
        }
        else
        {
            gameView.SetBoost(position);
        }
    }

    public override void Hide()
    {
        base.Hide();
        isInShop = true;
        position = 0;
    }

    protected override void Register()
    {
        base.Register();
        
        gameView = (ShopWinView)view;
        UIEventListener.Get(gameView.closeBt).onClick += Close;

        UIEventListener.Get(gameView.shopBt).onClick += Shop;
        UIEventListener.Get(gameView.boostBt).onClick += Boost;
    }

    public void Shop(GameObject go)
    {
        if (isInShop)
        {
            return;
        }
        isInShop = true;
        gameView.SetShop(0);
    }

    public void Boost(GameObject go)
    {
        if (!isInShop)
        {
            return;
        }
        isInShop = false;
        gameView.SetBoost(0);
    }
    // 购买了两倍分数
    public void OnBuyDoubleScore()
    {
    }

    public void Close(GameObject go)
    {
        Hide();
    }
    public override void ChildWinBack(WindowBase child)
    {
        base.ChildWinBack(child);
        Show();
    }
}
