/*
 * Holds the pause menu's widgets. Each mission line has a pending label and a finished label with
 * the same text, and SetMissionContent shows one or the other along with its star.
 */
using UnityEngine;

public class PauseWinView : WindowView 
{
	public GameObject homeBt;
	public GameObject settingBt;
	public GameObject resumeBt;
	
	
	public GameObject dailyReward;
	public UISprite itemNeedIcon;
	public UILabel itemNeedTxt;
	public GameObject refreshTimeGObj;
	public GameObject itemNeedGObj;
	public UILabel refreshTimeTxt;
	
	public GameObject missionPanel;
	public UILabel[] contentTxt;
	public UILabel[] finishedContent;
	public GameObject[] stars;
	public GameObject[] unStars;

	/// <summary>
	/// Writes both variants so that toggling completion never needs the text again.
	/// </summary>
	public void SetContent(int index,string content)
	{
		contentTxt[index].text = content;
		finishedContent[index].text = content;
	}

	public void SetMissionContent(int idx, bool on)
	{
		stars[idx].active = on;
		contentTxt[idx].enabled = !on;
		finishedContent[idx].enabled = on;
	}
}
