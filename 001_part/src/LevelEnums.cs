namespace GameData { }

/// <summary>
/// 关卡类型（level表的levelType）
/// </summary>
public enum LevelType
{
    Race,
    Time,
    TimeEnd,
    Jump,
    Graound,
    Air,
    Energy,
    Flight,
    StarHunt,
    PhoneCardOffice,
    YenOff,
    MoneyWood,
    Other,
    PVP,
    pvp仅建模 = PVP,
    LEVELTYPE_COMMON,
    LEVELTYPE_HIGHSCORE,
    LEVELTYPE_BOSS,
    LEVELTYPE_FRUIT,
    LEVELTYPE_KILL,
    LEVELTYPE_MARBLE,
    LEVELTYPE_TOWER,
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
    Other,
    normal = 关卡,
    Normal = 关卡,
    Prop = 活动,
    Pvp = 运动竞技,
}
