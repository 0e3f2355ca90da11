/*
 * Reads the daily-gift settings for one date id from XML attributes into four item arrays, V0 to
 * V3. Each bound string property hands its text to GetDailyGiftItem in its setter, which splits on
 * '_', ',' and ';' and builds one DataDailyGiftItem per group of four tokens: id, count, sprite
 * name and atlas name.
 */
using System;
using System.Xml.Serialization;

[Serializable]
    public class DataDailyGiftItem
    {
	public int itemId;
	public int count;
    public string spriteName;
    public string atlasName;
	public DataDailyGiftItem CreatItem(int itemIdVal,int countVal,string _spriteName,string _atlasName)
	{
	itemId = itemIdVal;
        count = countVal;
        spriteName = _spriteName;
        atlasName = _atlasName;
        return this;
	}
}
public class DataDailyGiftVO
	{

		/// <summary>
		/// The dateId attribute is stored in the field named id.
		/// </summary>
		[XmlAttribute("dateId")]
		public int id;
		public DataDailyGiftItem[] everyDayGetItemV0;
		[XmlAttribute("everyDayForFreeItemsV0")]
		public string eGetItem
		{
			// Returns an empty string; only the setter carries data into everyDayGetItemV0.
			get { return ""; }
			set { this.everyDayGetItemV0 = GetDailyGiftItem(value); }
		}

		public DataDailyGiftItem[] everyDayGetItemV1;
		[XmlAttribute("everyDayForFreeItemsV1")]
		public string v1GetItem
		{
			get { return ""; }
			set { this.everyDayGetItemV1 = GetDailyGiftItem(value); }
		}

		public DataDailyGiftItem[] everyDayGetItemV2;
		[XmlAttribute("everyDayForFreeItemsV2")]
		public string v2GetItem
		{
			get { return ""; }
			set { this.everyDayGetItemV2 = GetDailyGiftItem(value); }
		}

		public DataDailyGiftItem[] everyDayGetItemV3;
		[XmlAttribute("everyDayForFreeItemsV3")]
		public string v3GetItem
		{
			get { return ""; }
			set { this.everyDayGetItemV3 = GetDailyGiftItem(value); }
		}
	
		public DataDailyGiftItem[] GetDailyGiftItem(string str)
		{
			char[] charArr = new char[] { '_', ',', ';' };
			int length = 4;

			string[] itemStrArr = str.Split(charArr);
			// Example: "3_100_a_b,5_2_c_d" gives 8 tokens and 2 gifts; tokens past the last full
			// group of four are ignored, and a non-numeric id or count makes int.Parse throw.
			int len = itemStrArr.Length / length;
			DataDailyGiftItem[] itemArr = new DataDailyGiftItem[len];
			for (int i = 0; i < len; i++)
			{
			itemArr[i] = new DataDailyGiftItem().CreatItem(int.Parse(itemStrArr[i * length]), int.Parse(itemStrArr[(i * length) + 1]), itemStrArr[(i * length) + 2],itemStrArr[(i * length) + 3]);
			}
			return itemArr;
		}
	}
