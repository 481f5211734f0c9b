/*
 * Shop entry. Awake writes the item count and the price to the optional labels and hooks the
 * button's click to a purchase request for goodID.
 */
using UnityEngine;

public class GoodItem : MonoBehaviour
{
    public MoneyType money;
    public GoodType good;
    public int goodID;
    public int goodNum = 10;
    public int moneyNum = 1;

    public UILabel goodNumLabel;
    public UILabel moneyNumLabel;

    public GameObject bt;
	// Use this for initialization
	public void Awake () {
        if (goodNumLabel != null)
        {
            goodNumLabel.text = goodNum.ToString();
        }
        if (moneyNumLabel!=null)
        {
            moneyNumLabel.text = moneyNum.ToString();
        }
        // bt must be assigned. The clicked object passed to OnClick is ignored, and every click
        // requests the same goodID.
        UIEventListener.Get(bt).onClick += OnClick;
	}

    public void OnClick(GameObject go)
    {
        AndroidController.buyGood(goodID);
    }
}
