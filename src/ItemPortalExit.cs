/*
 * Invisible portal exit. Its renderers are switched off in Awake, except in the editor outside
 * play mode. A player avatar hitting it calls PortalExitHit.
 */
using UnityEngine;

public class ItemPortalExit : BaseItem {
	
	public bool hideRenderersWhilePlaying = true;
	
	public override void Awake() {
		base.Awake();
		if (hideRenderersWhilePlaying && (!Application.isEditor || Application.isPlaying)) {
			Renderer[] renderers = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in renderers)
				r.enabled = false;
		}
	}
	
	protected override void OnHitByAvatar(Avatar avatar, Collider collider) {
		if (avatar is PlayerAvatar) {
			avatar.flags.PortalExitHit();
		}
	}
}
