/*
 * Drives the box-opening window. SetCardNum builds a fanned stack of small cards by cloning a
 * template. Each ShowCard then reveals the big card and removes one card from the top of the
 * stack. ShowThings and ShowPatch fill in the card and disable or enable the widgets in
 * hideIfMoney. SetCardNum must run before ShowCard, because smallCards is allocated only there.
 */
using UnityEngine;

public class OpenBoxView : WindowView 
{
	public GameObject closeBt;

	public GameObject boxBt;
	public GameObject card;
	public GameObject cardInfo;
	public GameObject clickTrigger;
	public Transform boxCamera;
	public Transform effect;

	public UIWidget[] hideIfMoney;

	public GameObject smallCard;
	public UILabel numTxt;
	public UILabel nameTxt;
	public UISprite iconTex;
	public UILabel lvTxt;
	public UISprite progressTex;
	public UISprite flagTex;
	public UILabel starsTips;

	/// <summary>
	/// Entry 0 is the scene template, and later entries are clones drawn above it.
	/// </summary>
	GameObject[] smallCards;
	
	public void ShowCard(int index)
	{
		card.SetActiveRecursively(true);

		DestroyOneSmallCard(index);
	}

	/// <summary>
	/// Removes cards counting from the top. With 3 cards, index 0 removes entry 2 and index 2
	/// reaches entry 0, which is only hidden because it is the template. The card beneath then
	/// shows its number.
	/// </summary>
	void DestroyOneSmallCard(int index)
	{
		int destroyId = smallCards.Length - 1 - index;
		if(destroyId != 0)
		{
			Destroy(smallCards[destroyId]);
		}
		else
		{
			smallCards[0].SetActiveRecursively(false);
		}
		smallCards[destroyId] = null;
		
		if(destroyId > 0)
		{
			smallCards[destroyId - 1].transform.GetChild(0).GetComponent<UILabel>().enabled = true;
		}
	}

	public void HideCard()
	{
		card.SetActiveRecursively(false);
	}

	public void ShowThings(int num, string name, string iconName)
	{
		foreach(UIWidget widget in hideIfMoney)
		{
			widget.enabled = false;
		}
		
		nameTxt.text = name;
		numTxt.text = num.ToString();
		iconTex.spriteName = iconName;
	}

	public void ShowPatch(int num, int numNeed, int lv, string name, string spriteName)
	{
		iconTex.spriteName = spriteName;
		nameTxt.text = name;
		
		foreach(UIWidget widget in hideIfMoney)
		{
			widget.enabled = true;
		}
		lvTxt.text = "level " + lv;
		// A numNeed of -1 hides the level and progress and shows only the count.
		if(numNeed == -1)
		{
			lvTxt.enabled = false;
			progressTex.enabled = false;
			numTxt.text = num.ToString();
		}
		else
		{
			lvTxt.enabled = true;
			progressTex.enabled = true;
			
			// A num of -1 fills the bar completely.
			if(num == -1)
			{
				numTxt.text = num.ToString();
				progressTex.fillAmount = 1f;
				flagTex.spriteName = "baoXiang_PinTu";
			}
			else
			{
				numTxt.text = num + "/" + numNeed;
				progressTex.fillAmount = (float)num/(float)numNeed;
				
				// Once the held count reaches the need, the flag switches sprite, so 10/10 fills
				// the bar and picks the other flag.
				if(num >= numNeed)
				{
					flagTex.spriteName = "shengJi";
				}
				else
				{
					flagTex.spriteName = "baoXiang_PinTu";
				}
			}
		}
	}

	public void SetPatchIcon(bool isSkate)
	{
		if(isSkate)
		{
			iconTex.width = 100;
			iconTex.height = 50;
		}
		else
		{
			iconTex.width = 80;
			iconTex.height = 72;
		}
	}

	public void SetCardNum(int num)
	{
		smallCards = new GameObject[num];
		smallCards[0] = smallCard;
		// Depths start at 11 and rise by two per clone, first for the card and then for its label.
		// Each clone therefore draws above the one before it, so clone 1 uses 11 and 12.
		int depth = 11;
		UILabel label;
		for(int i = 1; i < num; i ++ )
		{
			smallCards[i] = NGUITools.AddChild(smallCard.transform.parent.gameObject, smallCard);
			smallCards[i].transform.position = smallCard.transform.position;
			smallCards[i].GetComponent<UIWidget>().depth = depth ++;
			// Each clone tilts 8 degrees further, fanning the stack.
			smallCards[i].transform.SetLocalEulerZ(i*-8f);
			smallCards[i].transform.parent = smallCard.transform.parent;
			label = smallCards[i].transform.GetChild(0).GetComponent<UILabel>();
			label.depth = depth ++;
			label.text = (i + 1).ToString();

			// Only the top card shows its number. DestroyOneSmallCard re-enables the next number
			// as cards are removed.
			if(i != num - 1)
			{
				label.enabled = false;
			}
		}
	}
}
