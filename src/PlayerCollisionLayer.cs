/// <summary>
/// Collision layers numbered from zero; Count equals the number of members listed before it.
/// </summary>
public enum PlayerCollisionLayer
{
    Item = 0,
    Pickup,
    NPC,
    Count
}
