/*
 * Base for countdown widgets. Init sets a full fill and an end time, and subclasses call CheckCD
 * each frame to shrink the fill.
 */
using UnityEngine;

public class CDBase : MonoBehaviour
{
    public delegate void VoidDelegate();

    public UISprite cdSprite;

    protected float endCDTime;      //结束时间
    float duration;
    public VoidDelegate onCDEnd;

    protected void Init(float cdLength)
    {
        cdSprite.fillAmount = 1;
        duration = cdLength;
        endCDTime = Time.time + cdLength;
    }

    //返回是否超时
    public virtual bool CheckCD()
    {
        // Past the end time, CheckCD runs onCDEnd if it is set and returns true without touching
        // the fill.
        if (Time.time > endCDTime)
        {
            if (onCDEnd != null)
            {
                onCDEnd();
            }
            return true;
        }

        cdSprite.fillAmount = (endCDTime - Time.time) / duration;
        return false;
    }	
}
