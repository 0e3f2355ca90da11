/// <summary>
/// 界面ID
/// </summary>
public enum ViewID
{
    None,
}

/// <summary>
/// 付费点，界面的付费点与界面ID同值
/// </summary>
public enum PayPos
{
    /// <summary>
    /// Pinned to ViewID.None, which is 0, so UNKNOW is 1, INTERFACE_0001 is 2 and each later member
    /// adds one; inserting a member shifts every value after it.
    /// </summary>
    NONE = ViewID.None,
    UNKNOW,
    INTERFACE_0001,
    INTERFACE_0002,
    INTERFACE_0003,
    FUNCTION_008,
    POS_13,
    PPT_SELECTVIEW_UPGRADAPANEL1_BUY,
    PVP_TICKET,
    PayView_move9,
    Petrol,
    ShopCoin,
    USE_PROP_PROP,
    VIP_VIEW,
    vipPanel,
    BuySpecialFragmentBig,
    体力满,
    商店小礼包,
    推送小礼包,
    推荐购买价格,
    装备试玩推荐,
    试用武器,
}
