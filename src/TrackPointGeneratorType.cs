/// <summary>
/// Track point generator kinds: None, the zero default, or Default.
/// </summary>
public enum TrackPointGeneratorType
{
    None,
    Default
}
