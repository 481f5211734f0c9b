/*
 * Turns the selected highlight on while the item is pressed and off on release. With no sprite
 * assigned it does nothing.
 */
using UnityEngine;

public class BottomItem : MonoBehaviour
{
    public UISprite selectedSprite;

    void OnPress(bool isPressed)
    {
        if (selectedSprite == null)
        {
            return;
        }
        if (isPressed)
        {
            selectedSprite.enabled = true;
        }
        else
        {
            selectedSprite.enabled = false;
        }
    }
}
