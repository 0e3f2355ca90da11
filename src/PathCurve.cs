/// <summary>
/// Path curve shapes: none, straight line or parabola; NONE is the default.
/// </summary>
public enum PathCurve {
    NONE,
    LINE,
    PARABOLA
}
