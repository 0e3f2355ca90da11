/*
 * Holds an item id with a sprite name and an atlas name. Create sets all three fields from its
 * arguments.
 */
using GameData;

public class DataIntegralLotteryShowItem
{
    public int itemId;
    public string spriteName;
    public string atlas;
    public void Create(int _itemId, string _spriteName, string _atlas)
    {
        itemId = _itemId;
        spriteName = _spriteName;
        atlas = _atlas;
    }
}
