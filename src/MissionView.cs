/*
 * Shows a mission summary made of text lines, a reward mark, a coin count and up to three stars.
 */
using UnityEngine;

public class MissionView : WindowView 
{
	public GameObject playBt;
	public GameObject closeBt;

	public UILabel[] contentLabels;

	public GameObject getRewardMark;

	public UILabel coinLabel;
	public UILabel title;
	public GameObject[] starTexs;
	
	public void SetGetReward(bool b)
	{
		getRewardMark.active = b;
	}

	/// <summary>
	/// Lights the first stars entries and hides the rest up to 3, so 2 lights entries 0 and 1 and
	/// hides entry 2.
	/// </summary>
	public void SetStars(int stars)
	{
		int i = 0;
		for(i = 0; i < stars; i ++)
		{
			starTexs[i].active = true;
		}
		for(; i < 3; i ++)
		{
			starTexs[i].active = false;
		}
	}

	public void SetCoin(int num)
	{
		coinLabel.text = "x" + num;
	}

	public void SetContent(int index,string content)
	{
		contentLabels[index].text = content;
	}
}
