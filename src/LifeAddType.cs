/// <summary>
/// Four life-change kinds; None is zero and the default for unset fields.
/// </summary>
public enum LifeAddType
{
    None,
    Remove_Hurt,
    Remove_Item,
    Add_Revive
}
