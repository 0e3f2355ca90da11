/*
 * Deactivates itself when a player avatar enters it, then calls PortalEnterHit.
 */
using UnityEngine;

public class ItemPortalIntro : BaseItem {
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		if (avatar is PlayerAvatar) {
			gameObject.SetActive(false);
			avatar.flags.PortalEnterHit();
		}
	}
}
