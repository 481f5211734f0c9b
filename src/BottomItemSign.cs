/*
 * Shows or hides each of four marker sprites from the matching window's CheckStates result.
 */
using UnityEngine;

public class BottomItemSign : MonoBehaviour
{
    public UISprite[] itemSign;

    public void SetSign()
    {
        itemSign[0].enabled = CharacterWin.CheckStates();
        itemSign[1].enabled = SkateWin.CheckStates();
        itemSign[2].enabled = SuperPowerWin.CheckStates();
        // The fourth marker is only checked once levelStar[4] is above zero; otherwise it stays
        // hidden.
        if (PlayerDataManager.instance.playerData.levelStar[4] > 0)
        {
            itemSign[3].enabled = UAVWin.CheckStates();
        }
        else
        {
            itemSign[3].enabled = false;
        }
    }
}
