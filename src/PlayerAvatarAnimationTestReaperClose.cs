/*
 * Test animation that loops the reaper-close reaction on a timer, without reading any game state.
 * It sets bools and integers on the body and head animators in three phases: normal, reaper close,
 * and reaper close with terror on the face.
 */
using UnityEngine;

public class PlayerAvatarAnimationTestReaperClose : AvatarAnimation 
{
	public Animator headAnimator;
	
	float reaperTimer = 0;
	
	public override void UpdateAnimation()
	{
		UpdateReaperClose();		
	}

	void UpdateReaperClose()
	{
		// The timer starts at 0, so the first frame goes straight to terror and sets the timer to
		// 6. After that, 6 down to 4 is normal, 4 down to 3 shows reaperClose only, and 3 down to
		// 0 adds terror before the next reset.
		reaperTimer -= Time.deltaTime;

		if (reaperTimer <= 4)
        {
            if (reaperTimer <= 3)
            {
                headAnimator.SetBool("terror", true);
                headAnimator.SetInteger("randomTerror", 1);
                headAnimator.SetInteger("randomNormal", -1);
            }
            avatarAnimator.SetBool("reaperClose", true);
            if (reaperTimer < 0) reaperTimer = 6;
        }
        else
        {
            headAnimator.SetBool("terror", false);
            headAnimator.SetInteger("randomTerror", -1);
            headAnimator.SetInteger("randomNormal", 0);
            avatarAnimator.SetBool("reaperClose", false);
        }
	}
}
