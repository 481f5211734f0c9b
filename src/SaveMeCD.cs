using UnityEngine;

public class SaveMeCD : CDBase
{
    public UILabel cdTimeLabel;

    int timeI;
    int cacheI;
    //3秒时间
    string[] timeStr = { "0", "1", "2", "3" };

    void OnEnable()
    {
        timeI = 3;
        cdTimeLabel.text = timeStr[timeI];
        Init(GlobalDefine.SaveMeTime);
    }

    public void Update()
    {
        if (CheckCD())
        {
            return;
        }

        // Adding 0.9 rounds upward, so 2.3 s left shows 3 and 0.05 s left shows 0.
        cacheI = (int)(endBoostCDTime - Time.time + 0.9);
        if (cacheI !=timeI )
        {
            timeI = cacheI;
            cdTimeLabel.text = timeStr[timeI];
        }
    }
}
