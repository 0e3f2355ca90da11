/*
 * Holds one entry's item id, count, probability, sprite name and atlas name. Create copies its
 * five arguments into those fields unchanged.
 */
using GameData;

public class DataIntegralLotteryItem
{
    public int itemId;
    public int count;
    public int probability;
    public string spriteName;
    public string atlas;
    public void Create(int _itemId, int _count, int _probability, string _spriteName, string _atlas)
    {
        itemId = _itemId;
        count = _count;
        probability = _probability;
        spriteName = _spriteName;
        atlas = _atlas;
    }
}
