/*
 * Turns card-prop reward settings read from XML attributes into arrays of DataCardPropItem. Each
 * string property bound to an attribute fills its array in its setter by calling GetDropItem, so
 * an array holds data only after its attribute has been assigned. GetDropItem splits on '_', ','
 * and ';' alike and reads fixed groups of five tokens: id, count, percent, sprite name and atlas
 * name.
 */
using System;
using System.Xml.Serialization;

[Serializable]
    public class DataCardPropItem
    {
	public int itemId;
	public int count;
	public int percent;
    public string spriteName;
    public string atlasName;
	/// <summary>
	/// Fills all five fields and returns the same instance, so it can be chained right after new.
	/// </summary>
	public DataCardPropItem CreatItem(int itemIdVal,int countVal,int percentVal,string _spriteName,string _atlasName)
	{
	itemId = itemIdVal;
        count = countVal;
        percent = percentVal;
        spriteName = _spriteName;
        atlasName = _atlasName;
        return this;
	}
}

public class DataCardPropVO
{

	[XmlAttribute("gameLevel")]
	public int gameLevel;
    public DataCardPropItem[] mustGetItem;
    [XmlAttribute("mustGetItem")]
    public string mGetItem
    {
        // Returns an empty string; only the setter carries data, filling mustGetItem.
        get { return ""; }
        set { this.mustGetItem = GetDropItem(value); }
    }

    public DataCardPropItem[] choseGetItem;
    [XmlAttribute("chooseGetItem")]
    public string choGetItem
    {
        get { return "";  }
        set { this.choseGetItem = GetDropItem(value); }
    }

    public DataCardPropItem[] firstGetItem;
    [XmlAttribute("firstGetItem")]
    public string firstChoGetItem
    {
        get { return ""; }
        set { this.firstGetItem = GetDropItem(value); }
    }

    public DataCardPropItem[] GetDropItem(string str)
    {
        char[] charArr = new char[] { '_', ',', ';' };
        int length = 5;

        string[] itemStrArr = str.Split(charArr);
        // Whole groups only: "1_5_50_a_b;2_1_10_c_d" gives 10 tokens and 2 items, leftover tokens
        // are dropped, and an empty string gives one token and an empty array.
        int len = itemStrArr.Length / length;
        DataCardPropItem[] itemArr = new DataCardPropItem[len];
        for (int i = 0; i < len; i++)
        {
            itemArr[i] = new DataCardPropItem().CreatItem(int.Parse(itemStrArr[i * length]), int.Parse(itemStrArr[(i * length) + 1]), int.Parse(itemStrArr[(i * length) + 2]), itemStrArr[(i * length) + 3], itemStrArr[(i * length) + 4]);
        }
        return itemArr;
    }
}
