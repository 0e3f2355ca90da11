/*
 * A collectable that spins while available. A hit hides its colliders and the hideTrList
 * transforms for showTimeGap seconds, after which it reappears. Ghost hits count only when
 * allowGhostHit is set. Besides physics hits, during versus play it checks each frame how far the
 * player and the ghosts on nearby chunks are. Subclasses supply the effect through OnHitPlayer,
 * PlaySound and SetViewMovie, and can refuse a player hit with PlayerReturnHit.
 */
using UnityEngine;

public class ItemRepeat : BaseItem {
	
	[HowinInspectorLabel("旋转速度")]
	public float rotationSpeed = 360.0f;
	public Transform model;//旋转模型
	[HowinInspectorLabel("类型")]
	public ItemRepeatType repeatType = ItemRepeatType.none;
	
	[HowinInspectorLabel("显示间隔")]
	public float showTimeGap = 1f;
	private float showTimeCurr = 0;
	[HowinInspectorLabel("是否显示图标动画")]
	public bool hasUIMove = true;
	[HowinInspectorLabel("图标与人物偏移")]
	public float UIMoveAvatarGap = 1.6f;
	public Transform[] hideTrList;
	
	[HowinInspectorLabel("是否允许NPC碰撞")]
	public bool allowGhostHit = true;
	[HowinInspectorLabel("收集碰撞距离")]
	public float colliderDistance = 4f;
	private bool colliderEnable = true;
	
	protected override void OnHitByAvatar (Avatar avatar, Collider collider)
	{
		// Any avatar other than the player only hides the item; the effects run for the player
		// alone.
		if (avatar.IsGhost && !allowGhostHit)
		{
			return;
		}
		
		if (avatar.IsPlayer)
		{
			if (PlayerReturnHit())
			{
				// A refused player hit returns before hiding, so the item stays collectable.
				return;
			}
			SetViewMovie();
			PlaySound();
			
			OnHitPlayer(avatar);
		}
		SetColliderEnable(false);
	}
	
	protected virtual bool PlayerReturnHit()
	{
		return false;
	}
	
	protected virtual void OnHitPlayer(Avatar avatar)
	{
		
	}
	
	protected virtual void PlaySound()
	{
	}
	
	protected virtual void SetViewMovie()
	{
	}
	
	protected void SetViewMovie(int count)
	{
		if (hasUIMove)
		{
			Vector3 trueScreenPoint = CameraFollowPlayer.Instance.GetUIPoint(CharHelper.GetAvatar().trans, UIMoveAvatarGap);
            PortMgr.portUI.GameViewRepeatTip(repeatType, count, trueScreenPoint);
		}
	}
	
	void SetHideTr(bool isActive)
	{
		for (int i = 0; i < hideTrList.Length; i++)
		{
			hideTrList[i].gameObject.SetActive(isActive);
		}
	}
	
	void Update()
    {
        float dt = Time.deltaTime;
        // Zero frame time, as with a zero time scale, freezes the rotation, the reappear timer and
        // the distance checks.
        if (dt == 0)
        {
            return;
        }

        if (colliderEnable)
        {
            if (rotationSpeed != 0)
            {
                model.localRotation = Quaternion.AngleAxis(rotationSpeed * dt, Vector3.up) * model.localRotation;
            }
        }
        else
        {
            showTimeCurr += dt;
            if (showTimeCurr >= showTimeGap)
            {
                SetColliderEnable(true);
            }
        }
        
        UpdateCollider();
    }
    
    void SetColliderEnable (bool bln) {
    	showTimeCurr = 0;
    	colliderEnable = bln;
    	SetHideTr(bln);
    	
    	if (bln)
    	{
    		EnableColliders(false);
    	}
    	else
    	{
    		DisableColliders(false);
    	}
    }
	
	void UpdateCollider()
	{
		if (VersusMgr.instance == null || VersusMgr.instance.GetState() != VersusState.versus) return;
		if (!colliderEnable) return;
		// The player is tested first; the first avatar found in range ends the check for this
		// frame.
		if (CheckHitAvatar(CharHelper.GetAvatar()))return;
		if (!allowGhostHit) return;
		GhostAvatar[] ghostList = GhostManager.Instance.GetAvatarList();
		for (int i = 0; i < ghostList.Length; i++)
		{
			if (CheckHitAvatar(ghostList[i]))return;
		}
	}
	
	bool CheckHitAvatar (Avatar avatar) 
	{
		// Only avatars whose lastChunkCount is within one of trackCount are tested; trackCount 7
		// accepts 6, 7 or 8.
		if (avatar.flags.lastChunkCount - 1 <= trackCount && avatar.flags.lastChunkCount + 1 >= trackCount)
		{
			// The two radii add up: the default 4 plus an avatar colliderDistance of 1.5 gives a
			// 5.5 range.
			if (Vector3.Distance(avatar.trans.position, trans.position) <= avatar.attributes.colliderDistance + colliderDistance)
			{
				HitByAvatar(avatar, null);
				return true;
			}
		}
		return false;
	}

	public void OnDrawGizmosSelected () {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, colliderDistance);
	}
}
