/*
 * Maps a synthesis row from XML and expands two of its strings into typed arrays on first request,
 * caching each array. GetSynthesisItems reads triples of id, sprite and atlas. GetFinishItems
 * reads groups of six: id, count, probability, position, sprite and atlas. Both methods treat '_'
 * and ',' as equal separators.
 */
using System;
using System.Xml.Serialization;
using GameData;

public class DataSynthesisVO
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("finishItemId")]
    public string finishItemId;
    /// <summary>
    /// The XML attribute is spelled Synthesis with a capital S, while the field is lowercase.
    /// </summary>
    [XmlAttribute("Synthesis")]
    public string synthesis;
    [XmlAttribute("isDefault")]
    public int isDefault;

    private DataSynthesisItems[] itemsSynthesisList;
    private DataSynthesisItemsFinish[] itemsFinish;

    public DataSynthesisItems[] GetSynthesisItems()
    {
        if (itemsSynthesisList != null) return itemsSynthesisList;

        char[] splitChar = new char[] { '_', ',' };
        int splitCount = 3;

        // Sprite and atlas names must not contain '_' or ','. Those characters would split too,
        // shifting every later field out of its slot.
        string[] parameter = synthesis.Split(splitChar);
        // For example, "5_iconA_atlasA,6_iconB_atlasB" yields two items. Any tokens left over that
        // do not fill a whole triple are dropped.
        int itemCount = parameter.Length / splitCount;
        itemsSynthesisList = new DataSynthesisItems[itemCount];

        for (int i = 0; i < itemCount; i++)
        {
            DataSynthesisItems item = new DataSynthesisItems();
            item.Create(int.Parse(parameter[i * splitCount]), parameter[i * splitCount + 1], parameter[i * splitCount + 2]);
            itemsSynthesisList[i] = item;
        }

        return itemsSynthesisList;
    }

    public DataSynthesisItemsFinish[] GetFinishItems()
    {
        if (itemsFinish != null) return itemsFinish;

        char[] splitChar = new char[] { '_', ',' };
        int splitCount = 6;

        string[] parameter = finishItemId.Split(splitChar);
        // For example, "101_2_50_0_icon_atlas" yields one entry: id 101, count 2, probability 50,
        // position 0.
        int itemCount = parameter.Length / splitCount;
        itemsFinish = new DataSynthesisItemsFinish[itemCount];

        for (int i = 0; i < itemCount; i++)
        {
            DataSynthesisItemsFinish item = new DataSynthesisItemsFinish();
            item.Create(int.Parse(parameter[i * splitCount]), int.Parse(parameter[i * splitCount + 1]),
                int.Parse(parameter[i * splitCount + 2]), int.Parse(parameter[i * splitCount + 3]),
                parameter[i * splitCount + 4], parameter[i * splitCount + 5]);
            itemsFinish[i] = item;
        }

        return itemsFinish;
    }
}
