/*
 * Exposes the character window's buttons, sprites and labels, and offers setters that format
 * values into them. The setters only write text, sprite names and fill amounts, so any logic and
 * button wiring belongs to whatever drives this view.
 */
using UnityEngine;

public class CharacterWinView : WindowView 
{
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

	public GameObject selectButton;
	public GameObject upgradeButton;
	public UILabel update1Txt;
	public UILabel update2Txt;
	public UILabel selectTxt;

	public GameObject[] characterSelectButton;
	public BottomItemSign bottomItemSign;

	public UISprite[] redSigns;

	public void SetName(string name)
	{
		nameTxt.text = name;
	}

	/// <summary>
	/// Each label reads have/need, so patchHave 3 and patchNeed 10 give "3/10".
	/// </summary>
	public void SetUpdateNum(int patchNeed,int patchHave,int coinNeed,int coinHave)
	{
		update1Txt.text = patchHave + "/" + patchNeed;
		update2Txt.text = coinHave + "/" + coinNeed;
	}

	public void SetBuyNum(int patchNeed,int patchHave,int coinNeed)
	{
		buyBt1Txt.text = patchHave + "/" + patchNeed;
		buyBt2Txt.text = coinNeed.ToString();
	}

	/// <summary>
	/// The coin and score bars fill at twice the value, so 0.5 already fills them. Their labels
	/// round the raw value to a percent, so 0.254 becomes 25.9, which truncates to "25%". The
	/// superpower bar fills over 30 steps.
	/// </summary>
	public void SetData(float coins,float score,int superpower)
	{
		coinsTex.fillAmount = coins*2f;
		scoreTex.fillAmount = score*2f;
		superpowerTex.fillAmount = superpower/30f;
		coinsTxt.text = ((int)(coins*100f + 0.5f)).ToString() + "%";
		scoreTxt.text = ((int)(score*100f + 0.5f)).ToString() + "%";
	}

	/// <summary>
	/// Switches both the label text and the button sprite between the selected and unselected look.
	/// </summary>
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
