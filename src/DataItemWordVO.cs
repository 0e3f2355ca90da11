/*
 * XML-serializable record that pairs an item id with a words string, both read from attributes.
 */
using System.Xml.Serialization;
using GameData;

public class DataItemWordVO
{
    [XmlAttribute("itemId")]
    public int itemId;
    [XmlAttribute("words")]
    public string words;
}
