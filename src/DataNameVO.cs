/*
 * XML-serializable pair of name parts, read from the firstName and secondName attributes.
 */
using System.Xml.Serialization;
using GameData;

public class DataNameVO
{
    [XmlAttribute("firstName")]
    public string firstName;
    [XmlAttribute("secondName")]
    public string secondName;
}
