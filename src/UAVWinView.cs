/*
 * Holds the labels and buttons for the UAV panel, which shows ammo, level and upgrade costs.
 */
using UnityEngine;

public class UAVWinView : WindowView 
{
	public GameObject backBt;
	
	public GameObject characterBt;
	
	public GameObject skateButton;
	
	public GameObject superPowerBt;
	
	public GameObject UAV;
	
	public GameObject addJewsBt;

	public UILabel nameTxt;
	
	public UILabel lvTxt;
	
	public UISprite ammoTex;
	public UILabel ammoTxt;
	
	public GameObject upgradeButton;
	
	public UILabel update1Txt;
	
	public UILabel update2Txt;

	public GameObject UnlockTxt;
	public GameObject content;
	
	public BottomItemSign bottomItemSign;
	
	/// <summary>
	/// The ammo bar fills over 30, so 15 fills half of it, and the label shows the plain count.
	/// </summary>
	public void SetData(int ammo)
	{
		ammoTex.fillAmount = ammo / 30f;
		ammoTxt.text = ammo.ToString();
	}

	/// <summary>
	/// Both labels show have/need, for example 120/500 for coins.
	/// </summary>
	public void SetUpdateNum(int patchNeed, int patchHave, int coinNeed, int coinHave)
	{
		this.update1Txt.text = patchHave + "/" + patchNeed;
		this.update2Txt.text = coinHave + "/" + coinNeed;
	}

	public void SetName(string name)
	{
		this.nameTxt.text = name;
	}
	
	public void SetLv(int lv)
	{
		lvTxt.text = "Lv." + lv;
	}
}
