/*
 * Stores the point of the latest avatar collision; each new contact overwrites the previous one.
 */
using UnityEngine;

/// <summary>
/// 可以磨轨的滑轨，记录角色最后一次撞上的位置
/// </summary>
public class RailNew : MonoBehaviour
{
    [HideInInspector]
    public Vector3 lastContactPoint;

    public void OnCollisionEnterWithAvatar(Vector3 point)
    {
        lastContactPoint = point;
    }
}
