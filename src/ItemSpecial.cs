/*
 * In the editor, draws a thin dark red 4×4 square just below the item when isDrawFloor is set.
 */
using UnityEngine;

public class ItemSpecial : BaseItem
{
    private void OnDrawGizmos()
    {
        if (isDrawFloor)
        {
            Gizmos.color = new Color32(160,0,0,200);
            Gizmos.DrawCube(transform.position - new Vector3(0, 0.01f, 0), new Vector3(4, 0.02f, 4));
        }
    }
}
