/*
 * Maps one NPC attribute row from XML. On first request, GetSpeedList expands the speedList string
 * into DataPvpNpcAttributeItem pairs of distanceFromPlayer and speedTimes, then caches them for
 * later calls.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

public class DataPvpNpcAttribute
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("speedList")]
    public string speedList;
    [XmlAttribute("speedMax")]
    public int speedMax;
    [XmlAttribute("acceleration")]
    public int acceleration;
    [XmlAttribute("maxLife")]
    public int maxLife;
    [XmlAttribute("attackValue")]
    public int attackValue;
    [XmlAttribute("attackWidth")]
    public int attackWidth;
    [XmlAttribute("attackLength")]
    public int attackLength;
    [XmlAttribute("dsc")]
    public string dsc;

    private DataPvpNpcAttributeItem[] npcAttList;

    /// <summary>
    /// speedList must be non-null. '_' and ',' both act as separators, and tokens are taken two at
    /// a time, so "10_1.5,20_2" gives (10, 1.5) and (20, 2).
    /// </summary>
    public DataPvpNpcAttributeItem[] GetSpeedList()
    {
        // The array is built only once; every later call returns this same instance.
        if (npcAttList != null) return npcAttList;

        char[] splitChar = new char[] { '_',',' };
        int splitCount = 2;

        string[] parameter = speedList.Split(splitChar);
        // Integer division drops an unpaired last token: 5 tokens give 2 items, and the fifth is
        // ignored.
        int itemCount = parameter.Length / splitCount;
        npcAttList = new DataPvpNpcAttributeItem[itemCount];

        for(int i = 0;i < itemCount;i++)
        { 
           DataPvpNpcAttributeItem item = new DataPvpNpcAttributeItem();
           // The table writes decimals with '.', whatever the device's culture.
           item.CreatItem(float.Parse(parameter[i * splitCount], CultureInfo.InvariantCulture), float.Parse(parameter[i * splitCount+1], CultureInfo.InvariantCulture));
           npcAttList[i] = item;
        }

        return npcAttList;
    }
}



/// <summary>
/// One distanceFromPlayer and speedTimes pair produced by GetSpeedList.
/// </summary>
[Serializable]
public class DataPvpNpcAttributeItem
{
    public float distanceFromPlayer;
    public float speedTimes;

    public void CreatItem(float _distanceFromPlayer, float _speedTimes)
    {
        distanceFromPlayer = _distanceFromPlayer;
        speedTimes = _speedTimes;
    }
}
