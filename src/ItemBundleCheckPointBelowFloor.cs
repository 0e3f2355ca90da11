/*
 * An editor marker that draws a green sphere of radius 0.5 at its position, whether or not it is
 * selected.
 */
using UnityEngine;

/// <summary>
/// ItemsBundle预制里面的地面占位点
/// </summary>
public class ItemBundleCheckPointBelowFloor : MonoBehaviour
{
    public void OnDrawGizmos()
    {
        this.OnDrawGizmosSelected();
    }

    public void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(base.transform.position, 0.5f);
    }
}
