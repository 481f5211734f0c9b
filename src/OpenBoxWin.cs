/*
 * Plays the box opening sequence. SetBox chooses the chest, and Show then takes its CSV row, loads
 * the matching 3D box model, counts the cards and flips the first card after a short delay. Each
 * later click goes through BoxClick, which plays the card tween and lets ShowCard grant that
 * card's coins, gems, patch or start prop; ShowCardInfo then unlocks the next click. The
 * isShowCard flag keeps these steps in order. After the last card, the next click hides the
 * window, and in the game scene GameController.AfterShowBox is called.
 */
using UnityEngine;
using System.Collections;

//open box window
public class OpenBoxWin : WindowBase {
	
	internal OpenBoxView gameView;
	
	private ChestData chest;
	private int currentItemIndex;
	private int itemNum;
	private bool hasGem;
	private bool isShowCard;
	private GameObject boxObj;
	private Transform boxTrans;
	private Box box;
	/// <summary>
	/// Static, so the loaded model's type is remembered across Show calls; LoadBox reuses the model
	/// only when the type matches.
	/// </summary>
	private static int lastBoxType = -1;
	
	//if box is random generated, set this true, otherwise box index in chest.csv is the base of box type
	public static bool isRandom = true;
	
	public static int boxIdx;
	public static int boxType;
	
	private PlayerData pd;
	
	private string[] patchsName = new string[] {
		"suiPian_Nv", "suiPian_Nan", "suiPian_FeiJi", "suiPian_WuRenJi",
		"pingHenBan_1", "huaBan_2", "pingHenBan_3", "huaBan_4", "pingHengBan_5", "huaBan_6",
		"pingHenBan_7", "huaBan_8", "pingHengBan_9", "huaBan_10"
	};
	
	private string[] startPropsTex = new string[] {
		"daoJu_x2", "daoJu_FuHuo-1", "daoJu_500", "daoJu_1000"
	};
	
	private string[] startPropsName = new string[] {
		"Double Score", "Revive", "Headstart 500m", "HeadStart 1000m"
	};
	
	/// <summary>
	/// With random true, idx is a box tier that Show turns into a random chest row; otherwise idx
	/// is the chest row itself.
	/// </summary>
	public static void SetBox(int idx, bool random = true)
	{
		isRandom = random;
		if (random) {
			boxType = idx;
		} else {
			boxIdx = idx;
		}
	}
	
	protected override void Register ()
	{
		base.Register ();
		gameView = (OpenBoxView)view;
		UIEventListener.Get(gameView.closeBt).onClick += Close;
		UIEventListener.Get(gameView.clickTrigger).onClick += Click;
		UIEventListener.Get(gameView.clickTrigger).onPress += BoxPress;
	}
	
	public void BoxPress(GameObject go, bool isPress)
	{
		if (!boxTrans) {
			return;
		}
		if (isPress) {
			boxTrans.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		} else {
			boxTrans.localScale = Vector3.one;
		}
	}
	
	public override void Show ()
	{		
		base.Show ();
		if (isRandom) {
			// Integer Random.Range excludes its upper bound, so tier 1 picks rows 0 to 17, tier 2
			// rows 18 to 66 and tier 3 rows 67 to 136; any other tier keeps the previous boxIdx.
			switch (boxType)
			{
			case 1: 
				boxIdx = Random.Range(0, 18);
				break;
			case 2: 
				boxIdx = Random.Range(18, 67);
				break;
			case 3:
				boxIdx = Random.Range(67, 137);
				break;
			}
		}
		gameView = (OpenBoxView)view;
		gameView.HideCard();
		chest = CSVData.instance.chestData[boxIdx];
		// The chest's own caseLevel, not the requested tier, chooses the model.
		boxType = chest.caseLevel;
		LoadBox();
		currentItemIndex = 0;
		hasGem = chest.gems == 0 ? false : true;
		// One card for coins, one for gems when the chest has any, plus one per item. For example,
		// itemNumber 3 gives 5 cards with gems and 4 without.
		itemNum = hasGem ? chest.itemNumber + 2 : chest.itemNumber + 1;
		gameView.SetCardNum(itemNum);
		gameView.starsTips.enabled = Application.loadedLevel == GlobalDefine.Game_Scene;
		StartCoroutine(ShowBox());
		
		pd = PlayerDataManager.instance.playerData;
		if (GlobalData.ShouldShowResultAd && !GlobalData.HasShowResultAd && Application.loadedLevel == GlobalDefine.Game_Scene) {
			AndroidController.showFullScreenSmall();
			GlobalData.HasShowResultAd = true;
		}
	}
	
	IEnumerator ShowBox()
	{
		if (box) {
			box.OpenBox();
		}
		// isShowCard blocks clicks for 0.15 s, then the first card flips automatically.
		isShowCard = true;
		yield return new WaitForSeconds(0.15f);
		isShowCard = false;
		BoxClick(gameView.boxBt);
	}
	
	//load box model in 3dui folder
	void LoadBox()
	{
		if (lastBoxType == boxType && box) {
			box.Reset();
		} else {
			// The effect is moved back under the view before the old model is destroyed, because
			// it is parented to that model and would be destroyed with it.
			if (boxObj) {
				gameView.effect.parent = gameView.transform;
				Destroy(boxObj);
				box = null;
				boxObj = null;
			}
			string path = string.Empty;
			switch (boxType) {
			case 1:
				path = "3DUI/box1";
				break;
			case 2:
				path = "3DUI/box2";
				break;
			case 3:
				path = "3DUI/box3";
				break;
			}
			boxObj = Instantiate(Resources.Load(path)) as GameObject;
			box = boxObj.GetComponent<Box>();
			boxTrans = boxObj.transform;
			boxTrans.parent = gameView.boxCamera;
			boxTrans.localPosition = new Vector3(0.1886f, -0.4573f, 1.951f);
			boxTrans.localEulerAngles = new Vector3(1.991f, 314.9721f, 356.3194f);
			
			gameView.effect.parent = boxTrans;
			gameView.effect.localPosition = new Vector3(0, 0.10779f, 0.185f);
			gameView.effect.localRotation = Quaternion.identity;
			gameView.effect.localScale = Vector3.one;
			
			lastBoxType = boxType;
		}
		
	}
	
	public void Close(GameObject go)
	{
		Hide();
		if (Application.loadedLevel == GlobalDefine.Game_Scene) {
			GameController.instance.AfterShowBox();
		}
	}
	
	/// <summary>
	/// Escape is ignored; the window closes only through its close button or after the last card.
	/// </summary>
	public override void OnEscape()
	{
	}
	
	void Click (GameObject go)
	{
		BoxClick(gameView.boxBt);
	}
	
	public void BoxClick(GameObject go)
	{
		if (isShowCard) {
			return;
		}
		isShowCard = true;
		//showed the last card, hide the window
		if (currentItemIndex == itemNum) {
			Hide();
			if (Application.loadedLevel == GlobalDefine.Game_Scene) {
				GameController.instance.AfterShowBox();
			}
			isShowCard = false;
		} else {
			AudioManager.Instance.PlayOpenBox();
			
			gameView.card.SetActiveRecursively(false);
			gameView.cardInfo.SetActiveRecursively(false);
			ShowCard();
			gameView.card.SendMessage("ResetToBeginning", SendMessageOptions.DontRequireReceiver);
			gameView.card.SetActiveRecursively(true);
			gameView.card.SendMessage("PlayForward", SendMessageOptions.DontRequireReceiver);
			// Clicks stay blocked until ShowCardInfo clears isShowCard 0.52 s later, when the card
			// info appears.
			Invoke("ShowCardInfo", 0.52f);
		}
	}
	
	public void ShowCardInfo()
	{
		isShowCard = false;
		gameView.cardInfo.SetActiveRecursively(true);
		if (currentItemIndex == itemNum) {
			gameView.effect.gameObject.SetActiveRecursively(false);
		}
	}
	
	//show gem coins and items
	public void ShowCard()
	{
		AudioManager.Instance.PlayGetBoxItem();
		gameView.ShowCard(currentItemIndex);
		int item = 0;
		// Without gems, the slots after coins shift by one so the gem case is skipped: card 1
		// becomes slot 2 and shows item1.
		int slot = currentItemIndex;
		currentItemIndex++;
		if (!hasGem && slot > 0) {
			slot++;
		}
		switch(slot)
		{
		case 0:
			int coins = Random.Range(chest.coins_min, chest.coins_max + 1);
			gameView.ShowThings(coins, "Coins","jinBi1");
			// Each reward is granted when its card is shown, not when the window closes.
			PlayerDataManager.instance.CoinNum += coins;
			break;
		case 1:
			gameView.ShowThings(chest.gems, "Gems","baoShi");
			PlayerDataManager.instance.GemNum += chest.gems;
			break;
		case 2:
			item = chest.item1;
			break;
		case 3:
			item = chest.item2;
			break;
		case 4:
			item = chest.item3;
			break;
		case 5:
			item = chest.item4;
			break;
		case 6:
			item = chest.item5;
			break;
		case 7:
			item = chest.item6;
			break;
		}
		gameView.SetPatchIcon(false);
		
		// Item IDs 16001 to 16014 are patches, matched by offset to patchsName; IDs from 16015 are
		// start props, so 16016 is index 1, Revive. Coin and gem cards leave item at 0 and skip
		// both branches.
		if (item >= 16001) {
			if (item < 16015) {
				int idx = item - 16001;
				int level = 0, num = 0, numNeed = 0;
				string name = string.Empty;
				GetInfoByID(idx, ref level, ref num, ref numNeed, ref name);
				gameView.ShowPatch(num, numNeed, level + 1, name, patchsName[idx]);
			} else {
				int propIdx = item - 16015;
				gameView.ShowThings(1, startPropsName[propIdx], startPropsTex[propIdx]);
				PlayerDataManager.instance.playerData.shopStartItems[propIdx] ++;
			}
		}
	}
	
	void GetInfoByID(int id, ref int lv, ref int num, ref int numNeed, ref string name)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		// IDs 0 and 1 are characters, 2 is the super power, 3 the UAV, and 4 to 13 are skates at
		// id - 4. Each branch adds one patch before reading the count.
		if (id < 2) {
			int idx = id;
			num = ++pd.characterPatch[idx];
			CharacterData data = CSVData.instance.characterData[idx];
			if (pd.hasBoughtCharacters[idx]) {
				lv = pd.charactersLv[idx];
				// numNeed is -1 once lv reaches the end of upgradePatch or when the item is not
				// owned. An unowned item also gets lv -1, which ShowPatch receives as level 0.
				if (data.upgradePatch.Length == lv) {
					numNeed = -1;
				} else {
					numNeed = data.upgradePatch[lv];
				}
			} else {
				lv = -1;
				numNeed = -1;
			}
			name = data.name;
		} else if (id == 2) {
			num = ++pd.superPowerPatch;
			lv = pd.superPowerLv;
			SuperPowerData data = CSVData.instance.superPowerData[0];
			if (data.upgradePatch.Length == lv) {
				numNeed = -1;
			} else {
				numNeed = data.upgradePatch[lv];
			}
			name = data.name;
		} else if (id == 3) {
			num = ++pd.uavPatch;
			lv = pd.uavLv;
			UAVAData data = CSVData.instance.uavaData[0];
			if (data.upgradePatch.Length == lv) {
				numNeed = -1;
			} else {
				numNeed = data.upgradePatch[lv];
			}
			name = data.name;
		} else if (id <= 13) {
			// Skate patches switch the view's patch icon, which ShowCard resets to false before
			// this call.
			gameView.SetPatchIcon(true);
			int idx = id - 4;
			num = ++pd.skatePatch[idx];
			SkateData data = CSVData.instance.skateData[idx];
			if (pd.hasBoughtSkates[idx]) {
				lv = pd.skatesLv[idx];
				if (data.upgradePatch.Length == lv) {
					numNeed = -1;
				} else {
					numNeed = data.upgradePatch[lv];
				}
			} else {
				lv = -1;
				numNeed = -1;
			}
			name = data.name;
		}
	}
}
