/*
 * Pickup that calls SetLife, for the player only.
 */
using UnityEngine;

public class ItemLife : ItemPickup
{
    protected override void OnPickedUp(Avatar avatar)
    {
        if (avatar.IsPlayer)
        {
            SetLife(avatar);
        }
    }
}
