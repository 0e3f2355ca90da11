/// <summary>
/// 道具Id（数值与DataItemID及道具表一致）
/// </summary>
public enum ItemID
{
    DIAMOND = 1,
    /// <summary>
    /// BlingStone and Money are aliases. They share the values of DIAMOND and GAME_GOLD, so either
    /// name gives the same table id.
    /// </summary>
    BlingStone = DIAMOND,
    GAME_GOLD = 2,
    Money = GAME_GOLD,
    ITEM_LIFE = 240,
    GOLD_VIP = 803,
    LEVEL_GUIDE = 805,
    ITEM_REVIVE = 806,
    WEAPON_CHARGE_COUNT = 812,
    LOTTERY_NORMAL = 1160,
}
