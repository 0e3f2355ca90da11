/// <summary>
/// 星级条件类型对应的图标：spriteStarType[i]的图标是spriteTypeName[i]，不在表里的类型用文字显示
/// </summary>
public class LevelStarTypeVO
{
    public static readonly LevelStarTypeVO instance = new LevelStarTypeVO();

    /// <summary>
    /// The two arrays are parallel and must keep the same length and order, since index i of one
    /// pairs with index i of the other.
    /// </summary>
    public LevelStarType[] spriteStarType =
    {
        LevelStarType.Gold,
        LevelStarType.FruitBanana,
        LevelStarType.FruitPineapple,
        LevelStarType.FruitStrawberry,
        LevelStarType.FruitPingMin,
    };

    public string[] spriteTypeName =
    {
        "JinBi",
        "banana",
        "pineapple",
        "strawberry",
        "PingMin",
    };
}
