/*
 * Runs one shared yes/no dialog whose text and yes action depend on the static dialogType, which
 * callers set before popping the window. Show fills the labels for that type. Yes hides the dialog
 * and records the choice in yesClick, then opens the shop, a rating or purchase call, or closes
 * the daily mission window.
 */
using UnityEngine;

public class DialogWin : WindowBase
{
	/// <summary>
	/// Static so other windows can pick the dialog before showing it; a type with no case in Show
	/// keeps the previous labels.
	/// </summary>
	public static DialogType dialogType;
	internal DialogView gameView;
	
	public DialogWin()
	{
	}
	
	/// <summary>
	/// Last button pressed, true for yes; the close button counts as no.
	/// </summary>
	public static bool yesClick = true;
	 
	public override void Show()
	{
		base.Show();
		
		switch(dialogType)
		{
		// double
		case DialogType.BuyDoubleCoin:
			gameView.contentTxt.text = "  Only $2.99 you can double all coin pickups!!!";
		
			gameView.yesTxt.text = "Buy";
			gameView.noTxt.text = "Buy Later";
			break;
		case DialogType.ShowRate:// rate
			gameView.contentTxt.text = "       Would you like to " + 
				"          rate us 5 stars on the              " +
					" Google Play?";

			gameView.yesTxt.text = "Yes";
			gameView.noTxt.text = "No";
			
			// Showing the rate prompt is recorded on the player data whichever button is pressed.
			PlayerDataManager.instance.playerData.hasShowRate = true;
			break;
		case DialogType.NoCoin:
			gameView.contentTxt.text = "Not enough Coins. Switch to the Shop?";
			
			gameView.yesTxt.text = "Shop";
			gameView.noTxt.text = "No";
			break;
		case DialogType.NoGem:
			gameView.contentTxt.text = "Not enough Gems. Switch to the Shop?";

			gameView.yesTxt.text = "Shop";
			gameView.noTxt.text = "No";
			break;
		case DialogType.NoPatch:
			gameView.contentTxt.text = "Not enough Clips. Open chests to get more. ";

			gameView.yesTxt.text = "staging";
			gameView.noTxt.text = "No";
			break;
		case DialogType.NoItem:
			gameView.contentTxt.text = "      Not enough items. Complete missions to get more.";

			gameView.yesTxt.text = "mission";
			gameView.noTxt.text = "No";
			break;
		case DialogType.NoStar:
			gameView.contentTxt.text = "       Not enough stars. Complete missions to get more.  ";
			
			gameView.yesTxt.text = "mission";
			gameView.noTxt.text = "No";
			break;
		}
	}
		
	protected override void Register ()
	{
		gameView = (DialogView)view;
		
		UIEventListener.Get(gameView.noBt).onClick += new UIEventListener.VoidDelegate(No);
		UIEventListener.Get(gameView.yesBt).onClick += new UIEventListener.VoidDelegate(Yes);
		UIEventListener.Get(gameView.closeBt).onClick += new UIEventListener.VoidDelegate(No);
	}
	
	public void No(GameObject go)
	{
		yesClick = false;
		Hide();
	}
	
	public void Yes(GameObject go)
	{
		yesClick = true;
		Hide();
		
		switch(dialogType)
		{
		// rate
		case DialogType.ShowRate:// rate
			AndroidController.Rating();
			break;
		// double
		case DialogType.BuyDoubleCoin:
			AndroidController.buyGood(12);
			break;
		case DialogType.NoCoin:
			ShopWin.position = 0 ;
			ShopWin.isInShop = true;
			
			// An already open shop is shown again to apply the new position instead of being
			// popped a second time.
			if(UIManager.instance.shopWin.isShowing)
			{
				UIManager.instance.shopWin.Show();
			}else {
				UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
			}
			break;
		case DialogType.NoGem:
			ShopWin.position = ShopWin.Gem_Position; // postion from left
			ShopWin.isInShop = true;
			
			if(UIManager.instance.shopWin.isShowing)
			{
				UIManager.instance.shopWin.Show();
			}else {
				UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
			}
			break;
		case DialogType.NoItem:
			// Yes on a missing item or star closes the daily mission window, if present.
			if(UIManager.instance.dailyMissionWin)
				UIManager.instance.dailyMissionWin.Hide();
			break;
		case DialogType.NoPatch:
			ShopWin.isInShop = false;
			
			// Unlike the coin and gem cases, this opens the shop outside shop mode at the chest
			// position.
			ShopWin.position = ShopWin.Chest_Position;
			
			UIManager.instance.ShowPopWin(UIManager.instance.shopWin); 
			break;
		case DialogType.NoStar:
			if(UIManager.instance.dailyMissionWin)
				UIManager.instance.dailyMissionWin.Hide();
			break;
		}
	}
}
