/*
 * Creates level items by string id. CreateItem first tries a pooled instance and otherwise clones
 * the registered prefab. It then places and activates the item, applies level-data parameters when
 * a reference is given, and calls Init last. ItemPool keeps returned items deactivated in one
 * stack per id and hands back the most recent first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具工厂：按道具id取道具预制件，创建时优先用池里收回的实例
/// </summary>
public class ItemFactory
{
    private static ItemFactory factory = new ItemFactory();

    public static ItemFactory Instance
    {
        get { return factory; }
    }

    private Dictionary<string, BaseItem> prefabs = new Dictionary<string, BaseItem>();

    /// <summary>
    /// 登记一种道具的预制件
    /// </summary>
    public void RegisterPrefab(string itemId, BaseItem prefab)
    {
        // The prefab's itemId is overwritten with the registration id, and registering the same id
        // again replaces the earlier prefab.
        prefab.itemId = itemId;
        prefabs[itemId] = prefab;
    }

    public BaseItem GetPrefabItem(string itemId)
    {
        BaseItem prefab;
        if (itemId != null && prefabs.TryGetValue(itemId, out prefab))
        {
            return prefab;
        }
        return null;
    }

    /// <summary>
    /// 创建道具放在指定位置；未知的id返回null。关卡数据的引用（reference）的参数和可编辑变换在初始化前载入
    /// </summary>
    public BaseItem CreateItem(string itemId, Vector3 position, Quaternion rotation, Vector3 scale, bool isLowHide, ItemReference reference = null)
    {
        BaseItem item = ItemPool.Instance.GetInstance(itemId);
        if (item == null)
        {
            BaseItem prefab = GetPrefabItem(itemId);
            if (prefab == null)
            {
                // An unknown id with nothing pooled returns null before anything is positioned or
                // activated.
                return null;
            }
            item = ((GameObject)Object.Instantiate(prefab.gameObject)).GetComponent<BaseItem>();
            item.itemId = itemId;
        }
        item.transform.position = position;
        item.transform.rotation = rotation;
        item.transform.localScale = scale;
        // Activation comes before parameters load and before Init, so both run on an active
        // object.
        item.gameObject.SetActive(true);
        if (reference != null)
        {
            // 池里取出的道具先恢复默认参数
            item.LoadDefaultParameters();
            // Empty parameter text skips loading and keeps the defaults just restored.
            if (!string.IsNullOrEmpty(reference.parameters))
            {
                DataSerializer.Load(reference.parameters, item);
            }
            item.LoadEditableTransforms(reference.editableTransforms);
        }
        item.Init();
        return item;
    }
}

/// <summary>
/// 道具池：收回的道具隐藏起来，按id再取出
/// </summary>
public class ItemPool
{
    private static ItemPool pool = new ItemPool();

    public static ItemPool Instance
    {
        get { return pool; }
    }

    private Dictionary<string, Stack<BaseItem>> freeItems = new Dictionary<string, Stack<BaseItem>>();

    public void ReturnInstance(BaseItem item)
    {
        Stack<BaseItem> stack;
        // An item with a null id is pooled under the empty string, and GetInstance never looks up
        // a null id.
        if (!freeItems.TryGetValue(item.itemId ?? "", out stack))
        {
            stack = new Stack<BaseItem>();
            freeItems[item.itemId ?? ""] = stack;
        }
        item.gameObject.SetActive(false);
        stack.Push(item);
    }

    public BaseItem GetInstance(string itemId)
    {
        Stack<BaseItem> stack;
        while (itemId != null && freeItems.TryGetValue(itemId, out stack) && stack.Count > 0)
        {
            BaseItem item = stack.Pop();
            // An entry that compares equal to null, such as a destroyed Unity object, is dropped
            // and the next one is tried.
            if (item != null)
            {
                item.RemovedFromPool();
                return item;
            }
        }
        return null;
    }
}
