/*
 * Defines row types for the game's CSV tables. Each type has a LoadData that asks
 * CSVReader.GetObects to build an array of that type from a fixed asset path, and a CheckData that
 * gates the result. When CheckData passes, LoadData logs the row count and returns the array.
 * Otherwise it logs an error and returns null, so callers must handle null. Only TaskData and
 * ItemShopData check row contents; every other CheckData accepts any array.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TaskData
{
	public int pic;
	public int progress;
	public int price;
	public float multiplyScore;
	public int chest;

    public TaskData()
    {

    }

    public static TaskData[] LoadData()
    {
		TaskData[] datas = CSVReader.GetObects (typeof(TaskData), "Assets/csv/task.csv") as TaskData[];
		
		if (CheckData (datas))
		{
			Debug.Log("Read TaskData Over!  Count : " + datas.Length);
			return datas;
		}
		
		Debug.LogError ("Read Task Data Error!");
		return null;
	}
	
	public static bool CheckData(TaskData[] datas)
	{
        // An empty table is rejected here, before the row loop, which would otherwise let it pass.
        if (datas.Length < 1)
        {
            Debug.LogError("TaskData 少于1行");
            return false;
        }
        for (int i = 0; i < datas.Length; i++)
		{
			TaskData task = datas[i];
			// pic must be 1 to 3 and progress 0 to 100, both inclusive. The first bad row stops
			// the check. The logged row number is one-based, so datas[0] is reported as row 1.
			if (task.pic < 1 || task.pic > 3)
			{
				Debug.LogError("Task pic 数据错误：" + (i+1) + " 行");
				return false;
			}

			if (task.progress < 0 || task.progress > 100)
			{
				Debug.LogError("Task progress 数据错误：" + (i + 1) + " 行");
				return false;
			}
		}
		return true;
	}
	
}

[System.Serializable]
public class ItemShopData
{
    public string name;
    public int gems;
    public string desc;
    public int[] upgradePrice;
    public int[] upgradeTime;
    public string pic;

    public ItemShopData()
    {

    }

    public static ItemShopData[] LoadData()
    {
        ItemShopData[] datas = CSVReader.GetObects(typeof(ItemShopData), "Assets/csv/itemshop.csv") as ItemShopData[];

        if (CheckData(datas))
        {
            Debug.Log("Read ItemShopData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read ItemShopData Error!");
        return null;
    }

    public static bool CheckData(ItemShopData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            // A row fails only when both upgrade arrays are present and differ in length, for
            // example three prices with two times. A row missing either array passes.
            if (datas[i].upgradePrice != null && datas[i].upgradeTime != null
                && datas[i].upgradePrice.Length != datas[i].upgradeTime.Length)
            {

                Debug.LogError("升级项目不匹配， index : " + (i + 1));
                return false;
            }
        }
        return true;
    }
    
}

[System.Serializable]
public class CharacterData
{
    public string name;
    public int price;
    public int gems;
    public int patch;
    public float coins;
    public float score;
    public float superpower;
    public int[] upgradePrice;
    public int[] upgradePatch;
    public float[] upgradeAddAbilityPerLevel;
    public string chestPic;

    public CharacterData()
    {

    }

    public static CharacterData[] LoadData()
    {
        CharacterData[] datas = CSVReader.GetObects(typeof(CharacterData), "Assets/csv/Character.csv") as CharacterData[];

        if (CheckData(datas))
        {
            Debug.Log("Read CharacterData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read CharacterData Error!");
        return null;
    }

    /// <summary>
    /// Unlike ItemShopData, no length comparison is made between upgradePrice, upgradePatch and
    /// upgradeAddAbilityPerLevel, so rows with mismatched upgrade arrays load without error.
    /// </summary>
    public static bool CheckData(CharacterData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {
            
        }
        return true;
    }

}

[System.Serializable]
public class SuperPowerData
{
    public string name;
    public int superpower;
    public int[] upgradePrice;
    public int[] upgradePatch;
    public float[] upgradeAddAbilityPerLevel;
    public string chestPic;

    public SuperPowerData()
    {

    }

    public static SuperPowerData[] LoadData()
    {
        SuperPowerData[] datas = CSVReader.GetObects(typeof(SuperPowerData), "Assets/csv/superpower.csv") as SuperPowerData[];

        if (CheckData(datas))
        {
            Debug.Log("Read SuperPowerData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read SuperPowerData Error!");
        return null;
    }

    public static bool CheckData(SuperPowerData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}

[System.Serializable]
public class UAVAData
{
    public string name;
    public int price;
    public int patch;
    public int ammo;
    public int[] upgradePrice;
    public int[] upgradePatch;
    public float[] upgradeAddAbilityPerLevel;

    public UAVAData()
    {

    }

    public static UAVAData[] LoadData()
    {
        UAVAData[] datas = CSVReader.GetObects(typeof(UAVAData), "Assets/csv/uava.csv") as UAVAData[];

        if (CheckData(datas))
        {
            Debug.Log("Read UAVAData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read UAVAData Error!");
        return null;
    }

    public static bool CheckData(UAVAData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}

[System.Serializable]
public class UAVBData
{
    public string name;
    public int[] upgradePrice;
    public int[] upgradePatch;
    public float[] upgradeAddAbilityPerLevel;

    public UAVBData()
    {

    }

    public static UAVBData[] LoadData()
    {
        UAVBData[] datas = CSVReader.GetObects(typeof(UAVBData), "Assets/csv/uavb.csv") as UAVBData[];

        if (CheckData(datas))
        {
            Debug.Log("Read UAVBData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read UAVBData Error!");
        return null;
    }

    public static bool CheckData(UAVBData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}

[System.Serializable]
public class ChestData
{
    public int caseLevel;
    public int itemNumber;
    public int coins_min;
    public int coins_max;
    public int gems;
    public int item1;
    public int item2;
    public int item3;
    public int item4;
    public int item5;
    public int item6;
    public float prob;
    public int time;

    public ChestData()
    {

    }

    public static ChestData[] LoadData()
    {
        ChestData[] datas = CSVReader.GetObects(typeof(ChestData), "Assets/csv/chest.csv") as ChestData[];

        if (CheckData(datas))
        {
            Debug.Log("Read ChestData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read ChestData Error!");
        return null;
    }

    public static bool CheckData(ChestData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}


[System.Serializable]
public class DailyTaskData
{
    public int mission;
    public int mission_need;
    public int mission_number_min;
    public int mission_number_max;
    public int reward_chestid_min;
    public int reward_chestid_max;

    public DailyTaskData()
    {

    }

    public static DailyTaskData[] LoadData()
    {
        DailyTaskData[] datas = CSVReader.GetObects(typeof(DailyTaskData), "Assets/csv/dailytask.csv") as DailyTaskData[];

        if (CheckData(datas))
        {
            Debug.Log("Read DailyTaskData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read DailyTaskData Error!");
        return null;
    }

    /// <summary>
    /// The paired min and max columns are not compared, so a row whose min exceeds its max still
    /// loads.
    /// </summary>
    public static bool CheckData(DailyTaskData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }
}


/// <summary>
/// DataManager.GetAvailableMode reads the row at SelectedLevelIndex - 1. Row 0 therefore belongs to
/// level 1, and the table needs at least as many rows as the highest level that can be selected.
/// </summary>
[System.Serializable]
public class MissionData
{
    public int scene;
    public int coins;
    public int chest;
    public int mission1;
    public int mission2;
    public int mission3;
    public int mission1_need;
    public int mission2_need;
    public int mission3_need;
    public int star1_number;
    public int star2_number;
    public int star3_number;
    /// <summary>
    /// This is the array that DataManager returns as the set of modes for a level run.
    /// </summary>
    public int[] mode;
    public int[] mode_prop;
    public float basicSpeed;

    public MissionData()
    {

    }

    public static MissionData[] LoadData()
    {
        MissionData[] datas = CSVReader.GetObects(typeof(MissionData), "Assets/csv/mission.csv") as MissionData[];

        if (CheckData(datas))
        {
            Debug.Log("Read MissionData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read MissionData Error!");
        return null;
    }

    public static bool CheckData(MissionData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}

[System.Serializable]
public class SecretBoxData
{
    public int item;
    public int prob;

    public SecretBoxData()
    {

    }

    public static SecretBoxData[] LoadData()
    {
        SecretBoxData[] datas = CSVReader.GetObects(typeof(SecretBoxData), "Assets/csv/secretbox.csv") as SecretBoxData[];

        if (CheckData(datas))
        {
            Debug.Log("Read SecretBoxData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read SecretBoxData Error!");
        return null;
    }

    public static bool CheckData(SecretBoxData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }
}

[System.Serializable]
public class SkateData
{
    public string name;
    public int price;
    public int gems;
    public int patch;
    public float coins;
    public float score;
    public int[] upgradePrice;
    public int[] upgradePatch;
    public float[] upgradeAddAbilityPerLevel;
    public string chestPic;

    public SkateData()
    {

    }

    public static SkateData[] LoadData()
    {
        SkateData[] datas = CSVReader.GetObects(typeof(SkateData), "Assets/csv/skate.csv") as SkateData[];

        if (CheckData(datas))
        {
            Debug.Log("Read SkateData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read SkateData Error!");
        return null;
    }

    public static bool CheckData(SkateData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}


[System.Serializable]
public class MissionDescData
{
    public int id;
    public string en;

    public MissionDescData()
    {

    }

    public static MissionDescData[] LoadData()
    {
        MissionDescData[] datas = CSVReader.GetObects(typeof(MissionDescData), "Assets/csv/missionDesc.csv") as MissionDescData[];

        if (CheckData(datas))
        {
            Debug.Log("Read MissionDescData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read MissionDescData Error!");
        return null;
    }

    public static bool CheckData(MissionDescData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }
}

[System.Serializable]
public class PatchData
{
    public int item;
    public string name;
    public string pic;

    public PatchData()
    {

    }

    public static PatchData[] LoadData()
    {
        PatchData[] datas = CSVReader.GetObects(typeof(PatchData), "Assets/csv/patch.csv") as PatchData[];

        if (CheckData(datas))
        {
            Debug.Log("Read PatchData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read PatchData Error!");
        return null;
    }

    public static bool CheckData(PatchData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}

/// <summary>
/// For endless play, DataManager reads only the mode array of row 0.
/// </summary>
[System.Serializable]
public class EndlessModeData
{
    public int[] mode;

    public EndlessModeData()
    {

    }

    public static EndlessModeData[] LoadData()
    {
        EndlessModeData[] datas = CSVReader.GetObects(typeof(EndlessModeData), "Assets/csv/endlessmode.csv") as EndlessModeData[];

        if (CheckData(datas))
        {
            Debug.Log("Read EndlessModeData Over!  Count : " + datas.Length);
            return datas;
        }

        Debug.LogError("Read EndlessModeData Error!");
        return null;
    }

    public static bool CheckData(EndlessModeData[] datas)
    {
        for (int i = 0; i < datas.Length; i++)
        {

        }
        return true;
    }

}
