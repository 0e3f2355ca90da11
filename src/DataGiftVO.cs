/*
 * Reads a purchasable gift row from XML attributes. Setting the giftItems attribute runs
 * GetGiftItem at once, which turns the text into DataGiftItem entries kept in getGiftItem.
 */
using System;
using System.Xml.Serialization;

[Serializable]
    public class DataGiftItem
    {
	public int itemId;
	public int count;
    public string spriteName;
    public string atlasName;
	/// <summary>
	/// Fills this instance in place and returns it, so it can be chained onto new.
	/// </summary>
	public DataGiftItem CreatItem(int itemIdVal,int countVal,string _spriteName,string _atlasName)
	{
	itemId = itemIdVal;
        count = countVal;
        spriteName = _spriteName;
        atlasName = _atlasName;
        return this;
	}
}
/// <summary>
/// Purchasable gift. giftItems is parsed into getGiftItem when the attribute is set.
/// </summary>
public class DataGiftVO
	{
		[XmlAttribute("giftId")]
		public int id;
		[XmlAttribute("priceId")]
		public int priceId;
		[XmlAttribute("priceTxt")]
		public string priceTxt;
		public DataGiftItem[] getGiftItem;
		[XmlAttribute("giftItems")]
		public string gGetItem
		{
			// The getter returns "", so re-serializing writes an empty giftItems attribute; only
			// the parsed array is kept.
			get { return ""; }
			set { this.getGiftItem = GetGiftItem(value); }
		}
		[XmlAttribute("priceTxtFree")]
		public string priceTxtFree;
	
		/// <summary>
		/// Entries take 4 fields split on '_', ',' or ';'. Any partial tail is dropped.
		/// </summary>
		public DataGiftItem[] GetGiftItem(string str)
		{
			char[] charArr = new char[] { '_',',',';'};
			int length = 4;
			
			string[] itemStrArr = str.Split(charArr);
			// Example: "5_3_s_a_7" splits into 5 fields, so 5 / 4 gives 1 item.
			int len = itemStrArr.Length / length;
			DataGiftItem[] itemArr = new DataGiftItem[len];
			for(int i = 0;i < len; i++)
			{
			// A non-numeric id or count makes int.Parse throw FormatException.
			itemArr[i] = new DataGiftItem().CreatItem(int.Parse(itemStrArr[i * length]),int.Parse(itemStrArr[(i * length) + 1]),itemStrArr[(i * length) + 2],itemStrArr[(i * length) + 3]);
			}
			return itemArr;
		}
	}
