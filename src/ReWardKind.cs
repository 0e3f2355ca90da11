using System;
using UnityEngine;


/// <summary> 显示类型物品 </summary>
[Serializable]
public class ReWardKind {
    /// <summary> 种类 </summary>
    public RewardKindType kind;
    /// <summary> 数量 </summary>
    public int count;
}
