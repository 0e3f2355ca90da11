using UnityEngine;

/// <summary>
/// 商店列表Item数据
/// </summary>
public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Public, so Unity serializes it; it stays zero until set.
    /// </summary>
    public int Count;       //购买的数量
}
