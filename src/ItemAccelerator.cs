/*
 * A boost pad that acts only on a player avatar, handing the avatar's flags its duration,
 * multipliers and the pad's own rotation for optional reorientation; other avatars pass without
 * effect.
 */
using UnityEngine;

public class ItemAccelerator : BaseItem {
	
	public float duration = 5.0f;
	public float velocityMultiplier = 2.0f;
	public float accelerationMultiplier = 2.0f;
    public float gravityMultiplier = 1f;
	public bool reorientAvatar = false;
	
	protected override void OnInit() {
		transform.localScale = Vector3.one;
	}
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		if (avatar is PlayerAvatar)
			avatar.flags.AcceleratorHit(duration, velocityMultiplier, accelerationMultiplier, gravityMultiplier, reorientAvatar, transform.rotation);
	}
}
