/// <summary>
/// Two movement axes, with X as zero and Y as one.
/// </summary>
public enum MoveAxis {
    X = 0,
    Y = 1
}
