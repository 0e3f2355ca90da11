/*
 * On a player hit, tells the game view UI to switch to this item's road direction, ByPlayer by
 * default; other avatars are ignored.
 */
using UnityEngine;

public class ItemRoadDirection : BaseItem
{
		public override void Serialize (DataSerializer dataSerializer)
		{
				base.Serialize (dataSerializer);
				//start Serialization code
				dataSerializer.Serialize<RoadDirectionType> ("roadDirection", ref roadDirection);
				//end Serialization code
		}

		[DataSerializable]
		private RoadDirectionType roadDirection = RoadDirectionType.ByPlayer;

		protected override void OnHitByAvatar (Avatar avatar, Collider collider)
		{
				if (avatar.IsPlayer) {
						PortMgr.portUI.GameViewSetRoadDirection (roadDirection);
				}
		}
}
