/*
 * Extends DataEquipVO with role, snowboard, weaponBase and classLevel integers read from XML
 * attributes, each defaulting to 0.
 */
using System.Xml.Serialization;
using GameData;

public class DataWeaponVO : DataEquipVO
{
	[XmlAttribute("role")]
	public int role = 0;
	[XmlAttribute("snowboard")]
	public int snowboard = 0;
	[XmlAttribute("weaponBase")]
	public int weaponBase = 0;

	[XmlAttribute("classLevel")]
	public int classLevel = 0;
}
