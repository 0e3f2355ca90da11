/*
 * Loads the item table once from a text asset, deserializing an XML list of Item whose root
 * element is "item". It then overlays each entry with its saved count and level from encrypted
 * prefs, which default to 0 and 1. The lazily created singleton keeps one Item per id in a
 * dictionary. Every count or level change writes back to prefs and flushes PlayerPrefs at once,
 * and count changes also dispatch an ItemCountChangeEvent. Callers get the shared Item objects
 * from GetItem, or objects built by the item's Clone with a chosen level and count.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 背包：道具表来自Resources/Config/item，数量和等级存在加密存档里，数量变化时派发ItemCountChangeEvent
/// </summary>
public class ItemManager
{
    private static ItemManager mInstance;
    public static ItemManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ItemManager();
            }
            return mInstance;
        }
    }

    private Dictionary<int, Item> itemDic = new Dictionary<int, Item>();

    private ItemManager()
    {
        TextAsset asset = Resources.Load("Config/item") as TextAsset;
        XmlSerializer serializer = new XmlSerializer(typeof(List<Item>), new XmlRootAttribute("item"));
        foreach (Item item in (List<Item>)serializer.Deserialize(new StringReader(asset.text)))
        {
            item.Count = HowinEncryptPlayerPrefs.Load("ItemCount" + item.itemId, 0);
            item.Level = HowinEncryptPlayerPrefs.Load("ItemLevel" + item.itemId, 1);
            // A later table entry with the same itemId overwrites an earlier one instead of
            // throwing.
            itemDic[item.itemId] = item;
        }
    }

    public Item GetItem(int itemId)
    {
        Item item;
        itemDic.TryGetValue(itemId, out item);
        // An unknown id gives null. AddItem, UseItem, the upgrade methods and CloneItem use the
        // result without a check, so they need an id that is in the table.
        return item;
    }

    public Item GetItem(ItemID itemId)
    {
        return GetItem((int)itemId);
    }

    public void AddItem(int itemId, int num)
    {
        Item item = GetItem(itemId);
        // A negative num subtracts, and UseItem relies on this to spend.
        item.Count += num;
        HowinEncryptPlayerPrefs.Save("ItemCount" + itemId, item.Count);
        PlayerPrefs.Save();
        GameEventDispatcher.dispatchEvent(this, new ItemCountChangeEvent((ItemID)itemId, item.Count));
    }

    public bool UseItem(int itemId, int num)
    {
        Item item = GetItem(itemId);
        // Spends only when the full amount is there. With Count 3 and num 5 it returns false and
        // nothing changes; with Count 5 and num 5 the count becomes 0 and the event fires.
        if (item.Count < num)
        {
            return false;
        }
        AddItem(itemId, -num);
        return true;
    }

    public void UpgradeItem(int itemId, int addLevel)
    {
        UpgradeItemTo(itemId, GetItem(itemId).Level + addLevel);
    }

    public void UpgradeItemTo(int itemId, int level)
    {
        GetItem(itemId).Level = level;
        HowinEncryptPlayerPrefs.Save("ItemLevel" + itemId, level);
        PlayerPrefs.Save();
    }

    public Item CloneItem(int itemId, int count)
    {
        // The level defaults to 1.
        return GetItem(itemId).Clone(1, count);
    }

    public Item CloneItem(int itemId, int level, int count)
    {
        return GetItem(itemId).Clone(level, count);
    }
}
