/// <summary>
/// 本局关卡的状态：时间、星级完成情况、是否跑到终点
/// </summary>
public class LevelFlags
{
    public float gameTimeCurr;
    public bool gameTimeStop;
    public int starCount;
    /// <summary>
    /// Holds one flag per star, indices 0 to 2.
    /// </summary>
    public bool[] starComplete = new bool[3];
    public bool isLevelRoadEnd;
}
