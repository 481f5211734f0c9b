/*
 * Runs the UAV upgrade window from row 0 of the UAV table and the player's uavLv and uavPatch.
 * ShowInfo displays ammo and level and decides whether the 3D upgrade hint appears, which also
 * needs a star in levelStar[4]. UpdateUAV pays coins and patches to raise the level and then
 * redraws. The other buttons switch to sibling windows, and the gem button opens the shop as a
 * pop-up.
 */
using UnityEngine;

public class UAVWin : WindowBase
{
	internal UAVWinView gameView;
	
	public UAVWin()
	{
	}
	
	/// <summary>
	/// True only if levelStar[4] is above zero, the level is below the cap, and coins and patches
	/// cover upgradePrice and upgradePatch at the current level.
	/// </summary>
	public static bool CheckStates()
	{
		if (PlayerDataManager.instance.playerData.levelStar[4] <= 0)
		{
			return false;
		}
		PlayerData playerData = PlayerDataManager.instance.playerData;
		UAVAData uavData = CSVData.instance.uavaData[0];
		int level = playerData.uavLv;
		// At the cap, level equals the array length and would index past the per-level arrays.
		if (level == uavData.upgradeAddAbilityPerLevel.Length)
		{
			return false;
		}
		int patchNeed = uavData.upgradePatch[level];
		int price = uavData.upgradePrice[level];
		int patchOwned = playerData.uavPatch;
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
		FlurryManager.Function("UAV");
		UIManager.instance.SetUIBG(true);
		this.gameView.UnlockTxt.active = false;
		this.gameView = (UAVWinView)this.view;
		ShowInfo();
	}
	
	public override void Hide()
	{
		base.Hide();
		// Removes the hint and the UAV model loaded by ShowInfo, and drops the shared background.
		UI3DLoader.instance.HideUIUpdate();
		UIManager.instance.SetUIBG(false);
		UI3DLoader.instance.HideUAV();
	}
	
	protected override void Register()
	{
		// Runs when WindowBase.Show first loads the view, so the handlers are attached once per
		// loaded view.
		this.gameView = (UAVWinView)this.view;
		UIEventListener.Get(this.gameView.backBt).onClick += new UIEventListener.VoidDelegate(Back);
		UIEventListener.Get(this.gameView.skateButton).onClick += new UIEventListener.VoidDelegate(Skate);
		UIEventListener.Get(this.gameView.characterBt).onClick += new UIEventListener.VoidDelegate(Character);
		UIEventListener.Get(this.gameView.superPowerBt).onClick += new UIEventListener.VoidDelegate(Superpower);
		UIEventListener.Get(this.gameView.addJewsBt).onClick += new UIEventListener.VoidDelegate(AddGem);
		UIEventListener.Get(this.gameView.upgradeButton).onClick += new UIEventListener.VoidDelegate(UpdateUAV);
	}
	
	private void UpdateUAV(GameObject go)
	{
		PlayerData playerData = PlayerDataManager.instance.playerData;
		UAVAData uavData = CSVData.instance.uavaData[0];
		int level = playerData.uavLv;
		int patchNeed = uavData.upgradePatch[level];
		int price = uavData.upgradePrice[level];
		int patchOwned = playerData.uavPatch;
		// A coin shortage is reported first; the patch dialog appears only when there are enough
		// coins.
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
			// Payment and the level rise happen together once both checks pass; the level is
			// raised before logging, so the logged value is the new level.
			PlayerDataManager.instance.CoinNum -= price;
			playerData.uavLv++;
			FlurryManager.UAVLvUp(playerData.uavLv);
			playerData.uavPatch -= patchNeed;
			ShowInfo();
			return;
		}
		else
		{
			return;
		}
	}
	
	private void ShowInfo()
	{
		bool showUpdate = false;
		PlayerData playerData = PlayerDataManager.instance.playerData;
		UAVAData uavData = CSVData.instance.uavaData[0];
		UI3DLoader.instance.HideUIUpdate();
		int level = playerData.uavLv;
		int ammo = uavData.ammo;
		// Ammo is the base value plus the gains bought so far; at uavLv 3 it adds entries 0, 1 and
		// 2.
		ammo += (int)this.GetTotalNum(uavData.upgradeAddAbilityPerLevel, level);
		this.gameView.SetData(ammo);
		// The stored level starts at zero and is shown from one.
		this.gameView.SetLv(level + 1);
		if (level == uavData.upgradeAddAbilityPerLevel.Length)
		{
			this.gameView.upgradeButton.SetActiveRecursively(false);
		}
		else
		{
			int patchOwned = playerData.uavPatch;
			this.gameView.SetUpdateNum(uavData.upgradePatch[level], patchOwned, uavData.upgradePrice[level], PlayerDataManager.instance.CoinNum);
			// On Low quality the 3D hint is never loaded.
			if (QualityManager.CurrentQuality != Quality.Low && UAVWin.CheckStates())
			{
				showUpdate = true;
			}
		}
		UI3DLoader.instance.LoadUAV();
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
	/// Adds up the entries below index; index 0 yields 0.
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
	
	private void Superpower(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.superPowerWin);
	}
	
	private void Character(GameObject go)
	{
		UIManager.instance.ChangeToNextWin(UIManager.instance.characterWin);
	}
	
	private void AddGem(GameObject go)
	{
		UIManager.instance.ShowPopWin(UIManager.instance.shopWin);
	}
	
	/// <summary>
	/// Redraws when a child window returns, in place of the base behavior.
	/// </summary>
	public override void ChildWinBack(WindowBase child)
	{
		ShowInfo();
	}
}
