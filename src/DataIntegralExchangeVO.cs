/*
 * Holds one integral-exchange record read from XML attributes: item id, count, integral amount,
 * model and animation names.
 */
using System.Xml.Serialization;

public class DataIntegralExchangeVO
{
	[XmlAttribute("itemId")]
	public int itemId;
	
	[XmlAttribute("count")]
	public int count;
	
	[XmlAttribute("integral")]
	public int integral;
	
	[XmlAttribute("model")]
	public string model;
	
	[XmlAttribute("aniName")]
	public string aniName;

}
