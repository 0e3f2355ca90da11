/*
 * Hurts a player that hits it and, if the player has an active vehicle, also calls
 * reduceVehicleCDOnHitTrap.
 */
using UnityEngine;

public class ItemCrater : BaseItem {
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		if (avatar.IsPlayer)
		{
			SetHurtLifeHitWall(avatar);

			if (avatar.ActiveVehicle != null)
			{
				avatar.reduceVehicleCDOnHitTrap();
			}
		}
	}
}
