using UnityEngine;
using System.Collections;

/// <summary>
/// Fills a sprite either at once or by rising at speed fill units per second; the smooth version
/// only moves forward.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public UISprite fillSprite;

    bool isMoving;
    public float speed = 1;
    public void SetProgress(float targetProgress)
    {
        fillSprite.fillAmount = targetProgress;
    }


    public void SetProgressSmooth(float targetProgress)
    {
        float progress = fillSprite.fillAmount;
        // A target at or below the current fill is ignored, so smooth calls never shrink the bar;
        // SetProgress sets any value directly.
        if (progress >= targetProgress)
        {
           return;
        }
        if (isMoving)
        {
            // Stopping by name works only because the coroutine is started by name.
            StopCoroutine("SmoothMoveBar");
        }
        StartCoroutine("SmoothMoveBar", targetProgress);
    }

    IEnumerator SmoothMoveBar(float target)
    {
        isMoving = true;
        float current = fillSprite.fillAmount;
        while (current < target)
        {
            // Example: speed 1 at 60 fps adds about 0.017 per frame, and the last step can pass
            // the target slightly.
            current += speed * Time.deltaTime;
            fillSprite.fillAmount = current;
            yield return null;
        }
        isMoving = false;
    }
}
