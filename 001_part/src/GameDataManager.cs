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
    FT_DATA_ROLE,
    FT_DATA_SNOWBOARD,
    FT_DATA_WEAPON,
    GAME_TENCENT_LOGIN_ENABLE,
    Game_Level,
    Game_SelectAvatar,
    Game_SelectWeapon,
    LEVEL_NUM,
    LEVEL_SCORE,
    PET_ID,
    PLAYER_GUIDE_ROLE_INDEX,
    P_BOARD_ID,
    P_PLAYER_ID,
    P_WEAPON_ID,
    ROLE,
    ROLE_ID,
    ROTATION_INDEX,
    ReviveViewShow,
    SNOWBOARDTOUSE,
    SNOWBOARD_ID,
    SelectStageView,
    UseRole,
    UserCoins,
    WEAPONTOUSE,
    WEAPON_ID,
    boomLevelId,
    currentEquipHuman,
    currentEquipSnow,
    currentEquipWeapon,
    currentLevelStar,
    currentSoce,
    currentSpeed,
    levelGetGold,
    自动使用武器,
    自动使用角色,
    自动使用雪板选择,
    选中关卡类型,
}

/// <summary>
/// 游戏数据：按G_DataType存取的整数（存在加密存档里），以及消耗道具的统计
/// </summary>
public static class GameDataManager
{
    public static int getVali(G_DataType type, bool isLog = true)
    {
        int val = HowinEncryptPlayerPrefs.Load("G_" + type, 0);
        if (isLog)
        {
            HowinLog.Print("getVali", type, val);
        }
        return val;
    }

    public static void setVal(G_DataType type, int val)
    {
        HowinEncryptPlayerPrefs.Save("G_" + type, val);
    }

    public static void addVal(G_DataType type, int val)
    {
        setVal(type, getVali(type, false) + val);
    }

    /// <summary>
    /// 统计消耗的道具数量
    /// </summary>
    public static void addCostItem(ItemID itemId, int num = 1)
    {
        string key = "CostItem" + (int)itemId;
        HowinEncryptPlayerPrefs.Save(key, HowinEncryptPlayerPrefs.Load(key, 0) + num);
    }

    public static GameChannel getCurrentChannel()
    {
        return SDKManager.instance.channel;
    }
}
