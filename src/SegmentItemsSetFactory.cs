/// <summary>
/// Factory for serializing segment item sets.
/// </summary>
public class SegmentItemsSetFactory : DefaultDataSerializableFactory<SegmentItemsSet>
{
}
