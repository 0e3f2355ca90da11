/*
 * XML row pairing an item id with a level id, both read from attributes.
 */
using System.Xml.Serialization;
using GameData;

public class FindFragmentLevelInfoVO
{
    [XmlAttribute("itemId")]
    public int itemId;
    [XmlAttribute("levelId")]
    public int levelId;
}
