/*
 * Maps one XML row of attributes onto role, snowboard and weapon ids, each paired with a level,
 * plus vip and dsc values. It has no behaviour of its own.
 */
using System.Xml.Serialization;

public class DataPvpNpcEquip
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("role")]
    public int role;
    [XmlAttribute("roleLevel")]
    public int roleLevel;
    [XmlAttribute("snowboard")]
    public int snowboard;
    [XmlAttribute("snowboardLevel")]
    public int snowboardLevel;
    [XmlAttribute("weapon")]
    public int weapon;
    [XmlAttribute("weaponLevel")]
    public int weaponLevel;
    [XmlAttribute("vip")]
    public int vip;
    [XmlAttribute("dsc")]
    public string dsc;
}
