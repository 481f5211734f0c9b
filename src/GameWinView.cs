/*
 * Holds the in-run HUD widgets and writes values into them. These cover the coin, score and
 * multiplier counters, mission lines with starred or unstarred markers, a collected-item count
 * against its need, and the start prop buttons.
 */
using UnityEngine;

public class GameWinView : WindowView 
{
	public UILabel coinLabel;
	public UILabel multiply;
	public UILabel scoreLabel;

	public GameObject pauseButton;

	public GameObject startPropRoot;

	public GameObject[] startPropBt;
	public UISprite[] propTex;
	public BoostCD[] boostCDArray;

	public GameObject missionPanel;
	public UILabel[] contentTxt;
	public GameObject[] stars;
	public GameObject[] unStars;
	public UITweener tween;

	public GameObject collectItem;
	public UILabel collectTxt;
	public UILabel itemNeedTxt;
	public UISprite itemNeedIcon;
	public GameObject missionCompleteTex;

	public GameObject uavObj;
	public UILabel uavNeed;
	public UILabel uavHave;

	public GameObject tweenStartPropObj;
	public GameObject progressObj;
	public GameObject [] progressStars;
	
	public ProgressBar progressBar;

	public GameObject missionObj;
	public UILabel missionLabel;
	public GameObject clickObj;

	/// <summary>
	/// Shows exactly one of the paired star and unstar objects at idx, so stars and unStars must
	/// share indexing.
	/// </summary>
	public void SetMissionContent(int idx, bool on)
	{
		if(on)
		{
			stars[idx].active = true;
			unStars[idx].active = false;
		}
		else
		{
			stars[idx].active = false;
			unStars[idx].active = true;
		}
	}

	public void SetItemNum(int num)
	{
		collectTxt.text = num.ToString();
	}

	/// <summary>
	/// The leading slash lets this label read as a suffix of the collect count, as in "4" followed
	/// by "/10".
	/// </summary>
	public void SetItemNeed(int num)
	{
		itemNeedTxt.text = "/" + num.ToString();
	}


	// set basic info
	public void SetContent(int index,string content)
	{
		contentTxt[index].text = content;
	}

	public void SetCoinNum(int num)
	{
		coinLabel.text = num.ToString();
	}

	public void SetScoreNum(int num)
	{
		scoreLabel.text = num.ToString();	
	}

	public void SetMultiplyNum(int num)
	{
		multiply.text = num.ToString();
	}

	/// <summary>
	/// Also activates the shared root, so showing any one prop makes the root visible. Nothing here
	/// hides it again.
	/// </summary>
	public void SetStartProp(int idx,string spriteName)
	{
		startPropRoot.active = true;
		propTex[idx].spriteName = spriteName;
		startPropBt[idx].SetActiveRecursively(true);
	}
}
