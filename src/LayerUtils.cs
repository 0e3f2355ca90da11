/*
 * Sets a transform's layer and, by recursing depth-first through its children, the layer of its
 * whole hierarchy.
 */
using UnityEngine;

/// <summary>
/// 层工具
/// </summary>
public static class LayerUtils
{
    public static void SetLayerRecursively(Transform trans, int layer)
    {
        trans.gameObject.layer = layer;
        foreach (Transform child in trans)
        {
            SetLayerRecursively(child, layer);
        }
    }
}
