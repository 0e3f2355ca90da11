/// <summary>
/// 关卡掉落的一种道具：数量按星级算出，vip为VIP额外奖励
/// </summary>
public class PropsDateVO
{
    public int id;
    public int curCount;
    /// <summary>
    /// Sprite name of the icon, looked up in the atlas named by atlasName.
    /// </summary>
    public string spriteName;
    public string atlasName;
    public bool vip;
}
