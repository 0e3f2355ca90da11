/*
 * Fires the water-skip event when the last chunk found below the avatar is water and the avatar
 * sits in a thin band around that chunk's path plane.
 */
using UnityEngine;
using Code_Common;

public class EvnWaterSkip : IEvent
{
	public EvnWaterSkip()
		:base(EventCode.EVN_WATER_SKIP){
	}
	
	public override bool Check ()
	{
		return IsCloseToWaterSkippingDistance();
	}

	private bool IsCloseToWaterSkippingDistance(){
		TrackChunkHitInfo hitInfo = physics.lastChunkBelowHitInfo;
		// The plane distance must lie strictly between -0.5 and 0.2, so 0.1 passes and 0.3 fails,
		// and the sideways offset must stay inside the waypoint half width. The vehicle test
		// passes with no vehicle, a vehicle that allows jumping, or one without fuel.
		return hitInfo.chunk != null && hitInfo.chunk.trackMeshGenerator.type == TrackMeshGeneratorType.Water
			&& hitInfo.pathPlaneDistance < 0.2f && hitInfo.pathPlaneDistance > -0.5f
				&& Mathf.Abs(hitInfo.pathTangetDistance) < hitInfo.waypoint.halfWidth
					&& (!(avatar.ActiveVehicle != null && !avatar.ActiveVehicle.allowJumping)
						|| !avatar.ActiveVehicle.HasFuel);
	}
}
