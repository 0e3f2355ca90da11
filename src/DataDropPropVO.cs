/*
 * Reads per-level drop settings from XML attributes into four arrays of DataDropPropItem, one for
 * normal and one for each of vip1 to vip3. Each bound string property fills its array in its
 * setter through GetDropItem, which reads fixed groups of ten tokens: id, percent, a min and max
 * count for each of one, two and three stars, then sprite and atlas names.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class DataDropPropItem
{
    public int itemId;
    public int percent;
    public int star1CountMin;
    public int star1countMax;
    public int star2CountMin;
    public int star2countMax;
    public int star3CountMin;
    public int star3countMax;
    public string spriteName;
    public string atlasName;
    /// <summary>
    /// Arguments map in order onto the ten fields, and the instance is returned for chaining.
    /// </summary>
    public DataDropPropItem CreatItem(int itemIdVal, int percentVal, int star1CountMinVal, int star1CountmaxVal, int star2CountMinVal, int star2CountmaxVal, int star3CountMinVal, int star3CountmaxVal, string _spriteName, string _atlasName)
    {
        itemId = itemIdVal;
        percent = percentVal;
        star1CountMin = star1CountMinVal;
        star1countMax = star1CountmaxVal;
        star2CountMin = star2CountMinVal;
        star2countMax = star2CountmaxVal;
        star3CountMin = star3CountMinVal;
        star3countMax = star3CountmaxVal;
        spriteName = _spriteName;
        atlasName = _atlasName;
        return this;
    }
}
public class DataDropPropVO
{

    [XmlAttribute("levelId")]
    public int levelId;
    public DataDropPropItem[] normal;
    /// <summary>
    /// The normal attribute is bound through the property named tempVIP3 and fills normal.
    /// </summary>
    [XmlAttribute("normal")]
    public string tempVIP3
    {
        get { return ""; }
        set { this.normal = GetDropItem(value); }
    }

    public DataDropPropItem[] vip1;
    [XmlAttribute("vip1")]
    public string tempVip1
    {
        get { return ""; }
        set { this.vip1 = GetDropItem(value); }
    }

    public DataDropPropItem[] vip2;
    [XmlAttribute("vip2")]
    public string tempVip2
    {
        get { return ""; }
        set { this.vip2 = GetDropItem(value); }
    }

    public DataDropPropItem[] vip3;
    [XmlAttribute("vip3")]
    public string tempVip3
    {
        get { return ""; }
        set { this.vip3 = GetDropItem(value); }
    }

    public DataDropPropItem[] GetDropItem(string str)
    {
        // Only ',' and ';' separate tokens here, unlike the sibling parsers, so '_' may appear
        // inside sprite and atlas names.
        char[] charArr = new char[] { ',', ';' };
        int length = 10;

        string[] itemStrArr = str.Split(charArr);
        // Example: "1,30,1,2,2,3,3,5,s,a" is one item; a token count not divisible by ten drops
        // the trailing tokens, and a non-numeric token in the first eight slots makes int.Parse
        // throw.
        int len = itemStrArr.Length / length;
        DataDropPropItem[] itemArr = new DataDropPropItem[len];
        for (int i = 0; i < len; i++)
        {
            itemArr[i] = new DataDropPropItem().CreatItem(int.Parse(itemStrArr[i * length]), int.Parse(itemStrArr[(i * length) + 1]), int.Parse(itemStrArr[(i * length) + 2]), int.Parse(itemStrArr[(i * length) + 3]), int.Parse(itemStrArr[(i * length) + 4]), int.Parse(itemStrArr[(i * length) + 5]), int.Parse(itemStrArr[(i * length) + 6]), int.Parse(itemStrArr[(i * length) + 7]), itemStrArr[(i * length) + 8], itemStrArr[(i * length) + 9]);
        }
        return itemArr;
    }
}
