/*
 * On a player hit, adds a bird at this item's pose and returns the item to the pool.
 */
using UnityEngine;

public class ItemSiteBird : BaseItem {
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		if (avatar.IsPlayer) {
			BirdManager.Instance.AddBird(transform.position, transform.rotation);
			ReturnToPool();
		}
	}
}
