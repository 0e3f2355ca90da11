/// <summary>
/// Holds one integral-lottery entry read from XML attributes and parses its two strings on demand.
/// GetItems splits itemStr on '_' and ',' into groups of five tokens (three integers, then two
/// strings) for DataIntegralLotteryItem.Create, and GetShowItem splits showItemStr into groups of
/// three (an integer and two strings). Both cache their array on the first call, so later changes
/// to the strings are not seen.
/// </summary>
public class DataIntegralLottery
{
	[System.Xml.Serialization.XmlAttribute("id")]
	public int id;

	[System.Xml.Serialization.XmlAttribute("item")]
	public string itemStr;
	private DataIntegralLotteryItem[] items;
	
	[System.Xml.Serialization.XmlAttribute("showItem")]
	public string showItemStr;
	private DataIntegralLotteryShowItem[] showItems;
		
	public DataIntegralLotteryItem[] GetItems()
	{
		// Any non-null array, including an empty one, counts as cached.
		if(items != null) return items;
		System.Collections.Generic.List<DataIntegralLotteryItem> list = new System.Collections.Generic.List<DataIntegralLotteryItem>();
		string[] tempStrList = itemStr.Split(new char[]{'_',','});
		int length = 5;//数据字段长度
		// Example: "1_2_3_a_b,4_5_6_c_d" gives 10 tokens and 2 items; ';' is not a separator here,
		// so it stays inside a token.
		int len = tempStrList.Length / length;
		for (int i = 0; i < len; i++) 
		{
			DataIntegralLotteryItem item = new DataIntegralLotteryItem();
			item.Create(
				int.Parse(tempStrList[i * length]),
				int.Parse(tempStrList[i * length + 1]),
				int.Parse(tempStrList[i * length + 2]),
				tempStrList[i * length + 3],
				tempStrList[i * length + 4]);
			list.Add(item);
		}
		items = new DataIntegralLotteryItem[list.Count];
		for (int i = 0; i < items.Length; i++) 
		{
			items[i] = new DataIntegralLotteryItem();
			items[i] = list[i];
		}
		return items;
	}
	
	public DataIntegralLotteryShowItem[] GetShowItem()
	{
		if(showItems != null) return showItems;
		System.Collections.Generic.List<DataIntegralLotteryShowItem> list = new System.Collections.Generic.List<DataIntegralLotteryShowItem>();
		string[] tempStrList = showItemStr.Split(new char[]{'_',','});
		// Three tokens per show item, so "7_a_b" gives one entry with 7 as its integer.
		int length = 3;//数据字段长度
		int len = tempStrList.Length / length;
		for (int i = 0; i < len; i++) 
		{
			DataIntegralLotteryShowItem showItem = new DataIntegralLotteryShowItem();
			showItem.Create(
				int.Parse(tempStrList[i * length]),
				tempStrList[i * length + 1],
				tempStrList[i * length + 2]);
			list.Add(showItem);
		}
		showItems = new DataIntegralLotteryShowItem[list.Count];
		for (int i = 0; i < showItems.Length; i++) 
		{
			showItems[i] = new DataIntegralLotteryShowItem();
			showItems[i] = list[i];
		}
		return showItems;
	}
}
