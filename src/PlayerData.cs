/*
 * Serves as the save record that DataHelper serializes whole with BinaryFormatter. It holds
 * currency, progress, unlocks, upgrade levels, chest state and settings. The per-level arrays are
 * private and reached through getters that replace them whenever they are null or not TotalLevels
 * long. Parallel arrays share a size: two for characters and ten for skates, with the first of
 * each owned from the start.
 */
using System;
using UnityEngine;


/// <summary>
/// 玩家通用数据，存档储存
/// </summary>
[Serializable]
public class PlayerData
{
    /// <summary>
    /// 金币总量
    /// </summary>
    public int coin;

    /// <summary>
    /// 钻石总量
    /// </summary>
    public int gem;

    public bool isAdFree;

    /// <summary>
    /// 当前解锁关卡
    /// </summary>
    public int currentMissionLevel;

    public int starsRemain;


    public bool hasBoughtDoubleCoins;
    public bool hasBoughtSuperLife;

    /// <summary>
    /// 人物皮肤等级相关信息存储
    /// </summary>
    public int currentCharacter;

    public int superPowerLv;
    public int superPowerPatch;

    public int uavLv;
    public int uavPatch;

    public int currentSkate;

    //每关星数
    [SerializeField]
    private int[] _levelStar;
    public int[] levelStar
    {
        get
        {
            // A length mismatch discards the old contents. A saved array of 50 entries comes back
            // as 99 zeros, not padded.
            if (_levelStar == null || _levelStar.Length != GlobalDefine.TotalLevels)
            {
                _levelStar = new int[GlobalDefine.TotalLevels];
            }
            return _levelStar;
        }
    }

    //每关游玩次数
    [SerializeField]
    private int[] _levelPlayCount;
    public int[] levelPlayCount
    {
        get
        {
            if (_levelPlayCount == null || _levelPlayCount.Length != GlobalDefine.TotalLevels)
            {
                _levelPlayCount = new int[GlobalDefine.TotalLevels];
            }
            return _levelPlayCount;
        }
    }

    public int totalStars;

    public int missionNeedID;
    public int missionHaveNum;
    public int missionNeedNum;
    public bool isDailyMissionOn;

    //商店加强内容
    public int[] shopStartItems = new int[4];
    public int[] updateItemsLv = new int[4];

    //人物
    public bool[] hasBoughtCharacters = { true, false };
    public int[] charactersLv = new int[2];
    public int[] characterPatch = new int[2];

    public bool[] hasBoughtSkates = { true, false, false, false, false, false, false, false, false, false};
    public int[] skatesLv = new int[10];
    public int[] skatePatch = new int[10];

    //宝箱相关
    public string[] chestTime = new string[4];
    /// <summary>
    /// chestNum holds three counts, while chestTime holds four strings. PlayerDataManager treats
    /// any count above zero as owning a chest.
    /// </summary>
    public int[] chestNum = new int[3];    

    //背包道具
    public bool hasShowJumpBuilding;


    public bool hasShowRate;
    public bool hasShowRedDot;

    public bool hasShowBoxTutorial;

    public bool isSoundOn = true;
    public bool isMusicOn = true;

    public int missionType = 5;

    //购买每日任务相关信息
    public string lastMissionDate = string.Empty;

	public bool shouldShowDaily = true;

    public bool shouldShowSale = true;

    public int nextLevel = 1;
}
