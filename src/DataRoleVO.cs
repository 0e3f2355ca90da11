/*
 * Extends DataEquipVO with snowboard and weapon ids read from XML attributes.
 */
using System.Xml.Serialization;
using GameData;

public class DataRoleVO : DataEquipVO
{
	[XmlAttribute("snowboard")]
	public int snowboard = 0;
	[XmlAttribute("weapon")]
	public int weapon = 0;
}
