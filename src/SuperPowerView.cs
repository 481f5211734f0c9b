/*
 * Holds the labels and buttons for the superpower panel and formats its bar, level and upgrade
 * costs.
 */
using UnityEngine;

public class SuperPowerView : WindowView 
{
	public GameObject backBt;
	
	public GameObject characterBt;
	
	public GameObject skateButton;
	
	public GameObject superPowerBt;
	
	public GameObject UAV;
	
	public GameObject addJewsBt;
	
	public UISprite superpowerTex;
	
	public UILabel nameTxt;
	
	public UILabel lvTxt;
	public UILabel superpowerTxt;
	
	public GameObject upgradeButton;
	
	public UILabel update1Txt;
	
	public UILabel update2Txt;
	
	public BottomItemSign bottomItemSign;
	
	/// <summary>
	/// The bar fills over 30, so 15 fills half of it. The text adds an s suffix, for example 15s.
	/// </summary>
	public void SetData(int superpower)
	{
		superpowerTex.fillAmount = superpower / 30f;
		superpowerTxt.text = superpower + "s";
	}
	
	public void SetName(string name)
	{
		this.nameTxt.text = name;
	}
	
	/// <summary>
	/// Both labels show have/need, for example 2/5 for patches.
	/// </summary>
	public void SetUpdateNum(int patchNeed, int patchHave, int coinNeed, int coinHave)
	{
		this.update1Txt.text = patchHave + "/" + patchNeed;
		this.update2Txt.text = coinHave + "/" + coinNeed;
	}
	
	public void SetLv(int lv)
	{
		lvTxt.text = "Lv." + lv;
	}
}
