/*
 * Runs the super power upgrade window. Show loads the view, then ShowInfo reads the player's level
 * and patch count together with row 0 of the super power table, displays ability and level, and
 * turns the 3D upgrade hint on or off. Clicking upgrade spends coins and patches, raises the level
 * and redraws through ShowInfo, while the other buttons switch to sibling windows. The player's
 * level is also the index into the per-level arrays, and at the cap it equals their length.
 */
using UnityEngine;

public class SuperPowerWin : WindowBase
{
	internal SuperPowerView gameView;
	
	public SuperPowerWin()
	{
	}
	
	/// <summary>
	/// True only below the level cap when coins and patches both cover the next upgrade; at level 2
	/// that means upgradePrice[2] coins and upgradePatch[2] patches.
	/// </summary>
	public static bool CheckStates()
	{
		PlayerData playerData = PlayerDataManager.instance.playerData;
		SuperPowerData superPowerData = CSVData.instance.superPowerData[0];
		int level = playerData.superPowerLv;
		// At the cap the level would index past the per-level arrays, so return before reading
		// them.
		if (level == superPowerData.upgradeAddAbilityPerLevel.Length)
		{
			return false;
		}
		int patchNeed = superPowerData.upgradePatch[level];
		int price = superPowerData.upgradePrice[level];
		int patchOwned = playerData.superPowerPatch;
		if (PlayerDataManager.instance.CoinNum >= price && patchOwned >= patchNeed)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public override void Show()
	{
		base.Show();
		FlurryManager.Function("Superpower");
		gameView = (SuperPowerView)this.view;
		ShowInfo();
		UIManager.instance.SetUIBG(true);
	}
	
	public override void Hide()
	{
		base.Hide();
		// Removes the hint and the super power model that ShowInfo loaded, and drops the shared
		// background.
		UI3DLoader.instance.HideUIUpdate();
		UIManager.instance.SetUIBG(false);
		UI3DLoader.instance.HideSuperPower();
	}
	
	protected override void Register()
	{
		// WindowBase.Show calls this right after it loads the view, so the handlers are attached
		// once per loaded view.
		this.gameView = (SuperPowerView)this.view;
		UIEventListener.Get(this.gameView.backBt).onClick += new UIEventListener.VoidDelegate(Back);
		UIEventListener.Get(this.gameView.skateButton).onClick += new UIEventListener.VoidDelegate(Skate);
		UIEventListener.Get(this.gameView.characterBt).onClick += new UIEventListener.VoidDelegate(Character);
		UIEventListener.Get(this.gameView.UAV).onClick += new UIEventListener.VoidDelegate(UAV);
		UIEventListener.Get(this.gameView.addJewsBt).onClick += new UIEventListener.VoidDelegate(AddGem);
		UIEventListener.Get(this.gameView.upgradeButton).onClick += new UIEventListener.VoidDelegate(UpdateSuperPower);
	}
	
	private void ShowInfo()
	{
		bool showUpdate = false;
		PlayerData playerData = PlayerDataManager.instance.playerData;
		SuperPowerData superPowerData = CSVData.instance.superPowerData[0];
		UI3DLoader.instance.HideUIUpdate();
		int level = playerData.superPowerLv;
		int ability = superPowerData.superpower;
		// Ability is the base value plus the gains already bought; at level 2 that is superpower +
		// array[0] + array[1].
		ability += (int)this.GetTotalNum(superPowerData.upgradeAddAbilityPerLevel, level);
		this.gameView.SetData(ability);
		// Levels are stored from zero but shown from one.
		this.gameView.SetLv(level + 1);
		// At the cap there is no next upgrade, so the upgrade button is hidden and no costs are
		// shown.
		if (level == superPowerData.upgradeAddAbilityPerLevel.Length)
		{
			this.gameView.upgradeButton.SetActiveRecursively(false);
		}
		else
		{
			int patchOwned = playerData.superPowerPatch;
			this.gameView.SetUpdateNum(superPowerData.upgradePatch[level], patchOwned, superPowerData.upgradePrice[level], PlayerDataManager.instance.CoinNum);
			// On Low quality the 3D hint is never loaded, even when an upgrade is affordable.
			if (QualityManager.CurrentQuality != Quality.Low && SuperPowerWin.CheckStates())
			{
				showUpdate = true;
			}
		}
		UI3DLoader.instance.LoadSuperPower();
		this.gameView.bottomItemSign.SetSign();
		if (showUpdate)
		{
			UI3DLoader.instance.LoadUIUpdate();
		}
		else
		{
			UI3DLoader.instance.HideUIUpdate();
		}
	}
	
	/// <summary>
	/// Adds up the first index entries; index 0 gives 0, and index must not exceed the array
	/// length.
	/// </summary>
	private float GetTotalNum(float[] array, int index)
	{
		float total = 0f;
		for (int i = 0; i < index; i++)
		{
			total = total + array[i];
		}
		return total;
	}
	
	public override void OnEscape()
	{
		// Escape behaves like the back button and returns to the main window.
		Back(null);
	}
	
	private void Back(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.mainWin);
	}
	
	private void Skate(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.skateWin);
	}
	
	private void Character(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.characterWin);
	}
	
	private void UAV(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.uavWin);
	}
	
	private void AddGem(GameObject go)
	{
		// Opens the shop as a pop-up over this window instead of switching away from it.
		UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
	}
	
	private void UpdateSuperPower(GameObject go)
	{
		PlayerData playerData = PlayerDataManager.instance.playerData;
		SuperPowerData superPowerData = CSVData.instance.superPowerData[0];
		int level = playerData.superPowerLv;
		int patchNeed = superPowerData.upgradePatch[level];
		int price = superPowerData.upgradePrice[level];
		int patchOwned = playerData.superPowerPatch;
		// Coins are checked before patches, so a player short of both sees the coin dialog.
		if (PlayerDataManager.instance.CoinNum < price)
		{
			DialogWin.dialogType = DialogType.NoCoin;
			UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
			return;
		}
		else if (patchOwned < patchNeed)
		{
			DialogWin.dialogType = DialogType.NoPatch;
			UIManager.instance.ShowPopWin(UIManager.instance.dialogWin);
			return;
		}
		else if (PlayerDataManager.instance.CoinNum >= price && patchOwned >= patchNeed)
		{
			AudioManager.Instance.PlayLevelUp(true);
			// Payment and the level rise happen only after both checks pass; the level is raised
			// before logging, so the logged value is the new level.
			PlayerDataManager.instance.CoinNum -= price;
			playerData.superPowerLv++;
			FlurryManager.SuperpwerLvUp(playerData.superPowerLv);
			playerData.superPowerPatch -= patchNeed;
			// Redraws with the new ability, the next level's costs and the updated hint state.
			ShowInfo();
			return;
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Redraws when a child window returns so the counts match current player data; the base is not
	/// called, so no feature view is shown here.
	/// </summary>
	public override void ChildWinBack(WindowBase child)
	{
		ShowInfo();
	}
}
