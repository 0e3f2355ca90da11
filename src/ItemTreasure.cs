/*
 * Player pickup that adds its skullies count, tagged with skullyLocation.
 */
using UnityEngine;

public class ItemTreasure : ItemPickup {
	
	public int skullies = 10;
	public PickupLocationType skullyLocation;
	
	protected override void OnPickedUp(Avatar avatar) {
		if (avatar.IsPlayer) {
			avatar.AddSkullies(skullies, skullyLocation);
		}
	}
}
