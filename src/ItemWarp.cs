/*
 * Moves itself by spawnOffset on init. A player that hits it gets a warp using the avatar's
 * early-start duration and speed.
 */
using UnityEngine;

public class ItemWarp : BaseItem {
	
	public Vector3 spawnOffset;
	
	protected override void OnInit()
	{
		base.OnInit();
		
		trans.position += spawnOffset;
    }
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		if (avatar.IsPlayer) {
			avatar.flags.WarpHit(avatar.attributes.EarlyStartDuration,avatar.attributes.EarlyStartSpeed,false);
		}
	}
}
