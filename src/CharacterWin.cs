/*
 * Shows and trades the two characters. currentCharacter is the one on display and
 * selectedCharacter is the one chosen for play; PlayerData stores purchase flags, levels, patch
 * counts and the chosen character. Show copies the stored choice into both fields.
 * ShowCharacterInfo then rebuilds every label, button and 3D model from PlayerData and the CSV
 * row, and it runs again after each purchase, upgrade, switch or return from a child window.
 * CheckItem decides whether a character can be bought or upgraded now, and it drives the red signs
 * and the static CheckStates.
 */
using UnityEngine;

public class CharacterWin : WindowBase
{
	/// <summary>
	/// Index of the character on display, changed by the two select buttons.
	/// </summary>
	public int currentCharacter;
	/// <summary>
	/// Index of the character chosen for play, used to mark the select button as selected.
	/// </summary>
	public int selectedCharacter;

	internal CharacterWinView gameView;

	public override void Show()
	{
		base.Show();

		gameView = ((CharacterWinView)view);

		currentCharacter = PlayerDataManager.instance.playerData.currentCharacter;
		selectedCharacter = currentCharacter;
		ShowCharacterInfo();

		UIManager.instance.SetUIBG(true);
	}

	/// <summary>
	/// True if either of the two characters can be bought or upgraded right now; it needs no open
	/// window.
	/// </summary>
	public static bool CheckStates()
	{
		for(int i = 0; i < 2; i ++)
		{
			if(CheckItem(i)) return true;
		}

		return false;
	}

	/// <summary>
	/// For an owned character, returns true when it is below max level and both the patches and the
	/// coins for the next level are held. For an unowned one, returns true when either the patch
	/// price or the coin price is met. Max level equals the length of upgradeAddAbilityPerLevel, so
	/// level 3 with a three-entry array returns false.
	/// </summary>
	private static bool CheckItem(int index)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		CharacterData characters = CSVData.instance.characterData[index];
		int patchHave = pd.characterPatch[index];
		int coinHave = PlayerDataManager.instance.CoinNum;
		
		if(pd.hasBoughtCharacters[index] == true)
		{
			int currentLv = pd.charactersLv[index];
			// A level below the array length also serves as the index into upgradePatch and
			// upgradePrice for the next upgrade.
			if(currentLv == characters.upgradeAddAbilityPerLevel.Length)
			{
				return false;
			}
			else
			{
				int patchNeed = characters.upgradePatch[currentLv];
				int coinNeed = characters.upgradePrice[currentLv];
				
				if(patchHave >= patchNeed && coinHave >= coinNeed)
				{
					return true;
				}
			}
		}
		else
		{
			if(characters.patch <= patchHave)
			{
				return true;
			}
			
			if(coinHave >= characters.price)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes the upgrade effect and the model of the character on display, then turns the shared
	/// UI background off again.
	/// </summary>
	public override void Hide()
	{
		base.Hide();
		
		UI3DLoader.instance.HideUIUpdate();
		UI3DLoader.instance.HidePlayer(currentCharacter);
		
		UIManager.instance.SetUIBG(false);
	}

	protected override void Register ()
	{
		gameView = ((CharacterWinView)view);
		
		UIEventListener.Get(gameView.backBt).onClick 			+= Back;
		
		UIEventListener.Get(gameView.skateButton).onClick 		+= Skate;
		
		UIEventListener.Get(gameView.superPowerBt).onClick		+= Superpower;
		
		UIEventListener.Get(gameView.UAV).onClick				+= UAV;
		
		UIEventListener.Get(gameView.addJewsBt).onClick			+= AddGem;
		
		UIEventListener.Get(gameView.buyButton1).onClick		+= Buy1;
		
		UIEventListener.Get(gameView.buyButton2).onClick		+= Buy2;
		
		UIEventListener.Get(gameView.selectButton).onClick		+= Select;
		
		UIEventListener.Get(gameView.upgradeButton).onClick		+= UpdateCharacter;
		
		UIEventListener.Get(gameView.characterSelectButton[0]).onClick		+= ShowCharacter1;
		
		UIEventListener.Get(gameView.characterSelectButton[1]).onClick		+= ShowCharacter2;
	}

	/// <summary>
	/// Rebuilds the panel for currentCharacter. Owned characters show select and upgrade, with
	/// upgrade hidden at max level, and the level is displayed as the stored level plus one.
	/// Unowned characters show the two buy buttons instead. The coins and score values are the base
	/// values plus the sum of per-level gains below the current level.
	/// </summary>
	private void ShowCharacterInfo()
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		CharacterData characters = CSVData.instance.characterData[currentCharacter];
		gameView.SetName(characters.name);
		
		float coins = characters.coins;
		float score = characters.score;
		bool hasUpgradeItem = false;
		
		if(pd.hasBoughtCharacters[currentCharacter] == true)
		{
			gameView.selectButton.SetActiveRecursively(true);

			gameView.buyButton1.SetActiveRecursively(false);
			
			gameView.buyButton2.SetActiveRecursively(false);
			
			int currentLv = pd.charactersLv[currentCharacter];
			if(currentLv == characters.upgradeAddAbilityPerLevel.Length)
			{
				gameView.upgradeButton.SetActiveRecursively(false);
			}
			else
			{
				gameView.upgradeButton.SetActiveRecursively(true);
				
				int patchNeed = characters.upgradePatch[currentLv];
				int coinNeed = characters.upgradePrice[currentLv];
				
				int patchHave = pd.characterPatch[currentCharacter];
				
				gameView.SetUpdateNum(patchNeed, patchHave, coinNeed, PlayerDataManager.instance.CoinNum);

				// The upgrade effect appears only when an upgrade is affordable and quality is not
				// Low.
				if(QualityManager.CurrentQuality != Quality.Low && CheckItem(currentCharacter) == true)
				{
					hasUpgradeItem = true;
				}
			}
			
			gameView.lvTxt.gameObject.active = true;
			gameView.SetLv(currentLv + 1);
			
			if(currentCharacter == selectedCharacter)
			{
				gameView.Select(true);
			}
			else
			{
				gameView.Select(false);
			}
			
			// Example: gains {0.05, 0.1, 0.1} at level 2 add 0.15 to both coins and score.
			float addlNum = GetTotalNum(characters.upgradeAddAbilityPerLevel, currentLv);
			
			coins += addlNum;
			score += addlNum;
		}
		else
		{
			gameView.selectButton.SetActiveRecursively(false);
			
			gameView.upgradeButton.SetActiveRecursively(false);
			
			gameView.buyButton1.SetActiveRecursively(true);
			
			gameView.buyButton2.SetActiveRecursively(true);
			
			gameView.lvTxt.gameObject.active = false;
			
			int patchHave = pd.characterPatch[currentCharacter];
			gameView.SetBuyNum(characters.patch, patchHave, characters.price);
		}
		
		gameView.SetData(coins, score, (int)characters.superpower);
		
		UI3DLoader.instance.LoadPlayer(currentCharacter);
		
		// Red signs are updated for both characters, not just the one on display.
		for(int i = 0; i < 2; i ++)
		{
			gameView.redSigns[i].enabled = CheckItem(i);
		}

		gameView.bottomItemSign.SetSign();

		if(hasUpgradeItem == true)
		{
			UI3DLoader.instance.LoadUIUpdate();
		}
		else
		{
			UI3DLoader.instance.HideUIUpdate();
		}
	}

	/// <summary>
	/// Sums array[0] through array[index-1]; an index of 0 gives 0.
	/// </summary>
	private float GetTotalNum(float[] array, int index)
	{
		float total = 0f;
		for(int i = 0; i < index; i++)
		{
			total += array[i];
		}
		
		return total;
	}

	private void ShowCharacter1(GameObject go)
	{
		if(currentCharacter == 0) return;

		// Hides the previous model first, because ShowCharacterInfo only loads the new one.
		UI3DLoader.instance.HidePlayer(currentCharacter);

		this.currentCharacter = 0;
		ShowCharacterInfo();
	}

	private void ShowCharacter2(GameObject go)
	{
		if(currentCharacter == 1) return;

		UI3DLoader.instance.HidePlayer(currentCharacter);

		this.currentCharacter = 1;
		ShowCharacterInfo();
	}

	public override void OnEscape ()
	{
		Back(null);
	}

	/// <summary>
	/// Buys with patches. When patches fall short it shows the NoPatch dialog; otherwise it marks
	/// the character owned, subtracts the patch price and redraws.
	/// </summary>
	private void Buy1(GameObject go)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		CharacterData characters = CSVData.instance.characterData[currentCharacter];
		
		int currentLv = pd.charactersLv[currentCharacter];
		int patchHave = pd.characterPatch[currentCharacter];
		
		int patchNeed = characters.patch;
		
		if(pd.hasBoughtCharacters[currentCharacter] == true)
		{
			return;
		}
		else
		{
			if(patchHave < patchNeed)
			{
				DialogWin.dialogType = DialogType.NoPatch;
				UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
			}
			else if(pd.hasBoughtCharacters[currentCharacter] == false && patchHave >= patchNeed)
			{
				AudioManager.Instance.PlayBuy(true);
				
				pd.hasBoughtCharacters[currentCharacter] = true;
				FlurryManager.BuyCharacter();
				
				pd.characterPatch[currentCharacter] -= patchNeed;
				
				ShowCharacterInfo();
			}
		}
	}
	
	/// <summary>
	/// Buys with coins. The cost is taken through the CoinNum property, and the panel is redrawn
	/// afterwards.
	/// </summary>
	private void Buy2(GameObject go)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		CharacterData characters = CSVData.instance.characterData[currentCharacter];

		int coinNeed = characters.price;
		
		if(PlayerDataManager.instance.CoinNum < coinNeed)
		{
			DialogWin.dialogType = DialogType.NoCoin;
			UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
		}
		else if(pd.hasBoughtCharacters[currentCharacter] == false && PlayerDataManager.instance.CoinNum >= coinNeed)
		{
			AudioManager.Instance.PlayBuy(true);
			
			pd.hasBoughtCharacters[currentCharacter] = true;
			FlurryManager.BuyCharacter();
			
			PlayerDataManager.instance.CoinNum -= coinNeed;
			
			ShowCharacterInfo();
		}
	}

	private void Back(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.mainWin);
	}
	
	private void Skate(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.skateWin);
	}
	
	private void Superpower(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.superPowerWin);
	}
	
	private void UAV(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.uavWin);
	}
	
	private void AddGem(GameObject go)
	{
		UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
	}
	
	/// <summary>
	/// Stores the displayed character as the one used for play, but only when it is owned and not
	/// already chosen.
	/// </summary>
	private void Select(GameObject go)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		if(pd.hasBoughtCharacters[currentCharacter] == true && pd.currentCharacter != currentCharacter)
		{
			pd.currentCharacter = currentCharacter;
			selectedCharacter = currentCharacter;
			gameView.Select(true);
		}
	}
	
	/// <summary>
	/// Coins are checked before patches, so a player short of both sees the coin dialog. On success
	/// it spends both, raises the level by one and redraws.
	/// </summary>
	private void UpdateCharacter(GameObject go)
	{
		PlayerData pd = PlayerDataManager.instance.playerData;
		CharacterData characters = CSVData.instance.characterData[currentCharacter];
		int currentLv = pd.charactersLv[currentCharacter];
		
		int patchNeed = characters.upgradePatch[currentLv];
		
		int coinNeed = characters.upgradePrice[currentLv];
		
		int patchHave = pd.characterPatch[currentCharacter];
		
		if(PlayerDataManager.instance.CoinNum < coinNeed)
		{
			DialogWin.dialogType = DialogType.NoCoin;
			UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
		}
		else if(patchHave < patchNeed)
		{
			DialogWin.dialogType = DialogType.NoPatch;
			UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
		}
		else if(PlayerDataManager.instance.CoinNum >= coinNeed && patchHave >= patchNeed)
		{
			AudioManager.Instance.PlayLevelUp(true);
			UI3DLoader.instance.ShowUpgrade(true);
			
			PlayerDataManager.instance.CoinNum -= coinNeed;
			pd.characterPatch[currentCharacter] -= patchNeed;
			++ pd.charactersLv[currentCharacter];
			
			ShowCharacterInfo();
		}
	}

	/// <summary>
	/// Rebuilds the panel from current PlayerData whenever a child window returns.
	/// </summary>
	public override void ChildWinBack (WindowBase child)
	{
		ShowCharacterInfo();
	}
}
