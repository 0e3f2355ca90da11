/// <summary>
/// Holds cup settings: DataCupVO gives a level range and three cup values, and DataCupLevelVO keeps
/// its reward items as one string that GetCupItem parses on demand into DataCupLevelItemVO records
/// of four tokens each (id, count, sprite, atlas), split on '_', ',' or ';'.
/// </summary>
public class DataCupLevelItemVO
{
	public DataCupLevelItemVO CreatItem(int itemIdVal,int countVal,string _spriteName,string _atlasName)
	{
		itemId = itemIdVal;
		count = countVal;
		itemSpriteName = _spriteName;
		itemSpriteAtlas = _atlasName;
		return this;
	}
	public int itemId = 0;
	public int count = 0;

	public string itemSpriteName = "";
	public string itemSpriteAtlas = "";
}
public class DataCupLevelVO
{


	
	public string items;
	private DataCupLevelItemVO[] itemList;
	public DataCupLevelItemVO[] GetCupItem()
	{
		// The parsed array is cached, but an empty result does not count as cached, so a string
		// with fewer than four tokens is split again on every call.
		if(itemList != null && itemList.Length > 0) return itemList;
		int length = 4;
		string[] itemStrArr = items.Split(new char[]{'_',',',';'});
		int len = itemStrArr.Length / length;
		DataCupLevelItemVO[] itemArr = new DataCupLevelItemVO[len];
		for(int i = 0; i < len; i++)
		{
			itemArr[i] = new DataCupLevelItemVO().CreatItem(int.Parse(itemStrArr[i * length]),int.Parse(itemStrArr[(i * length) + 1]),itemStrArr[(i * length) + 2],itemStrArr[(i * length) + 3]);
		}
		itemList = itemArr;
		return itemList;
	}
	
	public int id = 1;
	public string cupIcon = "";
    public int starCount = 1;
	
}
  
public  class DataCupVO
{
	public int id = 0;
	public string name = "奖杯";
    public int startLevel = 1;
	public int endLevel = 5;

	public int cup1 = 1;
	public int cup2 = 1;
	public int cup3 = 1;
}
