/// <summary>
/// Three item reference kinds, with Default as the zero value.
/// </summary>
public enum SegmentItemReferenceType
{
    Default,
    Rail,
    Selector
}
