/// <summary>
/// Four levels from EASY to BEST, and comparisons between them follow that order.
/// </summary>
public enum NpcIALevel
{
    EASY,
    NORMAL,
    HIGH,
    BEST
}
