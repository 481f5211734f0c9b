/*
 * Keeps the single PlayerData for the whole game. Awake loads it through DataHelper, or starts a
 * blank one when no save exists, and keeps the object alive across scene loads. The data is
 * written back on destroy, when the app pauses, and on every editor Update outside play mode. The
 * static helpers read and update one-shot flags in PlayerData and PlayerPrefs, and they need
 * instance to be set first.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家数据管理，负责读取与保存存档
/// </summary>
[ExecuteInEditMode]
public class PlayerDataManager : MonoBehaviour
{
    public delegate void NumChangeDelegate(int num);

    public static PlayerDataManager instance;

    public NumChangeDelegate onCoinChange;
    public NumChangeDelegate onGemChange;

    public PlayerData playerData { get; set; }

    public int CoinNum
    {
        get
        {
            return playerData.coin;
        }
        // Stores the value, then notifies any listener with the stored amount.
        set
        {
            playerData.coin = value;
            if (onCoinChange != null)
            {
                onCoinChange(playerData.coin);
            }
        }
    }

    public int GemNum
    {
        get
        {
            return playerData.gem;
        }
        set
        {
            playerData.gem = value;
            if (onGemChange != null)
            {
                onGemChange(playerData.gem);
            }
        }
    }

    //首次进入游戏
    public static bool isFirstEnter
    {
        get
        {
            return PlayerPrefs.GetInt("FirstEnter", 0) == 0;
        }
        // The assigned value is ignored. Any assignment replaces playerData with a blank one,
        // marks the first entry as done and stamps the entry time. On low quality it also turns
        // sound and music off.
        set
        {
            instance.playerData = new PlayerData();
            PlayerPrefs.SetInt("FirstEnter", 1);
            PlayerPrefs.SetString("EnterTick", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            if (QualityManager.CurrentQuality == Quality.Low)
            {
                instance.playerData.isMusicOn = false;
                instance.playerData.isSoundOn = false;
            }
        }
    }

    public static int LastCheckDay
    {
        get
        {
            return PlayerPrefs.GetInt("LastCheckDay", -1);
        }
        set
        {
            PlayerPrefs.SetInt("LastCheckDay", value);
        }
    }

    public static DateTime GetEnterTick()
    {
        string tick = PlayerPrefs.GetString("EnterTick");
        // With no stored stamp, the current time is saved and returned, so the 24-hour sale window
        // starts at this call.
        if (string.IsNullOrEmpty(tick))
        {
            PlayerPrefs.SetString("EnterTick", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return DateTime.Now;
        }
        return DateTime.Parse(tick);
    }

    //首次进入24小时内显示促销
    public static bool ShouldShowSale()
    {
        if (instance.playerData.shouldShowSale)
        {
            DateTime endTime = GetEnterTick().AddHours(24d);
            // Once 24 hours have passed, the flag is cleared in playerData, so the sale stays off
            // after the next save. For example, after an entry at 10:00, a call at 11:00 the next
            // day returns false.
            if (endTime < DateTime.Now)
            {
                instance.playerData.shouldShowSale = false;
                return false;
            }
            return true;
        }
        return false;
    }

    public static bool ShouldShowBoxTutorial
    {
        get
        {
            if (instance.playerData.hasShowBoxTutorial)
            {
                return false;
            }
            for (int i = 0; i < instance.playerData.chestNum.Length; i++)
            {
                if (instance.playerData.chestNum[i] > 0)
                {
                    return true;
                }
            }
            return false;
        }
        set
        {
            // Any assignment marks the tutorial as shown. The getter offers it only while it is
            // unseen and some chest count is above zero.
            instance.playerData.hasShowBoxTutorial = true;
        }
    }

    void Awake()
    {
        // In play mode a later copy destroys itself, leaving the first instance and its loaded
        // data in place. In edit mode the newest copy takes over.
        if (instance != null && Application.isPlaying)
        {
            Debug.Log("Destory A PlayerDataManager!!!");
            Destroy(gameObject);
            return;
        }
        instance = this;
        InitPlayerData();
        DontDestroyOnLoad(gameObject);
        AndroidController.isAdfree = instance.playerData.isAdFree;
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            DataHelper.Save();
        }
    }

    void InitPlayerData()
    {
        playerData = DataHelper.Load();
        if (playerData == null)
        {
            playerData = new PlayerData();
        }
    }

    public void OnDestroy()
    {
        DataHelper.Save();
    }

    public void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            DataHelper.Save();
        }
    }

    public static bool ShouldShowRate()
    {
        if (instance.playerData.hasShowRate)
        {
            return false;
        }
        // Offers a rating once level 1 has at least one star and the prompt has not been shown
        // yet.
        return instance.playerData.levelStar[0] > 0;
    }
}
