/*
 * On a player hit, sets the avatar's shift rotation. NONE clears it to zero. The other types set
 * an angle proportional to engine speed, capped at shiftRotMax and negated for LEFT.
 */
using UnityEngine;

public class ItemPlayerShift : BaseItem
{
		public override void Serialize (DataSerializer dataSerializer)
		{
				base.Serialize (dataSerializer);
				//start Serialization code
				dataSerializer.Serialize<ItemPlayerShiftType> ("type", ref type);
				dataSerializer.Serialize ("shiftRotSpeedMul", ref shiftRotSpeedMul);
				dataSerializer.Serialize ("shiftRotMax", ref shiftRotMax);
				//end Serialization code
		}
		[DataSerializable]
		private ItemPlayerShiftType type = ItemPlayerShiftType.NONE;
		[DataSerializable]
		private float shiftRotSpeedMul = 0.2f;
		[DataSerializable]
		private float shiftRotMax = 30f;
		
		protected override void OnHitByAvatar (Avatar avatar, Collider collider)
		{
				if (avatar.IsPlayer) {
						if (type == ItemPlayerShiftType.NONE) {
								avatar.flags.SetShiftRot (0);
						} else {
								// With engine speed 100 and multiplier 0.2 the angle is 20, below
								// the cap of 30; speed 200 would give 40, which is capped to 30.
								float angle = Mathf.Min (shiftRotMax, avatar.physics.GetEngineSpeed () * shiftRotSpeedMul);
								if (type == ItemPlayerShiftType.LEFT) {
										angle = -angle;
								}
								avatar.flags.SetShiftRot (angle);
						}
				}
		}
}
