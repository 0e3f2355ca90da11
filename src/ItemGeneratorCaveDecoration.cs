/*
 * Produces pairs of "tree" item references on both edges of a track chunk, spaced by
 * lightsDistance, either only at interpolated waypoints or at evenly sampled distances along the
 * chunk. The result is built in the static items list shared by all ItemGenerator subclasses: it
 * is cleared first and then copied to an array, so each call's array stands on its own. Nothing
 * here reads rnd, so the output depends only on the chunk and the serialized fields.
 */
using UnityEngine;

/// <summary>
/// Places few trees along the top and bottom "borders" of the level.
/// </summary>
public class ItemGeneratorCaveDecoration : ItemGenerator
{
	#region serialized attributes
	[DataSerializable]
	public bool addLights;
	[DataSerializable]
	public float lightsDistance=20;
	[DataSerializable]
	public bool addLightsAtWaypointsOnly=true;
	#endregion

	public ItemGeneratorCaveDecoration() : base(ItemGeneratorType.CaveDecoration){}

	/// <summary>
	/// Generic serialization.
	/// </summary>	
	public override void Serialize(DataSerializer dataSerializer)
	{
		base.Serialize(dataSerializer);
		//start Serialization code
				dataSerializer.Serialize("addLights", ref addLights);
		dataSerializer.Serialize("lightsDistance", ref lightsDistance);
		dataSerializer.Serialize("addLightsAtWaypointsOnly", ref addLightsAtWaypointsOnly);
		//end Serialization code
	}

	protected override ItemReference[] GenerateItems(TrackChunk trackChunk)
	{
		items.Clear();
		// A spacing of 1 or less yields an empty array. This also keeps the sampling loop below
		// from looping forever when the spacing is zero.
		if(lightsDistance>1f)
		{
			if(addLightsAtWaypointsOnly)
			{
				TrackWaypoint[] waypoints=trackChunk.interpolatedWaypoints;
				float distance=0;
				for(int i=0;i<waypoints.Length;i++)
				{
					// Lights go at the first waypoint whose accumulated gap reaches the spacing,
					// and any overshoot is dropped. For example, with spacing 20 and waypoints 8
					// apart, the totals are 8, 16 and then 24, so lights go at index 3, then again
					// at index 6; index 0 never gets lights.
					if(distance>=lightsDistance)
					{
						AddLights(waypoints[i]);
						distance=0;
					}
					if(i+1<waypoints.Length)
						distance+=(waypoints[i+1].trackDistanceAbsolute-waypoints[i].trackDistanceAbsolute);	
				}
			}else
			{
				float length=trackChunk.Length();
				// Sampling starts one spacing in and stops before the chunk length, so for a
				// length of 50 and a spacing of 20, lights go at 20 and 40.
				for(float traveled=lightsDistance;traveled<length;traveled+=lightsDistance)
				{
					TrackChunkHitInfo hitInfo=trackChunk.CalculateHitInfo(traveled);
					AddLights(hitInfo.waypoint);
				}
			}
		}
		return items.ToArray();
	}
	
	private void AddLights(TrackWaypoint waypoint)
	{
		ItemReference tree=new ItemReference();
		tree.trackDistance=waypoint.trackDistanceNormalized;
		tree.trackRotation=Quaternion.identity;
		tree.scale=new Vector3(1f, 0.5f, 1f);
		tree.itemId="tree";
		// The offset is the edge point minus the waypoint centre, raised along that edge's normal
		// by half the waypoint height. The second tree below mirrors it with -halfWidth.
		tree.positionOffset=waypoint.GetTrackPosition(waypoint.halfWidth)-waypoint.position+waypoint.GetTrackNormal(waypoint.halfWidth)*(waypoint.height*0.5f);
		items.Add(tree);
		
		tree=new ItemReference();
		tree.trackDistance=waypoint.trackDistanceNormalized;
		tree.trackRotation=Quaternion.identity;
		tree.scale=new Vector3(1f, 0.5f, 1f);
		tree.itemId="tree";
		tree.positionOffset=waypoint.GetTrackPosition(-waypoint.halfWidth)-waypoint.position+waypoint.GetTrackNormal(-waypoint.halfWidth)*(waypoint.height*0.5f);
		items.Add(tree);
	}
}
