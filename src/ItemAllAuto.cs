/*
 * Optionally spins a model every unpaused frame and gives two hit reactions that apply only to the
 * player. A wall hit calls SetHurtLifeHitWall. A break can call SetLife, then plays the destroy
 * effect and destroys the item. Each reaction is switched on by its flag, and when its name list
 * is non-empty it fires only for colliders whose name is listed. speedChangleMul is also written
 * through the DataSerializer.
 */
using UnityEngine;
using Howin;

/// <summary>
/// 提供旋转、撞倒、碎裂
/// </summary>
public class ItemAllAuto : BaseItem
{
    [HowinInspectorLabel("是否旋转")]
    [HowinInspectorTag("旋转")]
    public bool rotateBln = false;
    public Transform rotateModel;
    public Vector3 rotateVec;


    [HowinInspectorLabel("是否撞倒")]
    [HowinInspectorTag("撞倒")]
    public bool hitWallBln = false;
    public string[] hitWallBoxs;

    [HowinInspectorLabel("是否碎裂")]
    [HowinInspectorTag("碎裂")]
    public bool badBln = false;
    public string[] badBoxs;

    [HowinInspectorLabel("速度变化倍数")]
    [HowinInspectorTag("速度")]
    public float speedChangleMul = -0.9F;

    [DataSerializable]
    private float speedChangleMulScene = 0;

    void Update()
    {
        // No rotation happens while paused, because UpdateRotate is reached only past this check.
        if (PauseManager.Pause)
            return;

        float dt = Time.deltaTime;
        UpdateRotate(dt);
    }

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);
        speedChangleData(dataSerializer);
    }

    protected override void OnHitByAvatar(Avatar avatar, Collider collider)
    {
        if (!avatar.IsPlayer)
            return;

        OnHitHitWall(avatar, collider);

        OnHitBad(avatar, collider);
    }

    void UpdateRotate(float dt)
    {
        if (!rotateBln)
        {
            return;
        }

        // Each frame's turn is applied onto the current rotation, so rotateVec is degrees per
        // second, e.g. (0,90,0) turns a quarter per second, and a pitch turns on past ninety degrees.
        Vector3 rotateVector = rotateVec * dt;
        rotateModel.localRotation *= Quaternion.Euler(rotateVector);
    }

    void OnHitHitWall(Avatar avatar, Collider collider)
    {
        if (!hitWallBln)
            return;

        // A null or empty name list means any collider of the item triggers the wall hit.
        if (hitWallBoxs == null || hitWallBoxs.Length == 0)
        {
            SetHurtLifeHitWall(avatar);
            return;
        }

        // The loop does not stop at the first match, so a name listed twice triggers the wall hit
        // twice for one collider.
        for (int idx = 0; idx < hitWallBoxs.Length; idx++)
        {
            if (collider.name == hitWallBoxs[idx])
            {
                SetHurtLifeHitWall(avatar);
            }
        }
    }

    void OnHitBad(Avatar avatar, Collider collider)
    {
        if (!badBln)
            return;

        if (badBoxs == null || badBoxs.Length == 0)
        {
            OnHitBad(avatar);
            return;
        }

        // Same matching as the wall hit: duplicate names call OnHitBad more than once.
        for (int idx = 0; idx < badBoxs.Length; idx++)
        {
            if (collider.name == badBoxs[idx])
            {
                OnHitBad(avatar);
            }
        }
    }

	void OnHitBad(Avatar avatar)
	{
		ActionCode stateCode = avatar.avatarStateMachine.GetCurrentState();
		// Life is granted only in the running state, but the effect and destruction happen in
		// every state.
		if (stateCode == ActionCode.FSM_RUN)
		{
			SetLife(avatar);
		}
		ParticleSystemManager.Instance.PlayItemDestroyedByAvatarEffect(transform.position, avatar);
		DestroyByAvatar(avatar);
	}


    private void speedChangleData(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("speedChangleMul", ref speedChangleMul);
    }

    void OnHitSpeedChange(Avatar avatar)
    {
        if (speedChangleMul == 0)
        {
            avatar.physics.UpdateSpeed(1.0f, speedChangleMul);
        }
        else
        {
            avatar.physics.UpdateSpeed(1.0f, -speedChangleMulScene);
        }
    }
}
