/*
 * XML-serializable record that reads an integer id and a data string from attributes.
 */
using System.Xml.Serialization;
using GameData;

public class DataItemDataVO
{
    [XmlAttribute("id")]
    public int id = 0;
    [XmlAttribute("data")]
    public string data = "";
}
