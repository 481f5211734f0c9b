/*
 * Save-me countdown that shows the whole seconds left on a label beside the shrinking fill from
 * CDBase, and restarts on every enable.
 */
using UnityEngine;

public class SaveMeCD : CDBase
{
    public UILabel cdTimeLabel;

    int shownSeconds;
    int secondsLeft;
    //3秒时间
    string[] timeStr = { "0", "1", "2", "3" };

    void OnEnable()
    {
        shownSeconds = 3;
        cdTimeLabel.text = timeStr[shownSeconds];
        Init(GlobalDefine.SaveMeTime);
    }

    public void Update()
    {
        if (CheckCD())
        {
            return;
        }

        // Adding 0.9 before truncating rounds most values up: 2.3 s left shows 3, while 0.05 s
        // shows 0. timeStr covers only 0 to 3.
        secondsLeft = (int)(endCDTime - Time.time + 0.9);
        if (secondsLeft !=shownSeconds )
        {
            shownSeconds = secondsLeft;
            cdTimeLabel.text = timeStr[shownSeconds];
        }
    }
}
