/*
 * Defines the enums used by push-guide data: where a push fires, what prop type it offers, where
 * its dialog sits, which play-count check applies, and which action a step performs. Several
 * members are aliases that share another member's value, so code comparing by value treats them as
 * one case.
 */
using UnityEngine;
using System.Xml.Serialization;

#region 枚举性类型
/// <summary>
/// 推送位置类型
/// </summary>
public enum DataPushGameSite
{
    /// <summary>
    /// 0 is the value an unset field of this type holds by default.
    /// </summary>
    空的 = 0,
    选人界面自动选择 = 1,
    选人界面中 = 2,
    关卡详情界面中 = 3,
    关卡详情界面后 = 4,
    关卡界面前 = 5,
    游戏相机后 = 6,
    结算界面后失败 = 7,
    结算界面后胜利 = 8,
    结算界面后1星 = 9,
    结算界面后3星 = 10,
    CITY = 11,
    LOADING = 12,
    PVPEND = 13,
    INSTANCEEND = 14,
    UPGRADE = 15,
    DIANHUA = 16,
    SETMEAL = 17,
    JOURNEY = 18,
    HUIGUI = 19,
    SCROLLCELEBRATE = 20,
    /// <summary>
    /// Each alias below reuses an earlier member's value. For example, List_menu_result equals
    /// 选人界面自动选择 (1), and battleEndTwo equals 结算界面后3星 (10).
    /// </summary>
    List_menu_result = 选人界面自动选择,
    MainMenuGameBefore = 选人界面中,
    KualhuanjingView = 关卡界面前,
    Customs_list = 游戏相机后,
    battleEndOne = 结算界面后1星,
    battleEndTwo = 结算界面后3星,
};

/// <summary>
/// 推送道具类型
/// </summary>
public enum DataPushPropType
{
    无类型 = 0,
    角色 =1 ,
    滑板 =2 ,
    武器 =3 ,
};

/// <summary>
/// 推送文字
/// </summary>
public enum DataPushDialogSite
{
    /// <summary>
    /// 无对话 is 0, and the positions run 1 to 9 with 中间 last.
    /// </summary>
    无对话 = 0,
    左上 = 1,
    上 = 2,
    右上 = 3,
    右 = 4,
    右下 = 5,
    下 = 6,
    左下 = 7,
    左 = 8,
    中间 = 9,
};

/// <summary>
/// 推送开始游戏真次数
/// </summary>
public enum DataPushPlayTimesType
{
    不检测 = 0,
    首次 = 1,
    再次 = 2,
    /// <summary>
    /// The nine names collapse to three values. No_Times is 0. First, Once_Times and
    /// LevelFirstFinish are 1. AllTime, Twice_Times and LevelNotFinish are 2.
    /// </summary>
    No_Times = 不检测,
    First = 首次,
    Once_Times = 首次,
    LevelFirstFinish = 首次,
    AllTime = 再次,
    Twice_Times = 再次,
    LevelNotFinish = 再次,
};

/// <summary>
/// 推送动作的类型
/// </summary>
public enum DataPushActionType
{
    /// <summary>
    /// Values run from 0 to 68 without gaps, in the groups marked below.
    /// </summary>
    空的 = 0,

    // 通用事件
    结束 = 1,
    跳转 = 2,
    关卡详情中推荐位检测 = 3,
    关卡详情中推荐位显示 = 4,
    
    // 对话框
    对话框位置 = 5,
    对话框文字 = 6,
    对话框头像图片 = 7,
    对话框对方名字 = 8,
    对话框附件图片 = 9,
    对话框附件特效 = 10,
    对话框显示对象 = 11,
    对话框显示小手 = 12,
    对话框关闭操作 = 13,
    对话框按钮文字 = 14,
    对话框按钮坐标 = 15,
    对话框按钮大小 = 16,
    对话框按钮颜色 = 17,
    对话框按钮事件 = 18,
    对话框图片移动时间 = 19,
    对话框图片移动开始位置 = 20,
    对话框图片移动结束位置 = 21,
    对话框图片移动曲率选择 = 22,
    打开对话框 = 23,

    // 文字气泡
    文字气泡方向 = 24,
    文字气泡文字 = 25,
    文字气泡坐标 = 26,
    文字气泡大小 = 27,

    // 游戏界面推送
    游戏界面按钮 = 28,
    游戏界面按钮事件 = 29,
    游戏暂停 = 30,
    新手教学 = 31,
    锁定NPC = 32,
    允许锁定NPC = 33,
    游戏碰撞 = 34,
    连击攻击 = 35,
    试用武器 = 36,
    /// <summary>
    /// This member shares its name with DataPushGameSite.选人界面自动选择, but the two are separate enums
    /// with different values: 37 here, 1 there.
    /// </summary>
    选人界面自动选择 = 37,

    // 对话界面推送
    赠送道具 = 38,
    推送道具购买 = 39,
    推送道具升级 = 40,
    服务器关闭推送 = 41,

    // 升级购买推送
    推送购买事件 = 42,
    推送升级事件 = 43,
    推送礼包事件 = 44,
    打开推送购买界面 = 45,
    打开推送升级界面 = 46,
    打开推送小礼包界面 = 47,
    推送购买界面头像 = 48,
    推送购买界面标题 = 49,
    推送购买界面模型动画 = 50,

    // 选人界面推送
    开启奖杯 = 51,
    播放奖杯动画 = 52,
    设置小手X坐标 = 53,
    设置小手Y坐标 = 54,
    设置小手Z坐标 = 55,
    小手点奖杯 = 56,

    // 推送库拉卡
    移动地图 = 57,
    移动库拉卡 = 58,
    设置库拉卡名字 = 59,
    设置库拉卡关卡 = 60,
    开启自动寻路弹框关卡 = 61,
    开启自动寻路弹框游戏中 = 62,
    游戏是否可以推送自动转弯 = 63,
    设置自动寻路弹框游戏中推送事件 = 64,

    // 游戏暂停界面推送
    打开暂停界面 = 65,
    暂停界面按钮 = 66,
    暂停界面按钮事件 = 67,
    
    // 选人界面开始游戏按钮推送
    选人界面开始游戏按钮显示小手 = 68


};
#endregion
