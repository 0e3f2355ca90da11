/*
 * Adds fuel to the player's nitro on pickup and clamps the total to 0–100, so 90 plus 25 gives
 * 100.
 */
using UnityEngine;

public class ItemNitro : ItemPickup {
	
	public float fuel = 25;
	
	protected override void OnPickedUp(Avatar avatar) {
		if (avatar.IsPlayer) {
			avatar.flags.nitroFuel += fuel;
			avatar.flags.nitroFuel = Mathf.Clamp(avatar.flags.nitroFuel, 0, 100);
		}
	}
}
