/// <summary>
/// 难度常量：扔矛NPC的命中率（百分比）和装填时间（秒）
/// </summary>
public class DifficultyVOConstant
{
    /// <summary>
    /// A single instance is created when the class loads and GetInstance always returns it, so
    /// field changes are seen by every caller.
    /// </summary>
    private static DifficultyVOConstant instance = new DifficultyVOConstant();

    public float trapShootPrecision = 70f;
    public float trapShootReloadTime = 3f;

    public static DifficultyVOConstant GetInstance()
    {
        return instance;
    }
}
