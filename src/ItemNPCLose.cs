/*
 * Ends the versus race for one ghost: when the ghost whose avatarInd equals this item's avatarInd
 * hits it, the item turns its colliders off and calls SetVersusEnd on that ghost. Non-ghost hits
 * and other ghosts do nothing.
 */
using UnityEngine;

public class ItemNPCLose : BaseItem
{
		public override void Serialize (DataSerializer dataSerializer)
		{
				base.Serialize (dataSerializer);
				//start Serialization code
				dataSerializer.Serialize ("avatarInd", ref avatarInd);
				//end Serialization code
		}

		[DataSerializable]
		private int avatarInd = 0;

		protected override void OnHitByAvatar (Avatar avatar, Collider collider)
		{
				if (avatar.IsGhost) {
						if ((avatar as GhostAvatar).avatarInd == avatarInd) {
								DisableColliders (false);
								avatar.SetVersusEnd ();
						}
				}
		}
}
