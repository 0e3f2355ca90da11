/// <summary>
/// 升级进度条：装备等级分几段（共5级）
/// </summary>
public class UpgradeItemMgr
{
    public static readonly UpgradeItemMgr instance = new UpgradeItemMgr();

    /// <summary>
    /// Read through the shared instance; any caller can change it at runtime.
    /// </summary>
    public int separateCount = 5;
}
