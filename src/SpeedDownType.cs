/// <summary>
/// Speed reduction kinds: NONE, the zero default, or BORDER.
/// </summary>
public enum SpeedDownType {
    NONE,
    BORDER
}
