/*
 * On click, stores the parent LevelOne's level index globally, then opens the mission popup.
 */
using UnityEngine;

public class LevelClick : MonoBehaviour {

    void OnClick()
    {
        GlobalData.SelectedLevelIndex = transform.parent.GetComponent<LevelOne>().levelIndex;
        UIManager.instance.ShowPopWin(UIManager.instance.missionWin);
    }
}
