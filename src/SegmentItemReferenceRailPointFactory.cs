/// <summary>
/// Factory for serializing rail points.
/// </summary>
public class SegmentItemReferenceRailPointFactory : DefaultDataSerializableFactory<SegmentItemReferenceRailPoint>
{
}
