/*
 * Extends DataEquipLevelVO with a weapon's attack and range values, plus position, scale and
 * rotation components read as XML attributes. Three getters build Unity values from these triples
 * each time they are called. GetWeaponPosition and GetWeaponScale return a Vector3, and
 * GetWeaponRotate returns a Quaternion.
 */
using System.Xml.Serialization;
using GameData;
using UnityEngine;

public class DataWeaponLevelVO : DataEquipLevelVO
{
    [XmlAttribute("attack")]
    public int attack = 0;

    [XmlAttribute("rangeW")]
    public float rangeW = 0;

    [XmlAttribute("rangeH")]
    public float rangeH = 0;

    [XmlAttribute("weaponPositionX")]
    public float weaponPositionX = 0;

    [XmlAttribute("weaponPositionY")]
    public float weaponPositionY = 0;

    [XmlAttribute("weaponPositionZ")]
    public float weaponPositionZ = 0;

    public Vector3 GetWeaponPosition()
    {
        return new Vector3(weaponPositionX, weaponPositionY, weaponPositionZ);
    }

    /// <summary>
    /// Scale components default to 1 rather than 0. A row without scale attributes therefore yields
    /// (1, 1, 1), not a zero-size vector.
    /// </summary>
    [XmlAttribute("weaponScaleX")]
    public float weaponScaleX = 1;

    [XmlAttribute("weaponScaleY")]
    public float weaponScaleY = 1;

    [XmlAttribute("weaponScaleZ")]
    public float weaponScaleZ = 1;

    public Vector3 GetWeaponScale()
    {
        return new Vector3(weaponScaleX, weaponScaleY, weaponScaleZ);
    }

    [XmlAttribute("weaponRotateX")]
    public float weaponRotateX = 0;

    [XmlAttribute("weaponRotateY")]
    public float weaponRotateY = 0;

    [XmlAttribute("weaponRotateZ")]
    public float weaponRotateZ = 0;

    public Quaternion GetWeaponRotate()
    {
        // Quaternion.Euler takes the three angles in degrees, so the XML values are read as
        // degrees.
        return Quaternion.Euler(weaponRotateX, weaponRotateY, weaponRotateZ);
    }
}
