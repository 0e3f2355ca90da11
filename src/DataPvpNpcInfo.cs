/*
 * Maps one NPC info row from XML. On first request, GetNpcItem expands its npc string into
 * DataPvpNpcInfoItem pairs of euqipId and attributeId, then caches them for later calls.
 */
using System;
using System.Xml.Serialization;
using GameData;

public class DataPvpNpcInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("averageSpeed")]
    public int averageSpeed;
    [XmlAttribute("probability")]
    public int probability;
    [XmlAttribute("npc")]
    public string npc;
    [XmlAttribute("dsc")]
    public string dsc;

    private DataPvpNpcInfoItem[] pvpNpcInfoList;

    /// <summary>
    /// This follows the same scheme as the speed list: '_' and ',' both split, and tokens are
    /// parsed two at a time as integers. So "3_7,4_8" gives (3, 7) and (4, 8), and an odd trailing
    /// token is ignored. npc must be non-null.
    /// </summary>
    public DataPvpNpcInfoItem[] GetNpcItem()
    {
        if (pvpNpcInfoList != null) return pvpNpcInfoList;

        char[] splitChar = new char[] { '_',',' };
        int splitCount = 2;

        string[] parameter = npc.Split(splitChar);
        int itemCount = parameter.Length / splitCount;
        pvpNpcInfoList = new DataPvpNpcInfoItem[itemCount];

        for(int i = 0;i < itemCount;i++)
        { 
           DataPvpNpcInfoItem item = new DataPvpNpcInfoItem();
           item.CreatItem(int.Parse(parameter[i * splitCount]), int.Parse(parameter[i * splitCount+1]));
           pvpNpcInfoList[i] = item;
        }

        return pvpNpcInfoList;
    }
}

/// <summary>
/// One euqipId and attributeId pair produced by GetNpcItem.
/// </summary>
[Serializable]
public class DataPvpNpcInfoItem
{
    public int euqipId;
    public int attributeId;

    public void CreatItem(int _euqipId, int _attributeId)
    {
        euqipId = _euqipId;
        attributeId = _attributeId;
    }
}
