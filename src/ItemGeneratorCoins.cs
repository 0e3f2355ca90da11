/*
 * Places a straight run of coinsAmount "skully" items on every coinsSeparation-th interpolated
 * waypoint. The start index and the sideways offset are drawn from rnd and shared by the whole
 * run. Results go through the shared static items list, as in the other generators.
 */
using UnityEngine;

/// <summary>
/// This generator creates a sequence of coins in the specified area.
/// </summary>
public class ItemGeneratorCoins : ItemGenerator
{
	#region serialized attributes
	[DataSerializable]
	public int coinsSeparation=2;
	[DataSerializable]
	public int coinsAmount=8;
	#endregion

	public ItemGeneratorCoins() : base(ItemGeneratorType.Coins){}

	/// <summary>
	/// Generic serialization.
	/// </summary>	
	public override void Serialize(DataSerializer dataSerializer)
	{
		base.Serialize(dataSerializer);
		//start Serialization code
		dataSerializer.Serialize("coinsSeparation", ref coinsSeparation);
		dataSerializer.Serialize("coinsAmount", ref coinsAmount);
		//end Serialization code
	}

	protected override ItemReference[] GenerateItems(TrackChunk trackChunk)
	{
		items.Clear();
		TrackWaypoint[] waypoints=trackChunk.interpolatedWaypoints;
		// The chunk needs more than separation*amount+5 waypoints, so the defaults (2*8+5=21) need
		// at least 22; otherwise the result is empty.
		if(waypoints.Length>(coinsSeparation*coinsAmount+5))
		{
			// With 30 waypoints the start is drawn between 2 and 13, so even a start of 13 puts
			// the last coin at 13+7*2=27, inside the array.
			int currentItemIndex=rnd.Range (2, waypoints.Length-coinsSeparation*coinsAmount-1);
			float coinSideOffset=rnd.Range (-0.7f, 0.7f);
			for(int i=0;i<coinsAmount;i++)
			{
				TrackWaypoint waypoint=waypoints[currentItemIndex];
				ItemReference item=new ItemReference();
				item.trackDistance=waypoint.trackDistanceNormalized;
				// The coin sits at the chosen fraction of the half width, lifted 1 unit along the
				// track normal at that point.
				item.positionOffset=waypoint.GetTrackPosition(coinSideOffset*waypoint.halfWidth)-waypoint.position+waypoint.GetTrackNormal(coinSideOffset*waypoint.halfWidth)*1f;
				item.scale=Vector3.one;
				item.itemId="skully";
				items.Add(item);
				currentItemIndex+=coinsSeparation;
			}
		}
		return items.ToArray();
	}
}
