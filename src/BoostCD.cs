/*
 * Shows a boost icon with a radial cooldown. Show(time) activates the object and, for a nonzero
 * time, records an end time so that Update drains the fill from 1 toward 0. When the time runs
 * out, Update hides the object and reports through OnBoostEnd(this) on UIManager's game window.
 * Show(0) shows a full icon with no countdown until Hide is called.
 */
using UnityEngine;

public class BoostCD : MonoBehaviour
{
    public UISprite boostIcon;
    public UISprite cdTexture;

    //是否是显示狀態
    internal bool isShowBoostCD;
    //结束时间
    internal float endBoostCDTime;
    //持续时间
    internal float boostTime;

    internal bool enableCD;

    void Awake()
    {
        isShowBoostCD = false;
        gameObject.SetActiveRecursively(false);
    }

    void OnEnable()
    {
        // Keeps the object inactive if something reactivates it while no Show is pending.
        if (!isShowBoostCD)
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    #region Public Part

    public void Show(float time = 0)
    {
        cdTexture.fillAmount = 1;
        isShowBoostCD = true;
        if (time != 0)
        {
            endBoostCDTime = Time.time + time;
            boostTime = time;
            enableCD = true;
        }
        else
        {
            enableCD = false;
        }

        gameObject.SetActiveRecursively(true);
    }


    public void Hide()
    {
        isShowBoostCD = false;
        gameObject.SetActiveRecursively(false);
    }
    #endregion

    void Update()
    {
        if (!enableCD)
        {
            return;
        }
        if (Time.time > endBoostCDTime)
        {
            Hide();
            UIManager.instance.gameWin.OnBoostEnd(this);
            return;
        }
        // Example: boostTime 10 with 4 seconds left gives a fill of 0.4.
        cdTexture.fillAmount = (endBoostCDTime - Time.time) / boostTime;
    }
}
