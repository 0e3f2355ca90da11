using UnityEngine;

/// <summary>
/// Spawner that also plays the throttled points sound when the player collects it.
/// </summary>
public class ItemSpawnerPoints : ItemSpawner {

    public int points = 100;	

	protected override void OnPickedUp(Avatar avatar) {
		base.OnPickedUp(avatar);
		if (avatar.IsPlayer)
			ItemPoints.OnPointsPickedUpByPlayer(points);
	}
}
