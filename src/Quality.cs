/// <summary>
/// Two quality levels with explicit values ten and twenty, so a zero value matches neither.
/// </summary>
public enum Quality {
    LOW = 10,
    STANDARD = 20
}
