/*
 * Ghost animation rules: a level end counts as a win when the ghost's rank number is lower than
 * the player's, and the hit type is 2.
 */
using UnityEngine;

public class GhostAvatarAnimation : PlayerAvatarAnimationBase {
	protected override bool GetLevelEndWin ()
	{
		AvatarFlags playerAvatarFlags = CharHelper.GetAvatarFlags();
		return avatar.flags.rankingCurr < playerAvatarFlags.rankingCurr;
	}
	protected override int GetAvatarHitType ()
	{
		return 2;
	}
}
