/// <summary>
/// 收集物和击杀奖励的种类
/// </summary>
public enum ItemRepeatType
{
    NONE,
    GOLD,
    BANANA,
    PINEAPPLE,
    STRAWBERRY,
    PHONECARD,
    HUAFEI,
    SPEEDUP,
    STAR,
    ICE,
    BIUU,
    FIRE,
    FIRECRACKERS,
    Energy,
    Snowman,
    KillTwoSec,
    UITransform,
    /// <summary>
    /// The lower-case and mixed-case names are aliases with the upper-case members' values, so
    /// parsing either spelling gives the same type.
    /// </summary>
    none = NONE,
    Banana = BANANA,
    banana = BANANA,
    Pineapple = PINEAPPLE,
    pineapple = PINEAPPLE,
    StrawBerry = STRAWBERRY,
    strawberry = STRAWBERRY,
}

/// <summary>
/// 道路转向由谁控制
/// </summary>
public enum RoadDirectionType
{
    ByPlayer,
}
