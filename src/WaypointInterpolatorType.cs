/// <summary>
/// Three interpolation kinds; CubicHermitSpline is zero, the default for unset fields.
/// </summary>
public enum WaypointInterpolatorType
{
    CubicHermitSpline,
    Lineal,
    DeCasteljau
}
