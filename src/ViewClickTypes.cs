/// <summary>
/// 活动入口从哪个界面打开
/// </summary>
public enum ActiveFrom
{
    关卡选择界面,
    选人界面,
}

/// <summary>
/// 界面当前的点击操作，None时可以接受点击
/// </summary>
public enum ActiveEnterViewClickType { NONE, BACK, INGAME }
/// <summary>
/// As in every click-type enum here, the NONE or None member comes first, so it is value 0 and the
/// default of any uninitialised field of that type.
/// </summary>
public enum GetPhoneMoneyStartClickType { NONE, BACK, INGAME, SHENG_JI, ZHUAN_PAN }
public enum GetPhoneMoneyEndClickType { NONE, GO_TO_MENU, SHENG_JI, ZHUAN_PAN }
public enum LevelInfoViewClickType { None, Start }
public enum EndViewClickType { NONE, GO_ON }
public enum SelectViewClickType { None, Back, Start, Gold, Diamond, Energy, InActive }

/// <summary>
/// 推送面板的类型
/// </summary>
public enum PushType { physicPush, hardPush, buyPush, testPush }
