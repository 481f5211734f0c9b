/*
 * Runs a limited-time sale window. Show starts a countdown that ends 48 hours after the tick from
 * PlayerDataManager.GetEnterTick and marks the sale as shown. Buy starts a store purchase only
 * while shouldShowSale is still set. SuccessBuy grants the bundle through AddSaleThings and hides
 * the window a second later. Granting clears shouldShowSale, so any later Buy does nothing.
 */
using UnityEngine;
using System;

public class SaleWin : WindowBase
{
	internal SaleView saleView;
	
    DateTime endTick;
    TimeSpan timeSpan;

    public SaleWin()
    {

    }

    public override void Show()
    {
        base.Show();
        endTick = PlayerDataManager.GetEnterTick().AddHours(48);

        saleView.countDown.StartShow(gameObject, endTick);

        GlobalData.ShowSale = true;
        FlurryManager.LTO("Show");
    }

    protected override void Register()
    {
        base.Register();

        saleView = (SaleView)view;
        // Assigned with = rather than +=, so registering again replaces the handler instead of
        // adding another.
        UIEventListener.Get(saleView.buyBt).onClick = Buy;
        UIEventListener.Get(saleView.closeBt).onClick = Close;
    }

    // 点击Buy按钮
    public void Buy(GameObject go)
    {
        FlurryManager.LTO("Buy");

        if (!PlayerDataManager.instance.playerData.shouldShowSale) return;

        AndroidController.buyGood(14);
    }

    // 购买成功
    public void SuccessBuy()
    {
        FlurryManager.LTO("SuccessBuy");

        AddSaleThings();

        Invoke("Hide", 1);
    }

    // 把物品给玩家
    public void AddSaleThings()
    {
        PlayerData playerData = PlayerDataManager.instance.playerData;

        UIManager.instance.ShowTips("Success!", 200, 1);
        // One time flag.
        playerData.shouldShowSale = false;
        // Add a new character.
        playerData.hasBoughtCharacters[1] = true;
        FlurryManager.BuyCharacter();
        // Add Coins.
        PlayerDataManager.instance.CoinNum += 20000;
        // Add a new skate.
        playerData.hasBoughtSkates[4] = true;
        // Skates are reported 1-based, so index 4 is reported as 5.
        FlurryManager.BuySkate(5);
    }

    public void Close(GameObject go)
    {
        this.Hide();
    }
}
