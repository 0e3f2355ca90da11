/*
 * An editor placeholder inside an items bundle prefab that keeps one child instance of the item
 * named by itemId. UpdateItem looks up the prefab through ItemFactory and replaces the child only
 * when it is missing or is a different item. When no prefab is found, it removes the child. Each
 * new copy is locked against editing down its whole hierarchy, and the holder object is renamed
 * after the prefab.
 */
using System;
using UnityEngine;

/// <summary>
/// ItemsBundle预制里面的物品
/// </summary>
public class ItemBundleReference : MonoBehaviour
{
    public string itemId;
    public bool optional;
    public bool snapToFloor;

    public void UpdateItem()
    {
        BaseItem prefabItem = ItemFactory.Instance.GetPrefabItem(itemId);
        if (prefabItem)
        {
            BaseItem baseItem = base.GetComponentInChildren<BaseItem>();
            // A child that already has the same itemId is kept, so repeated calls create no
            // duplicates.
            if (!baseItem || baseItem.itemId != prefabItem.itemId)
            {
                this.DestroyItem();
                baseItem = ((GameObject)UnityEngine.Object.Instantiate(prefabItem.gameObject)).GetComponent<BaseItem>();
                baseItem.transform.parent = base.transform;
                baseItem.transform.localPosition = Vector3.zero;
                baseItem.transform.localScale = Vector3.one;
                baseItem.transform.localRotation = Quaternion.identity;
                // This sets only NotEditable, which is not the pair DisableEdition compares
                // against, so the recursive pass that follows still runs on this object.
                baseItem.gameObject.hideFlags = HideFlags.NotEditable;
                DisableEdition(baseItem.gameObject);
                base.gameObject.name = prefabItem.name;
            }
        }
        else
        {
            this.DestroyItem();
        }
    }
    
    public void DestroyItem()
    {
        BaseItem baseItem = base.GetComponentInChildren<BaseItem>();
        if (baseItem)
        {
            UnityEngine.Object.DestroyImmediate(baseItem.gameObject);
        }
    }

    // 禁止编辑: 添加RedirectSelectionEditorBehavior组件
    private static void DisableEdition(GameObject go)
    {
        // An object that already has both flags is skipped together with its whole subtree.
        if (go.hideFlags != (HideFlags.NotEditable | HideFlags.HideInInspector))
        {
            go.hideFlags = HideFlags.NotEditable | HideFlags.HideInInspector;
            if (go.GetComponent<RedirectSelectionEditorBehavior>() == null)
                go.AddComponent<RedirectSelectionEditorBehavior>();

            Transform t = go.transform;
            for (int i = t.childCount - 1; i >= 0; i--)
                DisableEdition(t.GetChild(i).gameObject);
        }
    }
    
}
