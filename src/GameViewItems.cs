/*
 * Holds UI references for two race widgets: an NPC life bar, whose transform and GameObject fields
 * are hidden in the Inspector, and a collectible row of icon and count.
 */
using UnityEngine;

/// <summary>
/// NPC头顶的血条
/// </summary>
public class GameViewAvatarLifeItem : MonoBehaviour
{
    public UISprite pro;
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public GameObject gameObj;
}

/// <summary>
/// 收集物的一行：图标和数量
/// </summary>
public class GameViewCollectItem : MonoBehaviour
{
    public UISprite iconSpr;
    public UINum countLab;
}
