/*
 * Reports the warp-hit event whenever the avatar's warpHit flag is set.
 */
using UnityEngine;
using Code_Common;

public class EvnWarpHit : IEvent
{
	public EvnWarpHit()
		:base(EventCode.EVN_WARP_HIT){
	}
	
	public override bool Check ()
	{
		return flags.warpHit;
	}
}
