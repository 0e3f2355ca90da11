/*
 * Describes equipment loaded from XML attributes. DataEquipLevelVO holds the display data of one
 * equipment level, such as fight value, price, star count, two attribute lines, an optional skill
 * and composite text. DataEquipVO holds the item itself, five level ids and a fragments string
 * that GetFragments turns into a cached int array.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class DataEquipLevelVO : System.Object
{
    [XmlAttribute("fightValue")]
    public int fightValue;

	[XmlAttribute("id")]
	public int id = 0;
	
	[XmlAttribute("price")]
	public int price = 0;
	
	[XmlAttribute("viewStarCount")]
	public int starCount = 0;



    [XmlAttribute("viewAtt1CountShort")]
    public int viewAtt1CountShort = 0;

    /// <summary>
    /// Several attribute names differ from their field names (viewAtt1Count to att1Count,
    /// viewAtt2Count to Att2Count, viewAtt1NumRea2 to viewAtt1NumReal2, viewStarCount to
    /// starCount); the XML must use the attribute names.
    /// </summary>
    [XmlAttribute("viewAtt1Count")]
    public int att1Count = 0;

    [XmlAttribute("viewAtt1Name")]
    public string viewAtt1Name = "";

    [XmlAttribute("viewAtt1NumReal")]
    public bool viewAtt1NumReal = false;

    [XmlAttribute("viewAtt1Num")]
    public int viewAtt1Num = 0;

    [XmlAttribute("viewAtt2CountShort")]
    public int viewAtt2CountShort = 0;

    [XmlAttribute("viewAtt2Count")]
    public int Att2Count = 0;



    [XmlAttribute("viewAtt2Name")]
    public string viewAtt2Name = "";

    [XmlAttribute("viewAtt1NumRea2")]
    public bool viewAtt1NumReal2 = false;

    [XmlAttribute("viewAtt2Num")]
    public int viewAtt2Num = 0;
	
	[XmlAttribute("viewHasSkill")]
	public bool viewHasSkill = false;
	
	[XmlAttribute("viewSkillIcon")]
	public string viewSkillIcon = "";

	
	[XmlAttribute("viewSkillName")]
	public string viewSkillName = "";
	
	[XmlAttribute("viewSkillCD")]
	public int viewSkillCD = 0;

	
	[XmlAttribute("viewCompositeName")]
	public string viewCompositeName = "";
	
	[XmlAttribute("viewCompositeInfo")]
	public string viewCompositeInfo = "";

	[XmlAttribute("skillCDAdd")]
	public float skillCDAdd = 0;
}
public class DataEquipVO
{

	
	[XmlAttribute("id")]
	public int id = 0;
	
	[XmlAttribute("name")]
	public string name = "";
	
	[XmlAttribute("icon")]
	public string icon = "";
	
	[XmlAttribute("prefab")]
	public string prefab = "";
	
	[XmlAttribute("order")]
	public int order = 0;
	
	[XmlAttribute("quality")]
	public int quality;
	
	[XmlAttribute("level1Id")]
	public int level1Id = 0;
	
	[XmlAttribute("level2Id")]
	public int level2Id = 0;
	
	[XmlAttribute("level3Id")]
	public int level3Id = 0;
	
	[XmlAttribute("level4Id")]
	public int level4Id = 0;
	
	[XmlAttribute("level5Id")]
	public int level5Id = 0;
	
	[XmlAttribute("gift")]
	public string gift;
	
	[XmlAttribute("cornerSpriteName")]
	public string cornerSpriteName;
	
	[XmlAttribute("fragments")]
	public string fragmentStr;
	
	/// <summary>
	/// Filled by the first GetFragments call; later calls return this same array.
	/// </summary>
	private int[] fragmentsList;
	
	[XmlAttribute("UIAniDefault")]
	public string UIAniDefault;
	
	/// <summary>
	/// 获得碎片列表
	/// </summary>
	/// <returns>碎片列表</returns>
	public int[] GetFragments()
	{
		if(fragmentsList != null) return fragmentsList;
		System.Collections.Generic.List<int> list = new List<int>();
		// Every token must be an integer: "3_5,7" becomes {3, 5, 7}, while an empty fragmentStr
		// yields one empty token that int.Parse rejects.
		string[] tempStrList = fragmentStr.Split(new char[]{',','_',';'});
		foreach (string temps in tempStrList)
		{
			list.Add(int.Parse(temps));
		}
		fragmentsList = new int[list.Count];
		for (int i = 0; i < list.Count; i++) 
		{
			fragmentsList[i] = list[i];
		}
		return fragmentsList;
	}

}
