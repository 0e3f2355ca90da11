/*
 * Drives the player-controlled avatar on top of the shared Avatar base. It layers road, character,
 * snowboard and weapon stats onto attributes, picks attack targets among ghosts, plebs and trap
 * plebs, and runs the versus camera rails and tutorial push prompts. Initialize gives the magnet
 * the shared physics, attributes and flags before anything updates. OnUpdate re-reads stats when
 * the road segment changes, advances the camera state and retries any deferred weapon upgrade.
 * Weapon changes go through InitWeaponEquip, which rebuilds the model and attack action and
 * recopies stats, while the distance and score hooks reset counters held in flags every 50 units.
 */
using UnityEngine;
using System.Collections.Generic;
using GameData;

public class PlayerAvatar : Avatar 
{	
	/// <summary>
	/// Stages of the versus camera movie; UpdateCameraMovie only moves forward through them, one
	/// step per matching VersusMgr state.
	/// </summary>
	enum VersusMovieType
	{
		None,
		Start,
		Versus,
		End
	}

	/// <summary>
	/// Distance step for the per-kind distance counters in flags; each Dispatch method zeroes its
	/// counter once the counter passes this step.
	/// </summary>
	public const int DISPATCH_DISTANCE_EVENTS_DISTANCE = 50;
	public const int DISPATCH_POINTS_EVENT_POINTS = 50;

	public PlayerAvatarEffects fxContainer;
	[HideInInspector] public PlayerAvatarMagnet magnet;

	public delegate void OnAvatarScoreAdd(int addedPoints);
	public OnAvatarScoreAdd OnAvatarScoreAddEvent;

	float autoAddDeltaTime;

	List<GameObject> externallyAttachedGameObjects = new List<GameObject>();
	public override bool IsPlayer
	{
		get { return true; }	
	}

	/// <summary>
	/// The magnet must get its references before its own Initialize runs, and base.Initialize comes
	/// first so that physics, attributes and flags already exist to be handed over.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		
		magnet = this.GetComponent<PlayerAvatarMagnet>();
		magnet.player = this;
		magnet.physics = physics;
		magnet.attributes = attributes;
		magnet.flags = flags;

		RegisterUsedMaterialsInLightningManager();

		if(fxContainer) fxContainer.Initialize();
		magnet.Initialize();
		collisionBroadcaster.Initialize(this);

		InitAvatarVO();
	}

	protected override void OnReset(bool newGame)
	{
		ReturnExternallyAttachedGameObjects();
				
		magnet.Reset();
		
		DisableRagdoll();
				
		// A new game skips the shield invulnerability; a respawn within the same game gets
		// ShieldInvulnerabilityResetTime of damage immunity.
		if(!newGame)
		{
			flags.SetDamageInvulnerabilityTime(attributes.ShieldInvulnerabilityResetTime);
		}
		
		ResetForawrd();
	}

	void InitAvatarVO()
	{
		lastRoadAvatarInd = 0;
		lastRoadInd = 0;
		CopyRoadAvatarVO(LevelRoad.instance.GetAvataraVO(lastRoadAvatarInd));
	}

	/// <summary>
	/// Stats are recopied only when the physics road index changes and that road maps to a
	/// different avatar VO index, so riding through several roads that share one VO costs nothing.
	/// </summary>
	void UpdateAvatarVO()
	{
		if(physics.HasDifficulty())
		{
			int roadInd = physics.GetRoadInd();
			if(lastRoadInd != roadInd)
			{
				lastRoadInd = roadInd;

				int roadAvatarInd = LevelRoad.instance.GetAvatarVOInd(lastRoadInd);
				if(roadAvatarInd != lastRoadAvatarInd)
				{
					lastRoadAvatarInd = roadAvatarInd;
					CopyRoadAvatarVO(LevelRoad.instance.GetAvataraVO(lastRoadAvatarInd));
				}
			}
		}
	}

	protected override void CopyRoadAvatarVO(RoadAvatarAttributeVO vo)
	{
		base.CopyRoadAvatarVO(vo);

		// Each of the three copies adds (or, for the engine multipliers, multiplies) onto the
		// values that base.CopyRoadAvatarVO has just set.
		CopyAvatar();
		CopySnowboard();
		CopyWeapon();
	}

	void CopyAvatar()
	{
		int avatarId = GameDataManager.getVali(G_DataType.FT_DATA_ROLE);
		DataRoleVO dataRoleVO = DataCenter.GetDataRole(avatarId);
		// The item level (1 to 5) picks one of the five per-level ids; it is clamped, so a level of
		// 7 uses level5Id and a level below 1 uses level1Id.
		int dataId = DataItemCenter.GetItemLevel(avatarId) - 1;
		int[] levelIds = new int[]
		{
			dataRoleVO.level1Id,
			dataRoleVO.level2Id,
			dataRoleVO.level3Id,
			dataRoleVO.level4Id,
			dataRoleVO.level5Id,
		};
		dataId = Mathf.Clamp(dataId, 0, levelIds.Length - 1);
		dataId = levelIds[dataId];
		DataRoleLevelVO dataRoleLevelVO = DataCenter.GetDataRoleLevel(dataId);

		attributes.SpeedVersusStartAdd += dataRoleLevelVO.SpeedVersusStartAdd;
		attributes.SpeedVersusStartTime += dataRoleLevelVO.SpeedVersusStartTime;
		attributes.SpeedVersusStartAcc += dataRoleLevelVO.SpeedVersusStartAcc;
		attributes.lifeMax += dataRoleLevelVO.life;
	}

	void CopySnowboard()
	{
		int snowboardId = GameDataManager.getVali(G_DataType.FT_DATA_SNOWBOARD);
		DataSnowboardVO dataSnowboardVO = DataCenter.GetDataSnowboard(snowboardId);
		int dataId = DataItemCenter.GetItemLevel(snowboardId) - 1;
		int[] levelIds = new int[]
		{
			dataSnowboardVO.level1Id,
			dataSnowboardVO.level2Id,
			dataSnowboardVO.level3Id,
			dataSnowboardVO.level4Id,
			dataSnowboardVO.level5Id,
		};
		dataId = Mathf.Clamp(dataId, 0, levelIds.Length - 1);
		dataId = levelIds[dataId];
		DataSnowboardLevelVO dataSnowboardLevelVO = DataCenter.GetDataSnowboardLevel(dataId);

		// The multipliers stack by product, e.g. a base engineSpeedMul of 1.0 with a level value
		// of 1.2 gives 1.2.
		attributes.engineSpeedMul *= dataSnowboardLevelVO.engineSpeedMul;
		attributes.engineAccMul *= dataSnowboardLevelVO.engineAccMul;
		attributes.Acceleration += dataSnowboardLevelVO.Acceleration;
		attributes.avatarSpeedMax += dataSnowboardLevelVO.avatarSpeedMax;
		attributes.avatarSpeedMin += dataSnowboardLevelVO.avatarSpeedMin;
		attributes.viewSpeedMax += dataSnowboardLevelVO.viewSpeedMax;
		
		attributes.InputRotationSpeed += dataSnowboardLevelVO.InputRotationSpeed;
		attributes.AvatarRotationSpeed += dataSnowboardLevelVO.AvatarRotationSpeed;
		attributes.InputAvatarRotationSpeed += dataSnowboardLevelVO.InputAvatarRotationSpeed;
		attributes.MaxAvatarFloorRotation += dataSnowboardLevelVO.MaxAvatarFloorRotation;
		attributes.RoadRotationSpeed0 += dataSnowboardLevelVO.RoadRotationSpeed0;
		attributes.RoadRotationSpeed1 += dataSnowboardLevelVO.RoadRotationSpeed1;
		attributes.colliderDistance += dataSnowboardLevelVO.colliderDistance;
	}

	/// <summary>
	/// 获取装备的武器
	/// </summary>
	void CopyWeapon()
	{
		int weaponId = GameDataManager.getVali(G_DataType.FT_DATA_WEAPON);
		// An id of 0 or below means no weapon is equipped, and no weapon bonus is added.
		if(weaponId <= 0)
		{
			return;
		}
		
		int weaponLevel = DataItemCenter.GetItemLevel(weaponId);	
		DataWeaponLevelVO dataWeaponLevelVO = DataCenter.GetDataWeaponLevel(weaponId,weaponLevel);
			
		attributes.attackForce += dataWeaponLevelVO.attack;
		attributes.attackWidth += dataWeaponLevelVO.rangeW;	
		attributes.attackHeight += dataWeaponLevelVO.rangeH;
	}
	
	protected override void OnUpdate()
	{
		UpdateAvatarVO();
		UpdateCameraMovie();
		UpdateHit();
		UpdateUpgradeWeapon();
	}

	void UpdateCameraMovie()
	{
		if(VersusMgr.instance == null)
		{
			return;
		}

		VersusState versusState = VersusMgr.instance.GetState();
		// None spawns the start rail as soon as the versus starts; End is reached only once the
		// versus has ended and the engine speed multiplier has dropped to 0 or below, so the end
		// rail waits in Versus until the avatar stops. End has no way out in this class.
		switch(versusMovieType)
		{
		case VersusMovieType.None:
			if(versusState == VersusState.start)
			{
				GameObject.Instantiate(LevelRoad.instance.GetCameraAtt().startRail);
				versusMovieType = VersusMovieType.Start;
			}
			break;
		case VersusMovieType.Start:
			if(versusState == VersusState.versus)
			{
				versusMovieType = VersusMovieType.Versus;
			}
			break;
		case VersusMovieType.Versus:
			if(versusState == VersusState.end)
			{
				if(flags.engineSpeedMultiplier <= 0)
				{
					GameObject.Instantiate(LevelRoad.instance.GetCameraAtt().endRail);
					versusMovieType = VersusMovieType.End;
				}
			}
			break;
		case VersusMovieType.End:
			break;
		}
	}

	VersusMovieType versusMovieType = VersusMovieType.None;

	protected override void OnUpdateFlags()
	{
		// The magnet does not pull pickups while the avatar is in the Ghetto state.
		if(avatarStateMachine.GetCurrentState() != ActionCode.Ghetto)
		{
			magnet.UpdateMagnet();
		}
	}

	/// <summary>
	/// 计算距离
	/// </summary>
	protected override void OnIncreaseTravelledDistance(float amount)
	{
		// This check uses >= while the others use >. Its dispatcher resets the partial only after
		// more than 1 unit without an accident, so otherwise the check fires again on the next
		// call.
		if(flags.travelledDistanceSinceLastAccidentPartial >= DISPATCH_DISTANCE_EVENTS_DISTANCE) DispatchTravelledDistanceWithoutAccidentEvent();		
		if(flags.travelledDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE) DispatchReachedDistanceEvent();

		// Only the counter for the current action state is checked here; sprint, warp and grind
		// partials for other states wait until that state is active again.
		switch(avatarStateMachine.GetCurrentState())
		{
		case ActionCode.Sprint:
			if(flags.sprintingDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE) DispatchSprintingDistanceEvent();
			break;
		
		case ActionCode.Ghetto:
			if(flags.warpDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE) DispatchWarpDistanceEvent();
			break;
		
		case ActionCode.Grind:
			if(flags.grindDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE) DispatchGrindDistanceEvent();
			break;
		}
		
		if(flags.vehicleDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE) DispatchVehicleDistanceEvent();
		if(flags.reaperCloseDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE) DispatchReaperCloseDistanceEvent();
	}

	protected override void OnAddSkullies(int amount, PickupLocationType skullyLocation)
	{	
	}
	
	protected override void OnAddPoints(int amount)
	{
		// Fires when the added points cross a multiple of 50, assuming score already includes
		// amount and is an integer, e.g. 40 to 60 gives buckets 0 and 1, so it fires; 60 to 90
		// stays in bucket 1, so it does not.
		if(!((flags.score - amount) / DISPATCH_POINTS_EVENT_POINTS == flags.score / DISPATCH_POINTS_EVENT_POINTS)) DispatchPointsEvent();

		if(OnAvatarScoreAddEvent != null)
			OnAvatarScoreAddEvent(amount);
	}

	//Dispatched when PointsEventPointsCeil changes
	public void DispatchPointsEvent()
	{
	}	
	
	public void DispatchPlayerIsDead()
	{
	}
	
	public void DispatchPlayerRespawn()
	{
	}	
		
	//Dispatched when travelledDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE
	public void DispatchReachedDistanceEvent()
	{
		flags.travelledDistancePartial = 0;
	}
	
	//Dispatched when travelledDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE
	public void DispatchTravelledDistanceWithoutAccidentEvent()
	{
		if(flags.travelledDistanceSinceLastAccident > 1) 
		{
			flags.travelledDistanceSinceLastAccidentPartial = 0;
		}
	}

	//Dispatched when grindDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE
	public void DispatchGrindDistanceEvent()
	{
		flags.grindDistancePartial = 0;
	}
	
	//Dispatched when warpDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE
	public void DispatchWarpDistanceEvent()
	{
		flags.warpDistancePartial = 0;
	}
	
	//Dispatched when sprintingDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE
	public void DispatchSprintingDistanceEvent()
	{
		flags.sprintingDistancePartial = 0;
	}
	
	//Dispatched when vehicleDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE
	public void DispatchVehicleDistanceEvent()
	{
		// The vehicle counter is zeroed only while a vehicle is active and has covered more than 1
		// unit.
		if(ActiveVehicle != null && flags.vehicleDistance > 1)
		{
			flags.vehicleDistancePartial = 0;
		}
	}
	
	//Dispatched when reaperCloseDistancePartial > DISPATCH_DISTANCE_EVENTS_DISTANCE
	public void DispatchReaperCloseDistanceEvent()
	{
		flags.reaperCloseDistancePartial = 0;
	}
	
	protected override void OnVehicleEquipped(Vehicle vehicle, Vehicle previousVehicle)
	{
	}

	/// <summary>
	/// 碰到人
	/// </summary>
	/// <param name="otherAvatar">Other avatar.</param>
	protected override void OnAvatarHitAvatar(Avatar otherAvatar)
	{
		// In the Fly state the kick sound and smack are skipped, but a normal NPC is still
		// collected and pooled below.
		bool flyState = avatarStateMachine.GetCurrentState() == ActionCode.Fly;

		//侧面碰撞			
		flags.sideImpactSpeed = 0;							
		// Half a second of side-impact invulnerability, with the side impact speed zeroed.
		flags.sideImpactInvulnerabilityTime = 0.5f;

		SndIdInGame[] kickSounds = new SndIdInGame[]
		{
			SndIdInGame.SFX_S_HIT_1,
			SndIdInGame.SFX_S_HIT_2
		};

		if(!flyState)
		{
			SoundManager.Instance.PlayFx<SndIdInGame>(kickSounds[Random.Range(0,kickSounds.Length)]);	
			flags.SmackedNpc(GetSmackDirection(otherAvatar.trans));			
		}

		if(otherAvatar is NpcAvatar)
		{
			var npc = otherAvatar as NpcAvatar;
			if(npc.npcType == NpcType.NORMAL)
			{				
				//播放碰撞钱币音效
				SoundManager.Instance.PlayFx<SndIdInGame>(SndIdInGame.SFX_S_Collet_1);
	            
	            // A NORMAL NPC is turned into a camera-side pickup at its position and then handed
	            // back to the pool, so it leaves the scene on contact.
	            NpcOnCamera.instance.GetItem(otherAvatar.trans.position);
				
				NpcPool.Instance.ReturnNpc(npc);
	        }
        }
	}

	void RegisterUsedMaterialsInLightningManager()
	{
		Renderer[] r = trans.gameObject.GetComponentsInChildren<Renderer>(true);
	}

	public void AddExternallyAttachedGameObjects(GameObject go)
	{
		externallyAttachedGameObjects.Add(go);
	}

	/// <summary>
	/// Objects that were destroyed or re-parented elsewhere are left alone; the list is cleared
	/// either way, so each object is returned at most once per call.
	/// </summary>
	public void ReturnExternallyAttachedGameObjects()
	{
		for(int i=0;i<externallyAttachedGameObjects.Count;i++)
		{
			GameObject go = externallyAttachedGameObjects[i];
			
			if(go && IsInPlayerHierachy(go))
				go.transform.parent = null;
		}
		
		externallyAttachedGameObjects.Clear();
	}
	
	bool IsInPlayerHierachy(GameObject go)
	{
		// The walk starts at the object's parent, so passing the player's own transform returns
		// false; only true descendants count.
		for(Transform parent = go.transform.parent;parent != null;parent = parent.parent)
		{
			if(parent == trans)
				return true;
		}		
		return false;
	}

	public void EnableRagdoll()
	{
		// This changes the global time scale, so every time-based system speeds up until
		// DisableRagdoll, which OnReset also calls, sets it back to 1.
		Time.timeScale = 1.35f;
		physics.DisableCharController();
		avatarAnimation.EnterDeadState();
	}

	public void DisableRagdoll()
	{
		Time.timeScale = 1f;
		avatarAnimation.ExitDeadState();
		physics.EnableCharController();	
	}
	
	public bool HasDifficultyVO()
	{
		return physics.HasDifficulty();
	}
	
	public override void GetAvatarInputTargetRotation(ref float hor, ref Vector3 forward)
	{
		hor = avatarInput.HorizontalRotation;
		
		// Auto road rotation only scales the steering input and leaves forward untouched.
		if(flags.isAutoRoadRot)
		{
			hor *= attributes.ShiftSpeedControlMul;
		}
		else
		{
			// With no steering input the horizontal heading turns toward the road's flat forward
			// at the road rotation speed in degrees per second; for example, 90 at a 0.02 s frame
			// allows at most 1.8 degrees this frame. forward.y is kept as the caller passed it.
			if(hor == 0)
			{
				Vector3 roadForward = forward;
				roadForward.y = 0;
				roadForward.Normalize();
				
				Quaternion rotationToRoad = Quaternion.LookRotation(roadForward);
				
				roadForward = trans.forward;
				roadForward.y = 0;
				roadForward.Normalize();
				rotationToRoad = Quaternion.RotateTowards(Quaternion.LookRotation(roadForward), rotationToRoad, GetRoadRotationSpeed() * Time.deltaTime);
				
				roadForward = rotationToRoad * Vector3.forward;
				
				forward.x = roadForward.x;
				forward.z = roadForward.z;
			}
			else
			{
				// While steering, the target keeps the avatar's own horizontal facing instead of
				// following the road.
				forward.x = trans.forward.x;
				forward.z = trans.forward.z;
			}
		}
	}
	
	float GetRoadRotationSpeed()
	{
		int value = flags.roadRotationSpeedIndex;
		// Index 1 selects RoadRotationSpeed1; every other index, including 0 and negatives, falls
		// back to RoadRotationSpeed0.
		switch(value)
		{
			case 1:
				return attributes.RoadRotationSpeed1;
			default:
				return attributes.RoadRotationSpeed0;
		}
	}
	
	/// <summary>
	/// Recent road forwards as XZ pairs, newest at index 0.
	/// </summary>
	Vector2[] oldRoadForwardArr = new Vector2[4];
	Vector2 lastRoadHit = new Vector2();
	/// <summary>
	/// 更新前进方向
	/// </summary>
	void UpdateForward()
	{
		if(physics.lastChunkBelowHitInfo.chunk != null)
		{
			Vector3 hitPoint = physics.lastChunkBelowHitInfo.hitPoint;
			// The hit point is compared on the XZ plane only; a new sample is recorded once it is
			// more than 8 units from lastRoadHit.
			if(Vector2.Distance(lastRoadHit,new Vector2(hitPoint.x,hitPoint.z)) > 8)
			{
				var roadForward = physics.lastChunkBelowHitInfo.hitForward;
				//平滑
				for(int i=1; i < oldRoadForwardArr.Length; i++)
				{
					oldRoadForwardArr[i].x = oldRoadForwardArr[i-1].x;
					oldRoadForwardArr[i].y = oldRoadForwardArr[i-1].y;
				}
				oldRoadForwardArr[0].x = roadForward.x;
				oldRoadForwardArr[0].y = roadForward.z;
			}
		}
	}

	void ResetForawrd()
	{
		// Every slot is set to (0, 1), the +Z direction on the XZ plane.
		for(int i=0; i < oldRoadForwardArr.Length; i++)
		{
			oldRoadForwardArr[i].x = 0;
			oldRoadForwardArr[i].y = 1;
		}
		lastRoadHit.x = 0;
		lastRoadHit.y = 1;
	}

	/// <summary>
	/// Starts at -1 and is set to 0 by InitAvatarVO; InitWeaponEquip reuses it to recopy the
	/// current road's stats.
	/// </summary>
	int lastRoadAvatarInd = -1;
	int lastRoadInd = -1;
	public override void SetEffectSite(bool isLeftVal)
	{
		BorderEffect.instanc.SetEffectSite(isLeftVal);
	}

	public override void PlayEffect(bool isPlay)
	{
		BorderEffect.instanc.PlayEffect(isPlay);
	}

	protected override void OnVersusEnd()
	{
		base.OnVersusEnd();
		LevelMgr.instance.levelFlags.isLevelRoadEnd = true;
		CameraFollowPlayer.Instance.SetCameraVersusEnd();
	}

	/// <summary>
	/// 更新碰撞
	/// </summary>
	void UpdateHit()
	{
	}

	protected override void SetViewAttackTarget(bool isShow, Vector3 vec)
	{
		base.SetViewAttackTarget(isShow, vec);
		PortMgr.portUI.GameViewSetAttackTarget(isShow, vec);
	}

	/// <summary>
	/// 检查攻击对手
	/// </summary>
	protected override void CheckAttackAvatar()
	{
		base.CheckAttackAvatar();

		ActionCode actionCode = avatarStateMachine.GetCurrentState();
		TrackChunkHitInfo hitInfo = physics.lastChunkBelowHitInfo;
		NPCAvatarBase npcAvatar;
		// Ghosts come before plebs in this list, so a ghost inside the attack area wins over a
		// pleb.
		var list = GetAllowAttackAvatar();
		float dis;
		int forI;
		int count = list.Count;
		for(forI = 0; forI < count; forI++)
		{
			npcAvatar = list[forI];
			//人设置为正在植入时不做碰撞检查
			//人是否在碰撞冷却时间内
			if(npcAvatar.gameObj.activeSelf 
				&& npcAvatar.avatarStateMachine.GetCurrentState() == ActionCode.None
				&& npcAvatar.flags.hitType != AvatarHitType.Hurt
				&& npcAvatar.flags.hitType != AvatarHitType.Trip)
			{
				dis = Vector3.Distance(trans.position, npcAvatar.trans.position);
				//加速状态
				if(actionCode == ActionCode.Sprint)
				{

				}
				//不是加速状态
				else
				{
					///检查攻击区域
					if(CheckAttackRect(hitInfo.hitForward, npcAvatar.trans.position - trans.position, npcAvatar.IsPlebs && npcAvatar.isReplaceTrap))
					{
						// In a tutorial that forbids the ghost lock, the method returns without
						// locking and leaves hitType as it was.
						if(flags.isTeach && !flags.teachAllowGhostLock)
						{
							return;
						}

						// The first NPC that qualifies is locked and the search ends there.
						SetPlayerAttackAvatar(npcAvatar);
						return;
					}
				}
			}
		}

		//再次检查任务陷阱
		PlebsManager plebsManager = PlebsManager.instance;
		List<ItemTrapPlebsBase> trapPlebsList = plebsManager.GetTrapPlebsList();
		count = trapPlebsList.Count;
		for(forI = 0; forI < count; forI++)
		{
			ItemTrapPlebsBase trapNpc = trapPlebsList[forI];
			// Trap plebs are tested by their model position and always with the trap attack area.
			if(trapNpc.gameObj.activeSelf && CheckAttackRect(hitInfo.hitForward, trapNpc.model.position - trans.position, true))
			{
				if(flags.isTeach && !flags.teachAllowGhostLock)
				{
					return;
				}

				SetPlayerAttackAvatar(trapNpc);
				return;
			}
		}

		// Reached only when nothing was locked, so hitType is cleared and the target marker is
		// hidden.
		flags.hitType = AvatarHitType.None;
		SetViewAttackTarget();
	}

	/// <summary>
	/// 设置玩家攻击对手
	/// </summary>
	void SetPlayerAttackAvatar(ItemTrapPlebsBase npcAvatar)
	{
		SetPlayerAttackAvatar(npcAvatar.avatarInd, npcAvatar.model.position);
	}

	/// <summary>
	/// 设置玩家攻击对手
	/// </summary>
	void SetPlayerAttackAvatar(NPCAvatarBase npcAvatar)
	{
		// NPCs are located by their transform, while trap plebs use their model position.
		SetPlayerAttackAvatar(npcAvatar.avatarInd, npcAvatar.trans.position);
	}

	void SetPlayerAttackAvatar(int hitAvatarId, Vector3 posVec)
	{
		//记录锁定对手
		flags.hitType = AvatarHitType.Allow;
		flags.hitAvatarIndex = hitAvatarId;
		//显示目标对手
		SetViewAttackTarget(posVec);
		//TEACH
		if(flags.isTeach && flags.teachGhostPushId > 0)
		{
			PortMgr.portUI.StartPush(flags.teachGhostPushId);
		}
	}

	List<NPCAvatarBase> GetAllowAttackAvatar()
	{
		// A new list is built on every call, with ghosts first and then the active plebs.
		var list = new List<NPCAvatarBase>();

		if(GhostManager.Instance.GetGhostCount() > 0)
		{
			list.AddRange(GhostManager.Instance.GetAvatarList());
		}

		if(PlebsManager.instance.GetActiveList().Count > 0)
		{
			list.AddRange(PlebsManager.instance.GetActiveArray());
		}

		return list;
	}

	public void InitWeapon()
	{
		int weaponId = GameDataManager.getVali(G_DataType.FT_DATA_WEAPON);
		// With no weapon the existing model, if any, is kept.
		if(weaponId == 0)
		{
			return;
		}

		if(weapon != null)
		{
			Destroy(weapon.gameObject);
		}

		weapon = CharBuilder.Instance.BuildWeapon(weaponId, weaponRightParent);
	}

	public void InitAttackAction()
	{
		int weaponId = GameDataManager.getVali(G_DataType.FT_DATA_WEAPON);
		if(weaponId == 0)
		{
			return;
		}

		AttackType attackType = GetAttackType();
		attackAction = CreatAttack(attackType);
		attackAction.InitAttack(this);
	}

	IAttack CreatAttack(AttackType attackType)
	{
		switch (attackType)
		{
		case AttackType.None:
			break;
		case AttackType.AttackStick:
			return new AttackStick();
		case AttackType.AttackShield:
			return new AttackShield();
		}

		// None and any other value not listed end up as a stick attack.
		return new AttackStick();
	}

	AttackType GetAttackType()
	{
		int weaponId = GameDataManager.getVali(G_DataType.FT_DATA_WEAPON);
		// Only the two shield ids get the shield attack; every other weapon id uses the stick.
		if(weaponId == DataItemID.weapon_DunPai_1 || weaponId == DataItemID.weapon_DunPai_2)
		{
			return AttackType.AttackShield;
		}
		return AttackType.AttackStick;
	}

	public void BuyWeaponComplete(bool isBuy)
	{
		if(isBuy)
		{
			InitWeaponEquip();
			AttackStart();
		}
	}

	public void InitWeaponEquip()
	{
		InitWeapon();
		InitAttackAction();
		// The attributes are copied again from the road's set, so the new weapon's bonuses replace
		// the old ones instead of adding onto them.
		CopyRoadAvatarVO(LevelRoad.instance.GetAvataraVO(lastRoadAvatarInd));
	}

	bool waitUpgradeWeapon = false;
	/// <summary>
	/// 升级武器
	/// </summary>
	public void UpgradeWeapon()
	{
		//是否攻击结束		
		if(flags.hitType == AvatarHitType.None || flags.hitType == AvatarHitType.Allow)
		{
			waitUpgradeWeapon = false;

			InitWeaponEquip();
			SetWeapon(false);
		}
		else
		{
			waitUpgradeWeapon = true;
		}
	}

	void UpdateUpgradeWeapon()
	{
		if(waitUpgradeWeapon)
		{
			UpgradeWeapon();
		}
	}

	protected override void AttackFirstStart()
	{
		base.AttackFirstStart();
		CheckAttackPush(); //播放第一次攻击输入引导
	}
	protected override void AttackAgainStart()
	{
		base.AttackAgainStart();
		CheckAttackPush(); //播放第一次攻击输入引导
	}

	/// <summary>
	/// 检查推送
	/// </summary>
	void CheckAttackPush()
	{
		// A positive attack count clears teachAttackStart, so the push below can fire.
		if(flags.isTeach && flags.teachAttackCount > 0)
		{
			flags.teachAttackStart = false;
		}
		
		if(flags.isTeach && !flags.teachAttackStart && flags.teachAttackPushId > 0)
		{
			// The attack prompt starts once the hit count reaches the count set by
			// CallPushSetAttack.
			if(flags.hitCount >= flags.teachAttackCount)
			{
				PortMgr.portUI.StartPush(flags.teachAttackPushId);
			}

		}
	}

	public void CallPushSetTeach(bool isTeach)
	{
		flags.isTeach = isTeach;
	}	

	public void CallPushSetPause(bool isPause)
	{
		PauseManager.Instance.SetPause(isPause);
	}

	public void CallPushSetLockGhost(int lockPushId)
	{
		flags.teachGhostPushId = lockPushId;
	}

	public void CallPushSetTeachAllowGhostLock(bool bln)
	{
		flags.teachAllowGhostLock = bln;
	}

	public void CallPushSetHitPush(int hitPushId)
	{
		flags.teachChangePushId = hitPushId;
	}

	/// <summary>
	/// 设置攻击次数与推送时机
	/// </summary>
	public void CallPushSetAttack(int attackCount, int attackPushId)
	{
		flags.teachAttackCount = attackCount;
		flags.teachAttackPushId = attackPushId;
		flags.teachAttackStart = true;
	}

	public void CallPushTryWeapon(int weaponId)
	{
		// The trial weapon is written into the saved data before re-equipping, since
		// InitWeaponEquip reads the id from there.
		GameDataManager.setVal(G_DataType.FT_DATA_WEAPON, weaponId);
		InitWeaponEquip();
	}
}
