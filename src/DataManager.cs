/*
 * Holds the ItemPattern libraries assigned in the inspector and hands out one pattern per request.
 * In testMode it returns a fixed 1-based selection; otherwise it makes a uniform random pick.
 * GetAvailableMode likewise returns the hand-set modesToUse in test mode, and otherwise the mode
 * array from the loaded CSV tables for endless or level play. The static instance is set in Awake,
 * so callers need this component to have woken first.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {

    public static DataManager instance;
    void Awake()
    {
        instance = this;
    }

    // 所有game resource props in current game
    public ItemPattern[] runningModes;
    public ItemPattern[] flyModes;
    public ItemPattern[] buildingModes;
    public ItemPattern[] buildingTop;
    public ItemPattern beginMode;
    public ItemPattern shootMode;
    public ItemPattern[] bridgeModes;
    public ItemPattern[] flyBonusModes;

    public int[] modesToUse; // modes context what player will meet, only used by test mode


    public bool testMode = true;

    // test mode props
    public int flyBonusSelect = 1;
    public int flyModesSelect = 1;
    public int buildingModesSelect = 1;
    public int buildingTopSelect = 1;
    public int bridgeSelect = 1;

    /// <summary>
    /// 从列表库中获取一个seted的BuildingTop模式  注：Debug
    /// </summary>
    /// <returns></returns>
    public ItemPattern GetBuildingTop()
    {
        // In test mode the Select fields are 1-based, so buildingTopSelect 2 returns
        // buildingTop[1]. An out-of-range value is logged and falls back to the first entry, which
        // requires the array to be non-empty.
        if (testMode)
        {
            if (buildingTopSelect < 1 || buildingTopSelect > buildingTop.Length)
            {
                Debug.LogError("BuildingTop 选择的序号错误");
                return buildingTop[0];
            }

            return buildingTop[buildingTopSelect - 1];
        }
        else
        {
            // Random.Range with int bounds excludes the upper bound, so idx covers 0 to Length - 1
            // with equal odds.
            int idx = Random.Range(0, buildingTop.Length);
            return buildingTop[idx];
        }
        
    }

    public ItemPattern GetBuildingFall()
    {
        if (testMode)
        {
            if (buildingModesSelect < 1 || buildingModesSelect > buildingModes.Length)
            {
                Debug.LogError("BuildingTop 选择的序号错误");
                return buildingModes[0];
            }

            return buildingModes[buildingModesSelect - 1];
        }
        else
        {
            int idx = Random.Range(0, buildingModes.Length);
            return buildingModes[idx];
        }
    }

    public ItemPattern GetBridge()
    {
        if (testMode)
        {
            if (bridgeSelect < 1 || bridgeSelect > bridgeModes.Length)
            {
                Debug.LogError("BuildingTop 选择的序号错误");
                return bridgeModes[0];
            }

            return bridgeModes[bridgeSelect - 1];
        }
        else
        {
            int idx = Random.Range(0, bridgeModes.Length);
            return bridgeModes[idx];
        }
    }
    public ItemPattern GetFlyBonusMode()
    {
        if (testMode)
        {
            if (flyBonusSelect < 1 || flyBonusSelect > flyBonusModes.Length)
            {
                Debug.LogError("flyBonusModes 选择的序号错误");
                return flyBonusModes[0];
            }

            return flyBonusModes[flyBonusSelect - 1];
        }
        else
        {
            int idx = Random.Range(0, flyBonusModes.Length);
            return flyBonusModes[idx];
        }
    }
    public ItemPattern GetFlyMode()
    {
        if (testMode)
        {
            if (flyModesSelect < 1 || flyModesSelect > flyModes.Length)
            {
                Debug.LogError("flyModes 选择的序号错误");
                return flyModes[0];
            }

            return flyModes[flyModesSelect - 1];
        }
        else
        {
            int idx = Random.Range(0, flyModes.Length);
            return flyModes[idx];
        }
    }

    /// <summary>
    /// 获取当前game启用的 mode bit array
    /// </summary>
    /// <returns></returns>
    public int[] GetAvailableMode()
    {
        if (testMode)
        {
            // Returns the serialized array itself, so any change a caller makes to it shows up
            // here as well.
            return modesToUse;
        }

        else if (GlobalData.startGameMode == GameMode.EndlessMode) // 无尽模式
        {
           // The choice depends on startGameMode, not currentGameMode. Endless play always uses
           // the first row of the endless table.
           return  CSVData.instance.endlessModeData[0].mode;
        }
        else //关卡模式
        {
            // SelectedLevelIndex is 1-based, so level 2 reads missionData[1].
            return CSVData.instance.missionData[GlobalData.SelectedLevelIndex - 1].mode;
        }
        
    }
}
