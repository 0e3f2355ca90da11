/// <summary>
/// 比赛中的音效
/// </summary>
public enum SndIdInGame
{
    /// <summary>
    /// Members are numbered from 0 in declaration order, so inserting one renumbers every member
    /// after it.
    /// </summary>
    COM_SHOW_02,
    COM_SHOW_03,
    COM_SHOW_04,
    COM_SHOW_05,
    EnergyCollect,
    HitGhost,
    ItemDestroyed,
    SFX_S_Collet_1,
    SFX_S_HIT_1,
    SFX_S_HIT_2,
    SndItemJust,
    SndJetpackOne,
    collectfruit,
    item_repeated,
    item_skully,
    star,
}
