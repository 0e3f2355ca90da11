using UnityEngine;

/// <summary>
/// 道具标记
/// </summary>


public class DataItemTag
{
    /// <summary>
    /// 碎片
    /// </summary>
    public const string chip = "chip";
    /// <summary>
    /// 滑板
    /// </summary>
    public const string snowboard = "snowboard";
    /// <summary>
    /// 头像
    /// </summary>
    public const string avatar = "avatar";
    /// <summary>
    /// 武器
    /// </summary>
    public const string weapon = "weapon";
    /// <summary>
    /// 金钱
    /// </summary>
    public const string money = "money";
    /// <summary>
    /// 赛票
    /// </summary>
    public const string game = "game";
    /// <summary>
    /// 关卡
    /// </summary>
    public const string level = "level";
}
