using UnityEngine;

/// <summary>
/// Spawner that also credits the player with one skully tagged SpawnerSkully on collection.
/// </summary>
public class ItemSpawnerSkully : ItemSpawner {
	
	protected override void OnPickedUp(Avatar avatar) {
		base.OnPickedUp(avatar);
		if (avatar.IsPlayer)
			ItemSkully.OnSkullyPickedUpByPlayer(avatar, PickupLocationType.SpawnerSkully);
	}
}
