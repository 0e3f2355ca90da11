/*
 * One push entry read from XML attributes: a level, the game site it belongs to (the same enum
 * GetPushOpend switches on), a play-count check type, and an action type with two string
 * arguments.
 */
using System.Xml.Serialization;

public class DataPushVO
{
	
    
	[XmlAttribute ("id")]
	public int id;
    
	[XmlAttribute ("levelId")]
	public int levelId;
    
	[XmlAttribute ("gameSite")]
	public DataPushGameSite gameSite = DataPushGameSite.空的;
    
	[XmlAttribute ("playTimesType")]
	public DataPushPlayTimesType playType = DataPushPlayTimesType.不检测;
    
	[XmlAttribute ("actionType")]
	public DataPushActionType actionType = DataPushActionType.空的;
    
	[XmlAttribute ("action1")]
	public string action1 = "";
    
	[XmlAttribute ("action2")]
	public string action2 = "";
    
	
}
