/*
 * Holds the result screen's buttons, labels and star objects, and switches the star and pass/fail
 * images by index 0 to 2.
 */
using UnityEngine;

public class ResultView : WindowView 
{
	public GameObject menuBt = null;
	public GameObject boostBt = null;
	public GameObject nextBt = null;
	public GameObject retryBt = null;
	public GameObject doubleCoinsBt = null;
	
	public UILabel scoreTxt;
	public UILabel coinTxt;
	
	public GameObject[] threeStars;
	public GameObject[] threeUnStars;
	public GameObject starsRoot;

	public GameObject itemsRoot = null;
	public GameObject[] passTex = null;
	public GameObject[] failTex = null;

	public UILabel[] contents;

	public Vector3[] boomPos = {new Vector3(-0.2763f, 0.7085f, 0f), new Vector3(-0.0156f, 0.7363f, 0f), new Vector3(0.2725f, 0.6774f, 0f)};

    /// <summary>
    /// Shows stars 0 to starNum-1 and hides the rest up to index 2, so starNum must lie from 0 to
    /// 3. Example: 2 shows two stars and hides the third.
    /// </summary>
    public void SetStars(int starNum)
    {
        int i = 0;
        for (i = 0; i < starNum; i++)
        {
            threeStars[i].active = true;
        }

        for (; i < 3; i++)
        {
            threeStars[i].active = false;
        }
    }

	/// <summary>
	/// The first starNum entries show pass and the others show fail.
	/// </summary>
	public void SetPassFail(int starNum)
	{
		for(int i = 0; i < 3; i++)
		{
			if(i < starNum)
			{
				passTex[i].active = true;
				failTex[i].active = false;
			}
			else
			{
				passTex[i].active = false;
				failTex[i].active = true;
			}
		}
	}

	/// <summary>
	/// Exactly one of this entry's pass and fail objects ends up active.
	/// </summary>
	public void SetPassFail(int idx, bool isPass)
	{
		passTex[idx].active = isPass;
		failTex[idx].active = !isPass;
	}

	public void SetContent(int index, string content)
	{
		contents[index].text = content;
	}
}
