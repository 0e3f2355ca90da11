/*
 * Counts a collected shield on any avatar that picks it up.
 */
using UnityEngine;

public class ItemShield : ItemPickup {
	
	protected override void OnPickedUp(Avatar avatar) {
		avatar.flags.collectedShields++;
		if (avatar.IsPlayer) {
		}
	}
}
