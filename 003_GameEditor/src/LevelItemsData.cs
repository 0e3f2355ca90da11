/// <summary>
/// 一个关卡的道具数据，关卡文件的根节点：几组道具（ItemsSet）、路段道具（滑轨、按概率选组）和每个路段的道具生成器。
/// 用DataSerializer.Save("level", data)写成xml，DataSerializer.Load(text, data)读回
/// </summary>
public class LevelItemsData : IDataSerializable
{
    [DataSerializable(factory = typeof(DefaultDataSerializableFactory<ItemsSet>))]
    public ItemsSet[] sets = new ItemsSet[0];
    [DataSerializable(factory = typeof(SegmentItemReferenceFactory))]
    public SegmentItemReference[] segmentItems = new SegmentItemReference[0];
    [DataSerializable(factory = typeof(ItemGeneratorFactory))]
    public ItemGenerator[] generators = new ItemGenerator[0];

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("sets", ref sets, DefaultDataSerializableFactory<ItemsSet>.Instance);
        dataSerializer.Serialize("segmentItems", ref segmentItems, SegmentItemReferenceFactory.Instance);
        dataSerializer.Serialize("generators", ref generators, ItemGeneratorFactory.Instance);
    }
}
