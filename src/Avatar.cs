/*
 * Runs one racing character each frame. Update goes through a fixed order: attack checks, input,
 * the state machine, flags, the shadow decal, animation, and finally the OnUpdate hook. Initialize
 * must run first. It caches the sibling components, hands physics and flags the references they
 * use, and records the default controller, collider, shadow and model poses that vehicle changes
 * and resets later restore. Vehicles live in two slots, a general vehicle and a jetpack, and
 * docking either one rewrites the controller and collision sizes. Collisions pass through item,
 * vehicle and spear checks into OnAvatarHitItem, which decides whether damage is avoided. Attacks
 * test a target against a rectangle ahead of the attacker and find that target from
 * flags.hitAvatarIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using DataBase;
using System;

/// <summary>
/// 角色组件
/// </summary>
public class Avatar : MonoBehaviour
{
    /// <summary>
    /// After an avoided hit from an item or collider, that same item or collider is ignored for
    /// this many seconds. OnAvatarHitItem clears both remembered lists once lastDamageTime plus
    /// this value has passed.
    /// </summary>
    private const float SAME_ITEM_DAMAGE_INVULNERABILITY_DURATION = 0.2f;
    /// <summary>
    /// This is the largest vertical offset, in world units, between attacker and target that
    /// CheckRect still accepts. A target 2.5 units above or below is rejected before any horizontal
    /// test.
    /// </summary>
    public const int ATTACK_NOLOCK_AVATAR_HEIGHT = 2;
    public DataRoleVO dataRoleVO;

    /// <summary>
    /// An attacker stores this in its flags.hitAvatarIndex in AttackFirstStart. It is passed to
    /// GameViewRemoveLife as avatarInd + 1 when this avatar is hurt.
    /// </summary>
    public int avatarInd = 0;

    public GameObject shadow;
    public Transform shadowFromPoint;
    /// <summary>
    /// A non-player shadow stays fully opaque within this distance of the player avatar. Beyond it
    /// the shadow fades over shadowAlphaThresholdDistance. With 50 and 25, a distance of 60 gives
    /// alpha 1 - 10/25 = 0.6, and 75 or more hides the shadow.
    /// </summary>
    public float shadowVisibleRadius = 50.0f;
    public float shadowAlphaThresholdDistance = 25.0f;
    /// <summary>
    /// Holds the renderer's own mesh instance, whose vertex colors are rewritten to fade the
    /// shadow. shadowColors is sized once in Initialize and reused every frame, so fading allocates
    /// no new array.
    /// </summary>
    private Mesh shadowMesh;
    private Color32[] shadowColors;

    /// <summary>
    /// Optional parent the model is moved under while hanging or flying. Initialize records its
    /// local position only when it is assigned.
    /// </summary>
    public Transform FlyingHangingTransform;
    public GameObject warpBoltPrefab;
    /// <summary>
    /// The single bolt instance that replaces the model. Null means the model is shown normally,
    /// and ReplaceAvatarWithBolt will not create a second one while this is set.
    /// </summary>
    private GameObject warpBolt = null;

    //武器Right节点
    public Transform weaponRightParent;

    //武器
    public Transform weapon;

    /// <summary>
    /// When set, this is ticked with the frame delta at the start of every Update. When null, the
    /// step is skipped.
    /// </summary>
    public IAttack attackAction;


    /////
    // Public self-references
    /////
    /// <summary>
    /// CharacterController地面碰撞组件
    /// </summary>
    [HideInInspector]
    public CharacterController charController;

    /// <summary>
    /// 自己的Transform缓存
    /// </summary>
    [HideInInspector]
    public Transform trans;

    /// <summary>
    /// 自己的GameObject缓存
    /// </summary>
    [HideInInspector]
    public GameObject gameObj;
    /////
    // Vehicle
    /////
    protected Vehicle vehicle;
    /// <summary>
    /// A separate slot lets a jetpack be held next to a general vehicle. ActiveVehicle prefers the
    /// general vehicle, and InactiveVehicle reports the jetpack only when both slots are filled.
    /// </summary>
    protected VehicleJetpack vehicleJetpack;

    /////
    // Components
    /////
    [HideInInspector]
    public PlayerCollisionBroadcaster collisionBroadcaster;

    /// <summary>
    /// AvatarInput
    /// </summary>
    [HideInInspector]
    public AvatarInput avatarInput;
    /// <summary>
    /// AvatarAnimation
    /// </summary>
    [HideInInspector]
    public AvatarAnimation avatarAnimation;
    /// <summary>
    /// AvatarStateMachine
    /// </summary>
    [HideInInspector]
    public AvatarStateMachine avatarStateMachine;
    /// <summary>
    /// AvatarFlags
    /// </summary>
    [HideInInspector]
    public AvatarFlags flags;

    /// <summary>
    /// AvatarAttributes
    /// </summary>
    [HideInInspector]
    public AvatarAttributes attributes;

    /// <summary>
    /// AvatarPhysics
    /// </summary>
    [HideInInspector]
    public AvatarPhysics physics;

    /////
    // Avatar
    /////
    protected Renderer shadowRenderer;
    /// <summary>
    /// Vehicles overwrite the shadow scale with their shadowSize when docked. UnequipVehicle puts
    /// back shadowDefSize, which Initialize captured.
    /// </summary>
    protected Transform shadowTransform;
    private Vector3 shadowDefSize;
    /// <summary>
    /// The visible model. It is reparented between trans and FlyingHangingTransform, and hidden
    /// while a warp bolt or HideAvatar stands in for it.
    /// </summary>
    public GameObject avatarGameObject;
    /// <summary>
    /// FindBone starts its search from this transform when no other root is given.
    /// </summary>
    public Transform avatarSkeletonRootTransform;
    /// <summary>
    /// HideSnowboard and ShowSnowboard toggle this transform's GameObject. SetSnowboardParentNull
    /// detaches it from the avatar.
    /// </summary>
    public Transform avatarSnowboardTransform;

    /// <summary>
    /// Initialize captures the model's local pose relative to trans here. ResetAvatarTransform and
    /// MoveAvatarInsideFlyingHangingTransform rebuild the model's placement from it.
    /// </summary>
    [HideInInspector]
    public Vector3 avatarGameObjectDefaultPosition;
    [HideInInspector]
    public Quaternion avatarGameObjectDefaultRotation;

    /// <summary>
    /// The local position FlyingHangingTransform is returned to each time the model is moved under
    /// it.
    /// </summary>
    [HideInInspector]
    public Vector3 flyingHangingTransformDefaultPosition;

    /////
    // Vars
    /////
    private float controlDefHeight = 2.0f;
    /// <summary>
    /// These controller and collision defaults matter only until Initialize overwrites them with
    /// the real component values. The collision pair is overwritten only when a collision
    /// broadcaster exists. ResetPlayerHit writes them back to undo DockVehicleToAvatar.
    /// </summary>
    private float controlDefRadius = 0.5f;
    private Vector3 controlDefCenter = Vector3.zero;
    private float collisionDefRadius = 1.0f;
    private Vector3 collisionDefOffset = Vector3.zero;
    /// <summary>
    /// Time the last entry was added to the remembered lists below. Together with
    /// SAME_ITEM_DAMAGE_INVULNERABILITY_DURATION, it decides when both lists expire.
    /// </summary>
    private float lastDamageTime;
    /// <summary>
    /// Items whose hit was recently avoided. Colliders are remembered in the second list only for
    /// hits that arrive without an item, such as spears. Reset empties both.
    /// </summary>
    private List<BaseItem> lastDamagingItems = new List<BaseItem>();
    private List<Collider> lastDamagingColliders = new List<Collider>();

    [HowinInspectorHide]
    public bool isReplaceTrap = false;

    /// <summary>
    /// 是否可以踩踏
    /// </summary>
    public virtual bool CanStomp { get { return true; } }
    /// <summary>
    /// 垂直弹性时间
    /// </summary>
    public float VerticalElasticityTime
    {
        get
        {
            // The choice is made each time the property is read, from physics.IsOnFloor at that
            // moment. On the floor it returns verticalElasticityTime, and in the air
            // verticalElasticityTime2.
            if (physics.IsOnFloor())
                return flags.verticalElasticityTime;
            else
                return flags.verticalElasticityTime2;
        }
    }
    /// <summary>
    /// 是否是冲刺
    /// </summary>
    public bool Sprinting
    {
        get
        {
            return avatarStateMachine.GetCurrentState() == ActionCode.Sprint;
        }
    }

    /// <summary>
    /// 是否是刹车
    /// </summary>
    public bool Braking
    {
        get
        {
            // Both the ground brake and the trick brake count as braking.
            return avatarStateMachine.GetCurrentState() == ActionCode.GroundBrake || avatarStateMachine.GetCurrentState() == ActionCode.TrickBrake;
        }
    }

    /// <summary>
    /// 是否是存活状态
    /// </summary>
    public bool Alive
    {
        get
        {
            // Being alive needs positive life and a state that sorts before Destroyed in
            // ActionCode. Any state declared after Destroyed counts as not alive even with life
            // left.
            return flags.life > 0 && avatarStateMachine.GetCurrentState() < ActionCode.Destroyed;
        }
    }

    /// <summary>
    /// 是否将要重生
    /// </summary>
    public bool WillRespawn
    {
        get
        {
            // True only while the state machine sits in WriteOff.
            return avatarStateMachine.GetCurrentState() == ActionCode.WriteOff;
        }
    }

    /// <summary>
    /// 是否允许传送
    /// </summary>
    public bool AllowWarp()
    {
        // Warping needs both vehicle slots empty and no warp already flagged.
        return ActiveVehicleType == VehicleType.None && !flags.isWarp;
    }

    /// <summary>
    /// 活跃的车辆
    /// </summary>
    public Vehicle ActiveVehicle
    {
        get
        {
            // The general vehicle wins. Otherwise the jetpack slot is returned, which may itself
            // be null.
            if (vehicle != null)
                return vehicle;
            return vehicleJetpack;
        }
    }
    /// <summary>
    /// 获取活跃的车辆对应的NPC类型
    /// </summary>
    public NpcType GetActiveVehicleToNpcType()
    {
        if (ActiveVehicle != null)
        {
            // Returns whatever NPC type is stored while any vehicle is active. UseVehicle stores
            // that type only for NPC_HO vehicles.
            return flags.vehicleNpcType;
        }
        return NpcType.None;
    }

    /// <summary>
    /// 未激活的车辆
    /// </summary>
    public Vehicle InactiveVehicle
    {
        get
        {
            // The jetpack counts as inactive only when a general vehicle is also held. With the
            // jetpack alone, it is the active one and this returns null.
            if (vehicle != null && vehicleJetpack != null)
                return vehicleJetpack;
            return null;
        }
    }

    /// <summary>
    /// 使用车辆
    /// </summary>
    public void UseVehicle(VehicleType type)
    {
        // Convenience form that passes id 0 and NpcType.None.
        UseVehicle(type, 0, NpcType.None);
    }
    /// <summary>
    /// 使用车辆
    /// </summary>
    public void UseVehicle(VehicleType type, int id, NpcType npcType)
    {
        // When a vehicle is already held, the request is dropped without effect. For NPC_HO, the
        // id and NPC type are written to flags before flags.VehicleHit sees the request.
        if (AllowVehicle(type))
        {
            if (type == VehicleType.NPC_HO)
            {
                flags.vehicleId = id;
                flags.vehicleNpcType = npcType;
            }
            flags.VehicleHit(type);
        }
    }

    /// <summary>
    /// 是否允许使用车辆
    /// </summary>
    public bool AllowVehicle(VehicleType type)
    {
        // The answer depends only on whether both vehicle slots are empty; the requested type does
        // not change it.
        return ActiveVehicleType == VehicleType.None;
    }

    /// <summary>
    /// 当前使用的车辆类型
    /// </summary>
    public VehicleType ActiveVehicleType
    {
        get
        {
            // Reports the general vehicle's type first, then the jetpack's, and None when both
            // slots are empty.
            if (vehicle != null)
                return vehicle.vehicleType;
            if (vehicleJetpack != null)
                return vehicleJetpack.vehicleType;
            return VehicleType.None;
        }
    }

    /// <summary>
    /// 是否骑在鸟上
    /// </summary>
    public bool IsOnBird
    {
        get
        {
            // Evaluates to false when no general vehicle is held, because the is test fails on
            // null.
            return vehicle is VehicleBird;
        }
    }

    /// <summary>
    /// 是否玩家
    /// </summary>
    public virtual bool IsPlayer
    {
        get
        {
            // The base avatar reports false for player, ghost and plebs. These flags gate the
            // player-only branches in Reset, UpdateShadow, StartRace and the spear damage path.
            return false;
        }
    }

    /// <summary>
    /// 是否是幽灵
    /// </summary>
    public virtual bool IsGhost
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// 是否是普通的平民玩家（游戏中随机出现的NPC玩家）
    /// </summary>
    public virtual bool IsPlebs
    {
        get
        {
            return false;
        }
    }
    private float removeHealthTime = 0;
    public float removeHealthResetGap = 2;

    /// <summary>
    /// 初始化信息
    /// </summary>
    public virtual void Initialize()
    {

        // Caches the transform and GameObject so later code reads the fields instead of going
        // through the component properties.
        trans = transform;
        gameObj = gameObject;

        collisionBroadcaster = GetComponent<PlayerCollisionBroadcaster>();
        // Collision defaults are captured only when a broadcaster exists. ResetPlayerHit and
        // DockVehicleToAvatar skip the broadcaster when it is missing.
        if (collisionBroadcaster)
        {
            collisionDefRadius = collisionBroadcaster.radius;
            collisionDefOffset = collisionBroadcaster.offset;
        }
        avatarInput = GetComponent<AvatarInput>();
        avatarAnimation = GetComponent<AvatarAnimation>();
        avatarStateMachine = GetComponent<AvatarStateMachine>();
        physics = GetComponent<AvatarPhysics>();
        flags = GetComponent<AvatarFlags>();
        attributes = GetComponent<AvatarAttributes>();
        // The controller's height, radius and center are read right away. Initialize cannot finish
        // without a CharacterController on the same GameObject.
        charController = GetComponent<CharacterController>();
        controlDefHeight = charController.height;
        controlDefRadius = charController.radius;
        controlDefCenter = charController.center;
        // Physics and flags receive their references here, before InitStateMachine and the
        // animation initialisation below run and may call into them.
        physics.avatar = this;
        physics.flags = flags;
        physics.attributes = attributes;
        physics.trans = trans;
        physics.charController = charController;
        physics.avatarInput = avatarInput;
        physics.avatarStateMachine = avatarStateMachine;
        flags.avatar = this;
        flags.physics = physics;
        flags.attributes = attributes;
        // renderer is the legacy Unity shortcut for the GameObject's Renderer component.
        shadowRenderer = shadow.renderer;
        shadowTransform = shadow.transform;
        shadowDefSize = shadowTransform.localScale;
        // MeshFilter.mesh gives this renderer its own mesh instance. The vertex color writes in
        // UpdateShadow therefore touch only this avatar's shadow.
        shadowMesh = shadow.GetComponent<MeshFilter>().mesh;
        // One color per vertex, because Mesh.colors32 expects an array whose length matches
        // vertexCount.
        shadowColors = new Color32[shadowMesh.vertexCount];
        avatarGameObjectDefaultPosition = avatarGameObject.transform.localPosition;
        avatarGameObjectDefaultRotation = avatarGameObject.transform.localRotation;
        if (FlyingHangingTransform)
            flyingHangingTransformDefaultPosition = FlyingHangingTransform.localPosition;
        // The state machine is initialised before the animation, and the weapon starts hidden.
        avatarStateMachine.InitStateMachine();
        avatarAnimation.Initialize();

        SetWeapon(false);
    }

    /// <summary>
    /// 更新角色信息（帧）
    /// </summary>
    private void Update()
    {
        // Until Initialize has found an AvatarInput, Update does nothing at all.
        if (!avatarInput)
            return;
        //进入攻击状态方法
        UpdateAttackAction();
        //更新攻击
        UpdateAttackAvatar();

        // Input is gathered, the state machine reads it, and only then is InputProcessed called.
        // The state machine therefore sees this frame's input.
        avatarInput.UpdateInput();
        //更新状态
        avatarStateMachine.UpdateStateMachine();
        avatarInput.InputProcessed();
        // Update generic state-independent flags
        UpdateFlags();
        // Update shadow decal
        UpdateShadow();
        // Update avatar animation
        avatarAnimation.UpdateAnimation();
        // Counts the frames that have passed through this Update.
        flags.updateFrame++;

        // The subclass hook runs last, after flags, shadow and animation are updated.
        OnUpdate();
    }

    /// <summary>
    /// 设置与初始位置的差距
    /// </summary>
    public void SetTravelledInitDistance(float absDistance)
    {
        // Sets the baseline that IncreaseTravelledDistance subtracts from every absolute distance
        // it is given.
        flags.travelledInitDistance = absDistance;
    }

    /// <summary>
    /// 增加多少距离
    /// </summary>
    public void IncreaseTravelledDistance(float absDistance)
    {
        // Thiii hack fixes travelled distance problems in sprint
        // We ignore the distance coming from avatar input that is added because input is applied
        // before AvatarStateMachineCurrent got re-initialized
        float increaseAmount = Mathf.Max(absDistance - flags.travelledInitDistance - flags.travelledDistance, 0.0f);
        // Average
        flags.travelledDistance += increaseAmount;
        // The increase is the absolute distance minus the initial baseline minus what is already
        // counted, clamped at zero. With baseline 10 and 40 already counted, 53 adds 3, while 48
        // adds 0, so no counter ever decreases.
        flags.travelledDistancePartial += increaseAmount;
        // Life
        flags.travelledDistanceInCurrentLife += increaseAmount;
        // Safety Springs
        flags.travelledDistanceSinceLastAccident += increaseAmount;
        // These counters measure distance since the last accident, as the total and partial pairs
        // above do for overall distance.
        flags.travelledDistanceSinceLastAccidentPartial += increaseAmount;
        // Specific
        switch (avatarStateMachine.GetCurrentState())
        {
            // At most one state-specific pair grows per call. States other than Sprint, Warp and
            // Grind add to none.
            case ActionCode.Sprint:
                flags.sprintingDistance += increaseAmount;
                flags.sprintingDistancePartial += increaseAmount;
                break;
            case ActionCode.Warp:
                flags.warpDistance += increaseAmount;
                flags.warpDistancePartial += increaseAmount;
                break;
            case ActionCode.Grind:
                flags.grindDistance += increaseAmount;
                flags.grindDistancePartial += increaseAmount;
                break;
        }
        // Vehicle distance grows only when a vehicle is held and it also reports IsActive.
        if (ActiveVehicle != null && ActiveVehicle.IsActive())
        {
            flags.vehicleDistance += increaseAmount;
            flags.vehicleDistancePartial += increaseAmount;
        }

        // The hook receives the clamped increment, not the absolute distance.
        OnIncreaseTravelledDistance(increaseAmount);
    }

    /// <summary>
    /// 增加沙子数量
    /// </summary>
    /// <param name="amount">数量</param>
    /// <param name="skullyLocation">增加的方式</param>
    public void AddSkullies(int amount, PickupLocationType skullyLocation)
    {
        // Coins go to both the total and the combo. The portal counter grows only while
        // TrackManager reports being inside a portal.
        flags.collectedCoins += amount;
        flags.collectedCoinsCombo += amount;
        if (TrackManager.Instance.InsidePortal)
            flags.collectedCoinsPortal += amount;
        // Stamps the pickup time using game time.
        flags.lastCollectedCoinsTime = Time.time;
        OnAddSkullies(amount, skullyLocation);
    }

    /// <summary>
    /// 增加积分
    /// </summary>
    public void AddPoints(int amount)
    {
        float points = amount;
        points += 0.01f * attributes.scoreAddScale * amount;
        // points is the base amount scaled by 1 + scoreAddScale/100, and its rounded value is
        // added to the base amount. With 100 and scoreAddScale 20, points is 120 and the score
        // grows by 220.
        amount += Mathf.RoundToInt(points);
        flags.score += amount;
        // The hook receives the adjusted amount that was added to the score.
        OnAddPoints(amount);
    }

    /// <summary>
    /// 隐藏shadow
    /// </summary>
    private void HideShadow()
    {
        // Writes enabled only when it actually changes.
        if (shadowRenderer.enabled)
        {
            shadowRenderer.enabled = false;
        }
    }

    /// <summary>
    /// 更新投影信息
    /// </summary>
    public void UpdateShadow()
    {
        // Works from physics' last downward chunk hit. With no chunk below, the shadow is left
        // exactly as it was, not hidden.
        TrackChunkHitInfo hi = physics.lastChunkBelowHitInfo;
        if (hi.chunk != null)
        {
            // Non-player avatars measure their distance to the player avatar. The player itself,
            // or any avatar when CharHelper returns none, keeps distance 0 and always passes the
            // visibility threshold.
            float distanceToAvatar = 0.0f;
            if (!IsPlayer && CharHelper.GetAvatar())
                distanceToAvatar = Vector3.Distance(trans.position, CharHelper.GetAvatar().trans.position);
            bool applyThreshold = distanceToAvatar < shadowVisibleRadius + shadowAlphaThresholdDistance;
            // The shadow is hidden in four cases: the hit lies outside the waypoint half-width on
            // either side with no platform under it; the chunk has no floor, is not water and
            // there is no platform; the floor hit distance is above 5 or below -1; or the avatar
            // is beyond the fade range. With halfWidth 4, a tangent distance of 5 off any platform
            // hides it.
            if ((hi.pathTangetDistance > hi.waypoint.halfWidth && !hi.hitPlatform) ||
                (hi.pathTangetDistance < -hi.waypoint.halfWidth && !hi.hitPlatform) ||
                (!hi.chunk.trackMeshGenerator.hasFloor && hi.chunk.trackMeshGenerator.type != TrackMeshGeneratorType.Water && !hi.hitPlatform) ||
                (hi.hitDistance > 5 || hi.hitDistance < -1) || !applyThreshold)
            {
                HideShadow();
            }
            else
            {
                if (!shadowRenderer.enabled)
                    shadowRenderer.enabled = true;

                RaycastHit hitInfo;
                // Casts at most 4 units straight down from shadowFromPoint with the given layer
                // mask. On a miss, the shadow keeps its previous position and rotation.
                if (Physics.Raycast(shadowFromPoint.position, Vector3.down, out hitInfo, 4.0f, 10241))
                {
                    float distanceToAvoidZFighting = 0.1f;

                    // Lifts the decal 0.1 units along the surface normal so it does not z-fight
                    // with the ground. It is then turned so its up axis matches that normal.
                    shadowTransform.position = hitInfo.point + hitInfo.normal * distanceToAvoidZFighting;
                    shadowTransform.rotation = Quaternion.FromToRotation(Vector3.up, hitInfo.normal);
                }

                // Vertex colors are rewritten only while the distance is beyond the visible
                // radius. Inside the radius this step is skipped.
                if (distanceToAvatar > shadowVisibleRadius)
                {
                    // Update vertex colors

                    float alpha = 1.0f - Mathf.Clamp01((distanceToAvatar - shadowVisibleRadius) / shadowAlphaThresholdDistance);
                    // With radius 50 and threshold 25, a distance of 60 gives alpha 0.6, stored as
                    // byte 153. Distances of 75 and more were already hidden above.
                    Color32 color = new Color32(255, 255, 255, (byte)(alpha * 255));
                    for (int i = 0; i < shadowColors.Length; ++i)
                        shadowColors[i] = color;
                    shadowMesh.colors32 = shadowColors;
                }
            }
        }
    }

    /// <summary>
    /// 复活
    /// </summary>
    public void Resurrected()
    {
        // Delegates entirely to flags.
        flags.Resurrected();
    }

    /// <summary>
    /// 前往versus状态
    /// </summary>
    public void GotoVersusStart()
    {
        // Switches only when not already in RaceStart, so a repeat call does not restart that
        // state.
        if (avatarStateMachine.GetCurrentState() != ActionCode.RaceStart)
        {
            avatarStateMachine.SwitchTo(ActionCode.RaceStart);
        }
    }

    /// <summary>
    /// 结束Versus状态
    /// </summary>
    public void SetVersusEnd()
    {
        HowinLog.Log("SetVersusEnd", this.name, flags.versusState);
        // The guard runs the end-of-versus steps once until versusState is changed again. They
        // zero the weapon hide timer and hide the weapon, stop the engine of a dead avatar, and
        // call the hook.
        if (flags.versusState != VersusState.end)
        {
            flags.versusState = VersusState.end;
            flags.avatarWeaponHideTime = 0f;
            if (!Alive)
            {
                physics.SetEngineSpeed(0f);
            }

            SetWeapon(false);

            OnVersusEnd();
        }
    }

    protected virtual void OnVersusEnd()
    {

    }

    /// <summary>
    /// Resets flags, physics and input first, then the state, animation, both vehicle slots, the
    /// damage memory and the model pose, and calls OnReset last.
    /// </summary>
    public void Reset(bool newGame, bool newLife)
    {
        // Reset flags
        flags.Reset(newGame, newLife);
        // Reset physics
        physics.Reset();
        // Reset input
        avatarInput.Reset();
        // Reset state
        if (newGame && !TrackManager.Instance.TutorialActive && (IsPlayer || IsGhost))
        {
            // Only a new game outside the tutorial, for a player or ghost, enters RaceStart. Every
            // other reset, including each new life, goes to Start.
            GotoVersusStart();
        }
        else
        {
            avatarStateMachine.SwitchTo(ActionCode.Start);
        }
        // Reset animation length scale
        avatarAnimation.Reset(newGame, newLife);
        // Reset vehicle
        UnequipVehicle();
        // Both vehicle slots are emptied on every reset.
        UnequipJetpack();
        // Clearing the damage memory stops a hit remembered before the reset from being ignored
        // afterwards.
        lastDamagingItems.Clear();
        lastDamagingColliders.Clear();
        lastDamageTime = 0.0f;
        ResetAvatarTransform();
        removeHealthTime = 0;
        OnReset(newGame);
    }

    /// <summary>
    /// 重置平民的偏移信息
    /// </summary>
    public void ResetTruckPosition(Vector3 position, Quaternion rotation)
    {
        // Moves the transform directly, then lets vehicle, flags and physics react through
        // PositionWasResetted.
        transform.position = position;
        transform.rotation = rotation;
        PositionWasResetted();
    }

    /// <summary>
    /// 重置位置信息
    /// </summary>
    public void PositionWasResetted()
    {
        // Unlock Y to avoid being bumped in same item in while falling (finding again the road above)
        if (ActiveVehicle)
            ActiveVehicle.UnlockPositionY();
        // Flags are told before physics.
        flags.PositionWasResetted();
        physics.PositionWasResetted();
    }

    /// <summary>
    /// 装备车辆
    /// </summary>
    public Vehicle EquipVehicle(VehicleType vehicleType)
    {
        // A jetpack uses its own slot. An existing one is refuelled and reported with itself as
        // the previous vehicle. Otherwise the factory creates one and EquipJetpack docks it.
        if (vehicleType == VehicleType.Jetpack)
        {
            if (vehicleJetpack)
            {
                vehicleJetpack.Refuel();
                OnVehicleEquipped(vehicleJetpack, vehicleJetpack);
                return vehicleJetpack;
            }
            else
            {
                return EquipJetpack((VehicleJetpack)VehicleFactory.Instance.CreateVehicle(vehicleType));
            }
        }
        else
        {
            // For other types, holding the same type refuels it in place. A different type is
            // created by the factory and replaces the general slot.
            if (ActiveVehicleType == vehicleType)
            {
                ActiveVehicle.Refuel();
                OnVehicleEquipped(ActiveVehicle, ActiveVehicle);
                return ActiveVehicle;

            }
            else
            {
                return EquipVehicle(VehicleFactory.Instance.CreateVehicle(vehicleType));
            }
        }
    }

    /// <summary>
    /// 装备车辆
    /// </summary>
    public Vehicle EquipVehicle(Vehicle otherVehicle)
    {
        // The previous vehicle is read before unequipping. When the general slot was empty, it may
        // be the jetpack.
        Vehicle previousVehicle = ActiveVehicle;
        // Unequip current vehicle
        UnequipVehicle();
        // Set new vehicle
        vehicle = otherVehicle;
        // The vehicle is docked, and so parented and sized, before AddedToAvatar tells it about
        // the avatar.
        DockVehicleToAvatar(otherVehicle);
        // Let it know it was added
        vehicle.AddedToAvatar(this);
        OnVehicleEquipped(otherVehicle, previousVehicle);
        return vehicle;
    }

    /// <summary>
    /// 卸载车辆
    /// </summary>
    public void UnequipVehicle()
    {
        // Controller, collider and shadow sizes are restored even when no general vehicle is held.
        // A held vehicle is then deactivated, unequipped and dropped from the slot.
        ResetPlayerHit();
        shadowTransform.localScale = shadowDefSize;
        if (vehicle != null)
        {
            vehicle.VehicleDeactivated();
            vehicle.Unequip();
            vehicle = null;
        }
    }

    /// <summary>
    /// 装备飞行设备
    /// </summary>
    private Vehicle EquipJetpack(VehicleJetpack otherJetpack)
    {
        // Does for the jetpack slot what EquipVehicle(Vehicle) does for the general slot. The
        // previous jetpack is reported to the hook.
        Vehicle previousVehicle = vehicleJetpack;

        UnequipJetpack();

        vehicleJetpack = otherJetpack;
        DockVehicleToAvatar(otherJetpack);
        otherJetpack.AddedToAvatar(this);

        OnVehicleEquipped(otherJetpack, previousVehicle);

        return vehicleJetpack;
    }

    /// <summary>
    /// 卸载飞行设备
    /// </summary>
    public void UnequipJetpack()
    {
        if (vehicleJetpack != null)
        {
            vehicleJetpack.VehicleDeactivated();
            vehicleJetpack.Unequip();
            vehicleJetpack = null;
        }
    }
    /// <summary>
    /// 重置碰撞信息（重置角色控制器与碰撞广播器）
    /// </summary>
    private void ResetPlayerHit()
    {
        // Writes back the sizes that Initialize recorded, undoing whatever DockVehicleToAvatar
        // applied.
        charController.height = controlDefHeight;
        charController.radius = controlDefRadius;
        charController.center = controlDefCenter;

        if (collisionBroadcaster)
        {
            collisionBroadcaster.radius = collisionDefRadius;
            collisionBroadcaster.offset = collisionDefOffset;
        }
    }

    /// <summary>
    /// 为角色装上车辆
    /// </summary>
    private void DockVehicleToAvatar(Vehicle otherVehicle)
    {
        // Parents the vehicle under trans with its dock offset, its dock rotation as Euler angles,
        // and unit scale. It then applies the vehicle's shadow, controller and collision sizes,
        // which stay until ResetPlayerHit runs.
        otherVehicle.transform.parent = trans;
        otherVehicle.transform.localPosition = otherVehicle.dockBoneOffset;
        otherVehicle.transform.localRotation = Quaternion.Euler(otherVehicle.dockBoneRotation);
        otherVehicle.transform.localScale = Vector3.one;
        shadowTransform.localScale = otherVehicle.shadowSize;
        charController.height = otherVehicle.controlHeight;
        charController.radius = otherVehicle.controlRadius;
        charController.center = otherVehicle.controlCenter;
        if (collisionBroadcaster)
        {
            collisionBroadcaster.radius = otherVehicle.collisionRadius;
            collisionBroadcaster.offset = otherVehicle.collisionOffset;
        }
    }

    /// <summary>
    /// 隐藏车辆
    /// </summary>
    public void HideVehicle()
    {
        // Hiding and showing act only on the general vehicle, not on the jetpack.
        if (vehicle != null)
            vehicle.Hide();
    }

    /// <summary>
    /// 显示车辆
    /// </summary>
    public void ShowVehicle()
    {
        if (vehicle != null)
            vehicle.Show();
    }

    /// <summary>
    /// 根据骨骼名称寻找骨骼
    /// </summary>
    public Transform FindBone(string boneName)
    {
        return FindBone(boneName, avatarSkeletonRootTransform);
    }

    /// <summary>
    /// 根据骨骼名称寻找骨骼
    /// </summary>
    public Transform FindBone(string boneName, Transform rootTransform)
    {
        // Depth-first search that tests the node before its children and visits children from the
        // last index to the first. With two same-named bones under children 0 and 1, the one under
        // child 1 is returned. Returns null when no node matches.
        if (rootTransform.name == boneName)
            return rootTransform;
        for (int i = rootTransform.childCount - 1; i >= 0; --i)
        {
            Transform result = FindBone(boneName, rootTransform.GetChild(i));
            if (result != null)
                return result;
        }
        return null;
    }



    /// <summary>
    /// 设置定速
    /// </summary>
    public void VersusStartEndSpeed()
    {
        // Starts a VersusEnd speed-up that lasts SpeedVersusStartTime.
        flags.SetSpeedUp(SpeedUpType.VersusEnd, attributes.SpeedVersusStartTime);
    }

    /// <summary>
    /// 更新标志位
    /// </summary>
    protected void UpdateFlags()
    {
        // Updates flags with the frame delta, then runs the subclass hook.
        flags.UpdateFlags(Time.deltaTime);
        OnUpdateFlags();
    }

    /// <summary>
    /// 控制器检测碰撞
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // A rail collision is handled at most once per 1000 ms of wall-clock time from
        // DateTime.Now, so game time scaling does not change this window. The item check below
        // still runs for every controller hit.
        if (hit.collider.gameObject.tag == "Rail")
        {
            if ((DateTime.Now - lastRailCollisionTimeStamp).TotalMilliseconds > 1000)
            {
                lastRailCollisionTimeStamp = DateTime.Now;
                RailNew rail = hit.collider.gameObject.GetComponent<RailNew>();
                if (rail != null)
                {
                    rail.OnCollisionEnterWithAvatar(hit.point);
                    flags.RailHit(rail);
                }
            }
        }
        CheckCollisionAgainstCollider(hit.collider);
    }
    /// <summary>
    /// Starting at DateTime.MinValue makes the very first rail hit pass the one-second check.
    /// </summary>
    private System.DateTime lastRailCollisionTimeStamp = DateTime.MinValue;

    /// <summary>
    /// 触发器检测碰撞
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Trigger contacts use the same item, vehicle and spear checks as controller hits.
        CheckCollisionAgainstCollider(other);
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    private void CheckCollisionAgainstCollider(Collider other)
    {
        // An item found on the collider or its ancestors takes priority. Only when there is none
        // are the vehicle pickup and spear checks made.
        BaseItem item = GetItemFromCollider(other);
        if (item != null)		// Item
        {
            ItemHit(item, other);
        }
        else
        {
            Vehicle v = other.GetComponent<Vehicle>();
            // A vehicle in the scene is offered to flags only when it is in neither slot and
            // reports CanBeEquipped.
            if (v != null)		// Vehicle		
                if (v != vehicle && v != vehicleJetpack && v.CanBeEquipped)
                {
                    flags.VehicleHit(v);
                }
            // 被扔来的矛扎中（护盾或无敌时挡住）：掉一点生命
            if (other.GetComponent<Spear>() != null && !OnAvatarHitItem(null, other, true))
            {
                // The spear goes in as a collider with no item. Touching the same spear again
                // within the memory window is therefore avoided too. One life is lost only when
                // OnAvatarHitItem returns false.
                flags.AddLife(-1, LifeAddType.Remove_Hurt);
                if (IsPlayer) PortMgr.portUI.GameViewPlayerAddLife(-1);
                OnAvatarHitDamager(other);
            }
        }
    }

    /// <summary>
    /// 根据碰撞数据获取碰撞物体
    /// </summary>
    private BaseItem GetItemFromCollider(Collider collider)
    {
        // Searches the collider, its parent and its grandparent, stopping at the first BaseItem.
        // Ancestors above the grandparent are not searched.
        BaseItem item = collider.GetComponent<BaseItem>();
        if (item == null)
        {
            Transform t = collider.transform.parent;
            if (t)
            {
                item = t.GetComponent<BaseItem>();
                if (item == null)
                {
                    t = t.parent;
                    if (t)
                        item = t.GetComponent<BaseItem>();
                }
            }
        }
        return item;
    }

    /// <summary>
    /// 撞击到了物体
    /// </summary>
    public void ItemHit(BaseItem item, Collider collider)
    {
        // The item reacts first, then the last-hit fields are stamped. Solid colliders also run
        // OnAvatarHitItem without damage, which can damage a resistant vehicle on obstacles and
        // remember the item; trigger colliders skip that step.
        item.HitByAvatar(this, collider);
        flags.lastItemHit = item;
        flags.lastItemHitTime = Time.time;
        // Handle item collision
        if (collider != null && !collider.isTrigger)
            OnAvatarHitItem(item, null, false);
    }

    /// <summary>
    /// 更改Avatar饰品
    /// </summary>
    public void AvatarAccessoryChanged()
    {
        OnAvatarAccessoryChanged();
    }

    /// <summary>
    /// 被Avatar撞击
    /// </summary>
    public void AvatarHit(Avatar otherAvatar)
    {
        OnAvatarHitAvatar(otherAvatar);
    }

    /// <summary>
    /// 是否可以抵抗碰撞
    /// </summary>
    public bool ResistsHitWall()
    {
        // Only the general vehicle's flag counts; with no vehicle this returns false.
        return vehicle != null && vehicle.resistsHitWall;
    }

    /// <summary>
    /// 碰撞减少CD
    /// </summary>
    public void reduceVehicleCDOnHitTrap()
    {

    }

    /// <summary>
    /// 处理撞击物体，返回是否避免伤害
    /// </summary>
    protected bool OnAvatarHitItem(BaseItem item, Collider collider, bool damage)
    {
        // Returns true when the hit is avoided. The checks run in order: the remembered same item
        // or collider, active invulnerability, a damage-resistant vehicle, and then a one-time
        // shield.
        bool avoidDamage = false;
        // Prevent first hit of temporary disasters from causing damage
        bool isDisaster = damage && item != null && !item.destroyableByAvatar;
        // Expires the memory once it is older than the window. With a last entry at 10.0 s, a hit
        // at 10.15 s still sees the lists, and one at 10.25 s finds them cleared.
        if ((lastDamagingItems.Count > 0 || lastDamagingColliders.Count > 0) && lastDamageTime + SAME_ITEM_DAMAGE_INVULNERABILITY_DURATION < Time.time)
        {
            lastDamagingItems.Clear();
            lastDamagingColliders.Clear();
        }
        // A damaging hit from an item the avatar cannot destroy skips every check. Such hits are
        // never avoided here and are never remembered.
        if (!isDisaster)
        {
            if (item != null && lastDamagingItems.Contains(item) ||
                collider != null && lastDamagingColliders.Contains(collider))
            {
                avoidDamage = true;
            }
            else if (flags.damageInvulnerabilityTime > 0.0f)
            {
                avoidDamage = true;
            }
            else if (vehicle != null && vehicle.damageResistance > 0)
            {
                // The vehicle is damaged for damaging hits, and also for plain obstacle contacts
                // coming from ItemHit. Either way the hit is avoided.
                if (damage || (item != null && item.itemType == ItemType.Obstacle))
                    vehicle.VehicleDamaged();
                if (damage)
                {
                    reduceVehicleCDOnHitTrap();
                }
                avoidDamage = true;
            }
            else if (damage && CanUseShields())
            {
                // Grants ShieldInvulnerabilityTime and raises the counter. CanUseShields then
                // stays false while usedShieldsSinceLastDead is above zero.
                flags.SetDamageInvulnerabilityTime(attributes.ShieldInvulnerabilityTime);

                flags.usedShieldsSinceLastDead++;

                avoidDamage = true;
            }
        }
        if (avoidDamage)
        {
            // Only avoided damaging hits and obstacle hits are remembered. The timestamp is
            // refreshed only when a new item or collider is added, so repeated hits from a
            // remembered one do not extend its window.
            if (damage || (item != null && item.itemType == ItemType.Obstacle))
            {
                if (!(item != null && lastDamagingItems.Contains(item)) &&
                    !(collider != null && lastDamagingColliders.Contains(collider)))
                {
                    if (item != null)
                        lastDamagingItems.Add(item);
                    else
                        lastDamagingColliders.Add(collider);
                    lastDamageTime = Time.time;
                }
            }
        }
        return avoidDamage;
    }

    /// <summary>
    /// 是否可以使用护盾
    /// </summary>
    public bool CanUseShields()
    {
        // True only while no shield has been used since the counter was last zeroed. The two
        // checks below follow the same rule for their own counters.
        return flags.usedShieldsSinceLastDead == 0;
    }

    /// <summary>
    /// 是否可以使用安全弹簧
    /// </summary>
    public bool CanUseSafetySprings()
    {
        return flags.usedSafetySpringsSinceLastDead == 0;
    }

    /// <summary>
    /// 是否可以使用幸运四叶草
    /// </summary>
    public bool CanUseLuckyBreakClover()
    {
        return flags.usedLuckyBreaksSinceLastDead == 0;
    }

    /// <summary>
    /// 是否可以模拟撞墙
    /// </summary>
    public bool CanSimulateHitWall()
    {
        // Simulating a wall hit is allowed only in the Start state.
        ActionCode state = avatarStateMachine.GetCurrentState();

        if (state == ActionCode.Start)
            return true;
        return false;
    }

    /// <summary>
    /// 撞击到了伤害物体
    /// </summary>
    protected void OnAvatarHitDamager(BaseItem item)
    {

    }

    /// <summary>
    /// 撞击到了伤害物体
    /// </summary>
    protected void OnAvatarHitDamager(Collider collider)
    {
        // Only the player tells the spear it landed a hit. Other avatars just lose life.
        if (IsPlayer && collider.GetComponent<Spear>() != null)
            collider.GetComponent<Spear>().HitPlayer();
    }

    /// <summary>
    /// 被Avatar撞击
    /// </summary>
    protected virtual void OnAvatarHitAvatar(Avatar otherAvatar)
    {
    }

    /// <summary>
    /// 用传送闪电替换Avatar
    /// </summary>
    public void ReplaceAvatarWithBolt()
    {
        // Works only when a prefab is assigned and no bolt exists yet. The bolt sits at the
        // avatar's origin and the model is hidden.
        if (warpBoltPrefab != null && warpBolt == null)
        {
            warpBolt = (GameObject)Instantiate(warpBoltPrefab);
            warpBolt.transform.parent = trans;
            warpBolt.transform.localPosition = Vector3.zero;
            warpBolt.transform.localRotation = Quaternion.identity;
            avatarGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 移除传送闪电
    /// </summary>
    public void RemoveBolt()
    {
        if (warpBolt != null)
        {
            // The bolt prefab must carry a Bolt component. Its particles play before the bolt is
            // destroyed, and then the model is shown again.
            warpBolt.GetComponent<Bolt>().PlayParticles();
            Destroy(warpBolt);
            warpBolt = null;
            avatarGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 装备车辆
    /// </summary>
    protected virtual void OnVehicleEquipped(Vehicle vehicle, Vehicle previousVehicle)
    {
    }

    /// <summary>
    /// 重置所有信息
    /// </summary>
    protected virtual void OnReset(bool newGame)
    {
    }

    /// <summary>
    /// 增加旅行距离
    /// </summary>
    protected virtual void OnIncreaseTravelledDistance(float amount)
    {

    }

    /// <summary>
    /// 增加分数
    /// </summary>
    protected virtual void OnAddPoints(int amount)
    {

    }

    /// <summary>
    /// 增加沙粒
    /// </summary>
    protected virtual void OnAddSkullies(int amount, PickupLocationType skullyLocation)
    {

    }

    /// <summary>
    /// 当空中时间到达终点
    /// </summary>
    protected virtual void OnEndAirTime(float duration)
    {

    }

    /// <summary>
    /// 更新标志位信息
    /// </summary>
    protected virtual void OnUpdateFlags()
    {

    }

    /// <summary>
    /// 更新角色信息
    /// </summary>
    protected virtual void OnUpdate()
    {

    }

    /// <summary>
    /// 更改角色信息
    /// </summary>
    protected virtual void OnAvatarAccessoryChanged()
    {

    }

    private void OnDrawGizmosSelected()
    {
        // Selected avatars draw the same gizmos as unselected ones.
        OnDrawGizmos();
    }

    private void OnDrawGizmos()
    {
        // Draws only once physics is cached and has a chunk hit. Each line is 2 units long: blue
        // sphere at the hit, white for the track normal, red for track forward, magenta for the
        // avatar's up and green for its forward.
        if (physics != null && physics.lastChunkBelowHitInfo.chunk != null)
        {
            TrackChunkHitInfo info = physics.lastChunkBelowHitInfo;

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(info.hitPoint, 0.25f);

            Gizmos.color = Color.white;
            Gizmos.DrawLine(info.hitPoint, info.hitPoint + info.hitNormal * 2.0f);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(info.hitPoint, info.hitPoint + info.hitForward * 2.0f);
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(info.hitPoint, info.hitPoint + trans.up * 2.0f);
            Gizmos.color = Color.green;
            Gizmos.DrawLine(info.hitPoint, info.hitPoint + trans.forward * 2.0f);
        }
    }

    /// <summary>
    /// 把当前的avatar放到飞行悬挂节点下
    /// </summary>
    public void MoveAvatarInsideFlyingHangingTransform()
    {
        // Reparents only when the model is not already under the hanging node. Its new local
        // position keeps the same world position as its default pose. With the node 1 unit above
        // trans, unrotated and unscaled, a default position of zero becomes (0, -1, 0).
        if (avatarGameObject.transform.parent != FlyingHangingTransform)
        {
            // Init
            FlyingHangingTransform.localRotation = Quaternion.identity;
            FlyingHangingTransform.localPosition = flyingHangingTransformDefaultPosition;

            avatarGameObject.transform.parent = FlyingHangingTransform;
            avatarGameObject.transform.localRotation = avatarGameObjectDefaultRotation;
            avatarGameObject.transform.localPosition = FlyingHangingTransform.InverseTransformPoint(trans.TransformPoint(avatarGameObjectDefaultPosition));
        }
    }

    /// <summary>
    /// 把角色移出飞行悬挂节点
    /// </summary>
    public void RemoveAvatarFromFlyingHangingTransform()
    {
        // Same as ResetAvatarTransform.
        ResetAvatarTransform();
    }

    /// <summary>
    /// 置平民为默认数据
    /// </summary>
    public void ResetAvatarTransform()
    {
        // Reparents only when needed, but always restores the default local pose.
        if (avatarGameObject.transform.parent != trans)
        {
            avatarGameObject.transform.parent = trans;
        }
        avatarGameObject.transform.localPosition = avatarGameObjectDefaultPosition;
        avatarGameObject.transform.localRotation = avatarGameObjectDefaultRotation;
    }

    /// <summary>
    /// 隐藏平民角色
    /// </summary>
    public void HideAvatar()
    {
        avatarGameObject.SetActive(false);
    }

    /// <summary>
    /// 显示平民角色
    /// </summary>
    public void ShowAvatar()
    {
        avatarGameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏滑雪板
    /// </summary>
    public void HideSnowboard()
    {
        // Changes the active state only when it differs. ShowSnowboard below does the same.
        if (avatarSnowboardTransform.gameObject.activeSelf)
        {
            avatarSnowboardTransform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示滑雪板
    /// </summary>
    public void ShowSnowboard()
    {
        if (!avatarSnowboardTransform.gameObject.activeSelf)
        {
            avatarSnowboardTransform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置滑雪板父节点为null
    /// </summary>
    public void SetSnowboardParentNull()
    {
        // With no parent the snowboard sits at the scene root and no longer follows the avatar.
        avatarSnowboardTransform.parent = null;
    }

    /// <summary>
    /// 获取碰撞朝向
    /// </summary>
    /// <param name="other">触发器</param>
    public float GetSmackDirection(Transform other)
    {
        // Returns 1 when MathUtils.PointPlaneDistance, given the two positions and the waypoint
        // tangent, is positive. Otherwise, including exactly zero, it returns -1.
        Vector3 avatarPosition = trans.position;
        Vector3 otherPosition = other.position;
        float distance = MathUtils.PointPlaneDistance(otherPosition, physics.lastChunkBelowHitInfo.waypoint.tangent, avatarPosition);
        if (distance > 0)
            return 1;
        return -1;
    }

    /// <summary>
    /// 开始起跑
    /// </summary>
    public void StartRace()
    {
        // A player holding any vehicle starts in RaceTraffic. Every other case starts in Start.
        if (IsPlayer && ActiveVehicleType != VehicleType.None)
            avatarStateMachine.SwitchTo(ActionCode.RaceTraffic);
        else
            avatarStateMachine.SwitchTo(ActionCode.Start);
    }

    /// <summary>
    /// 获得角色输入的目标旋转
    /// </summary>
    /// <param name="hor">x轴输入信息</param>
    /// <param name="forward">z轴前进方向</param>
    public virtual void GetAvatarInputTargetRotation(ref float hor, ref Vector3 forward)
    {

    }

    /// <summary>
    /// 给角色特效设置位置
    /// </summary>
    public virtual void SetEffectSite(bool isLeftVal)
    {

    }

    /// <summary>
    /// 播放角色光效
    /// </summary>
    public virtual void PlayEffect(bool isPlay)
    {

    }

    /// <summary>
    /// 开始攻击
    /// </summary>
    public virtual void AttackStart()
    {
        // Allow begins a first attack. Move or Hit raise the combo count and attack again. Any
        // other hit type ignores the request.
        if (flags.hitType == AvatarHitType.Allow)
        {
            AttackFirstStart();
        }
        else if (flags.hitType == AvatarHitType.Move || flags.hitType == AvatarHitType.Hit)
        {
            flags.hitCount++;
            AttackAgainStart();
        }
    }

    /// <summary>
    /// 第一次攻击
    /// </summary>
    protected virtual void AttackFirstStart()
    {
        // When the target index lies in the trap-pleb range, a pleb avatar is shown with the
        // trap's model, ids and attribute, and the trap is notified and released. The index is
        // then pointed at the new avatar, because GetHitAvatar refuses trap-range indices.
        flags.hitType = AvatarHitType.Move;
        flags.hitCount = 1;
        if (flags.hitAvatarIndex >= ItemTrapPlebsBase.AVATAR_IND_BASE)
        {
            ItemTrapPlebsBase plebs = PlebsManager.instance.GetTrapPlebsByAvatarId(flags.hitAvatarIndex);
            PlebsAvatar plebsAvatar = PlebsManager.instance.Show(plebs.model, plebs.plebsIds, true, plebs.GetAttributeInd());
            plebs.OnStartAttack();
            plebs.DecreaseReference();
            flags.hitAvatarIndex = plebsAvatar.avatarInd;
        }
    }

    /// <summary>
    /// 第二，N次攻击
    /// </summary>
    protected virtual void AttackAgainStart()
    {

    }

    /// <summary>
    /// 攻击结束
    /// </summary>
    public void AttackEnd()
    {
        // While hitEndTime stays above zero, UpdateAttackAvatar keeps clearing the target view
        // instead of looking for new targets.
        flags.avatarWeaponHideTime = 2f;
        flags.hitType = AvatarHitType.None;
        flags.hitEndTime = attributes.attackHitTime;
    }

    /// <summary>
    /// 更新攻击
    /// </summary>
    private void UpdateAttackAction()
    {
        if (attackAction != null)
        {
            attackAction.Update(Time.deltaTime);
        }
    }

    /// <summary>
    /// 设置武器
    /// </summary>
    public void SetWeapon(bool isShow)
    {
        // A null weapon is ignored, and the active state changes only when it differs.
        if (weapon != null && weapon.gameObject.activeSelf != isShow)
        {
            weapon.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 更新攻击平民
    /// </summary>
    private void UpdateAttackAvatar()
    {
        // Attacks are considered only during the versus state, and only after attackGameStartTime
        // of level time. While attacking or cooling down, the target marker is hidden; otherwise a
        // new target is sought.
        if (VersusMgr.instance == null || VersusMgr.instance.GetState() != VersusState.versus)
            return;
        if (LevelMgr.instance.GetLevelTime() < attributes.attackGameStartTime)
        {
            return;
        }
        if (flags.hitType == AvatarHitType.Move || flags.hitType == AvatarHitType.Hit || flags.hitEndTime > 0)
        {
            SetViewAttackTarget();
        }
        else
            CheckAttackAvatar();
    }

    /// <summary>
    /// 检测攻击角色
    /// </summary>
    protected virtual void CheckAttackAvatar()
    {

    }

    /// <summary>
    /// 检查攻击范围
    /// </summary>
    /// <param name="playerAvatar">玩家平民角色</param>
    /// <param name="ghostAvatar">幽灵平民角色</param>
    public bool CheckAttackRect(Avatar playerAvatar, Avatar ghostAvatar, bool isAttackTrapPlebs)
    {
        // Uses the attacker's track forward from its last chunk hit and the offset from attacker
        // to target.
        TrackChunkHitInfo hi = playerAvatar.physics.lastChunkBelowHitInfo;
        return CheckRect(hi.hitForward, ghostAvatar.trans.position - playerAvatar.trans.position, isAttackTrapPlebs);
    }

    /// <summary>
    /// 检查攻击范围
    /// </summary>
    /// <param name="forwardVec">朝向</param>
    /// <param name="ghostVec">受攻击的平民相对施放攻击平民的位置</param>
    /// <param name="isAttackTrapPlebs">是否攻击障碍平民</param>
    public bool CheckAttackRect(Vector3 forwardVec, Vector3 ghostVec, bool isAttackTrapPlebs)
    {
        return CheckRect(forwardVec, ghostVec, isAttackTrapPlebs);
    }

    /// <summary>
    /// 检查攻击范围
    /// </summary>
    /// <param name="forwardVec">前方向量与地图组件轴线的差距</param>
    /// <param name="ghostVec">被攻击平民与地图组件轴线的差距</param>
    /// <param name="isAttackTrapPlebs">是否时攻击障碍平民的，判断不同的取值范围</param>
    private bool CheckRect(Vector3 forwardVec, Vector3 ghostVec, bool isAttackTrapPlebs)
    {
        //检查攻击和被攻击的Y轴之间的差距，如果差距太大不能被攻击
        if (Mathf.Abs(ghostVec.y) > ATTACK_NOLOCK_AVATAR_HEIGHT)
            return false;
        // Flattens both vectors and rotates the target offset into a frame where forward is +Z,
        // keeping its flat length. With attackWidth 2 and attackHeight 5, a target 3 ahead and 0.5
        // aside passes, while 6 ahead or any distance behind fails. A target straight above within
        // the height limit flattens to zero and passes.
        forwardVec.y = 0;
        forwardVec.Normalize();

        ghostVec.y = 0;
        float flatLength = ghostVec.magnitude;
        ghostVec.Normalize();
        ghostVec = Quaternion.FromToRotation(forwardVec, Vector3.forward) * ghostVec;
        ghostVec = ghostVec.normalized * flatLength;


        // Halved because attackWidth spans both sides of the forward line. The plebs additions to
        // width and height are also halved, while the base height is not.
        float attackWidth = attributes.attackWidth * 0.5f;
        float attackHeight = attributes.attackHeight;
        if (isAttackTrapPlebs)
        {
            attackWidth += attributes.attackPlebsAddWidth * 0.5f;
            attackHeight += attributes.attackPlebsAddHeight * 0.5f;
        }
        if (ghostVec.x <= attackWidth && ghostVec.x >= -attackWidth && ghostVec.z <= attackHeight && ghostVec.z >= 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 设置玩家头顶特效信息
    /// </summary>
    protected void SetViewAttackTarget()
    {
        // Hides the marker; the position is unused.
        SetViewAttackTarget(false, Vector3.zero);
    }

    /// <summary>
    /// 设置玩家头顶特效信息，矫正UI坐标
    /// </summary>
    protected void SetViewAttackTarget(Vector3 vec)
    {
        // Converts the world point to UI space through the follow camera before showing the
        // marker.
        vec = CameraFollowPlayer.Instance.GetUIPoint(vec);
        SetViewAttackTarget(true, vec);
    }

    /// <summary>
    /// 显示特效
    /// </summary>
    /// <param name="isShow">是否显示</param>
    /// <param name="vec">位置</param>
    protected virtual void SetViewAttackTarget(bool isShow, Vector3 vec)
    {

    }

    /// <summary>
    /// 获得碰撞到的平民角色
    /// </summary>
    public Avatar GetHitAvatar()
    {
        // Decodes the index: -1 is the player avatar, the trap-pleb range is refused with an
        // error, the pleb range goes to PlebsManager, and other non-negative values go to
        // GhostManager. Any other negative value returns null.
        if (flags.hitAvatarIndex == -1)
        {
            return CharHelper.GetAvatar();
        }
        else if (flags.hitAvatarIndex >= ItemTrapPlebsBase.AVATAR_IND_BASE)
        {
            HowinLog.Error("程序出错了！不能返回平民障碍物");
            return null;
        }
        else if (flags.hitAvatarIndex >= PlebsAvatar.AVATAR_IND_BASE)
        {
            return PlebsManager.instance.GetAvatarByAvatarId(flags.hitAvatarIndex);
        }
        else if (flags.hitAvatarIndex >= 0)
        {
            return GhostManager.Instance.GetAvatar(flags.hitAvatarIndex);
        }
        return null;
    }

    /// <summary>
    /// 设置平民角色受伤
    /// </summary>
    /// <param name="hurtInd">受伤动作序号，大于2时为较大的受伤</param>
    public virtual void SetAvatarHurt(int hurtInd)
    {
        // The sound plays before the target is resolved. flags.hitAvatarIndex must resolve to an
        // avatar, because the result is used without a check.
        SoundManager.Instance.PlayFx(SndIdInGame.HitGhost);
        //根据查询，知道了哪个平民角色受伤
        Avatar hurtAvatar = GetHitAvatar();

        // Index 1 plays the first hurt animation; 2 and every other value play the second. The
        // big-hit flag is set only for values above 2.
        switch (hurtInd)
        {
            case 1:
                hurtAvatar.avatarAnimation.PlayAnim("AvatarHitTripHurt_1");
                break;
            case 2:
                hurtAvatar.avatarAnimation.PlayAnim("AvatarHitTripHurt_2");
                break;
            default:
                hurtAvatar.avatarAnimation.PlayAnim("AvatarHitTripHurt_2");
                break;
        }
        ParticleSystemManager.Instance.PlayHitEffect(hurtAvatar.trans, Vector3.up);
        // The target loses this attacker's attackForce, not its own.
        hurtAvatar.SetAvatarHurtNum(attributes.attackForce, hurtInd > 2);
    }

    /// <summary>
    /// 显示受伤
    /// </summary>
    /// <param name="hurtNum">受伤量</param>
    /// <param name="isBig">是否比较大，如果带有震动特效是较大的，否则较小</param>
    private void SetAvatarHurtNum(int hurtNum, bool isBig)
    {
        // Life loss and the UI flash both use the same hurtNum.
        flags.AddLife(-hurtNum, LifeAddType.Remove_Hurt);
        //平民角色受伤了播放闪烁效果，由于攻击时候player已经得到的-1，所以这里需要+1
        PortMgr.portUI.GameViewRemoveLife(avatarInd + 1, hurtNum, isBig);
    }

    /// <summary>
    /// 处于绊倒状态
    /// </summary>
    public virtual void SetHrip()
    {
        // Marks the trip state, then plays the trip animation.
        flags.hitType = AvatarHitType.Trip;
        avatarAnimation.PlayAnim("AvatarHitTrip");
    }

    /// <summary>
    /// 结束绊倒状态
    /// </summary>
    public virtual void SetHripEnd()
    {

    }

    /// <summary>
    /// 复制道路平民信息
    /// </summary>
    protected virtual void CopyRoadAvatarVO(RoadAvatarAttributeVO vo)
    {
        // Copies the road configuration onto attributes field by field. A field added to both
        // types has no effect until it is also copied here.
        attributes.engineList = vo.engineList;
        attributes.isBorderSpeed = vo.isBorderSpeed;
        attributes.borderGap = vo.borderGap;
        attributes.borderSpeedMul = vo.borderSpeedMul;

        attributes.MaxSpeedRail = vo.MaxSpeedRail;
        attributes.SpeedRailAcc = vo.SpeedRailAcc;
        attributes.MaxSpeedNitro = vo.MaxSpeedNitro;

        attributes.avatarSpeedMax = vo.avatarSpeedMax;																	//用于限制角色最大速度
        attributes.avatarSpeedMin = vo.avatarSpeedMin;																	//用于限制角色最小速度
        attributes.viewSpeedScale = vo.viewSpeedScale;																	//摄像机相对角色基础速度的缩放比例，作用于角色的速度/
        attributes.viewSpeedMax = vo.viewSpeedMax;																		//在角色速度基础上，摄像机的最大速度限制

        attributes.animSlidingMustSpeedMax = vo.animSlidingMustSpeedMax;												//当大于animSlidingSpeedMin的速度值并且小于等级animSlidingMustSpeedMax 表示只有达到animSlidingSpeedMin才播放 滑翔的动画
        attributes.animSlidingSpeedMin = vo.animSlidingSpeedMin;														//没有大于animSlidingSpeedMin的速度值的时候，滑翔动画的最小速度
        attributes.animSlidingSpeedMax = vo.animSlidingSpeedMax;														//没有大于animSlidingSpeedMin的速度值的时候，滑翔动画的最大速度，一般animSlidingSpeedMin = animSlidingSpeedMax
        attributes.animSprintSpeedMin = vo.animSprintSpeedMin;															//冲刺动画最小速度
        attributes.animSprintSpeedMax = vo.animSprintSpeedMax;															//冲刺动画最大速度

        attributes.SpeedRotBln = vo.SpeedRotBln;																		//当bln=0:默认方式运动同时受imputAxis影响运动轨迹 
        attributes.SpeedRotAcc = vo.SpeedRotAcc;																		//角色速度转换缓冲时间,绊倒之类硬转换为0  
        attributes.ShiftSpeedMul = vo.ShiftSpeedMul;																	//shift增加速度的倍数
        attributes.ShiftSpeedMax = vo.ShiftSpeedMax;
        attributes.ShiftSpeedResetMul = vo.ShiftSpeedResetMul;															//shift降低速度的倍数
        attributes.ShiftSpeedResetMax = vo.ShiftSpeedResetMax;
        attributes.ShiftSpeedControlMul = vo.ShiftSpeedControlMul;														//shift连续使用控制的系数1:直线加速,0:回复原速度
        attributes.SpeedShiftAdd = vo.SpeedShiftAdd;																	//Shift固定额外速度
        attributes.SpeedShiftTime = vo.SpeedShiftTime;																	//Shift降低或增加速度的时间
        attributes.SpeedShiftAcc = vo.SpeedShiftAcc;																	//Shift速度转换 加速度（speed *= SpeedShiftAcc）
        attributes.MaxSpeedVertical = vo.MaxSpeedVertical;																//垂直轴方向的最大速度
        attributes.MinSpeedVertical = vo.MinSpeedVertical;																//垂直轴方向的最小速度
        attributes.roadSpeedMul = vo.roadSpeedMul;																		//道路上的速度常规速度倍数
        attributes.roadYGap = vo.roadYGap;																				//当角色位置小于道路大于此数值:则会按照角色速度变化分段修改rollMuliplierValue（road当前速度）值
        attributes.roadYGapSpeedBln = vo.roadYGapSpeedBln;																//RoadYGap有效 （rollMuliplierValue += roadYGapSpeedBln）
        attributes.roadYSpeedBln = vo.roadYSpeedBln;																	//道路上的速度影响倍数 （rollMuliplierValue += roadYSpeedBln）
        attributes.SpeedVersusStartAdd = vo.SpeedVersusStartAdd;														//定速固定额外速度
        attributes.SpeedVersusStartTime = vo.SpeedVersusStartTime;														//开始准备结束时候加速时间
        attributes.SpeedVersusStartAcc = vo.SpeedVersusStartAcc;														//定速开始调节加速度
        attributes.SpeedSprintingAdd = vo.SpeedSprintingAdd;															//冲刺
        attributes.SpeedSprintingAcc = vo.SpeedSprintingAcc;
        attributes.SpeedNormalAcc = vo.SpeedNormalAcc;																	//减速度 通常=rollMuliplierValue(道路速度)
        attributes.SpeedItemStartAdd = vo.SpeedItemStartAdd;															//吃道具开始加速度
        attributes.SpeedItemStartTime = vo.SpeedItemStartTime;															//吃道具开始加速时间
        attributes.SpeedItemStartAcc = vo.SpeedItemStartAcc;															//吃道具开始调节加速度

        attributes.SpeedSkillStartAdd = vo.SpeedSkillStartAdd;															//技能开始加速度
        attributes.SpeedSkillStartTime = vo.SpeedSkillStartTime;														//技能开始加速停顿时间
        attributes.SpeedSkillStartAcc = vo.SpeedSkillStartAcc;															//技能开始调节加速度
        attributes.Acceleration = vo.Acceleration;																		//加速度
        attributes.AccelerationNitro = vo.AccelerationNitro;															//加速度氮气
        attributes.AccelerationLower = vo.AccelerationLower;															//减速度
        attributes.VersusEndTime = vo.VersusEndTime;																	//结束后运行时间
        attributes.colliderDistance = vo.colliderDistance;																//与前方物体保持的最小距离
        attributes.InputRotationSpeed = vo.InputRotationSpeed;															//按键控制平行方向运动轨迹速度
        attributes.AvatarRotationSpeed = vo.AvatarRotationSpeed;														//角色深度速度轴转向
        attributes.InputAvatarRotationSpeed = vo.InputAvatarRotationSpeed;												//按键转向时候速度 与以road rotationSpeed相比更加快
        attributes.BorderRotationSpeed = vo.BorderRotationSpeed;														//隧道内avatar 转向border标准正常是2
        attributes.MaxAvatarFloorRotation = vo.MaxAvatarFloorRotation;													//（按着左右键滑翔时候）左右倾斜值，与当前线路差
        attributes.RoadRotationSpeed0 = vo.RoadRotationSpeed0;
        attributes.RoadRotationSpeed1 = vo.RoadRotationSpeed1;
        //PhysicsFloor组件
        attributes.GravityFloor = vo.GravityFloor;																		//地板上的重力
        attributes.GravityAir = vo.GravityAir;																			//空中滑翔的重力
        attributes.JumpSpeedMul = vo.JumpSpeedMul;																		//常规跳跃速度相对基础速度的倍数
        attributes.JumpSpeedMin = vo.JumpSpeedMin;																		//跳跃最小速度
        attributes.JumpSpeedMax = vo.JumpSpeedMax;																		//跳跃最大速度
        attributes.SecondJumpSpeed = vo.SecondJumpSpeed;																//2段跳速度（第一次用掉，第二次用2段跳）  
        attributes.MinDoubleJumpSpeed = vo.MinDoubleJumpSpeed;															//发动2段跳的最小速度，小于此值则只有一段高度无法跳  
        attributes.JumpOnFloorTimeTolerance = vo.JumpOnFloorTimeTolerance;												//跳跃时候地面上的判断，小于此值禁止跳跃
        attributes.AvatarHitWallBounceSpeed = vo.AvatarHitWallBounceSpeed;												//撞墙反弹速度
        attributes.AvatarHitWallBounceVerticalSpeed = vo.AvatarHitWallBounceVerticalSpeed;								//撞墙反弹首先作用的向上速度
        attributes.AvatarHitWallSecondBounceVerticalSpeed = vo.AvatarHitWallSecondBounceVerticalSpeed;					//撞墙反弹第二次作用的向上速度
        attributes.MinBounceDurationTime = vo.MinBounceDurationTime;													//向上速度最小计算时间（水平抛物线），备用  
        attributes.MaxBounceDurationTime = vo.MaxBounceDurationTime;													//向上速度最大计算时间，备用  
        attributes.EarlyStartDuration = vo.EarlyStartDuration;															//提前竞速加速时间
        attributes.EarlyStartSpeed = vo.EarlyStartSpeed;																//提前竞速加速度值
        attributes.PortalExitInvulnerabilityTime = vo.PortalExitInvulnerabilityTime;									//进入结束地图时间设置
        attributes.RespawnInvulnerabilityTime = vo.RespawnInvulnerabilityTime;											//复活满时间（撞死后复活）
        attributes.ResurrectInvulnerabilityTime = vo.ResurrectInvulnerabilityTime;										//复活（击倒 后复活）
        attributes.LuckyBreakInvulnerabilityTime = vo.LuckyBreakInvulnerabilityTime;									//绊倒之后的伤害无敌时间，4leafClover无敌时候     
        attributes.ShieldInvulnerabilityTime = vo.ShieldInvulnerabilityTime;											//护盾无敌时间
        attributes.ShieldInvulnerabilityResetTime = vo.ShieldInvulnerabilityResetTime;
        attributes.VehicleLostInvulnerabilityTime = vo.VehicleLostInvulnerabilityTime;									//失去车辆后的无敌时间
        attributes.NitroFuelConsumptionRate = vo.NitroFuelConsumptionRate;												//氮气消耗速度
        attributes.energyMax = vo.energyMax;																			//能量最大值
        attributes.energyLoseSpeed = vo.energyLoseSpeed;																//减少速度                           
        attributes.phoneCostMax = vo.phoneCostMax;																		//打电话最大值 
        attributes.lifeMax = vo.lifeMax;																				//生命最大值
        attributes.attackForce = vo.attackForce;																		//伤害量
        attributes.attackWidth = vo.attackWidth; ;																		//（Game）攻击范围宽度
        attributes.attackHeight = vo.attackHeight;																		//（Game）攻击范围长度
        attributes.attackMoveSpeed = vo.attackMoveSpeed;																//冲撞攻击速度
        attributes.attackHitTime = vo.attackHitTime;																	//攻击冲撞持续时间
        attributes.attackHitMoveDistanc = vo.attackHitMoveDistanc;														//攻击冲撞间隔    
        attributes.attackTripSpeed = vo.attackTripSpeed;																//击倒的速度   
        attributes.attackTripTime = vo.attackTripTime;																	//击倒的持续时间  
        attributes.attackTripResetTime = vo.attackTripResetTime;														//击倒的恢复控制时间  
        attributes.attackFlySpeed = vo.attackFlySpeed;																	//击飞速度 
        attributes.attackFlyResetTime = vo.attackFlyResetTime;															//击飞恢复控制时间  
        attributes.attackGameStartTime = vo.attackGameStartTime;														//比赛开始之后过此时间开始检测攻击  
        attributes.attackPlebsAddWidth = vo.attackForce;																//（角色攻击平民障碍）攻击范围宽度
        attributes.attackPlebsAddHeight = vo.attackWidth;																//（角色攻击平民障碍）攻击范围长度
        attributes.hitWallGapTime = vo.hitWallGapTime;																	//在多少时间之外效果可以再次发动一次 
        attributes.hitWallMaxSpeed = vo.hitWallMaxSpeed; 																//大于此速度不发动碰撞限制特效
        attributes.hitWallMaxSpeedTime = vo.hitWallMaxSpeedTime;														//撞一下，在原速度的50%的时间内小于这个时间点有效，超过这个时间，碰撞将没有效果 
        attributes.avatarDeadTime = vo.avatarDeadTime;																	//角色死亡消失时间
        attributes.initSite = vo.initSite;                                                                              //平民的初始位置

    }
}
