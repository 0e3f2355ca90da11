/*
 * Holds an item id with sprite and atlas names. Create sets the three fields directly from its
 * arguments.
 */
using GameData;

public class DataSynthesisItems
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
