/*
 * Stores named integer game values in the encrypted prefs under "G_" plus the enum's numeric
 * value, so enum aliases that share a value read and write the same slot. getVali loads with a
 * default and logs by default, while addVal reads without logging and saves the sum. Consumed
 * items are counted separately under "CostItem" plus the item id.
 */
using UnityEngine;

/// <summary>
/// 游戏数据键
/// </summary>
public enum G_DataType
{
    ACTIVITY_TYPE,
    AVATARTOUSE,
    BATTLE_GOLD,
    BI_ZHAN,
    GAME_TENCENT_LOGIN_ENABLE,
    Game_Level,
    LEVEL_NUM,
    LEVEL_SCORE,
    PET_ID,
    PLAYER_GUIDE_ROLE_INDEX,
    P_BOARD_ID,
    P_PLAYER_ID,
    P_WEAPON_ID,
    ROTATION_INDEX,
    ReviveViewShow,
    SNOWBOARDTOUSE,
    SelectStageView,
    UserCoins,
    WEAPONTOUSE,
    boomLevelId,
    currentLevelStar,
    currentSoce,
    currentSpeed,
    levelGetGold,
    选中关卡类型,

    // 选人界面保存的装备，比赛、结算、PVP和活动界面用各自的名字读同一个值
    FT_DATA_ROLE = P_PLAYER_ID,
    UseRole = P_PLAYER_ID,
    Game_SelectAvatar = P_PLAYER_ID,
    ROLE = P_PLAYER_ID,
    ROLE_ID = P_PLAYER_ID,
    currentEquipHuman = P_PLAYER_ID,
    自动使用角色 = P_PLAYER_ID,
    FT_DATA_SNOWBOARD = P_BOARD_ID,
    SNOWBOARD_ID = P_BOARD_ID,
    currentEquipSnow = P_BOARD_ID,
    自动使用雪板选择 = P_BOARD_ID,
    FT_DATA_WEAPON = P_WEAPON_ID,
    Game_SelectWeapon = P_WEAPON_ID,
    WEAPON_ID = P_WEAPON_ID,
    currentEquipWeapon = P_WEAPON_ID,
    自动使用武器 = P_WEAPON_ID,
}

/// <summary>
/// 游戏数据：按G_DataType的值存取的整数（存在加密存档里，同值的别名读写同一个键），以及消耗道具的统计
/// </summary>
public static class GameDataManager
{
    public static int getVali(G_DataType type, bool isLog = true)
    {
        // 没选过时装备初始的角色和滑板（DataItemCenter.Init发的100和960）
        int val = HowinEncryptPlayerPrefs.Load("G_" + (int)type, type == G_DataType.P_PLAYER_ID ? DataItemID.avatar_1_JiChu : type == G_DataType.P_BOARD_ID ? DataItemID.snowboard_1 : 0);
        if (isLog)
        {
            HowinLog.Print("getVali", type, val);
        }
        return val;
    }

    public static void setVal(G_DataType type, int val)
    {
        HowinEncryptPlayerPrefs.Save("G_" + (int)type, val);
    }

    public static void addVal(G_DataType type, int val)
    {
        // A missing key reads as getVali's default, so addVal on an unset key starts from 0 for
        // most types.
        setVal(type, getVali(type, false) + val);
    }

    /// <summary>
    /// 统计消耗的道具数量
    /// </summary>
    public static void addCostItem(ItemID itemId, int num = 1)
    {
        string key = "CostItem" + (int)itemId;
        // A missing count starts at 0, so two calls with num 1 leave the stored count at 2.
        HowinEncryptPlayerPrefs.Save(key, HowinEncryptPlayerPrefs.Load(key, 0) + num);
    }

    public static GameChannel getCurrentChannel()
    {
        return SDKManager.instance.channel;
    }
}
