/*
 * Plays the button click sound on click, and skips it when no AudioManager instance exists.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    void OnClick()
    {
        if (AudioManager.Instance)
        {
            AudioManager.Instance.ButtonClick();
        }
    }
}
