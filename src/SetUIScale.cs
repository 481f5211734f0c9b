/*
 * On start, scales the bottom bar to the screen width against a reference of 480 wide by 800 high,
 * and raises it by half the extra height. The base y is -280 with an ad and -360 without.
 */
using UnityEngine;

/// <summary>
/// 设置根据屏幕的大小来设置UI元素的大小以及位置,脚本是 挂到 底部按钮，
/// </summary>
public class SetUIScale : MonoBehaviour
{
    public bool adOn;
    public float height = 80;
    public float bottomOffset = 80;

    void Start()
    {
        ShowWithAd(adOn);
    }

    void ShowWithAd(bool isAdOn)
    {
        // Example: a 720×1280 screen gives defaultHeight 768, scale 0.9375, and without an ad y =
        // -360 - 0.0625 × 80 × 0.5 = -362.5.
        float defaultHeight = Screen.height / 800.0f * 480;
        float uiScale = Screen.width / defaultHeight;
        transform.localScale = new Vector3(uiScale, uiScale, uiScale);
        if (isAdOn)//如果有广告
        {
            transform.SetLocalPositionY(-280 + (uiScale - 1) * height * 0.5f);
        }
        else
        {
            transform.SetLocalPositionY(-360 + (uiScale - 1) * height * 0.5f);
        }
    }
}
