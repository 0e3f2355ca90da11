/*
 * XML-serializable row linking an id to an item id, price, count and description. Each field keeps
 * its initializer value when its attribute is absent.
 */
using System.Xml.Serialization;
using GameData;

public class DataPropBuyVO
{
    [XmlAttribute("id")]
    public int id = 0;
    [XmlAttribute("itemId")]
    public int itemId = 0;
    [XmlAttribute("price")]
    public int price = 0;
    [XmlAttribute("count")]
    public int count = 0;
    [XmlAttribute("desc")]
    public string desc = "";
}
