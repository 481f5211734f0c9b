using UnityEngine;
using System.Collections;

public class ShopItem : MonoBehaviour
{
	public int index;

	public UILabel titleTxt;

	public UILabel descTxt;

	public UILabel gemTxt;

	public UILabel extendTxt;
	
	public UISprite iconTex;

	GameObject itemBt;

	bool hasRegister = false;

	public void Init()
	{
		if(itemBt == null)
		{
			itemBt = transform.GetChild(0).gameObject;
		}

		ItemShopData shopData = CSVData.instance.itemShopData[index];
		PlayerData playerData = PlayerDataManager.instance.playerData;

		if(index > 1)
		{
			gemTxt.text = shopData.gems.ToString();
		}
		descTxt.text = shopData.desc;
		titleTxt.text = shopData.name;

		switch(index)
		{
		case 0:
			if(playerData.hasBoughtDoubleCoins)
			{
				extendTxt.gameObject.active = true;
				gemTxt.transform.parent.gameObject.SetActiveRecursively(false);
				itemBt.GetComponent<BoxCollider>().enabled = false;
				itemBt.GetComponent<UIButtonScale>().enabled = false;
			}
			else
			{
				extendTxt.gameObject.active = false;
			}
			break;
		case 1:
			if(playerData.hasBoughtSuperLife)
			{
				extendTxt.gameObject.active = true;
				gemTxt.transform.parent.gameObject.SetActiveRecursively(false);
				itemBt.GetComponent<BoxCollider>().enabled = false;
				itemBt.GetComponent<UIButtonScale>().enabled = false;
			}
			else
			{
				extendTxt.gameObject.active = false;
			}
			break;
		case 5:
		case 6:
		case 7:
		case 8:
			if(playerData.shopStartItems[index - 5] > 0)
			{
				extendTxt.text = "own:" + playerData.shopStartItems[index - 5].ToString();
				extendTxt.enabled = true;
			}
			else
			{
				extendTxt.enabled = false;
			}
			break;
		case 9:
		case 10:
		case 11:
		case 12:
			int lv = playerData.updateItemsLv[index - 9];
			int max = shopData.upgradePrice.Length;
			if(lv == max)
			{
				extendTxt.text = "MAX";
				gemTxt.transform.parent.gameObject.SetActiveRecursively(false);
				itemBt.GetComponent<BoxCollider>().enabled = false;
				itemBt.GetComponent<UIButtonScale>().enabled = false;
			}
			else
			{
				extendTxt.text = "lv:" + (lv + 1).ToString();
				gemTxt.text = shopData.upgradePrice[lv].ToString();
			}

			break;
		}

		if(itemBt.GetComponent<BoxCollider>().enabled && !hasRegister)
		{
			UIEventListener.Get(itemBt).onClick += OnClick;
			hasRegister = true;
		}
	}

	IEnumerator WaitForBuy()
	{
		yield return null;
		PlayerData playerData =PlayerDataManager.instance.playerData;
		while(!playerData.hasBoughtDoubleCoins)
		{
			yield return null;
		}
		if(playerData.hasBoughtDoubleCoins)
		{
			Init();
		}
	}

	IEnumerator WaitForBuy2()
	{
		yield return null;
		PlayerData playerData =PlayerDataManager.instance.playerData;
		while(!playerData.hasBoughtSuperLife)
		{
			yield return null;
		}
		if(playerData.hasBoughtSuperLife)
		{
			Init();
		}
	}

	void OnClick(GameObject go)
	{
		ItemShopData shopData = CSVData.instance.itemShopData[index];
		PlayerData playerData = PlayerDataManager.instance.playerData;

		switch(index)
		{
		case 0:		// 双倍金币
			if(playerData.hasBoughtDoubleCoins)
			{
				Debug.LogWarning("hasBoughtDoubleCoins!");
			}
			else
			{
				FlurryManager.ItemBuy(index + 1);

				#if UNITY_ANDROID && !UNITY_EDITOR
				AndroidController.buyGood(12);
				#elif UNITY_IPHONE && !UNITY_EDITOR
				IOSController.buyGood(12);
				#endif

				StartCoroutine(WaitForBuy());
			}
			break;
		case 1:		// 超级护盾
			if(playerData.hasBoughtSuperLife)
			{
				Debug.LogWarning("hasBoughtSuperLife!");
			}
			else
			{
				FlurryManager.ItemBuy(index + 1);

				#if UNITY_ANDROID && !UNITY_EDITOR
				AndroidController.buyGood(13);
				#elif UNITY_IPHONE && !UNITY_EDITOR
				IOSController.buyGood(13);
				#endif

				StartCoroutine(WaitForBuy2());
			}
			break;
		case 2:
			if(PlayerDataManager.instance.CoinNum < shopData.gems)
			{
				DialogWin.dialogType = DialogType.NoCoin;
				UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
				return;
			}

			if(PlayerDataManager.instance.CoinNum >= shopData.gems)
			{
				FlurryManager.ItemBuy(index + 1);

				AudioManager.Instance.PlayBuy(true);
	
				OpenBoxWin.SetBox(1,true);
		
				UIManager.instance.ShowPopWin(UIManager.instance.openBoxWin);
				
				PlayerDataManager.instance.CoinNum -= shopData.gems;
			}
			break;
		case 3:
			if(PlayerDataManager.instance.CoinNum < shopData.gems)
			{
				DialogWin.dialogType = DialogType.NoCoin;

				UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
				return;
			}
		
			if(PlayerDataManager.instance.CoinNum >= shopData.gems)
			{
				FlurryManager.ItemBuy(index + 1);

				AudioManager.Instance.PlayBuy(true);
				
				OpenBoxWin.SetBox(2,true);
				
				UIManager.instance.ShowPopWin(UIManager.instance.openBoxWin);
				
				PlayerDataManager.instance.CoinNum -= shopData.gems;
			}
			break;
		case 4:
			if(PlayerDataManager.instance.GemNum < shopData.gems)
			{
				DialogWin.dialogType = DialogType.NoGem;

				UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
				return;
			}
		
			if(PlayerDataManager.instance.GemNum >= shopData.gems)
			{
				FlurryManager.ItemBuy(index + 1);

				OpenBoxWin.SetBox(3,true);

				AudioManager.Instance.PlayBuy(true);
				
				UIManager.instance.ShowPopWin(UIManager.instance.openBoxWin);

				PlayerDataManager.instance.GemNum -= shopData.gems;
			}

			break;
		// start items
		case 5:
		case 6:
		case 7:
		case 8:
			if(PlayerDataManager.instance.CoinNum < shopData.gems)
			{
				DialogWin.dialogType = DialogType.NoCoin;
				UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
				return;
			}
		
			if(PlayerDataManager.instance.CoinNum >= shopData.gems)
			{
				AudioManager.Instance.PlayBuy(true);

				PlayerDataManager.instance.CoinNum -= shopData.gems;
				playerData.shopStartItems[index - 5] ++;

				FlurryManager.ItemBuy(index + 1);
			}
			break;
		// update items
		case 9:
		case 10:
		case 11:
		case 12:
			int playerLv = playerData.updateItemsLv[index - 9];
			int maxLv = shopData.upgradePrice.Length;
			if(playerLv == maxLv)
			{
				Debug.LogWarning("maxLv!");
			}
			else if(PlayerDataManager.instance.CoinNum >= shopData.upgradePrice[playerLv])
			{
				FlurryManager.ItemBuy(index + 1);

				AudioManager.Instance.PlayLevelUp(true);

				PlayerDataManager.instance.CoinNum -= shopData.upgradePrice[playerLv];
				PlayerDataManager.instance.playerData.updateItemsLv[index - 9] = ++ playerLv;

				FlurryManager.BoostUpdate(index - 9 + 1, playerLv);
			}
			else
			{
				DialogWin.dialogType = DialogType.NoCoin;
				UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
			}
			break;
		}

		Init();
	}
}
