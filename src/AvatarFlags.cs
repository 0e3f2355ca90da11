/*
 * Per-avatar round state shared by the avatar, its physics, the state machine's events and other
 * systems: counters, collections, hit data and countdown timers. Reset starts a game or a life and
 * always refills life, while UpdateFlags runs once per frame with that frame's time step to count
 * timers down and clear the one-frame warp flags. The setters called by pickups and collisions
 * only write fields here, except the vehicle ones, which also equip the avatar, and
 * SetDamageInvulnerabilityTime only ever lengthens the invulnerability.
 */
using UnityEngine;

/// <summary>
/// 角色本局的状态：生命、能量、距离、收集物、命中和各种计时
/// </summary>
public class AvatarFlags : MonoBehaviour
{
    [HideInInspector] public Avatar avatar;
    [HideInInspector] public AvatarPhysics physics;
    [HideInInspector] public AvatarAttributes attributes;

    public int updateFrame;

    // 生命和能量
    public int life;
    public float energy;
    public int phoneCost;
    public float nitroFuel;
    public float adrenaline;
    public float adrenalineTime;
    public float adrenalineTimePartial;

    // 距离
    public float travelledInitDistance;
    public float travelledDistance;
    public float travelledDistancePartial;
    public float travelledDistanceInCurrentLife;
    public float travelledDistanceSinceLastAccident;
    public float travelledDistanceSinceLastAccidentPartial;
    public float sprintingDistance;
    public float sprintingDistancePartial;
    public float warpDistance;
    public float warpDistancePartial;
    public float grindDistance;
    public float grindDistancePartial;
    public float vehicleDistance;
    public float vehicleDistancePartial;
    public float reaperCloseDistance;
    public float reaperCloseDistancePartial;
    public float airTime;
    public int levelRoundCount;
    public int lastChunkCount;

    // 名次
    public int rankingCurr;
    public int rankingTotal;
    public VersusState versusState = VersusState.start;

    // 收集
    public int score;
    public int collectedCoins;
    public int collectedCoinsCombo;
    public int collectedCoinsPortal;
    public int collectedBucks;
    public int collectedShields;
    public float lastCollectedCoinsTime;
    public BaseItem lastItemHit;
    public float lastItemHitTime;
    public int usedShieldsSinceLastDead;
    public int usedLuckyBreaksSinceLastDead;
    public int usedSafetySpringsSinceLastDead;

    // 攻击
    public AvatarHitType hitType = AvatarHitType.None;
    public int hitCount;
    /// <summary>
    /// -1 means no avatar is hit; Reset restores it.
    /// </summary>
    public int hitAvatarIndex = -1;
    public float hitEndTime;
    public float avatarWeaponHideTime;

    // 无敌和撞击
    public float damageInvulnerabilityTime;
    public float sideImpactInvulnerabilityTime;
    public float sideImpactSpeed;
    public Vector3 ragdollImpactForce;
    public Vector3 ragdollImpactAngularVelocity;
    public float verticalElasticityTime;
    public float verticalElasticityTime2;

    // 速度
    public float engineSpeedMultiplier = 1f;
    public float ghostSpeedMultiplier = 1f;
    public SpeedUpType speedUpType = SpeedUpType.NONE;
    public float speedUpTime;
    public SpeedDownType speedDownType = SpeedDownType.NONE;
    public float acceleratorTime;
    public float acceleratorVelocityMultiplier = 1f;
    public float shiftAngle;
    public int roadRotationSpeedIndex;
    public bool isAutoRoadRot;

    // 传送、磨轨和载具
    public bool isWarp;
    public bool warpHit;
    public bool exitWarp;
    public float warpTime;
    public bool insidePortal;
    public RailNew rail;
    public VehicleType vehicleHit = VehicleType.None;
    public int vehicleId;
    public NpcType vehicleNpcType = NpcType.None;

    // 新手教学
    public bool isTeach;
    public bool teachAllowGhostLock;
    public bool teachAttackStart;
    public int teachAttackCount;
    public int teachAttackPushId;
    public int teachChangePushId;
    public int teachGhostPushId;

    /// <summary>
    /// 新的一局清空所有记录（比赛阶段取当前的，中途出场的平民直接参赛）；重新开始一条命只清空这条命的记录；
    /// 每次复位都满血（死了的对手复位后接着比赛）
    /// </summary>
    public void Reset(bool newGame, bool newLife)
    {
        // Life is refilled on every call, even with newGame and newLife both false, so a reset
        // never leaves the avatar dead.
        life = attributes.lifeMax;
        // newGame and newLife are independent: a new game does not imply newLife, so the per-life
        // counters are cleared only when the caller passes both.
        if (newGame)
        {
            score = 0;
            collectedCoins = collectedCoinsCombo = collectedCoinsPortal = collectedBucks = collectedShields = 0;
            travelledDistance = travelledDistancePartial = 0;
            sprintingDistance = sprintingDistancePartial = 0;
            warpDistance = warpDistancePartial = 0;
            grindDistance = grindDistancePartial = 0;
            vehicleDistance = vehicleDistancePartial = 0;
            reaperCloseDistance = reaperCloseDistancePartial = 0;
            adrenaline = adrenalineTime = adrenalineTimePartial = 0;
            levelRoundCount = 0;
            phoneCost = 0;
            // Without a VersusMgr instance the state falls back to start, so EvnVersusStartEnd
            // stays false until something sets it to versus.
            versusState = VersusMgr.instance ? VersusMgr.instance.GetState() : VersusState.start;
            // Energy is refilled only for a new game; a new life keeps whatever UpdateFlags has
            // drained.
            energy = attributes.energyMax;
            ResetRoadRotation();
        }
        if (newLife)
        {
            travelledDistanceInCurrentLife = 0;
            usedShieldsSinceLastDead = usedLuckyBreaksSinceLastDead = usedSafetySpringsSinceLastDead = 0;
        }
        // From here on everything is cleared on every reset, including hit, invulnerability,
        // speed, warp, rail and vehicle state, so a respawned avatar starts with no speed-up and
        // no invulnerability unless the caller grants them afterwards.
        travelledDistanceSinceLastAccident = travelledDistanceSinceLastAccidentPartial = 0;
        hitType = AvatarHitType.None;
        hitCount = 0;
        hitAvatarIndex = -1;
        hitEndTime = avatarWeaponHideTime = 0;
        damageInvulnerabilityTime = sideImpactInvulnerabilityTime = 0;
        engineSpeedMultiplier = ghostSpeedMultiplier = 1f;
        speedUpType = SpeedUpType.NONE;
        speedUpTime = acceleratorTime = 0;
        acceleratorVelocityMultiplier = 1f;
        shiftAngle = 0;
        isWarp = warpHit = exitWarp = insidePortal = false;
        rail = null;
        vehicleHit = VehicleType.None;
        airTime = 0;
    }

    /// <summary>
    /// 每帧更新计时：无敌、攻击结束、武器收起、加速、传送和能量
    /// </summary>
    public void UpdateFlags(float dt)
    {
        // These timers are clamped at zero, so a reader can treat them as time left without
        // checking the sign.
        damageInvulnerabilityTime = Mathf.Max(0, damageInvulnerabilityTime - dt);
        sideImpactInvulnerabilityTime = Mathf.Max(0, sideImpactInvulnerabilityTime - dt);
        hitEndTime = Mathf.Max(0, hitEndTime - dt);
        // The weapon timer acts only when it crosses zero: with 0.05 left and dt 0.1 it becomes
        // -0.05 and hides the weapon once, and later frames see it not above zero and skip it.
        if (avatarWeaponHideTime > 0)
        {
            avatarWeaponHideTime -= dt;
            if (avatarWeaponHideTime <= 0)
            {
                avatar.SetWeapon(false);
            }
        }
        // speedUpTime can also go slightly negative; EvnStopSprint tests <= 0, so it still fires,
        // and the type goes back to NONE in the same frame.
        if (speedUpTime > 0)
        {
            speedUpTime -= dt;
            if (speedUpTime <= 0)
            {
                speedUpType = SpeedUpType.NONE;
            }
        }
        if (acceleratorTime > 0)
        {
            acceleratorTime -= dt;
            if (acceleratorTime <= 0)
            {
                acceleratorVelocityMultiplier = 1f;
            }
        }
        // warpHit and exitWarp last a single frame: they are cleared here before the countdown, so
        // exitWarp set below survives only until the next call, and warpHit set by WarpHit between
        // calls survives only until this line.
        warpHit = false;
        exitWarp = false;
        if (isWarp)
        {
            warpTime -= dt;
            if (warpTime <= 0)
            {
                isWarp = false;
                exitWarp = true;
            }
        }
        // airTime counts seconds since leaving the floor and restarts at zero on any grounded
        // frame.
        if (physics.IsOnFloor())
        {
            airTime = 0;
        }
        else
        {
            airTime += dt;
        }
        // Energy drains only while the race is running, at energyLoseSpeed per second and never
        // below zero; for example, 2 per second with dt 0.5 takes off 1.
        if (versusState == VersusState.versus)
        {
            energy = Mathf.Max(0, energy - attributes.energyLoseSpeed * dt);
        }
    }

    public void AddLife(int val, LifeAddType addType)
    {
        // The result is clamped to 0..lifeMax: with life 2 and lifeMax 3, val 5 gives 3 and val -5
        // gives 0, which makes EvnDead true.
        life = Mathf.Clamp(life + val, 0, attributes.lifeMax);
    }

    public void SetDamageInvulnerabilityTime(float time)
    {
        // Keeps the longer of the current and the new time, so a short grant never cuts a longer
        // invulnerability already running.
        damageInvulnerabilityTime = Mathf.Max(damageInvulnerabilityTime, time);
    }

    /// <summary>
    /// 加速一段时间
    /// </summary>
    public void SetSpeedUp(SpeedUpType type, float time)
    {
        // Both fields are overwritten, unlike invulnerability, so a shorter speed-up replaces a
        // longer one still running.
        speedUpType = type;
        speedUpTime = time;
    }

    /// <summary>
    /// 使用加速道具
    /// </summary>
    public void SetSpeedUpItem()
    {
        // EvnSprint looks only at speedUpTime, so this UNACTIVE speed-up still triggers it.
        SetSpeedUp(SpeedUpType.UNACTIVE, attributes.SpeedItemStartTime);
    }

    /// <summary>
    /// 转弯方式取玩家设置的（0自由，1自动）
    /// </summary>
    public void ResetRoadRotation()
    {
        roadRotationSpeedIndex = DataItemCenter.GetRoadRotationSpeedIndex();
        // Any index other than 1 counts as free rotation.
        isAutoRoadRot = roadRotationSpeedIndex == 1;
    }

    public void SetShiftRot(float angle)
    {
        shiftAngle = angle;
    }

    public void VehicleHit(VehicleType type)
    {
        // Both overloads record the type in vehicleHit and hand the equipping itself to the
        // avatar.
        vehicleHit = type;
        avatar.EquipVehicle(type);
    }

    public void VehicleHit(Vehicle vehicle)
    {
        vehicleHit = vehicle.vehicleType;
        avatar.EquipVehicle(vehicle);
    }

    public void RailHit(RailNew railVal)
    {
        rail = railVal;
    }

    public void WarpHit(float duration, float speed, bool isExit)
    {
        // Starts the warp countdown that UpdateFlags turns into a one-frame exitWarp, and grants a
        // speed-up of the same length.
        isWarp = true;
        warpHit = true;
        warpTime = duration;
        SetSpeedUp(SpeedUpType.UNACTIVE, duration);
    }

    public void PortalEnterHit()
    {
        insidePortal = true;
    }

    public void PortalExitHit()
    {
        insidePortal = false;
        // Leaving a portal grants PortalExitInvulnerabilityTime of invulnerability, or keeps a
        // longer one already running.
        SetDamageInvulnerabilityTime(attributes.PortalExitInvulnerabilityTime);
    }

    public void AcceleratorHit(float duration, float velocityMultiplier, float accelerationMultiplier, float gravityMultiplier, bool reorientAvatar, Quaternion rotation)
    {
        // UpdateFlags puts the multiplier back to 1 when the duration runs out.
        acceleratorTime = duration;
        acceleratorVelocityMultiplier = velocityMultiplier;
    }

    /// <summary>
    /// 撞开NPC时向旁边弹开
    /// </summary>
    public void SmackedNpc(float direction)
    {
        sideImpactSpeed = direction;
        // Each smack sets the side-impact window to exactly 0.5 s, even if more time was left.
        sideImpactInvulnerabilityTime = 0.5f;
    }

    public void PositionWasResetted()
    {
        travelledDistanceSinceLastAccident = 0;
    }

    /// <summary>
    /// 被击倒后复活
    /// </summary>
    public void Resurrected()
    {
        // Refilling life makes EvnRespawn true, and clearing hitType stops the attack and trip
        // events from matching.
        life = attributes.lifeMax;
        hitType = AvatarHitType.None;
        SetDamageInvulnerabilityTime(attributes.ResurrectInvulnerabilityTime);
    }

    /// <summary>
    /// 买复活后满血继续
    /// </summary>
    public void Revive()
    {
        // The two invulnerability grants apply in turn, and since SetDamageInvulnerabilityTime
        // keeps the maximum, the result is the longer of ResurrectInvulnerabilityTime and
        // RespawnInvulnerabilityTime.
        usedLuckyBreaksSinceLastDead = 0;
        Resurrected();
        SetDamageInvulnerabilityTime(attributes.RespawnInvulnerabilityTime);
    }
}
