/*
 * Holds the labels and buttons for the skate panel, with helpers that format counts as have/need,
 * fill the ability bars and pick the price icon.
 */
using UnityEngine;

public class SkateWinView : WindowView 
{
	public const string Coin_Name = "jinBi1";
	public const string Gem_Name = "baoShi";

	public GameObject backBt;
	
	public GameObject characterBt;
	
	public GameObject skateButton;
	
	public GameObject superPowerBt;
	
	public GameObject UAV;
	
	public GameObject addJewsBt;

	public UISprite coinsTex;
	
	public UISprite scoreTex;
	public UISprite superpowerTex;

	public UILabel nameTxt;
	
	public UILabel lvTxt;
	public UILabel coinsTxt;
	public UILabel scoreTxt;
	public UILabel superpowerTxt;
	
	public GameObject buyButton1;
	
	public GameObject buyButton2;
	
	public UILabel buyBt1Txt;
	
	public UILabel buyBt2Txt;

	public UISprite coinOrGem;
	
	public GameObject selectButton;

	public GameObject upgradeButton;
	
	public UILabel update1Txt;
	
	public UILabel update2Txt;
	
	public UILabel selectTxt;

	public GameObject[] skateSelectButton;
	
	public UISprite[] redSigns;
	
	public UISprite[] selectedSign;

	public UIPanel scrollView;

	public BottomItemSign bottomItemSign;

	public void SetName(string name)
	{
		this.nameTxt.text = name;
	}

	/// <summary>
	/// Each label shows have before need, for example 3/10.
	/// </summary>
	public void SetUpdateNum(int patchNeed, int patchHave, int coinNeed, int coinHave)
	{
		this.update1Txt.text = patchHave + "/" + patchNeed;
		this.update2Txt.text = coinHave + "/" + coinNeed;
	}

	/// <summary>
	/// The price shows the coin cost with the coin icon when it is positive, otherwise the gem cost
	/// with the gem icon. When both are 0, the label and icon keep their previous values.
	/// </summary>
	public void SetBuyNum(int patchNeed, int patchHave, int coinNeed, int gemNeed)
	{
		this.buyBt1Txt.text = patchHave + "/" + patchNeed;
		
		if(coinNeed > 0)
		{
			this.buyBt2Txt.text = "" + coinNeed;
			coinOrGem.spriteName = Coin_Name;
		}
		else if(gemNeed > 0)
		{
			this.buyBt2Txt.text = "" + gemNeed;
			coinOrGem.spriteName = Gem_Name;
		}
	}
	
	/// <summary>
	/// Coins and score fill at twice their value, so 0.5 fills a bar, and superpower fills over 30.
	/// The percent text rounds half up: 0.254 gives 25% and 0.256 gives 26%.
	/// </summary>
	public void SetData(float coins, float score, int superpower)
	{
		coinsTex.fillAmount = coins * 2f;
		scoreTex.fillAmount = score * 2f;
		superpowerTex.fillAmount = superpower / 30f;
		
		coinsTxt.text = ((int)(coins * 100f + 0.5f)).ToString() + "%";
		scoreTxt.text = ((int)(score * 100f + 0.5f)).ToString() + "%";
	}
	
	public void Select(bool b)
	{
		selectTxt.text = b ? "Selected" : "Select";
		selectButton.GetComponent<UISprite>().spriteName = b ? "huaBanXuanZhongNiu" : "lvSeAnNiu";
	}
	
	public void SetLv(int lv)
	{
		lvTxt.text = "Lv." + lv;
	}
}
