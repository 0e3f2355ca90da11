/// <summary>
/// Three shift values; NONE is zero, so fields left unset hold it.
/// </summary>
public enum ItemPlayerShiftType
{
    NONE,
    RIGHT,
    LEFT
}
