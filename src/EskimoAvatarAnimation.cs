/*
 * Adds an optional forward flip to the avatar's double jump. Each frame it rotates the avatar
 * model about its local X axis toward 360 degrees, and the flip finishes even after the
 * double-jump state ends. When it completes, or on re-initialization mid-flip, the avatar
 * transform is reset.
 */
using UnityEngine;

public class EskimoAvatarAnimation : AvatarAnimation {

	public float doubleJumpRotationSpeed = 900;
	
	public bool animateDoubleJump;
	
	private float doubleJumpRotation;
	private bool wasDoubleJumping;
	
	// Use this for initialization
	public override void  Initialize() {
		base.Initialize();
		
		// Clears a flip that was still running when the animation was re-initialized.
		if (wasDoubleJumping) {
			avatar.ResetAvatarTransform();
			wasDoubleJumping = false;
			doubleJumpRotation = 0;
		}
	}
	
	public override void UpdateAnimation() {
		if (!avatarAnimator.gameObject.activeInHierarchy) return;
		
		ActionCode avatarState = avatar.avatarStateMachine.GetCurrentState();
		if (avatar.Alive) {
			if (animateDoubleJump) UpdateDoubleJumpAnimation(avatarState);
		}
		
	}
	
	private void UpdateDoubleJumpAnimation(ActionCode avatarState) {
		if (avatarState == ActionCode.AvatarDoubleJumping) {
			// The first double-jump frame only marks the flip as started; rotation begins on the
			// next frame.
			if (!wasDoubleJumping) {
				wasDoubleJumping = true;
			} else {
				doubleJumpRotation = Mathf.MoveTowards(doubleJumpRotation, 360, Time.deltaTime * doubleJumpRotationSpeed);
				avatarGameObjectTransform.localRotation = avatar.avatarGameObjectDefaultRotation * Quaternion.AngleAxis(doubleJumpRotation, Vector3.right);
			}
		} else {
			if (wasDoubleJumping) {
				// Finishes the flip after leaving the state. At 900 degrees per second a full turn
				// takes 0.4 seconds.
				doubleJumpRotation = Mathf.MoveTowards(doubleJumpRotation, 360, Time.deltaTime * doubleJumpRotationSpeed);
				if (doubleJumpRotation == 360) {
					wasDoubleJumping = false;
					doubleJumpRotation = 0;
					avatar.ResetAvatarTransform();
				} else {
					avatarGameObjectTransform.localRotation = avatar.avatarGameObjectDefaultRotation * Quaternion.AngleAxis(doubleJumpRotation, Vector3.right);
				}
			}
		}
	}
}
