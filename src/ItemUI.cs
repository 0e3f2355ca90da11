using System;
using UnityEngine;

/// <summary>
/// Plain data for one reward shown in the lottery display; atlasName must be one of the names
/// LotteryItem knows, or no atlas is set.
/// </summary>
[Serializable]
public class ItemUI {
    /// <summary> 物品id </summary>
    public int itemId;
    /// <summary> 数量 </summary>
    public int count;
    /// <summary> 图标名字 </summary>
    public string spriteName;
    /// <summary> 图集名字 </summary>
    public string atlasName;
    public string tag;

    public ItemUI( int itemid,int count,string _spriteName, string _atlasName ) {
        this.itemId = itemid;
        this.count = count;
        this.spriteName = _spriteName;
        this.atlasName = _atlasName;
    }
}
