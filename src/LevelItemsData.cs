/*
 * Holds a level's item layout and places it on the current track. Load reads the text asset under
 * Level/ through DataSerializer, which fills the three arrays by name using their factories.
 * PlaceItems walks rounds and sets, then chunks and generators. PlaceItem turns each reference and
 * distance into a track position, creates the item through ItemFactory, sets its colliders and
 * registers it with the behaviour of the chunk it landed in.
 */
using UnityEngine;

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

    /// <summary>
    /// 读关卡文件Resources/Level/名字（关卡表的prefab）
    /// </summary>
    public static LevelItemsData Load(string levelName)
    {
        LevelItemsData data = new LevelItemsData();
        DataSerializer.Load(Resources.Load<TextAsset>("Level/" + levelName).text, data);
        return data;
    }

    /// <summary>
    /// 把道具放到赛道上。赛道按圈数分成几段，每圈一段：每圈放一遍各组道具，trackDistance是在这一圈里的位置（0到1），
    /// 一组按它的概率放或不放，组里的道具按自己的概率，且只在levelProb列出的关卡、roundProb列出的圈（从1数起）里放，
    /// 没写就是都放。生成器给赛道的每个路段生成道具，trackDistance是在整条赛道上的位置
    /// </summary>
    public void PlaceItems(TrackPath path, int levelId, int roundTotal)
    {
        for (int round = 1; round <= roundTotal; round++)
        {
            foreach (ItemsSet set in sets)
            {
                // Places the set when a uniform random value is below its probability; for
                // example, 0.3 places it in about 30% of rounds. Each round draws again.
                if (Random.value >= set.probability) continue;
                foreach (ItemReference item in set.items)
                {
                    // Each round takes an equal share of the path. For example, with length 3000,
                    // 3 rounds, round 2 and trackDistance 0.5, the distance is 3000 * 1.5 / 3 =
                    // 1500.
                    if (Random.value < item.probability && IsListed(item.levelProb, levelId) && IsListed(item.roundProb, round))
                        PlaceItem(path, item, path.length * (round - 1 + item.trackDistance) / roundTotal);
                }
            }
        }
        // One seed is drawn per call and offset by chunk index, so each chunk's generators get a
        // different seed.
        int seed = Random.Range(0, int.MaxValue);
        foreach (TrackChunk chunk in path.chunks)
        {
            foreach (ItemGenerator generator in generators)
            {
                ItemReference[] items = generator.GenerateItems(chunk, seed + chunk.index);
                // A generator may return null to place nothing on a chunk.
                if (items == null) continue;
                // Here trackDistance is a fraction of the whole path, not of a round.
                foreach (ItemReference item in items)
                    PlaceItem(path, item, item.trackDistance * path.length);
            }
        }
    }

    private static bool IsListed(string list, int value)
    {
        // A null or empty list means no restriction. Otherwise the parsed ints must contain the
        // value; a list parsing to 1 and 3 allows rounds 1 and 3 but not round 2.
        return string.IsNullOrEmpty(list) || System.Array.IndexOf(DataVOUtil.GetIntArr(list), value) >= 0;
    }

    /// <summary>
    /// 在赛道起点之后distance米处（加上引用的偏移）用ItemFactory创建道具，登记到所在路段；没有这种道具就不放
    /// </summary>
    private static void PlaceItem(TrackPath path, ItemReference reference, float distance)
    {
        // Measures forward from the first chunk at offset 0, so every distance counts from the
        // track start.
        TrackChunkHitInfo info = path.GetChunkAheadInfo(path.GetChunk(0), 0, distance);
        // Position is the track hit point plus the reference offset. Rotation is the track
        // rotation composed with the reference's own rotation.
        BaseItem item = ItemFactory.Instance.CreateItem(reference.itemId, info.hitPoint + reference.positionOffset, info.hitRotate * reference.trackRotation, reference.scale, reference.lowHide, reference);
        if (!item)
            return;
        if (reference.disableColliders)
            item.DisableColliders();
        else
            item.EnableColliders();
        // Records the index of the chunk the item landed in.
        item.trackCount = info.chunk.index;
        path.GetChunkBehavior(info.chunk).AddItem(item);
    }
}
