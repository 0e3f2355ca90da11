/*
 * Extends DataEquipLevelVO with float tuning values read from XML attributes. These cover engine
 * multipliers, acceleration, avatar and view speed limits, several rotation speeds and a collider
 * distance. Every field stays 0 when its attribute is missing.
 */
using System.Xml.Serialization;
using GameData;

public class DataSnowboardLevelVO : DataEquipLevelVO
{
    [XmlAttribute("engineSpeedMul")]
    public float engineSpeedMul = 0;

    [XmlAttribute("engineAccMul")]
    public float engineAccMul = 0;

	[XmlAttribute("acceleration")]
	public float Acceleration = 0;

	[XmlAttribute("avatarSpeedMax")]
	public float avatarSpeedMax = 0;                                     //头像图片最大速度

	[XmlAttribute("avatarSpeedMin")]
	public float avatarSpeedMin = 0;                                     //头像图片最小速度

	[XmlAttribute("viewSpeedMax")]
	public float viewSpeedMax = 0;                                       //界面图片最大速度

    [XmlAttribute("inputRotationSpeed")]
    public float InputRotationSpeed = 0;

    [XmlAttribute("avatarRotationSpeed")]
    public float AvatarRotationSpeed = 0;

    [XmlAttribute("inputAvatarRotationSpeed")]
    public float InputAvatarRotationSpeed = 0;

    [XmlAttribute("maxAvatarFloorRotation")]
    public float MaxAvatarFloorRotation = 0;

    /// <summary>
    /// These two attribute names start with an uppercase R, unlike the others. XmlSerializer
    /// matches attribute names case-sensitively, so the XML must spell them exactly this way.
    /// </summary>
    [XmlAttribute("RoadRotationSpeed0")]
    public float RoadRotationSpeed0 = 0;

    [XmlAttribute("RoadRotationSpeed1")]
    public float RoadRotationSpeed1 = 0;

	[XmlAttribute("colliderDistance")]
	public float colliderDistance = 0;                                  //客户端 滑板碰撞体可探测距离
}
