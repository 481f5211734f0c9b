/*
 * Fades a full-screen texture between clear and black over a given time. FadeToBlack and
 * FadeToLight set the start alpha, duration and end time and enable the component, and Update
 * moves the alpha until it reaches the far end. FadeBlackThenLight spends half the time darkening;
 * Update then starts FadeToLight with that same half duration. A garbage collection runs each time
 * the black end is reached.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    public UITexture fadeTexture;
    public bool isRunning;

    private float endTime;
    private bool fadeTwoWay;

    private bool alphaAdd = true;
    private float time = 1;

    void Awake()
    {
        fadeTexture.enabled = false;
        // Stays disabled until a fade method enables it, so Update does no work while idle.
        this.enabled = false;
    }

    void Update()
    {
        if (!isRunning)
        {
            this.enabled = false;
        }
        if (alphaAdd)
        {
            if (fadeTexture.alpha > 0.99f)
            {
                System.GC.Collect();
                if (fadeTwoWay)
                {
                    FadeToLight(time);
                    return;
                }
                isRunning = false;
                this.enabled = false;
            }
            // Lerp on the remaining-time fraction: with time 1 and 0.25 s left it gives alpha
            // 0.75, rising to 1 as the end time passes.
            fadeTexture.alpha = Mathf.Lerp(1, 0, (endTime - Time.time) / time);
        }
        else
        {
            if (fadeTexture.alpha < 0.01f)
            {
                isRunning = false;
                this.enabled = false;
                fadeTexture.enabled = false;
                fadeTwoWay = false;
            }
            // With time 1 and 0.25 s left, Lerp(0, 1, 0.25) gives 0.25, falling toward 0.
            fadeTexture.alpha = Mathf.Lerp(0, 1, (endTime - Time.time) / time);
        }
    }

    public void FadeBlackThenLight(float t = 1)
    {
        fadeTwoWay = true;
        // Each direction of the two-way fade takes half of t.
        FadeToBlack(t * 0.5f);
    }

    public void FadeToBlack(float t = 1)
    {
        fadeTexture.alpha = 0;
        fadeTexture.enabled = true;
        time = t;
        endTime = t + Time.time;
        this.enabled = true;
        alphaAdd = true;
        isRunning = true;
    }

    /// <summary>
    /// 全黑
    /// </summary>
    public void ShowBlack()
    {
        // Black at once; FadeToLight takes it away again.
        fadeTexture.alpha = 1;
        fadeTexture.enabled = true;
    }

    public void FadeToLight(float t = 1)
    {
        fadeTexture.alpha = 1;
        fadeTexture.enabled = true;
        time = t;
        endTime = t + Time.time;
        this.enabled = true;
        alphaAdd = false;
        isRunning = true;
    }
}
