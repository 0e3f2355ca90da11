/*
 * One row of the item config table, read by XmlSerializer from XML attributes. Count and Level are
 * ignored by XML and hold the player's state, and Level starts at 1.
 */
using System.Xml.Serialization;

/// <summary>
/// 道具：道具表(Config/item)的一行，加上玩家拥有的数量和等级
/// </summary>
public class Item
{
    [XmlAttribute("id")]
    public int itemId;
    [XmlAttribute("name")]
    public string name = "";
    [XmlAttribute("tag")]
    public string tag;
    [XmlAttribute("spriteName")]
    public string spriteName = "";
    [XmlAttribute("price")]
    public int price;
    [XmlAttribute("quality")]
    public int quality;

    [XmlIgnore]
    public int Count;
    [XmlIgnore]
    public int Level = 1;

    public Item Clone(int level, int count)
    {
        // MemberwiseClone copies every field, so the clone shares the config strings and differs
        // only in Level and Count.
        Item item = (Item)MemberwiseClone();
        item.Level = level;
        item.Count = count;
        return item;
    }
}
