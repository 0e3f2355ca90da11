/*
 * Applies a road speed list string to chosen ghost avatars during one specific lap. ghostIndStr
 * lists ghost indices and is parsed once in OnInit. On a hit in the matching round, Ghost mode
 * hands speedStr to a hitting ghost whose index is listed. Player mode, on a player hit, pushes
 * speedStr to every listed ghost through GhostManager.
 */
using UnityEngine;

public class ItemNPCSpeedChange : BaseItem
{
    private int[] ghostIndArr;
    public override void Serialize (DataSerializer dataSerializer)
		{
				base.Serialize (dataSerializer);
				//start Serialization code
				dataSerializer.Serialize ("ghostIndStr", ref ghostIndStr);
				dataSerializer.Serialize ("speedStr", ref speedStr);
				dataSerializer.Serialize<ItemRoadHitType> ("hitType", ref hitType);
				dataSerializer.Serialize ("round", ref round);
				//end Serialization code
		}

		[DataSerializable]
		private string ghostIndStr="0";
		[DataSerializable]
		private string speedStr="0";
		[DataSerializable]
		private ItemRoadHitType hitType=ItemRoadHitType.Ghost;
		[DataSerializable]
		private int round=1;
		
		protected override void OnInit ()
		{
				base.OnInit ();
				ghostIndArr = GetStrInd (ghostIndStr);
		}

		protected override void OnHitByAvatar (Avatar avatar, Collider collider)
		{
				HowinLog.Log ("----", avatar.name, CharHelper.GetAvatarFlags ().levelRoundCount, round, ghostIndStr, speedStr);
				// round counts from 1, compared against levelRoundCount+1, so round 1 matches
				// while levelRoundCount is still 0.
				if (CharHelper.GetAvatarFlags ().levelRoundCount + 1 == round) {
						if (hitType == ItemRoadHitType.Ghost) {
								if (avatar.IsGhost) {
										for (int i = 0; i < ghostIndArr.Length; i++) {
												GhostAvatar ghost = (GhostAvatar)avatar;
												if (ghostIndArr [i] == ghost.avatarInd) {
														ghost.SetRoadSpeedList (speedStr);
														break;
												}
										}
								}
						} else if (hitType == ItemRoadHitType.Player) {
								if (avatar.IsPlayer) {
										SetGhostSpeed ();
								}
						}
				}
		}
		
		private void SetGhostSpeed ()
		{
				for (int i = 0; i < ghostIndArr.Length; i++) {
						GhostManager.Instance.GetAvatar (ghostIndArr [i]).SetRoadSpeedList(speedStr);
				}
		}
    
    private int[] GetStrInd (string str)
    {
        // Both ';' and ',' separate entries, so "0;2,3" gives {0,2,3}. int.Parse throws on any
        // empty or non-numeric entry, for example one left by a trailing separator.
        string[] arrInd = str.Split (';', ',');
        int[] intInd = new int[arrInd.Length];
        for (int i = 0; i < arrInd.Length; i++) {
            intInd [i] = int.Parse (arrInd [i]);
        }
        return intInd;
    }
}
