/*
 * Holds one result entry: item id, count, probability, position, sprite name and atlas name.
 * Create copies its six arguments into these fields in that order.
 */
using GameData;

public class DataSynthesisItemsFinish
{
    public int itemId;
    public int count;
    public int probability;
    public int position;
    public string spriteName;
    public string atlas;
    public void Create(int _itemId, int _count, int _probablility, int _position, string _spriteName, string _atlas)
    {
        itemId = _itemId;
        count = _count;
        probability = _probablility;
        position = _position;
        spriteName = _spriteName;
        atlas = _atlas;
    }
}
