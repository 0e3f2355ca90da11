/*
 * Breaks on any avatar hit: plays the destroy effect, destroys the item and slows the avatar,
 * using the serialized scene factor when isOpenScene is set. A running player also gets SetLife.
 */
using UnityEngine;

public class ItemBreakable : BaseItem {
	
	public float speedDownMul = 0.4f;
	
	[DataSerializable]
	private bool isOpenScene = false;
	[DataSerializable]
	private float sceneSpeedDownMul = 0.4f;
	
	public override void Serialize (DataSerializer dataSerializer)
	{
		base.Serialize (dataSerializer);
		
		dataSerializer.Serialize("isOpenScene", ref isOpenScene);
		dataSerializer.Serialize("sceneSpeedDownMul", ref sceneSpeedDownMul);
	}
	
	protected override void OnHitByAvatar (Avatar avatar, Collider collider)
	{
		ParticleSystemManager.Instance.PlayItemDestroyedByAvatarEffect(transform.position, avatar);
		DestroyByAvatar(avatar);
		if (isOpenScene)
		{
			// The factor is passed negated, so the default 0.4 becomes -0.4.
			avatar.physics.UpdateSpeed(1.0f, -sceneSpeedDownMul);
		}
		else
		{
			avatar.physics.UpdateSpeed(1.0f, -speedDownMul);
		}
		if (avatar.IsPlayer)
		{
			ActionCode stateCode = avatar.avatarStateMachine.GetCurrentState();
			if (stateCode == ActionCode.FSM_RUN)
			{
				SetLife(avatar);
			}
		}
	}
}
