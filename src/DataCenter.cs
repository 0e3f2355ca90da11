/*
 * Holds each game configuration table as a public static list and answers lookups over those lists
 * by id, level or item. Init hands each table name and its list by reference to LoadConfig. It
 * then runs ResetPushId, which builds the two push dictionaries, and SetActivityLevel, which marks
 * activity rows. Most lookups scan their list front to back and return the first match or null.
 * The (id, level) overloads first find the base role, snowboard or weapon entry, then let
 * GetEquipLevelId choose which level row id to fetch. Push lookups return null until Init has run
 * ResetPushId, because both push dictionaries start empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameData;


public partial class DataCenter
{
    /// <summary>
    /// Init assigns LoadConfigCallback here, and that method has an empty body.
    /// </summary>
    static CallBack_Void_S callback;
    static CallBack_Void c;
    // 各类型数据的实例集合
    public static List<DataRoleVO> dataRoleList = new List<DataRoleVO>();                       // 角色配置
    public static List<DataRoleLevelVO> dataRoleLevelList = new List<DataRoleLevelVO>();            // 角色等级配置
    public static List<DataSnowboardVO> dataSnowboardList = new List<DataSnowboardVO>();             // 载具配置
    public static List<DataSnowboardLevelVO> dataSnowboardLevelList = new List<DataSnowboardLevelVO>(); // 载具等级配置
    public static List<DataWeaponVO> dataWeaponList = new List<DataWeaponVO>();                  // 武器配置
    public static List<DataWeaponLevelVO> dataWeaponLevelList = new List<DataWeaponLevelVO>();         // 武器等级配置
    public static List<DataDropPropVO> dataDropPropList = new List<DataDropPropVO>();                // 关卡掉落道具配置
    public static List<DataLevelVO> dataLevelList = new List<DataLevelVO>();                      // 关卡关卡主线配置
    public static List<DataLevelVO> dataLevelActivityList = new List<DataLevelVO>();                  // 活动关卡配置
    public static List<DataPropBuyVO> dataPropBuyList = new List<DataPropBuyVO>();                  // 购买道具配置 体力/赛票
    public static List<DataCardPropVO> dataCardPropList = new List<DataCardPropVO>();                  // 关卡卡片
    public static List<DataPushVO> dataPushList = new List<DataPushVO>();                           // 推送配置
    public static List<DataCupVO> dataCupList = new List<DataCupVO>();                          // 奖牌配置
    public static List<DataDailyGiftVO> dataDailyGiftList = new List<DataDailyGiftVO>();                  // 每日甜点配置
    public static List<DataGiftVO> dataGiftList = new List<DataGiftVO>();                        // 礼包配置
    public static List<DataCupLevelVO> dataCupLevelList = new List<DataCupLevelVO>();               // 奖牌等级配置
    public static List<DataItemDataVO> dataItemDataList = new List<DataItemDataVO>();                // 道具基础数据配置
    public static List<DataItemWordVO> dataItemWordList = new List<DataItemWordVO>();               // 道具引导信息
    public static List<DataSynthesisVO> dataSynthesisList = new List<DataSynthesisVO>();             // 碎块合成
    public static List<FindFragmentLevelInfoVO> dataFindFragmentLevelList = new List<FindFragmentLevelInfoVO>();   // 市场中找碎块所需要
    public static List<DataNameVO> dataNameList = new List<DataNameVO>();                         // 游戏内名字
    public static List<DataIntegralExchangeVO> dataIntegralExchangeList = new List<DataIntegralExchangeVO>();     // 魔能兑换表
    public static List<DataIntegralLottery> dataIntegralLotteryList = new List<DataIntegralLottery>(); // 魔能转盘表
    public static List<DataPvpNpcInfo> dataPvpNpcInfoList = new List<DataPvpNpcInfo>(); // npc信息表
    public static List<DataPvpNpcEquip> dataPvpNpcEquipList = new List<DataPvpNpcEquip>(); // npc装备表
    public static List<DataPvpNpcAttribute> dataPvpNpcAttributeList = new List<DataPvpNpcAttribute>(); // npc能力表

    /// <summary>
    /// Maps a key built by GetPushKey to an index into dataPushList, not to the row itself, so the
    /// list must not be reordered or resized after ResetPushId has run.
    /// </summary>
    private static Dictionary<string, int> pushLevelDir = new Dictionary<string, int>();
    /// <summary>
    /// Maps a push id, including ids that ResetPushId assigns itself, to an index into
    /// dataPushList.
    /// </summary>
    private static Dictionary<int, int> pushIdDir = new Dictionary<int, int>();

    /// <summary>
    /// Picks the level row id that an equipment entry stores for levels 1 to 5, for example
    /// levelVal 3 gives level3Id. Any other level, including 0 or 6, falls back to level1Id. A null
    /// entry gives -1, which the (id, level) overloads turn into a null result, as they do for a
    /// negative id stored in the table.
    /// </summary>
    private static int GetEquipLevelId(DataEquipVO equipVO, int levelVal)
    {
        if (equipVO == null) return -1;
        switch (levelVal)
        {
            case 1: return equipVO.level1Id;
            case 2: return equipVO.level2Id;
            case 3: return equipVO.level3Id;
            case 4: return equipVO.level4Id;
            case 5: return equipVO.level5Id;
        }
        return equipVO.level1Id;
    }

    // 单属性查询，各类型数据一个查询方法，通过id匹配查询
    #region

    /// <summary>
    /// 获取角色
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataRoleVO GetDataRole(int idVal)
    {
        // Linear scan in list order, so with duplicate ids the earliest row wins and a missing id
        // gives null. The other single-id lookups below follow the same pattern.
        for (int i = 0; i < dataRoleList.Count; i++)
        {
            if (dataRoleList[i].id == idVal)
            {
                return dataRoleList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取返回(id)
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataRoleLevelVO GetDataRoleLevel(int idVal)
    {
        for (int i = 0; i < dataRoleLevelList.Count; i++)
        {
            if (dataRoleLevelList[i].id == idVal)
            {
                return dataRoleLevelList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取返回(id， 级别）
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="levelVal"></param>
    /// <returns></returns>
    public static DataRoleLevelVO GetDataRoleLevel(int roleId, int levelVal)
    {
        // Two-step lookup: the role row supplies the level row id for levelVal, and that id is
        // then searched in dataRoleLevelList. An unknown roleId yields -1 from GetEquipLevelId and
        // so null here.
        levelVal = GetEquipLevelId(GetDataRole(roleId), levelVal);
        if (levelVal < 0) return null;
        return GetDataRoleLevel(levelVal);
    }
    /// <summary>
    /// 获取滑板
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataSnowboardVO GetDataSnowboard(int idVal)
    {
        for (int i = 0; i < dataSnowboardList.Count; i++)
        {
            if (dataSnowboardList[i].id == idVal)
            {
                return dataSnowboardList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 取出滑板属性配置
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataSnowboardLevelVO GetDataSnowboardLevel(int idVal)
    {
        for (int i = 0; i < dataSnowboardLevelList.Count; i++)
        {
            if (dataSnowboardLevelList[i].id == idVal)
            {
                return dataSnowboardLevelList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 取出滑板属性配置
    /// </summary>
    /// <param name="snowboardId"></param>
    /// <param name="levelVal"></param>
    /// <returns></returns>
    public static DataSnowboardLevelVO GetDataSnowboardLevel(int snowboardId, int levelVal)
    {
        // Same two-step resolution as the role overload, using the snowboard row's levelN ids.
        levelVal = GetEquipLevelId(GetDataSnowboard(snowboardId), levelVal);
        if (levelVal < 0) return null;
        return GetDataSnowboardLevel(levelVal);
    }
    /// <summary>
    /// 获取武器
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataWeaponVO GetDataWeapon(int idVal)
    {
        for (int i = 0; i < dataWeaponList.Count; i++)
        {
            if (dataWeaponList[i].id == idVal)
            {
                return dataWeaponList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取武器等级
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataWeaponLevelVO GetDataWeaponLevel(int idVal)
    {
        for (int i = 0; i < dataWeaponLevelList.Count; i++)
        {
            if (dataWeaponLevelList[i].id == idVal)
            {
                return dataWeaponLevelList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取武器等级
    /// </summary>
    /// <param name="WeaponId"></param>
    /// <param name="levelVal"></param>
    /// <returns></returns>
    public static DataWeaponLevelVO GetDataWeaponLevel(int WeaponId, int levelVal)
    {
        // Same two-step resolution as the role overload, using the weapon row's levelN ids.
        levelVal = GetEquipLevelId(GetDataWeapon(WeaponId), levelVal);
        if (levelVal < 0) return null;
        return GetDataWeaponLevel(levelVal);
    }

    /// <summary>
    /// 获取奖杯配置
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataCupVO GetDataCup(int idVal)
    {
        for (int i = 0; i < dataCupList.Count; i++)
        {
            if (dataCupList[i].id == idVal)
            {
                return dataCupList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取对应关卡的奖杯等级
    /// </summary>
    /// <param name="levelId"></param>
    /// <returns></returns>
    public static DataCupVO GetDataCupOfLevel(int levelId)
    {
        // Matches only a cup whose endLevel equals levelId exactly, and relies on dataCupList
        // being sorted by ascending endLevel. With endLevels 10, 20 and 30, levelId 20 returns the
        // second row. For levelId 15 the scan passes 10 and stops at 20 because 20 > 15, returning
        // null without looking further.
        for (int i = 0; i < dataCupList.Count; i++)
        {
            if (dataCupList[i].endLevel == levelId)
            {
                return dataCupList[i];
            }
            if (dataCupList[i].endLevel>levelId)
            {
                return null;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取奖杯等级配置
    /// </summary>
    /// <param name="idVal"></param>
    /// <returns></returns>
    public static DataCupLevelVO GetDataCupLevel(int idVal)
    {
        // Fast path for 1-based, gap-free ids: idVal 3 checks index 2 and returns it if its id is
        // 3. If the ids are shifted or idVal is 0 or negative, the full scan below still finds the
        // row.
        if (idVal > 0 && dataCupLevelList.Count > (idVal - 1) && dataCupLevelList[idVal - 1].id == idVal)
        {
            return dataCupLevelList[idVal - 1];
        }
        else
        {
            for (int i = 0; i < dataCupLevelList.Count; i++)
            {
                if (dataCupLevelList[i].id == idVal)
                {
                    return dataCupLevelList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 取出掉落道具配置
    /// </summary>
    /// <param name="levelIdVal"></param>
    /// <returns></returns>
    public static DataDropPropVO GetDataDropProp(int levelIdVal)
    {
        for (int i = 0; i < dataDropPropList.Count; i++)
        {
            if (dataDropPropList[i].levelId == levelIdVal)
            {
                return dataDropPropList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取关卡信息
    /// </summary>
    /// <param name="levelIdVal"></param>
    /// <returns></returns>
    public static DataLevelVO GetDataLevel(int levelIdVal, LevelGameType levelGameType = LevelGameType.关卡)
    {
        // PvP levels are activity rows too (PvPChooseNpcView picks them there).
        switch (levelGameType)
        {
            // The main-line type reads dataLevelList; sport and activity types read
            // dataLevelActivityList. Any other enum value drops out of the switch to the main-line
            // lookup at the end.
            case LevelGameType.关卡:
                return GetDataLevelLevel(levelIdVal);
            case LevelGameType.运动竞技:
            case LevelGameType.活动:
                return GetDataLevelActivity(levelIdVal);

        }
        return GetDataLevelLevel(levelIdVal);
    }
    /// <summary>
    /// 获取关卡配置
    /// </summary>
    /// <param name="levelIdVal"></param>
    /// <returns></returns>
    private static DataLevelVO GetDataLevelLevel(int levelIdVal)
    {
        for (int i = 0; i < dataLevelList.Count; i++)
        {
            if (dataLevelList[i].levelId == levelIdVal)
            {
                return dataLevelList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取活动关卡配置
    /// </summary>
    /// <param name="levelIdVal"></param>
    /// <returns></returns>
    private static DataLevelVO GetDataLevelActivity(int levelIdVal)
    {
        for (int i = 0; i < dataLevelActivityList.Count; i++)
        {
            if (dataLevelActivityList[i].levelId == levelIdVal)
            {
                return dataLevelActivityList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 设为活动关卡
    /// </summary>
    private static void SetActivityLevel()
    {
        for (int i = 0; i < dataLevelActivityList.Count; i++)
        {
            // Overwrites the loaded gameType of every activity row, so after Init all rows in this
            // list report 活动, including ones the table gave another type.
            dataLevelActivityList[i].gameType = LevelGameType.活动;
        }
    }
    /// <summary>
    /// 获取购买/领取level配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static DataPropBuyVO GetPropBuyLevel(int id)
    {
        for (int i = 0; i < dataPropBuyList.Count; i++)
        {
            if (dataPropBuyList[i].id == id)
            {
                return dataPropBuyList[i];
            }
        }
        return null;
    }
    public static DataPropBuyVO[] GetPropBuyLevelList(int itemId)
    {
        // Gathers every row with the given itemId in table order; an item with no rows yields an
        // empty array, not null.
        List<DataPropBuyVO> list = new List<DataPropBuyVO>();
        for (int i = 0; i < dataPropBuyList.Count; i++)
        {
            if (dataPropBuyList[i].itemId == itemId)
            {
                list.Add(dataPropBuyList[i]);
            }
        }
        return list.ToArray();
    }
    /// <summary>
    /// 获取关卡中卡片信息
    /// </summary>
    /// <param name="gameLevelId"></param>
    /// <returns></returns>
    public static DataCardPropVO GetCardPropList(int gameLevelId)
    {
        for (int i = 0; i < dataCardPropList.Count; i++)
        {
            if (dataCardPropList[i].gameLevel == gameLevelId)
            {
                return dataCardPropList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取每日甜点
    /// </summary>
    /// <param name="_dailyId"></param>
    /// <returns></returns>
    public static DataDailyGiftVO GetDailyGiftList(int _dailyId)
    {
        for (int i = 0; i < dataDailyGiftList.Count; i++)
        {
            if (dataDailyGiftList[i].id == _dailyId)
            {
                return dataDailyGiftList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取礼包
    /// </summary>
    /// <param name="_giftId"></param>
    /// <returns></returns>
    public static DataGiftVO GetGiftList(int _giftId)
    {
        for (int i = 0; i < dataGiftList.Count; i++)
        {
            if (dataGiftList[i].id == _giftId)
            {
                return dataGiftList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 道具解释获取
    /// </summary>
    /// <param name="_itemId"></param>
    /// <returns></returns>
    public static string GetItemWord(int _itemId)
    {
        for (int i = 0; i < dataItemWordList.Count; i++)
        {
            if (dataItemWordList[i].itemId == _itemId)
            {
                return dataItemWordList[i].words;
            }
        }
        // A missing item id is logged as an error and returns null, so callers must check the
        // result before using it; the lookups below that log do the same.
        Debug.LogError("未找到ID：" + _itemId + " , Array is dataItemWordList");
        return null;
    }
    /// <summary>
    /// 取出碎块合成表
    /// </summary>
    /// <returns></returns>
    public static DataSynthesisVO GetSynthesisList()
    {
        for (int i = 0; i < dataSynthesisList.Count; i++)
        {
            // Returns the first row flagged isDefault == 1; any later rows with the same flag are
            // ignored.
            if (dataSynthesisList[i].isDefault == 1)
            {
                return dataSynthesisList[i];
            }
        }
        Debug.LogError("未找到default = 1 , Array is dataSynthesisList");
        return null;
    }
    /// <summary>
    /// 取出碎块所在位置
    /// </summary>
    /// <param name="_itemId"></param>
    /// <returns></returns>
    public static int GetFragmentLevel(int _itemId)
    {
        for (int i = 0; i < dataFindFragmentLevelList.Count; i++)
        {
            if (dataFindFragmentLevelList[i].itemId == _itemId)
            {
                return dataFindFragmentLevelList[i].levelId;
            }
        }
        Debug.LogError("未找到ID：" + _itemId + " , Array is dataFindFragmentLevelList");
        // -1 stands for not found, so callers must not use it as a level id.
        return -1;
    }
    /// <summary>
    /// 转盘奖品
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static DataIntegralLottery GetIntegralLotteryItem(int _id)
    {
        for (int i = 0; i < dataIntegralLotteryList.Count; i++)
        {
            if (dataIntegralLotteryList[i].id == _id)
            {
                return dataIntegralLotteryList[i];
            }
        }
        Debug.LogError("未找到ID：" + _id + " , Array is dataIntegralLotteryList");
        return null;
    }
    /// <summary>
    /// pvp Npc属性获取
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static DataPvpNpcAttribute GetPvpNpcAttributeItem(int _id)
    {
        for (int i = 0; i < dataPvpNpcAttributeList.Count; i++)
        {
            if (dataPvpNpcAttributeList[i].id == _id)
            {
                return dataPvpNpcAttributeList[i];
            }
        }
        Debug.LogError("未找到ID：" + _id + " , Array is dataPvpNpcAttributeList");
        return null;
    }
    /// <summary>
    /// pvp Npc装备获取
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static DataPvpNpcEquip GetPvpNpcEquipItem(int _id)
    {
        for (int i = 0; i < dataPvpNpcEquipList.Count; i++)
        {
            if (dataPvpNpcEquipList[i].id == _id)
            {
                return dataPvpNpcEquipList[i];
            }
        }
        Debug.LogError("未找到ID：" + _id + " , Array is dataPvpNpcEquipList");
        return null;
    }
    /// <summary>
    /// pvp Npc信息获取
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    public static DataPvpNpcInfo GetPvpNpcInfoItem(int _id)
    {
        for (int i = 0; i < dataPvpNpcInfoList.Count; i++)
        {
            if (dataPvpNpcInfoList[i].id == _id)
            {
                return dataPvpNpcInfoList[i];
            }
        }
        Debug.LogError("未找到ID：" + _id + " , Array is dataPvpNpcInfoList");
        return null;
    }

    #endregion

    /// <summary>
    /// 重新配置推送id，防止策划手动修改id导致逻辑出错
    /// </summary>
    private static void ResetPushId()
    {
        // Tracks the id of the previous row, so a row with id 0 gets that id plus 1. For example,
        // ids 5, 0, 0 become 5, 6, 7, and a first row with id 0 becomes 1.
        int recentId = 0;
        DataPushVO pushVO;
        for (int i = 0; i < dataPushList.Count; i++)
        {
            pushVO = dataPushList[i];
            // Rows given an auto id are indexed by id only, never by level key, so GetPush with a
            // level, site and play type cannot find them.
            if (pushVO.id == 0)
            {
                pushVO.id = recentId + 1;
            }
            else
            {
                // Rows whose gameSite is 空的 get no level key, so they too are reachable only
                // through GetPush(int id).
                if (pushVO.gameSite != DataPushGameSite.空的)
                {
                    // Dictionary.Add throws on a repeated key, so two non-zero rows with the same
                    // level, site and play type stop Init at this point.
                    pushLevelDir.Add(GetPushKey(pushVO.levelId, pushVO.gameSite, pushVO.playType), i);
                }
            }

            // Also throws on a repeated id. Because recentId follows whatever id the previous row
            // had, an auto id can equal an explicit id elsewhere in the table (for example 7, 3, 0
            // turns the 0 into 4, which fails if another row has id 4).
            pushIdDir.Add(pushVO.id, i);
            recentId = pushVO.id;
        }
    }

    private static string GetPushKey(int levelId, DataPushGameSite gameSite, DataPushPlayTimesType playType)
    {
        // Builds a string such as "12_2_1" for levelId 12 with gameSite cast to 2 and playType
        // cast to 1. ResetPushId and GetPush must build keys the same way for lookups to hit.
        return levelId + "_" + (int)gameSite + "_" + (int)playType;
    }

    /// <summary>
    /// 获取推送
    /// </summary>
    /// <param name="levelId"></param>
    /// <param name="gameSite"></param>
    /// <param name="playTimesType"></param>
    /// <returns></returns>
    public static DataPushVO GetPush(int levelId, DataPushGameSite gameSite, DataPushPlayTimesType playTimesType)
    {
        int index;
        // A row stored with the 不检测 play type matches first, whatever play type the caller passes.
        if (pushLevelDir.TryGetValue(GetPushKey(levelId, gameSite, DataPushPlayTimesType.不检测), out index))
        {
            return dataPushList[index];
        }
        else if (playTimesType == DataPushPlayTimesType.首次 && pushLevelDir.TryGetValue(GetPushKey(levelId, gameSite, playTimesType), out index))
        {
            return dataPushList[index];
        }
        else if (playTimesType == DataPushPlayTimesType.再次 && pushLevelDir.TryGetValue(GetPushKey(levelId, gameSite, playTimesType), out index))
        {
            return dataPushList[index];
        }

        return null;
    }

    /// <summary>
    /// 根据推送id获取推送
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static DataPushVO GetPush(int id)
    {
        int index;
        // Works for both table ids and ids filled in by ResetPushId, since both go into pushIdDir.
        if (pushIdDir.TryGetValue(id, out index))
        {
            return dataPushList[index];
        }

        return null;
    }

    public static int GetDataItemInt(int itemId)
    {
        // A missing item returns 0, which callers cannot tell apart from an item whose data is the
        // text "0".
        var itemData = GetItemData(itemId);
        if (itemData != null)
        {
            // int.Parse throws if the row's data field is not plain integer text, so such a row
            // fails the caller instead of giving 0.
            return int.Parse(itemData.data);
        }
        return 0;
    }

    private static DataItemDataVO GetItemData(int itemId)
    {
        // Unlike GetItemWord and the lookups after it, a missing id here is not logged.
        for (int i = 0; i < dataItemDataList.Count; i++)
        {
            if (dataItemDataList[i].id == itemId)
            {
                return dataItemDataList[i];
            }
        }

        return null;
    }

    // 初始化各个表
    public static void Init()
    {
        Debug.Log("Init");
        callback = LoadConfigCallback;
        JoymengSDK.OnGotPackageListData += () =>
        {
        };

        Debug.LogError(SDKManager.Instance.scriptDefineSymbol);
        // Each call pairs a table name with the list that receives its data. The names differ from
        // the field names in places (pushGift feeds dataGiftList), so the pairs must stay matched.
        LoadConfig("role", ref dataRoleList);
        LoadConfig("roleLevel", ref dataRoleLevelList);
        LoadConfig("snowboard", ref dataSnowboardList);
        LoadConfig("snowboardLevel", ref dataSnowboardLevelList);
        LoadConfig("weapon", ref dataWeaponList);
        LoadConfig("weaponLevel", ref dataWeaponLevelList);
        LoadConfig("push", ref dataPushList);
        LoadConfig("dropProp", ref dataDropPropList);
        LoadConfig("level", ref dataLevelList);
        LoadConfig("levelActivity", ref dataLevelActivityList);
        LoadConfig("PropBuy", ref dataPropBuyList);
        LoadConfig("cardProp", ref dataCardPropList);
        LoadConfig("dailyGift", ref dataDailyGiftList);
        LoadConfig("pushGift", ref dataGiftList);
        LoadConfig("cup", ref dataCupList);
        LoadConfig("cupLevel", ref dataCupLevelList);
        LoadConfig("itemData", ref dataItemDataList);
        LoadConfig("itemWord", ref dataItemWordList);
        LoadConfig("synthesisData", ref dataSynthesisList);
        LoadConfig("findFragmentLevel", ref dataFindFragmentLevelList);
        LoadConfig("dataName", ref dataNameList);

        LoadConfig("integralExchange", ref dataIntegralExchangeList);
        LoadConfig("dataIntegralLottery", ref dataIntegralLotteryList);

        LoadConfig("pvpNpcInfo", ref dataPvpNpcInfoList);
        LoadConfig("PvpNpcEquip", ref dataPvpNpcEquipList);
        LoadConfig("PvpNpcAttribute", ref dataPvpNpcAttributeList);

        // These two run only after every LoadConfig call, so they see whatever the calls left in
        // dataPushList and dataLevelActivityList. Calling Init a second time would re-add existing
        // keys to the push dictionaries and throw.
        ResetPushId();
        SetActivityLevel();
    }
    /// <summary>
    /// 加载对应配置回调
    /// </summary>
    /// <param name="nameStr"></param>
    private static void LoadConfigCallback(string nameStr)
    {

    }
}
