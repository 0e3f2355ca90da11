using UnityEngine;

public class PlayerAvatarAnimationTestReaperClose : AvatarAnimation 
{
	public Animator headAnimator;
	
	/// <summary>
	/// Countdown timer: the terror face shows at 3 or below, the reaperClose flag at 4 or below,
	/// and the timer rewinds to 6 after going below 0.
	/// </summary>
	float t = 0;
	
	public override void UpdateAnimation()
	{
		UpdateReaperClose();		
	}

	void UpdateReaperClose()
	{
		t -= Time.deltaTime;

		// Starting from 0, the first frame goes below 0 and is set to 6, so the timer loops on a
		// six-second cycle, with the reaperClose flag on for the last four seconds of each cycle.
		if (t <= 4)
        {
            if (t <= 3)
            {
                headAnimator.SetBool("terror", true);
                headAnimator.SetInteger("randomTerror", 1);
                headAnimator.SetInteger("randomNormal", -1);
            }
            avatarAnimator.SetBool("reaperClose", true);
            if (t < 0) t = 6;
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
