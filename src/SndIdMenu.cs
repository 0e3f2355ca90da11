/// <summary>
/// 界面音效
/// </summary>
public enum SndIdMenu
{
    /// <summary>
    /// Members are numbered from 0 in declaration order, like the in-game sound ids.
    /// </summary>
    CHOU,
    CH_053,
    CH_056,
    CH_057,
    OBLIGATE_CLICK,
    UI_Sound_小喇叭,
    Update,
    lottery_item_floor,
}
