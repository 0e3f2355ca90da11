/*
 * Pickup that adds one collected buck, for the player only.
 */
using UnityEngine;

public class ItemBuck : ItemPickup {
	
	protected override void OnPickedUp(Avatar avatar) {
		if (avatar.IsPlayer) {
			avatar.flags.collectedBucks++;
		}
	}
}
