/*
 * Names the keys of server-supplied settings, and gives a default value for some of them as a
 * constant ending in Def.
 */
using UnityEngine;

public class ServerDataKey
{
    // 优惠礼包的坐标位置
    public const string selectViewDiscount = "selectViewDiscount";
    public const int selectViewDiscountDef = 1;

    //装备提示显示价格
    public const string priceShow = "priceShow";
    public const int priceShowDef = 1;

    //自动选中分页
    public const string autoSelectTab = "autoSelectTab";

    //自动选中人物页面 
    public const string autoSelectPlayer = "autoSelectPlayer";
    public const int autoSelectDef = 70;

    //推送起始开关
    public const string pushLevelStart = "pushLevelStart";

    //关卡结束输推送开关
    public const string pushEndLose = "pushEndLose";

    //关卡结束一参推送开关
    public const string pushEndStar1 = "pushEndStar1";

    //关卡结束三参推送开关
    public const string pushEndStar3 = "pushEndStar3";

    //推送开关默认值
    public const int pushDef = 1;

    //货架试用武器id
    public const string trialWeaponId = "trialWeaponId";
    /// <summary>
    /// The default 1100 is the same value as DataItemID.weapon_BangQiuGun_1.
    /// </summary>
    public const int trialWeaponIdDef = 1100;

    //货架试用武器时长
    public const string trialWeaponTime = "trialWeaponTime";
    public const int trialWeaponTimeDef = 12;

}
