/*
 * Scatters amount copies of itemId over waypoints drawn between two indices set by rangeLength.
 * Each copy goes on a random side of the track at a random width, with a scale blended randomly
 * between scaleFrom and scaleTo. Every random value comes from rnd, which the base GenerateItems
 * seeds before calling this, so the same seed and chunk repeat the same layout. Results go through
 * the shared static items list.
 */
using UnityEngine;

/// <summary>
/// This generator generates a few identical items on a narrow range of the track.
/// </summary>
public class ItemGeneratorSimple : ItemGenerator
{
	#region serialized attributes
	[DataSerializable]
	public string itemId;
	[DataSerializable]
	public int amount=1;
	[DataSerializable]
	public float rangeLength=0.9f;
	[DataSerializable]
	public float rangeWidth=0.7f;
	[DataSerializable]
	public float minRangeWidth=0f;
	[DataSerializable]
	public float normalizedHeight=0f;
	[DataSerializable]
	public float heightOffset=0f;
	[DataSerializable]
	public Vector3 scaleFrom=Vector3.one;
	[DataSerializable]
	public Vector3 scaleTo=Vector3.one;
	#endregion

	public ItemGeneratorSimple() : base(ItemGeneratorType.Simple){}

	/// <summary>
	/// Generic serialization.
	/// </summary>	
	public override void Serialize(DataSerializer dataSerializer)
	{
		base.Serialize(dataSerializer);
		//start Serialization code
		dataSerializer.Serialize("itemId", ref itemId);
		dataSerializer.Serialize("amount", ref amount);
		dataSerializer.Serialize("rangeLength", ref rangeLength);
		dataSerializer.Serialize("rangeWidth", ref rangeWidth);
		dataSerializer.Serialize("minRangeWidth", ref minRangeWidth);
		dataSerializer.Serialize("normalizedHeight", ref normalizedHeight);
		dataSerializer.Serialize("heightOffset", ref heightOffset);
		dataSerializer.Serialize("scaleFrom", ref scaleFrom);
		dataSerializer.Serialize("scaleTo", ref scaleTo);
		//end Serialization code
	}

	protected override ItemReference[] GenerateItems(TrackChunk trackChunk)
	{
		items.Clear();
		TrackWaypoint[] waypoints=trackChunk.interpolatedWaypoints;
		// fromIndex and toIndex are mirror images around the middle of the waypoint array; for
		// example, rangeLength 0.3 with 100 waypoints gives 30 and 70.
		int fromIndex=(int)(rangeLength*waypoints.Length);
		int toIndex=waypoints.Length-(int)(rangeLength*waypoints.Length);
		for(int i=0;i<amount;i++)
		{
			// The width magnitude lies between minRangeWidth and rangeWidth, and its sign is
			// flipped when a second draw exceeds 0.5. It is later multiplied by halfWidth, so 1
			// means the track edge.
			float normalizedWidth=rnd.Range(minRangeWidth, rangeWidth);
			if(rnd.value>0.5f)
				normalizedWidth=-normalizedWidth;
			TrackWaypoint waypoint=waypoints[rnd.Range(fromIndex, toIndex)];
			ItemReference item=new ItemReference();
			Vector3 scaleMul=Vector3.Lerp(scaleFrom, scaleTo, rnd.value);
			
			item.trackDistance=waypoint.trackDistanceNormalized;
			// The lift along the normal is waypoint.height*normalizedHeight+heightOffset; for
			// example, height 4, normalizedHeight 0.5 and heightOffset 1 give 3.
			item.positionOffset=waypoint.GetTrackPosition(normalizedWidth*waypoint.halfWidth)-waypoint.position+waypoint.GetTrackNormal(normalizedWidth*waypoint.halfWidth)*(waypoint.height*normalizedHeight+heightOffset);
			item.trackRotation=Quaternion.identity;
			item.scale=scaleMul;
			item.itemId=itemId;
			items.Add(item);
		}
		return items.ToArray();
	}
}
