/*
 * Shows one of several buildings as a progress meter. The building fills to a percentage, and a
 * marker rides up it while the hack button shows only during partial progress. The other setters
 * only format the star, coin, percent, reward and remaining-star labels.
 */
using UnityEngine;

public class DailyMissionView : WindowView
{
	public GameObject closeBt;
	public GameObject addGemsBt;
	public GameObject left;
	public GameObject right;
	public GameObject getStarsBt;
	public GameObject hackItBt;

	public GameObject[] buildings;
	public UISprite[] buildingsTex;

	public Transform percentTrans;
	public UILabel percentTxt;
	
	public UILabel starTxt;
	public UILabel coinsTxt;
	public UILabel rewardTxt;
	public UILabel starsRemainTxt;

	public GameObject dailyReward;
	public UISprite itemNeedIcon;
	public UILabel itemNeedTxt;
	public GameObject refreshTimeGObj;
	public GameObject itemNeedGObj;
	public UILabel refreshTimeTxt;

	public UISprite light;
	public UISprite redSign;
	
	/// <summary>
	/// These hold the marker's local Y at 0 and at 1 progress, one entry per building index.
	/// ShowBuilding reads them by index, so they need an entry for every building.
	/// </summary>
	float[] buildingBottom = new float[]{-213f,-190f,-207f};
	float[] buildingTop = new float[]{10f,-5f,64f};

	/// <summary>
	/// Activates only the indexed building. A negative percent, the default, means no progress, so
	/// the fill is empty and there is no marker. Anything above 0.99 counts as full. Otherwise the
	/// marker is lerped between the two heights, so index 0 at 0.5 sits at Y -101.5.
	/// </summary>
	public void ShowBuilding(int index, float percent = -1f)
	{
		if(index < 0 || index >= buildings.Length)
		{
			Debug.LogError("ShowBuilding index error!!  index : " + index);
			return;
		}

		for(int i = 0; i < buildings.Length; i ++)
		{
			if(i == index)
			{
				buildings[i].SetActiveRecursively(true);
			}
			else
			{
				buildings[i].SetActiveRecursively(false);
			}
		}

		if(percent < 0f)
		{
			percentTrans.gameObject.SetActiveRecursively(false);
			buildingsTex[index].fillAmount = 0f;
			hackItBt.SetActiveRecursively(false);
		}
		else if(percent > 0.99f)
		{
			percentTrans.gameObject.SetActiveRecursively(false);
			buildingsTex[index].fillAmount = 1f;
			hackItBt.SetActiveRecursively(false);
		}
		else
		{
			percentTrans.gameObject.SetActiveRecursively(true);
			percentTrans.SetLocalPositionY(Mathf.Lerp(buildingBottom[index],buildingTop[index],percent));
			buildingsTex[index].fillAmount = percent;
			hackItBt.SetActiveRecursively(true);
		}
	}

	public void SetPercentLabel(int star, int coin, int percent)
	{
		starTxt.text = "x" + star.ToString();
		coinsTxt.text = "x" + coin.ToString();
		percentTxt.text = percent.ToString() + "%";
	}

	public void SetLevelLabel(int reward,int starsRemain)
	{
		rewardTxt.text = "multiple score x" + reward.ToString();
		starsRemainTxt.text = starsRemain.ToString();
	}
}
