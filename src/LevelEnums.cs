/*
 * Defines the level type, star-condition type and game-mode enums read from the level table. Many
 * members are aliases that share an earlier member's value, so different names from tables or code
 * compare equal; for example, LEVELTYPE_FRUIT and MoneyWood both equal Graound.
 */
namespace GameData { }

/// <summary>
/// 关卡类型（level表的levelType）
/// </summary>
public enum LevelType
{
    /// <summary>竞速：跑到终点结束，显示名次</summary>
    Race,
    /// <summary>限时：第一个星级值是时间上限</summary>
    Time,
    Jump,
    /// <summary>收集金币或水果，跑到终点结束</summary>
    Graound,
    Air,
    /// <summary>能量用完结束</summary>
    Energy,
    Flight,
    /// <summary>
    /// These members keep counting after Flight, which is 6, so LEVELTYPE_HIGHSCORE is 7 and
    /// LEVELTYPE_TOWER is 11.
    /// </summary>
    LEVELTYPE_HIGHSCORE,
    LEVELTYPE_BOSS,
    LEVELTYPE_KILL,
    LEVELTYPE_MARBLE,
    LEVELTYPE_TOWER,
    /// <summary>
    /// From here on each name equals the member it is set to, so a switch cannot list both an alias
    /// and its target.
    /// </summary>
    StarHunt = Race,
    LEVELTYPE_COMMON = Race,
    TimeEnd = Time,
    MoneyWood = Graound,
    LEVELTYPE_FRUIT = Graound,
    YenOff = Air,
    PhoneCardOffice = Energy,
    Other = Flight,
    /// <summary>PVP：跑到终点结束（LevelGameLogic的Jump），GameView显示PVP排名</summary>
    PVP = Jump,
    pvp仅建模 = PVP,
}

/// <summary>
/// 关卡星级条件类型（level表的starType）
/// </summary>
public enum LevelStarType
{
    Gold,
    Star,
    Time,
    TimeLess,
    FruitBanana,
    FruitPineapple,
    FruitStrawberry,
    FruitPingMin,
    Ranking,
    Distance,
    PhonePower,
    ROUND,
    NotInGround,
    Score,
    Jump,
    Distract,
    KilledEnemy,
    /// <summary>
    /// Aliases again: MONEY, Coin and LEVELSTARTYPE_COIN all equal Gold, so they are
    /// indistinguishable at runtime.
    /// </summary>
    MONEY = Gold,
    Coin = Gold,
    LEVELSTARTYPE_COIN = Gold,
    TIME = Time,
    BANANA = FruitBanana,
    LEVELSTARTYPE_BANANA = FruitBanana,
    WATERMELON = FruitPineapple,
    LEVELSTARTYPE_PINEAPPLE = FruitPineapple,
    STRAWBERRY = FruitStrawberry,
    LEVELSTARTYPE_STRAWBERRY = FruitStrawberry,
    PHONECARD = FruitPingMin,
    Rank = Ranking,
    DISTANCE = Distance,
    FlyDistance = Distance,
    FRUIT = PhonePower,
    LEVELSTARTYPE_KILL = KilledEnemy,
}

/// <summary>
/// 关卡玩法：主线关卡、活动关卡、竞技(PVP)
/// </summary>
public enum LevelGameType
{
    关卡,
    活动,
    运动竞技,
    /// <summary>
    /// normal and Normal both equal 关卡, and Prop and Other both equal 活动, so code cannot tell these
    /// apart by value.
    /// </summary>
    normal = 关卡,
    Normal = 关卡,
    Prop = 活动,
    /// <summary>话费活动：GameView记话费的玩法，即GetPhoneMoneyStartView开始的活动关卡</summary>
    Other = 活动,
    Pvp = 运动竞技,
}
