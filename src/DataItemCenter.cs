/*
 * Central static access point for items, server switches and saved player state. Item calls
 * forward to ItemManager.instance and log the value before the change through HowinLog; server
 * switches read ServerData.GetIntParam with a fallback; everything else is a player-preference
 * key, where ints go through HowinEncryptPlayerPrefs via GetInt and SetInt and most strings
 * through plain PlayerPrefs via GetString and SetString, each write followed by PlayerPrefs.Save.
 * Init seeds first-run items and needs ItemManager ready to return them.
 */
using UnityEngine;

public class DataItemCenter
{
    /// <summary>
    ///  增加道具数量
    /// </summary>
    /// <param name="itemId"> 道具Id</param>
    /// <param name="addNum">增加的Num</param>
    public static void AddItemCount(int itemId, int addNum)
    {
        // The item is fetched only to log its count before the change, so an id ItemManager does
        // not know throws here before AddItem runs.
        Item item = ItemManager.instance.GetItem(itemId);

        HowinLog.Log("AddItemCount", " itemId:"+itemId, " itemCount:"+item.Count, " itemAdd:" + addNum);
        ItemManager.instance.AddItem(itemId, addNum);
    }

    /// <summary>
    /// 设置道具Num
    /// </summary>
    /// <param name="itemId">道具Id</param>
    /// <param name="num">Num</param>
	public static void SetItemCount(int itemId, int num)
	{
		Item item = ItemManager.instance.GetItem(itemId);

        HowinLog.Log("SetItemCount", " itemId:" + itemId, " itemCount:" + item.Count, " itemNum:" + num);
        // Turns the target into a delta: a count of 3 with num 10 adds 7, and num 1 passes -2.
        ItemManager.instance.AddItem(itemId, num - item.Count);
    }

    /// <summary>
    /// 获得道具
    /// </summary>
    /// <param name="itemId">道具Id</param>
    /// <returns>道具</returns>
    public static Item GetItem(int itemId)
    {
        return ItemManager.instance.GetItem(itemId);
    }

    /// <summary>
    /// 获得道具Num
    /// </summary>
    /// <param name="itemId">道具Id</param>
    public static int GetItemCount(int itemId)
    {
        Item item = ItemManager.instance.GetItem(itemId);

        // Unlike the other item helpers, this one tolerates an unknown id by warning and returning
        // 0.
        if (item == null)
        {
            Debug.LogWarning("GetItemCount " + itemId + " 找不到");
            return 0;
        }

        return item.Count;
    }

    /// <summary>
    /// 复制道具
    /// </summary>
    /// <param name="itemId">道具Id</param>
    /// <param name="count">数目</param>
    public Item CloneItem(int itemId, int count)
    {
        return ItemManager.instance.CloneItem(itemId, count);
    }

    /// <summary>
    /// 复制道具
    /// </summary>
    /// <param name="itemId">道具Id</param>
    /// <param name="level">等级</param>
    /// <param name="count">数目</param>
    public Item CloneItem(int itemId, int level, int count)
    {
        return ItemManager.instance.CloneItem(itemId, level, count);
    }

    /// <summary>
    /// 使用道具
    /// </summary>
    /// <param name="itemId">道具Id</param>
    /// <param name="num"> Num</param>
    /// <returns> 是否能使用 数量够不够</returns>
    public static bool UseItem(int itemId, int num)
    {
        // Read before UseItem so the log shows the count before use; the logged value after '->'
        // is the requested amount, not the new count.
        Item item = ItemManager.instance.GetItem(itemId);
        bool isUse = ItemManager.instance.UseItem(itemId, num);
        if (isUse)
        {
            // The cost is recorded in GameDataManager only when ItemManager accepted the use.
            GameDataManager.addCostItem((ItemID)itemId, num);
        }
        HowinLog.Log("UseItem", itemId + "-" + (ItemID)itemId, item.Count + "->" + num, isUse);
        return isUse;
    }

    /// <summary>
    /// 增加道具等级
    /// </summary>
    /// <param name="itemId">道具Id</param>
    /// <param name="addLevel">增加</param>
    public static void AddItemLevel(int itemId, int addLevel)
    {
        Item item = ItemManager.instance.GetItem(itemId);

        HowinLog.Log("AddItemLevel", " itemId:" + itemId, " itemLevel:"+item.Level, " itemAdd:" + addLevel);
        // Adds levels relative to the current one; SetItemLevel below uses UpgradeItemTo for an
        // absolute level.
        ItemManager.instance.UpgradeItem(itemId, addLevel);
    }

    public static void SetItemLevel(int itemId, int level)
    {
        Item item = ItemManager.instance.GetItem(itemId);

        HowinLog.Log("SetItemLevel", " itemId:"+itemId, " itemLevel:"+item.Level, " itemNum:"+level);
        ItemManager.instance.UpgradeItemTo(itemId, level);
    }

    public static int GetItemLevel(int itemId)
    {
        Item item = ItemManager.instance.GetItem(itemId);
		// No null check here: an unknown id throws instead of returning a default.
		return item.Level;
    }

    /// <summary>
    /// 检查道具Tag
    /// </summary>
    /// <param name="itemId">道具Id</param>
    /// <param name="itemTag">Tag</param>
	public static bool CheckItemTag(int itemId,string itemTag)
    {
        Item item = ItemManager.instance.GetItem(itemId);

        // A null tag gives false; itemTag itself must not be null, since its Length is read. The
        // match is exact and case-sensitive.
        return (item.tag != null && item.tag.Length == itemTag.Length && item.tag.Equals(itemTag));
    }

    /// <summary>
    /// 选人界面折扣显示(0不展示,1展示)
    /// </summary>
	public static int GetSelectViewDiscount()
	{
		// Returns what ServerData gives for selectViewDiscount, with 1 passed as the fallback; the
		// following server getters have the same shape.
		return ServerData.GetIntParam("selectViewDiscount", 1);
	}

    /// <summary>
    /// 价格打折(0不按显示折扣价（原价）,1按显示折扣价)
    /// </summary>
    public static int GetPriceShow()
    {
        return ServerData.GetIntParam("priceShow", 1);
    }

    /// <summary>
    /// 可试玩的武器id
    /// </summary>
    public static int GetTrialWeaponId()
    {
        return ServerData.GetIntParam("trialWeaponId", 1100);
    }

    /// <summary>
    /// 武器可试玩时间 小时
    /// </summary>
    public static int GetTrialWeaponTime()
    {
        return ServerData.GetIntParam("trialWeaponTime", 12);
    }

    /// <summary>
    /// 通关后自动弹出的主界面Tab编号
    /// </summary>
    public static int GetAutoSelectTab()
    {
        // Key and fallback both come from ServerDataKey, and both auto-select getters share the
        // same fallback.
        return ServerData.GetIntParam(ServerDataKey.autoSelectTab, ServerDataKey.autoSelectDef);
    }

    /// <summary>
    /// 通关后自动跳转选人界面编号
    /// </summary>
    public static int GetAutoSelectPlayer()
    {
        return ServerData.GetIntParam(ServerDataKey.autoSelectPlayer, ServerDataKey.autoSelectDef);
    }

    /// <summary>
    /// push打开的站点
    /// </summary>
	public static bool GetPushOpend(DataPushGameSite gameSite)
	{
        // Starts at 1, so every site without its own server key counts as open; only four sites
        // consult a key, and any server value other than 1 closes them, for example pushEndLose =
        // 0 makes a lost-result site return false.
        int option = 1;
		switch(gameSite)
		{
            case DataPushGameSite.空的:
			break;
            case DataPushGameSite.选人界面自动选择:
			break;
            case DataPushGameSite.关卡详情界面中:
			break;
            case DataPushGameSite.关卡详情界面后:
			option = ServerData.GetIntParam("pushLevelStart", 1);
			break;
            case DataPushGameSite.关卡界面前:
			break;
            case DataPushGameSite.游戏相机后:
            break;
            case DataPushGameSite.结算界面后失败:
			option = ServerData.GetIntParam("pushEndLose", 1);
			break;
            case DataPushGameSite.结算界面后胜利:
			break;
            case DataPushGameSite.结算界面后1星:
			option = ServerData.GetIntParam("pushEndStar1", 1);
			break;
            case DataPushGameSite.结算界面后3星:
			option = ServerData.GetIntParam("pushEndStar3", 1);
			break;
        }
        return option == 1;
	}

    /// <summary>
    /// 获得关卡星级
    /// </summary>
    /// <param name="levelInd">关卡Id</param>
    public static int GetLevelStar(int levelInd)
    {
        // Keys are built by appending the level id, so level 12 reads "LevelStar12"; a level never
        // saved reads 0.
        return GetInt("LevelStar" + levelInd, 0);
    }

    /// <summary>
    ///  设置关卡星级
    /// </summary>
    /// <param name="star">Star</param>
    public static void SetLevelStar(int levelInd, int star)
    {
        SetInt("LevelStar" + levelInd, star);
    }

    /// <summary>
    /// 获得是否第一次弹出除妖师教程
    /// </summary>
    /// <param name="levelId">关卡Id</param>
    public static bool GetFirstLevelView(int levelId)
    {
        // True while the flag is unset; SetFirstLevelView stores 1 and makes this false for that
        // level from then on.
        return GetInt("FirstLevelView" + levelId, 0) == 0;
    }

    /// <summary>
    /// 设置是否第一次弹出除妖师教程
    /// </summary>
    /// <param name="levelId">关卡Id</param>
    public static void SetFirstLevelView(int levelId)
    {
        SetInt("FirstLevelView" + levelId, 1);
    }

    /// <summary>
    /// 判断奖杯是否解锁
    /// </summary>
    /// <param name="levelId">关卡id</param>
    public static bool GetCupOpen(int levelId)
    {
        // Any nonzero stored value counts as unlocked.
        return 0 != GetInt("CupOpen" + levelId, 0);
    }
    //设置解锁对应奖杯
    public static void SetCupOpen(int levelInd)
    {
        SetInt("CupOpen" + levelInd, 1);
    }
    //获取解锁奖杯的对应状态
    public static bool GetCupLevelState(int cupLevelId)
    {
        return 0 != GetInt("CupLevelState" + cupLevelId, 0);
    }
    //设置解锁奖杯的对应状态
    public static void SetCupLevelState(int cupLevelId)
    {
        SetInt("CupLevelState" + cupLevelId, 1);
    }
    /// <summary>
    /// 除妖师昵称
    /// </summary>
    public static string GetRivalName(string defName)
    {
        return GetString("RivalName", defName);
    }
    /// <summary>
    /// 设置除妖师昵称
    /// </summary>
    public static void SetRivalName(string rivalName)
    {
        SetString("RivalName", rivalName);
    }
    /// <summary>
    /// 挑战的关卡id
    /// </summary>
    public static int GetRivalLevel(int defLevelId)
    {
        // Returns the caller's default until SetRivalLevel has stored a level.
        return GetInt("RivalLevel", defLevelId);
    }
    //设置挑战的关卡
    public static void SetRivalLevel(int levelInd)
    {
        SetInt("RivalLevel", levelInd);
    }
    /// <summary>
    /// 第一次小礼包领取状态
    /// </summary>
    public static bool GetFirstLittleGiftAward(int levelId)
    {
        // Same pattern as GetFirstLevelView: true until SetFirstLittleGiftAward stores 1 for that
        // level.
        return GetInt("FirstLittleGiftAward" + levelId, 0) == 0;
    }
    //设置第一次小礼包领取状态
    public static void SetFirstLittleGiftAward(int levelId)
    {
        SetInt("FirstLittleGiftAward" + levelId, 1);
    }
    /// <summary>
    /// 首次进入游戏
    /// </summary>
    public static int GetFirstGame()
    {
        // 0 means the first-run grant in Init has not happened yet.
        return GetInt("FirstGame", 0);
    }
    //设置首次进入游戏
    public static void SetFirstGame(int val)
    {
        SetInt("FirstGame", val);
    }
    //设置限时礼包倒计时时间
    public static void SetTempTime(string tempTime)
    {
        SetString("tempTime", tempTime);
    }
    //获得限时礼包倒计时时间
    public static string GetTempTime()
    {
        // Returns an empty string when no countdown time has been saved.
        return GetString("tempTime", "");
    }
    //设置抽奖次数
    public static void Set_Chou_Jiang_Ci_Shu(int count)
    {
        SetInt("Chou_Jiang_Ci_Shu", count);
    }
    //获得抽奖次数
    public static int Get_Chou_Jiang_Ci_Shu()
    {
        return GetInt("Chou_Jiang_Ci_Shu", 0);
    }
    //设置最后一次退出游戏时间
    public static void SetLastSystemTime(string lastTime)
    {
        SetString("lastSystemTime", lastTime);
    }
    //获得最后一次退出游戏时间
    public static string GetLastSystemTime()
    {
        return GetString("lastSystemTime", "");
    }
    //设置最后一次获取免费vip时间
    public static void SetLastTimeForVIP(int lastTime)
    {
        SetInt("lastTimeForVIP", lastTime);
    }
    //获得最后一次获取免费vip时间
    public static int GetLastTimeForVIP(int lastTime)
    {
        // The argument is only the fallback returned when no time has been saved.
        return GetInt("lastTimeForVIP", lastTime);
    }
    //设置最后一次获得免费体力时间
    public static void SetLastTimeForPhysical(string lastTime)
    {
        SetString("lastTimeForPhysical", lastTime);
    }
    //获得最后一次获得免费体力时间
    public static string GetLastTimeForPhysical(string initTime)
    {
        return GetString("lastTimeForPhysical", initTime);
    }
    //获得游戏音量
    public static int GetGameVolume()
    {
        // Defaults to 1 when no volume has been saved.
        return GetInt("GameVolume", 1);
    }
    //设置游戏音量
    public static void SetGameVolume(int volume)
    {
        SetInt("GameVolume", volume);
    }
    public static int GetFirstBuy(string _giftItemId, int _index = 0)
    {
        // The gift item id string is itself the preference key, so it shares one key space with
        // every other int key in this class.
        return GetInt(_giftItemId, _index);
    }

    public static void SetFirstBuy(string _giftItemId, int _index = 1)
    {
        SetInt(_giftItemId, _index);
    }

    public static float soundVolume
    {
        // Stored as a float through HowinEncryptPlayerPrefs with a default of 1; unlike SetInt, no
        // PlayerPrefs.Save call follows the write.
        set { HowinEncryptPlayerPrefs.Save("soundVolume", value); }
        get
        {
            return HowinEncryptPlayerPrefs.Load("soundVolume", 1f);
        }
    }

    private static int GetInt(string key, int val)
    {
        // Int values go through HowinEncryptPlayerPrefs and strings through plain PlayerPrefs, and
        // each key in this class is read by the same pair that writes it.
        return HowinEncryptPlayerPrefs.Load(key, val);
    }

    private static void SetInt(string key, int val)
    {
        HowinEncryptPlayerPrefs.Save(key, val);
        // Flushes preferences to disk right away so a saved value survives the app being killed.
        PlayerPrefs.Save();
    }

    private static string GetString(string key, string val)
    {
        return PlayerPrefs.GetString(key, val);
    }

    private static void SetString(string key, string val)
    {
        PlayerPrefs.SetString(key, val);
        PlayerPrefs.Save();
    }

    public static void Init()
    {
        // Gives 100 physical on the very first run and only then sets FirstGame to 1, so if the
        // grant throws the flag stays 0 and the grant runs again next launch; the avatar and
        // snowboard lines top up to 1 whenever their count is 0.
        if (GetFirstGame() == 0) { AddItemCount(DataItemID.physical, 100); SetFirstGame(1); }
        if (GetItemCount(DataItemID.avatar_1_JiChu) == 0) AddItemCount(DataItemID.avatar_1_JiChu, 1);
        if (GetItemCount(DataItemID.snowboard_1) == 0) AddItemCount(DataItemID.snowboard_1, 1);
    }
    //设置记录上次时间
    public static void SetLastTimeRecord(string _time)
    {
        SetString("RecordTime",_time);
    }
    //获取记录上次时间
    public static string  GetLastTimeRecord(string _value="")
    {
        // Reads the key written by SetLastTimeRecord; the argument is returned when nothing is
        // saved.
        return GetString("RecordTime", _value);
    }

    /// <summary>
    /// 获取上次试玩道具Id
    /// </summary>
    public static string GetLastTryItem(string _value="")
    {
        return GetString("TryWeapon",_value);
    }

    /// <summary>
    /// 存储试玩道具Id
    /// </summary>
    public static void SetLastTryItem(string _item)
    {
        // Appends to the stored list with a '_' before each id, so from an empty value two calls
        // with 1100 and 1200 store "_1100_1200".
        SetString("TryWeapon", GetLastTryItem() + "_" + _item);
    }

    /// <summary>
    /// 记录VIP免费时间
    /// </summary>
    public static void SetVipFreeTime(string _time)
    {
        SetString("vipFreeTime", _time);
    }

    /// <summary>
    /// 获取VIP免费时间
    /// </summary>
    public static string GetVipFreeTime(string _defTime = "")
    {
        return GetString("vipFreeTime", _defTime);
    }

    /// <summary>
    /// 获取虚拟时间
    /// </summary>
    public static string GetVirtualTime(string _defTime = "")
    {
        return GetString("virtualTime", _defTime);
    }

    public static void SetVirtualTime(string _time)
    {
        SetString("virtualTime", _time);
    }

    /// <summary>
    /// 获取PVPname
    /// </summary>
    public static string GetPvPName(string _name = "None")
    {
		// Read and written through HowinEncryptPlayerPrefs directly, not the plain string helpers,
		// with "None" as the fallback.
		return HowinEncryptPlayerPrefs.Load("PvPNameStr", _name);
    }

    /// <summary>
    /// 设置PVPname
    /// </summary>
    public static void SetPvPName(string _name)
    {
		HowinEncryptPlayerPrefs.Save("PvPNameStr", _name);
    }

    /// <summary>
    /// 获取PVPHead
    /// </summary>
    public static string GetPvPHeadSprite(string _name = "")
    {
        return GetString("PvPHeadSprite", _name);
    }

    /// <summary>
    /// 设置PVPHead
    /// </summary>
    public static void SetPvPHeadSprite(string _name)
    {
        SetString("PvPHeadSprite", _name);
    }

    /// <summary>
    /// 获取PVPIsShow
    /// </summary>
    public static int GetPvPIsShow(int _isShow = 0)
    {
        // Stored as an int flag, with 0 as the fallback.
        return GetInt("PvPIsShow", _isShow);
    }

    /// <summary>
    /// 设置PVPIsShow
    /// </summary>
    public static void SetPvPIsShow(int _isShow)
    {
        SetInt("PvPIsShow", _isShow);
    }

    /// <summary>
    /// 记录上次PVP玩的时间日期
    /// </summary>
    public static void SetLastPvPDate(string _time)
    {
        SetString("lastPvPdate", _time);
    }
    
    /// <summary>
    /// 获取上次PVP玩的时间日期
    /// </summary>
    public static string GetLastPvPDate(string _time = "")
    {
        return GetString("lastPvPdate", _time);
    }

    /// <summary>
    /// 记录上个月PVP结束后能获得的钻石
    /// </summary>
    public static void SetLastDayPvPReward(int _diamondNum)
    {
		SetInt ("lastPvPDiamondCount", _diamondNum);
		PlayerPrefs.Save ();
    }

    /// <summary>
    /// 获取记录的上个月PVP结束后能获得的钻石
    /// </summary>
    public static int GetLastDayPvPReward(int _diamondNum = 0)
    {
        return GetInt("lastPvPDiamondCount", _diamondNum);
    }

    /// <summary>
    /// 记录一天的PVP能获得的钻石
    /// </summary>
    public static void SetEveryDayPvPReward(int _diamondNum)
    {
        SetInt("everyPvPDiamondCount", _diamondNum);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获取记录一天的PVP能获得的钻石
    /// </summary>
    public static int GetEveryDayPvPReward(int _diamondNum = 0)
    {
        return GetInt("everyPvPDiamondCount", _diamondNum);
    }

    /// <summary>
    /// 记录上个月PVP的排名
    /// </summary>
    public static void SetLastDayPvPRanking(string _rank)
    {
		// Stored as a string through HowinEncryptPlayerPrefs, so GetLastDayPvPRanking reads it
		// back through the same class.
		HowinEncryptPlayerPrefs.Save("lastPvPRanKing", _rank);
    }

    /// <summary>
    /// 获取上个月PVP的排名
    /// </summary>
    public static string GetLastDayPvPRanking(string _rank="")
    {
		return HowinEncryptPlayerPrefs.Load("lastPvPRanKing",_rank);
    }

    /// <summary>
    /// 记录PVP头像信息
    /// </summary>
    public static void SetAllHeadSprite(string _headSpriteList)
    {
        SetString("allPvpHeadSprite", _headSpriteList);
    }

    /// <summary>
    /// 获取PVP头像信息
    /// </summary>
    public static string GetAllHeadSprite(string _headSpriteList="")
    {
        return GetString("allPvpHeadSprite", _headSpriteList);
    }

    //首次显示获得武器界面  Valueis 1 
    public static void SetFirstShowWeaponView()
    {
        SetInt("firstShowWeaponView", 1);
    }
    //首次显示获得武器界面
    public static bool GetFirstShowWeaponView()
    {
        // Opposite sense to GetFirstLevelView: this is true only after SetFirstShowWeaponView has
        // stored 1.
        return GetInt("firstShowWeaponView", 0) == 1;
    }
    //首次显示从神殿获取武器
    public static void SetFirstPlayGetWeapon()
    {
        // The key includes the word Set; GetFirstPlayGetWeapon reads the same key and returns the
        // raw 0 or 1.
        SetInt("SetFirstPlayGetWeapon", 1);
    }
    //首次显示从神殿获取武器（SetFirstPlayGetWeapon）
    public static int GetFirstPlayGetWeapon()
    {
        return GetInt("SetFirstPlayGetWeapon", 0);
    }

    /// <summary>
    /// 记录积分商店道路变换速度
    /// </summary>
    public static void SetRoadRotationSpeedIndex(int index)
    {
        SetInt("roadRotationSpeedIndex", index);
    }
    /// <summary>
    /// 获取记录积分商店道路变换速度
    /// </summary>
    public static int GetRoadRotationSpeedIndex()
    {
        // Defaults to index 1 when nothing has been saved.
        return GetInt("roadRotationSpeedIndex", 1);
    }

}
