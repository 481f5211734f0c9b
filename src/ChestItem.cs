/*
 * Drives one chest slot's four visual states: shop, unlock, counting down and open. Each Set
 * method activates exactly one of the four button or time objects and deactivates the rest, and
 * all but SetShop show the count as "x" followed by the number. SetLeftTime starts a
 * CountDownLabel with this object as caller. When it reaches zero, the label sends FinishCountDown
 * here, which passes chestIdx on to the boxes window.
 */
using UnityEngine;

public class ChestItem : MonoBehaviour
{
    public int chestIdx;

    public GameObject timeGo;
    public GameObject shopBt;
    public GameObject unlockBt;
    public GameObject openBt;

    public UILabel timeLeftTxt;
    public UILabel numTxt;

    //我们需要设置四种状态
    public void SetShop()
    {
        timeGo.SetActiveRecursively(false);
        shopBt.SetActiveRecursively(true);
        unlockBt.SetActiveRecursively(false);
        openBt.SetActiveRecursively(false);
        // numTxt is optional, and slots without it skip the count.
        if (numTxt)
        {
            numTxt.gameObject.SetActiveRecursively(false);
        }
    }

    public void SetUnlock(int num)
    {
        timeGo.SetActiveRecursively(false);
        shopBt.SetActiveRecursively(false);
        unlockBt.SetActiveRecursively(true);
        openBt.SetActiveRecursively(false);
        if (numTxt)
        {
            numTxt.gameObject.SetActiveRecursively(true);
            // For example, num 3 shows "x3".
            numTxt.text = "x" + num;
        }
    }

    public void SetLeftTime(System.DateTime _endTick, int num)
    {
        timeGo.SetActiveRecursively(true);
        shopBt.SetActiveRecursively(false);
        unlockBt.SetActiveRecursively(false);
        openBt.SetActiveRecursively(false);
        // Needs a CountDownLabel on the same object as timeLeftTxt.
        timeLeftTxt.GetComponent<CountDownLabel>().StartShow(gameObject, _endTick);
        if (numTxt)
        {
            numTxt.gameObject.SetActiveRecursively(true);
            numTxt.text = "x" + num;
        }
    }

    public void SetOpen(int num)
    {
        timeGo.SetActiveRecursively(false);
        shopBt.SetActiveRecursively(false);
        unlockBt.SetActiveRecursively(false);
        openBt.SetActiveRecursively(true);
        if (numTxt)
        {
            numTxt.gameObject.SetActiveRecursively(true);
            numTxt.text = "x" + num;
        }
    }

    /// <summary>
    /// Reached by name through SendMessage from CountDownLabel, so this method name must stay as it
    /// is.
    /// </summary>
    public void FinishCountDown()
    {
        UIManager.instance.boxesWin.ChestFinishCountDown(chestIdx);
    }
}
