/*
 * Extends DataEquipVO with role and weapon ids read from XML attributes.
 */
using System.Xml.Serialization;
using GameData;

public class DataSnowboardVO : DataEquipVO
{
	[XmlAttribute("role")]
	public int role = 0;
	[XmlAttribute("weapon")]
	public int weapon = 0;
}
