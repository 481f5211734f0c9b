/*
 * Holds shared state and tuning constants. GlobalData keeps mutable static flags such as the
 * current mode and the selected level. GlobalDefine holds fixed offsets, lengths, sprite names,
 * mode IDs, scene indices and level counts. GameData is a serializable holder for the current
 * Board.
 */
using UnityEngine;


[System.Serializable]
public class GameData
{
    public Board currentBoard;
}

public class GlobalData
{
    public static bool ShowSale;

    public static bool ShowDaily;

    public static GameMode currentGameMode;

    public static bool ShowBoost;

    public static bool ShouldShowResultAd = true;

    public static bool HasShowResultAd = true;

    public static bool ShowLevel;

    public static GameMode startGameMode = GameMode.Running;

    /// <summary>
    /// SelectedLevelIndex is 1-based. DataManager reads missionData at this value minus one, and
    /// BoostItem treats 1 as the first level.
    /// </summary>
    public static int SelectedLevelIndex = 2;

    public static bool ShowAd = true;

    //是否页面回退
    public static bool fallBackWard = true;
}

public class GlobalDefine
{

    public const float PlayerGroundLaneOffset = 1.8f;
    public const float PlayerBuildingOffset = 3.0f;
    public const float PlayerSkyLaneOffset = 4.0f;
    public const float BridgeLength = 129.5f;
    public const float SlopeLength = 56.8f;
    public const float HighBuildingLength = 124.9f;
    public const float SlopeHeight = 13.28f;
    public const string magnetSpriteName = "xiTieShi";
    public const string doubleScoreSpriteName = "daoJu_cheng er";
    public const string doubleJumpSpriteName = "daoJu_ErDuanTiao";
    public const string superPowerSpriteName = "daoJu_ChaoJiZhuangBei";
    public const string OneLifeName = "daoJu_fuHuo";
    public const string Start500mName = "daoJu_500";
    public const string Start1000mName = "daoJu_1000";

    public static string[] FivePatchName = { "daoju_shouji", "daoju_WenJianJia", "daoju_PenQiPing", "daoju_SD", "daoju_DiTu" };

    public const int HighBuildingModeID = 120;
    public const int SlopeModeID = 110;
    public const int BridgeModeID = 100;
    public const float SaveMeTime = 3f;

    public const int UI_Scene = 0;
    public const int Game_Scene = 1;
    public const int Loading_Scene = 2;

    /// <summary>
    /// TotalLevels sets the length of PlayerData's per-level star and play-count arrays. Changing
    /// it makes their getters replace saved arrays with fresh zeroed ones.
    /// </summary>
    public const int TotalLevels = 99;
    public const int EndlessUnlockLevel = 7;
}
