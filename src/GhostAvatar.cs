/*
 * Ghost rival that always reports itself as a ghost and, after dying, respawns slightly inside the
 * chunk it last reached, facing along that chunk.
 */
using UnityEngine;

public class GhostAvatar : NPCAvatarBase{
	public const int AVATAR_IND_BASE = 0;
	
	public override bool IsGhost{
		get{return true;}
	}

	protected override void OnDeadReset ()
	{
		TrackChunk chunk = TrackManager.Instance.CurrentPath.GetChunk (flags.lastChunkCount);
		// Without a chunk for the stored count, the ghost stays where it died.
		if(chunk == null) return;
		Vector3 pos = chunk.position + chunk.waypoints [0].forward * 0.4f;
		Quaternion q = chunk.rotation;
		
		ResetTruckPosition (pos, q);
		Reset(false, false);
		physics.EnableCharController();
		physics.UpdateLastChunkBelowInfo ();
	}
}
