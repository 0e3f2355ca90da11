/*
 * Extends DataEquipLevelVO with a life value that defaults to 1, plus three float speed-versus
 * parameters read from XML attributes.
 */
using System.Xml.Serialization;
using GameData;

public class DataRoleLevelVO:DataEquipLevelVO
{
	[XmlAttribute("life")]
	public int life = 1;

    // 速度对抗时速度相关参数
    [XmlAttribute("speedVersusStartAdd")]
    public float SpeedVersusStartAdd = 0;

    [XmlAttribute("speedVersusStartTime")]
    public float SpeedVersusStartTime = 0;

    [XmlAttribute("speedVersusStartAcc")]
    public float SpeedVersusStartAcc = 0;
}
