/// <summary>
/// 路段上的道具引用
/// </summary>
public class SegmentItemReference : ItemReference
{
    /// <summary>
    /// Builds a new SegmentItemReference and lets CopyTo fill it from this one, so the copy is a
    /// separate object.
    /// </summary>
    public override ItemReference Clone()
    {
        SegmentItemReference newItem = new SegmentItemReference();
        CopyTo(newItem);
        return newItem;
    }
}

/// <summary>
/// 路段上的滑轨：一串轨道点
/// </summary>
public class SegmentItemReferenceRail : SegmentItemReference
{
    [DataSerializable(factory = typeof(SegmentItemReferenceRailPointFactory))]
    public SegmentItemReferenceRailPoint[] points;

    /// <summary>
    /// Writes the base fields first, then the points array under the key "points", using the same
    /// factory the attribute names.
    /// </summary>
    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);
        dataSerializer.Serialize("points", ref points, SegmentItemReferenceRailPointFactory.Instance);
    }
}

/// <summary>
/// 滑轨上的一个点
/// </summary>
public class SegmentItemReferenceRailPoint : IDataSerializable
{
    [DataSerializable]
    public UnityEngine.Vector3 position;

    public void Serialize(DataSerializer dataSerializer)
    {
        // The key string has to match the stored data; renaming "position" would stop existing
        // data from matching.
        dataSerializer.Serialize("position", ref position);
    }
}

/// <summary>
/// 按概率从几组道具中选一组
/// </summary>
public class SegmentItemReferenceSelector : SegmentItemReference
{
    [DataSerializable(factory = typeof(SegmentItemsSetFactory))]
    public SegmentItemsSet[] sets;

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);
        // Uses the SegmentItemsSetFactory singleton, matching the factory type in the field's
        // attribute.
        dataSerializer.Serialize("sets", ref sets, SegmentItemsSetFactory.Instance);
    }
}

/// <summary>
/// 路段上的一组道具
/// </summary>
public class SegmentItemsSet : IDataSerializable
{
    /// <summary>
    /// Holds 1 until a serialized value is applied.
    /// </summary>
    [DataSerializable]
    public float probability = 1f;
    [DataSerializable(factory = typeof(SegmentItemReferenceFactory))]
    public SegmentItemReference[] items;

    public void Serialize(DataSerializer dataSerializer)
    {
        // The keys "probability" and "items" must match the stored names, as with the other
        // serialized fields here.
        dataSerializer.Serialize("probability", ref probability);
        dataSerializer.Serialize("items", ref items, SegmentItemReferenceFactory.Instance);
    }
}
