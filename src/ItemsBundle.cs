/*
 * Lets designers edit a bundle's items and below-floor check points as child proxy objects in the
 * scene, then write them back into the serialized arrays. CreateProxies builds one child per array
 * entry. Moving those children in the editor changes their transforms, and UpdateAndRemoveProxies
 * copies the local transforms back into the arrays and destroys the children. The two calls are
 * meant to be used as a pair, since the arrays only change when proxies are folded back. The gizmo
 * methods draw the spawner check sphere and the sidewall clearance rectangle around the bundle.
 */
using System;
using UnityEngine;

/// <summary>
/// 项目包
/// </summary>
public class ItemsBundle : MonoBehaviour
{
    // ItemsBundle预制的设计步骤: 1.给该脚本的"添加物品"按钮下的数组进行赋值 2.再用Unity4自带的复制预制体功能进行复制预制即可
    //(注意路线: MenuEdit/Duplicate 或 快捷键"Ctrl+D")
    // 自定义iTemsBundle里面的物品坐标点:
    // 因为看不见二级物品的, 所以需要另外加Proxies, 而Script控制坐标和目标点也更加方面
    // 当策划想让二级物品显示在视野内, 然后鼠标去移动它的坐标就可以看到二级物体被改变了位置和状态
    // 当点击"游戏运行"时, 所有的Proxies全部消失, 而Item的位置和自身属性还是原来被改变的(即使是其中一个Item的边关也遵照同样方式)

    public ItemBundleReferenceData[] items;
    /// <summary>
    /// Positions are local to the bundle's transform, matching the localPosition that the
    /// floor-point proxies are created with and read back from.
    /// </summary>
    public Vector3[] checkPointsBelowFloor;
    /// <summary>
    /// Added to the world position without applying rotation or scale, so the sphere does not turn
    /// with the bundle.
    /// </summary>
    public Vector3 spanwerCheckOffset;
    public float spanwerCheckRadius = 1f;
    /// <summary>
    /// Half the width of the drawn clearance rectangle.
    /// </summary>
    public float minSidewallDistance = 2f;
    /// <summary>
    /// Created on first draw and reused on later gizmo passes.
    /// </summary>
    private ItemsBundleEditor gameEditor;

    public void OnDrawGizmos()
    {
        // Forwarding here draws the gizmos even when the bundle is not selected.
        this.OnDrawGizmosSelected();
    }

    /// <summary>
    /// Proxies exist when any reference or floor-point child is present.
    /// </summary>
    public bool HasProxies()
    {
        return base.GetComponentsInChildren<ItemBundleReference>().Length > 0 || base.GetComponentsInChildren<ItemBundleCheckPointBelowFloor>().Length > 0;
    }

    public void CreateProxies()
    {
        // Existing proxies are folded back into the arrays and destroyed first, so calling twice
        // does not create duplicates.
        if (base.GetComponentsInChildren<ItemBundleReference>().Length > 0)
        {
            this.UpdateItemBundleReferences(true);
        }
        if (base.GetComponentsInChildren<ItemBundleCheckPointBelowFloor>().Length > 0)
        {
            this.UpdateCheckPointsBelowFloor(true);
        }
        // Proxies are built from the arrays only after any existing proxies are folded back, so
        // edits made to those proxies are kept.
        foreach (ItemBundleReferenceData itemReference in items)
        {
            this.AddItemReferenceProxy(itemReference);
        }
        foreach (Vector3 position in checkPointsBelowFloor)
        {
            this.AddPointBelowFloorProxy(position);
        }
    }

    public void AddItemReferenceProxy(ItemBundleReferenceData itemReference)
    {
        GameObject proxy = new GameObject();
        // The parent is set before the local values, so position, scale and rotation are relative
        // to the bundle, the same space UpdateItemBundleReferences reads back.
        proxy.transform.parent = base.transform;
        proxy.transform.localPosition = itemReference.position;
        proxy.transform.localScale = itemReference.scale;
        proxy.transform.localRotation = itemReference.rotation;
        ItemBundleReference itemBundleReference = proxy.AddComponent<ItemBundleReference>();
        itemBundleReference.itemId = itemReference.itemId;
        itemBundleReference.snapToFloor = itemReference.snapToFloor;
        itemBundleReference.optional = itemReference.optional;
        // Called last, so it sees the item id and flags already copied in.
        itemBundleReference.UpdateItem();
    }

    public void AddPointBelowFloorProxy(Vector3 position)
    {
        GameObject proxy = new GameObject();
        // The name is only a label; the proxies are found again by their component type.
        proxy.name = "PointBelowFloor";
        proxy.transform.parent = base.transform;
        proxy.transform.localScale = Vector3.one;
        proxy.transform.localRotation = Quaternion.identity;
        proxy.transform.localPosition = position;
        proxy.AddComponent<ItemBundleCheckPointBelowFloor>();
    }

    public void UpdateAndRemoveProxies()
    {
        // Folds items back first and then floor points; each rebuilds and clears its own array
        // independently.
        this.UpdateItemBundleReferences(true);
        this.UpdateCheckPointsBelowFloor(true);
    }

    public void OnDrawGizmosSelected()
    {
        // A radius of zero or less hides the spawner check sphere.
        if (this.spanwerCheckRadius > 0f)
        {
            Gizmos.color = Color.cyan;
            Gizmos.DrawWireSphere(base.transform.position + this.spanwerCheckOffset, this.spanwerCheckRadius);
        }
        // Sidewall clearance shown as a rectangle 2·minSidewallDistance wide by 4 units deep; with
        // the default 2 that is 4 × 4.
        Vector3[] rectangle = new Vector3[]
                                      {
                                          base.transform.position - Vector3.right * this.minSidewallDistance - Vector3.forward * 2f, 
                                          base.transform.position + Vector3.right * this.minSidewallDistance - Vector3.forward * 2f, 
                                          base.transform.position + Vector3.right * this.minSidewallDistance + Vector3.forward * 2f, 
                                          base.transform.position - Vector3.right * this.minSidewallDistance + Vector3.forward * 2f
                                      };

        if (this.gameEditor == null)
        {
            this.gameEditor = new ItemsBundleEditor();
        }
        // White fill at 20% alpha with an opaque black outline. The corners use world axes, so the
        // rectangle ignores the bundle's rotation and scale.
        this.gameEditor.DrawSolidRectangleWithOutline(rectangle, new Color(1f, 1f, 1f, 0.2f), new Color(0f, 0f, 0f, 1f));
    }

    private void UpdateItemBundleReferences(bool removeAfter)
    {
        // The array is filled in the order the children are found, so item order can change when
        // proxies are reordered in the hierarchy.
        ItemBundleReference[] references = base.GetComponentsInChildren<ItemBundleReference>();
        // The array is rebuilt from the current children, so with no proxies it becomes empty and
        // the stored items are lost.
        this.items = new ItemBundleReferenceData[references.Length];
        for (int i = 0; i < references.Length; i++)
        {
            this.items[i] = new ItemBundleReferenceData();
            this.items[i].itemId = references[i].itemId;
            this.items[i].optional = references[i].optional;
            this.items[i].snapToFloor = references[i].snapToFloor;
            this.items[i].position = references[i].transform.localPosition;
            this.items[i].rotation = references[i].transform.localRotation;
            this.items[i].scale = references[i].transform.localScale;
        }
        if (removeAfter)
        {
            foreach (ItemBundleReference itemBundleReference in references)
            {
                // DestroyImmediate removes the proxies at once, so a later GetComponentsInChildren
                // call no longer finds them.
                UnityEngine.Object.DestroyImmediate(itemBundleReference.gameObject);
            }
        }
    }

    private void UpdateCheckPointsBelowFloor(bool removeAfter)
    {
        ItemBundleCheckPointBelowFloor[] checkPoints = base.GetComponentsInChildren<ItemBundleCheckPointBelowFloor>();
        // Same rule as items: no floor proxies clears every stored point.
        this.checkPointsBelowFloor = new Vector3[checkPoints.Length];
        for (int i = 0; i < checkPoints.Length; i++)
        {
            // Only the position is stored; any rotation or scale given to a floor-point proxy is
            // dropped.
            this.checkPointsBelowFloor[i] = checkPoints[i].transform.localPosition;
        }
        if (removeAfter)
        {
            foreach (ItemBundleCheckPointBelowFloor itemBundleCheckPointBelowFloor in checkPoints)
            {
                UnityEngine.Object.DestroyImmediate(itemBundleCheckPointBelowFloor.gameObject);
            }
        }
    }
}
