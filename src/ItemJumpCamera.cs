/*
 * Item that, when the player avatar hits it, passes its serialized follow offset, follow rotation
 * and their timing values to the camera follower's jump-hit handler. Hits by other avatars are
 * ignored.
 */
using UnityEngine;

public class ItemJumpCamera : BaseItem
{
	public override void Serialize(DataSerializer dataSerializer)
	{
		base.Serialize(dataSerializer);
		//start Serialization code
		dataSerializer.Serialize("followDelta", ref followDelta);
		dataSerializer.Serialize("followDeltaTime", ref followDeltaTime);
		dataSerializer.Serialize("followRotate", ref followRotate);
		dataSerializer.Serialize("followRotateTime", ref followRotateTime);
		//end Serialization code
	}

	/// <summary>
	/// These private fields are written and read by name in Serialize above, so the key strings
	/// must stay matched to them.
	/// </summary>
	[DataSerializable]
	private Vector3 followDelta=new Vector3(1.5f, 2.5f, -5f);
	[DataSerializable]
	private float followDeltaTime=0.04f;
	[DataSerializable]
	private Vector3 followRotate;
	[DataSerializable]
	private float followRotateTime=0.04f;
	
	protected override void OnHitByAvatar (Avatar avatar, Collider collider)
	{
		if(avatar.IsPlayer)
		{
		CameraFollowPlayer.Instance.SetJumpHit(followDelta,followDeltaTime,followRotate,followRotateTime);
		}
		
	}
}
