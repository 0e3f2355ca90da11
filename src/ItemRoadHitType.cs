/// <summary>
/// Two hit kinds, Ghost and Player; an unset field defaults to Ghost.
/// </summary>
public enum ItemRoadHitType
{
    Ghost,
    Player
}
