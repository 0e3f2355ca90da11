/// <summary>
/// Five sidewall mesh generator kinds, with None as the zero default value.
/// </summary>
public enum SidewallMeshGeneratorType
{
    None,
    Wall,
    Cave,
    Empty,
    Hill
}
