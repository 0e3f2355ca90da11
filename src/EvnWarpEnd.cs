/*
 * Reports the warp-end event whenever the avatar's exitWarp flag is set.
 */
using UnityEngine;
using Code_Common;

public class EvnWarpEnd : IEvent
{
	public EvnWarpEnd()
		:base(EventCode.EVN_WARP_END){
	}

	public override bool Check ()
	{
		return flags.exitWarp;
	}
}
