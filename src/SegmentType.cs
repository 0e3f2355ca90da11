/// <summary>
/// Segment kinds: None, the zero default, or Sequence.
/// </summary>
public enum SegmentType
{
    None,
    Sequence
}
