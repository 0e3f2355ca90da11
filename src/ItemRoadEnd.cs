/*
 * Finish-line item that counts laps. Each player or ghost passes once per init or reset, tracked
 * in hitArr by avatarInd+1. A player's pass raises its lap count. Reaching the level's round total
 * ends the versus for the hitting avatar, and the player gets a last-round hint one lap earlier.
 */
using UnityEngine;

public class ItemRoadEnd : BaseItem
{
		private bool[] hitArr;
		
		#region System function
		/// <summary>
		/// Returns whether the slot was already hit, and marks it on the first call.
		/// </summary>
		private bool GetHitBln (int ind)
		{
				if (hitArr [ind]) {
						return true;
				} else {
						hitArr [ind] = true;
						return false;
				}
		}
		
		private void HitInit ()
		{
				// Five slots cover avatarInd -1 to 3; any other index throws
				// IndexOutOfRangeException in GetHitBln.
				hitArr = new bool[5];
		}
		
		protected override void OnInit ()
		{
				base.OnInit ();
				HitInit ();
		}
		
		protected override void OnReset ()
		{
				base.OnReset ();
				HitInit ();
		}
		#endregion

		protected override void OnHitByAvatar (Avatar avatar, Collider collider)
		{
				//hit only once,may two more
				if (avatar.IsPlayer || avatar.IsGhost) {
						if (GetHitBln (avatar.avatarInd + 1)) {
								return;
						}
				}
				HowinLog.Log ("ItemRoadEnd", avatar.name, avatar.flags.levelRoundCount, LevelMgr.instance.currLevelVO.levelRoundTotal);
				if (avatar.IsPlayer) {
						avatar.flags.levelRoundCount++;
				}
				int roundTotal = LevelMgr.instance.currLevelVO.levelRoundTotal;
				// The count compared here comes from CharHelper.GetAvatarFlags(), not from the
				// hitting avatar, so a ghost's hit also ends its race once that count has reached
				// the total.
				if (CharHelper.GetAvatarFlags ().levelRoundCount >= roundTotal) {
						//为了结算及时显示，提前赋值
						avatar.SetVersusEnd ();
				}
				if (avatar.IsPlayer && roundTotal > 1) {
						// With a total of 3, the hint shows on the pass that makes the count 2.
						if (avatar.flags.levelRoundCount == roundTotal - 1) {//最后一圈提示
								PortMgr.portUI.GameViewShowLastRound ();
						}
				}
		}
}
