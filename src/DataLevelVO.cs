/*
 * Maps one level's XML attributes onto fields. The star values arrive as a single comma-separated
 * string, and StarValue parses them into an int array through DataVOUtil.GetIntArr, caching the
 * result.
 */
using System.Xml.Serialization;
using GameData;

public class DataLevelVO
{
    [XmlAttribute("levelId")]
    public int levelId = 0;
    [XmlAttribute("levelName")]
    public string levelName;
    [XmlAttribute("prefab")]
    public string prefab;
    [XmlAttribute("levelType")]
    public LevelType levelType;
    [XmlAttribute("physical")]
    public int physical = 0;
    [XmlAttribute("levelRoundTotal")]
    public int levelRoundTotal;
    [XmlAttribute("starInfo")]
    public string starInfo;
    [XmlAttribute("starType")]
    public LevelStarType starType;
    [XmlAttribute("starValue")]
    public string tempStarValue;
    /// <summary>
    /// This field is private, so XmlSerializer skips it. It holds the parsed form of tempStarValue.
    /// </summary>
    private int[] tempStarValueArr;

	/// <summary>
	/// The array is parsed on first use and then reused. Once it has elements, later changes to
	/// tempStarValue are not picked up. For example, "1,2,3" gives [1, 2, 3].
	/// </summary>
	public int[] StarValue()
    {
        if (tempStarValueArr == null || tempStarValueArr.Length == 0)
        {
            tempStarValueArr = DataVOUtil.GetIntArr(tempStarValue);
        }
        return tempStarValueArr;
    }

    /// <summary>
    /// This field has no XmlAttribute, so XmlSerializer reads it from a child element instead. It
    /// keeps 运动竞技 when that element is absent.
    /// </summary>
    public LevelGameType gameType = LevelGameType.运动竞技;
    [XmlAttribute("skyInd")]
    public int skyInd;
    [XmlAttribute("mapPointX")]
    public int mapPointX;
    [XmlAttribute("mapPointY")]
    public int mapPointY;
}
