using UnityEngine;

public class GhostAvatar : NPCAvatarBase{
	public const int AVATAR_IND_BASE = 0;
	
	public override bool IsGhost{
		get{return true;}
	}

	/// <summary>
	/// Respawns at the last chunk reached, 0.4 along its first waypoint's forward. Does nothing if
	/// that chunk is not found.
	/// </summary>
	protected override void OnDeadReset ()
	{
		TrackChunk waypoint = TrackManager.Instance.CurrentPath.GetChunk (flags.lastChunkCount);
		if(waypoint == null) return;
		Vector3 pos = waypoint.position + waypoint.waypoints [0].forward * 0.4f;
		Quaternion q = waypoint.rotation;
		
		ResetTruckPosition (pos, q);
		Reset(false, false);
		physics.EnableCharController();
		physics.UpdateLastChunkBelowInfo ();
	}
}
