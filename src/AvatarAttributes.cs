/*
 * Holds the attribute data for the avatar. RoadAvatarAttributeVO is a serializable set of per-road
 * values whose initializers are the defaults shown in Unity's inspector. AvatarAttributes is a
 * component with a same-named field for each of them, plus multiplier and bonus fields that have
 * no road counterpart. Neither class has logic. In the files here, ActTripFly reads attackTripTime
 * and AvatarAnimation reads hitWallGapTime, while ActGhostDead works from flags.life rather than
 * lifeMax.
 */
using UnityEngine;

/// <summary>
/// 赛道给角色的一组属性（LevelRoad按路段给出），角色初始化和换路段时复制到AvatarAttributes
/// </summary>
[System.Serializable]
public class RoadAvatarAttributeVO
{
    /// <summary>
    /// The initializer gives one engine with RoadEngineVO defaults (speedMax 40, speedAcc 10), so a
    /// new instance never starts with an empty array. An inspector edit can still leave it empty.
    /// </summary>
    public RoadEngineVO[] engineList = { new RoadEngineVO() };
    /// <summary>
    /// With no initializer this starts false. borderGap and borderSpeedMul below it both default to
    /// 1.
    /// </summary>
    public bool isBorderSpeed;
    public float borderGap = 1f;
    public float borderSpeedMul = 1f;
    /// <summary>
    /// MaxSpeedRail, SpeedRailAcc and MaxSpeedNitro have no initializers, so a new instance holds 0
    /// for each until the inspector or code sets them.
    /// </summary>
    public float MaxSpeedRail;
    public float SpeedRailAcc;
    public float MaxSpeedNitro;
    /// <summary>用于限制角色最大速度</summary>
    public float avatarSpeedMax = 40f;
    /// <summary>用于限制角色最小速度</summary>
    public float avatarSpeedMin = 0f;
    /// <summary>摄像机相对角色基础速度的缩放比例，作用于角色的速度/</summary>
    public float viewSpeedScale = 1f;
    /// <summary>在角色速度基础上，摄像机的最大速度限制</summary>
    public float viewSpeedMax = 50f;
    /// <summary>当大于animSlidingSpeedMin的速度值并且小于等级animSlidingMustSpeedMax 表示只有达到animSlidingSpeedMin才播放 滑翔的动画</summary>
    public float animSlidingMustSpeedMax = 5f;
    /// <summary>没有大于animSlidingSpeedMin的速度值的时候，滑翔动画的最小速度</summary>
    public float animSlidingSpeedMin = 0f;
    /// <summary>没有大于animSlidingSpeedMin的速度值的时候，滑翔动画的最大速度，一般animSlidingSpeedMin = animSlidingSpeedMax</summary>
    public float animSlidingSpeedMax = 40f;
    /// <summary>冲刺动画最小速度</summary>
    public float animSprintSpeedMin = 0f;
    /// <summary>冲刺动画最大速度</summary>
    public float animSprintSpeedMax = 60f;
    /// <summary>当bln=0:默认方式运动同时受imputAxis影响运动轨迹</summary>
    public bool SpeedRotBln;
    /// <summary>角色速度转换缓冲时间,绊倒之类硬转换为0</summary>
    public float SpeedRotAcc;
    /// <summary>shift增加速度的倍数</summary>
    public float ShiftSpeedMul;
    /// <summary>
    /// Defaults to 0, like ShiftSpeedMul above it.
    /// </summary>
    public float ShiftSpeedMax;
    /// <summary>shift降低速度的倍数</summary>
    public float ShiftSpeedResetMul;
    /// <summary>
    /// Defaults to 0, like ShiftSpeedResetMul above it.
    /// </summary>
    public float ShiftSpeedResetMax;
    /// <summary>shift连续使用控制的系数1:直线加速,0:回复原速度</summary>
    public float ShiftSpeedControlMul = 0.5f;
    /// <summary>Shift固定额外速度</summary>
    public float SpeedShiftAdd;
    /// <summary>Shift降低或增加速度的时间</summary>
    public float SpeedShiftTime;
    /// <summary>Shift速度转换 加速度（speed *= SpeedShiftAcc）</summary>
    public float SpeedShiftAcc;
    /// <summary>垂直轴方向的最大速度</summary>
    public float MaxSpeedVertical = 30f;
    /// <summary>垂直轴方向的最小速度</summary>
    public float MinSpeedVertical = -30f;
    /// <summary>道路上的速度常规速度倍数</summary>
    public float roadSpeedMul = 1f;
    /// <summary>当角色位置小于道路大于此数值:则会按照角色速度变化分段修改rollMuliplierValue（road当前速度）值</summary>
    public float roadYGap;
    /// <summary>RoadYGap有效 （rollMuliplierValue += roadYGapSpeedBln）</summary>
    public float roadYGapSpeedBln;
    /// <summary>道路上的速度影响倍数 （rollMuliplierValue += roadYSpeedBln）</summary>
    public float roadYSpeedBln;
    /// <summary>定速固定额外速度</summary>
    public float SpeedVersusStartAdd;
    /// <summary>开始准备结束时候加速时间</summary>
    public float SpeedVersusStartTime = 1f;
    /// <summary>定速开始调节加速度</summary>
    public float SpeedVersusStartAcc;
    /// <summary>冲刺</summary>
    public float SpeedSprintingAdd = 10f;
    /// <summary>
    /// Defaults to 1, while SpeedSprintingAdd defaults to 10. The item and skill acceleration
    /// fields below start at 0 instead.
    /// </summary>
    public float SpeedSprintingAcc = 1f;
    /// <summary>减速度 通常=rollMuliplierValue(道路速度)</summary>
    public float SpeedNormalAcc = 1f;
    /// <summary>吃道具开始加速度</summary>
    public float SpeedItemStartAdd = 10f;
    /// <summary>吃道具开始加速时间</summary>
    public float SpeedItemStartTime = 3f;
    /// <summary>吃道具开始调节加速度</summary>
    public float SpeedItemStartAcc;
    /// <summary>技能开始加速度</summary>
    public float SpeedSkillStartAdd;
    /// <summary>技能开始加速停顿时间</summary>
    public float SpeedSkillStartTime;
    /// <summary>技能开始调节加速度</summary>
    public float SpeedSkillStartAcc;
    /// <summary>加速度</summary>
    public float Acceleration = 10f;
    /// <summary>加速度氮气</summary>
    public float AccelerationNitro = 20f;
    /// <summary>减速度</summary>
    public float AccelerationLower = 10f;
    /// <summary>结束后运行时间</summary>
    public float VersusEndTime = 3f;
    /// <summary>与前方物体保持的最小距离</summary>
    public float colliderDistance = 2f;
    /// <summary>按键控制平行方向运动轨迹速度</summary>
    public float InputRotationSpeed = 5f;
    /// <summary>角色深度速度轴转向</summary>
    public float AvatarRotationSpeed = 90f;
    /// <summary>按键转向时候速度 与以road rotationSpeed相比更加快</summary>
    public float InputAvatarRotationSpeed = 120f;
    /// <summary>隧道内avatar 转向border标准正常是2</summary>
    public float BorderRotationSpeed;
    /// <summary>（按着左右键滑翔时候）左右倾斜值，与当前线路差</summary>
    public float MaxAvatarFloorRotation = 30f;
    /// <summary>
    /// Default 1, half of RoadRotationSpeed1's default of 2.
    /// </summary>
    public float RoadRotationSpeed0 = 1f;
    /// <summary>PhysicsFloor组件</summary>
    public float RoadRotationSpeed1 = 2f;
    /// <summary>地板上的重力</summary>
    public float GravityFloor = 30f;
    /// <summary>空中滑翔的重力</summary>
    public float GravityAir = 20f;
    /// <summary>常规跳跃速度相对基础速度的倍数</summary>
    public float JumpSpeedMul = 0.3f;
    /// <summary>跳跃最小速度</summary>
    public float JumpSpeedMin = 8f;
    /// <summary>跳跃最大速度</summary>
    public float JumpSpeedMax = 14f;
    /// <summary>2段跳速度（第一次用掉，第二次用2段跳）</summary>
    public float SecondJumpSpeed = 10f;
    /// <summary>发动2段跳的最小速度，小于此值则只有一段高度无法跳</summary>
    public float MinDoubleJumpSpeed = 5f;
    /// <summary>跳跃时候地面上的判断，小于此值禁止跳跃</summary>
    public float JumpOnFloorTimeTolerance = 0.1f;
    /// <summary>撞墙反弹速度</summary>
    public float AvatarHitWallBounceSpeed;
    /// <summary>撞墙反弹首先作用的向上速度</summary>
    public float AvatarHitWallBounceVerticalSpeed;
    /// <summary>撞墙反弹第二次作用的向上速度</summary>
    public float AvatarHitWallSecondBounceVerticalSpeed;
    /// <summary>向上速度最小计算时间（水平抛物线），备用</summary>
    public float MinBounceDurationTime;
    /// <summary>向上速度最大计算时间，备用</summary>
    public float MaxBounceDurationTime;
    /// <summary>提前竞速加速时间</summary>
    public float EarlyStartDuration = 1.5f;
    /// <summary>提前竞速加速度值</summary>
    public float EarlyStartSpeed = 10f;
    /// <summary>进入结束地图时间设置</summary>
    public float PortalExitInvulnerabilityTime = 1f;
    /// <summary>复活满时间（撞死后复活）</summary>
    public float RespawnInvulnerabilityTime = 2f;
    /// <summary>复活（击倒 后复活）</summary>
    public float ResurrectInvulnerabilityTime = 2f;
    /// <summary>绊倒之后的伤害无敌时间，4leafClover无敌时候</summary>
    public float LuckyBreakInvulnerabilityTime;
    /// <summary>护盾无敌时间</summary>
    public float ShieldInvulnerabilityTime = 2f;
    /// <summary>
    /// Defaults to 0, unlike ShieldInvulnerabilityTime above it at 2.
    /// </summary>
    public float ShieldInvulnerabilityResetTime;
    /// <summary>失去车辆后的无敌时间</summary>
    public float VehicleLostInvulnerabilityTime;
    /// <summary>氮气消耗速度</summary>
    public float NitroFuelConsumptionRate;
    /// <summary>能量最大值</summary>
    public float energyMax = 100f;
    /// <summary>减少速度</summary>
    public float energyLoseSpeed = 2f;
    /// <summary>打电话最大值</summary>
    public int phoneCostMax = 100;
    /// <summary>生命最大值</summary>
    public int lifeMax = 3;
    /// <summary>伤害量</summary>
    public int attackForce = 1;
    /// <summary>（Game）攻击范围宽度</summary>
    public float attackWidth = 4f;
    /// <summary>（Game）攻击范围长度</summary>
    public float attackHeight = 12f;
    /// <summary>冲撞攻击速度</summary>
    public float attackMoveSpeed = 10f;
    /// <summary>攻击冲撞持续时间</summary>
    public float attackHitTime = 0.5f;
    /// <summary>攻击冲撞间隔</summary>
    public float attackHitMoveDistanc;
    /// <summary>击倒的速度</summary>
    public float attackTripSpeed = 5f;
    /// <summary>击倒的持续时间</summary>
    public float attackTripTime = 1f;
    /// <summary>击倒的恢复控制时间</summary>
    public float attackTripResetTime = 1f;
    /// <summary>击飞速度</summary>
    public float attackFlySpeed = 10f;
    /// <summary>击飞恢复控制时间</summary>
    public float attackFlyResetTime = 1f;
    /// <summary>比赛开始之后过此时间开始检测攻击</summary>
    public float attackGameStartTime = 1f;
    /// <summary>在多少时间之外效果可以再次发动一次</summary>
    public float hitWallGapTime = 1f;
    /// <summary>大于此速度不发动碰撞限制特效</summary>
    public float hitWallMaxSpeed = 60f;
    /// <summary>撞一下，在原速度的50%的时间内小于这个时间点有效，超过这个时间，碰撞将没有效果</summary>
    public float hitWallMaxSpeedTime = 1f;
    /// <summary>角色死亡消失时间</summary>
    public float avatarDeadTime = 2f;
    /// <summary>平民的初始位置</summary>
    public Vector3 initSite;
}

/// <summary>
/// 引擎档位：最大速度和加速度
/// </summary>
[System.Serializable]
public class RoadEngineVO
{
    /// <summary>
    /// Default 40 matches avatarSpeedMax's default in RoadAvatarAttributeVO.
    /// </summary>
    public float speedMax = 40f;
    /// <summary>
    /// Default 10 matches the Acceleration default in RoadAvatarAttributeVO.
    /// </summary>
    public float speedAcc = 10f;
}

/// <summary>
/// 角色当前的属性：赛道属性加上角色、滑板和武器等级的加成
/// </summary>
public class AvatarAttributes : MonoBehaviour
{
    /// <summary>
    /// In this class only engineSpeedMul and engineAccMul have initializers. Until road values are
    /// assigned, engineList is null and every mirrored number or flag reads 0 or false, not the
    /// road defaults. For example, borderGap reads 0 here but 1 in a fresh RoadAvatarAttributeVO.
    /// </summary>
    public RoadEngineVO[] engineList;
    public bool isBorderSpeed;
    /// <summary>
    /// Reads 0 until assigned, while the road default is 1. The same holds for borderSpeedMul
    /// below.
    /// </summary>
    public float borderGap;
    public float borderSpeedMul;
    public float MaxSpeedRail;
    public float SpeedRailAcc;
    public float MaxSpeedNitro;
    /// <summary>
    /// avatarSpeedMax and avatarSpeedMin mirror the road's 40 and 0 defaults only once assigned.
    /// Before that both read 0.
    /// </summary>
    public float avatarSpeedMax;
    public float avatarSpeedMin;
    /// <summary>
    /// The view speed fields also read 0 here until assigned, against road defaults of 1 and 50.
    /// </summary>
    public float viewSpeedScale;
    public float viewSpeedMax;
    public float animSlidingMustSpeedMax;
    public float animSlidingSpeedMin;
    public float animSlidingSpeedMax;
    public float animSprintSpeedMin;
    public float animSprintSpeedMax;
    /// <summary>
    /// Mirrors the road flag of the same name and starts false here as well.
    /// </summary>
    public bool SpeedRotBln;
    public float SpeedRotAcc;
    public float ShiftSpeedMul;
    public float ShiftSpeedMax;
    public float ShiftSpeedResetMul;
    public float ShiftSpeedResetMax;
    /// <summary>
    /// Reads 0 until assigned, while the road default is 0.5.
    /// </summary>
    public float ShiftSpeedControlMul;
    public float SpeedShiftAdd;
    public float SpeedShiftTime;
    public float SpeedShiftAcc;
    public float MaxSpeedVertical;
    public float MinSpeedVertical;
    public float roadSpeedMul;
    public float roadYGap;
    public float roadYGapSpeedBln;
    public float roadYSpeedBln;
    public float SpeedVersusStartAdd;
    public float SpeedVersusStartTime;
    public float SpeedVersusStartAcc;
    /// <summary>
    /// SpeedSprintingAdd and SpeedSprintingAcc mirror road defaults of 10 and 1, but read 0 here
    /// until set.
    /// </summary>
    public float SpeedSprintingAdd;
    public float SpeedSprintingAcc;
    public float SpeedNormalAcc;
    public float SpeedItemStartAdd;
    public float SpeedItemStartTime;
    public float SpeedItemStartAcc;
    public float SpeedSkillStartAdd;
    public float SpeedSkillStartTime;
    public float SpeedSkillStartAcc;
    /// <summary>
    /// Acceleration, AccelerationNitro and AccelerationLower mirror road defaults of 10, 20 and 10,
    /// and read 0 before assignment.
    /// </summary>
    public float Acceleration;
    public float AccelerationNitro;
    public float AccelerationLower;
    public float VersusEndTime;
    public float colliderDistance;
    public float InputRotationSpeed;
    public float AvatarRotationSpeed;
    public float InputAvatarRotationSpeed;
    public float BorderRotationSpeed;
    public float MaxAvatarFloorRotation;
    public float RoadRotationSpeed0;
    public float RoadRotationSpeed1;
    /// <summary>
    /// GravityFloor and GravityAir mirror road defaults of 30 and 20. They read 0 until assigned.
    /// </summary>
    public float GravityFloor;
    public float GravityAir;
    /// <summary>
    /// The jump fields mirror road defaults of 0.3, 8 and 14. They read 0 here until assigned.
    /// </summary>
    public float JumpSpeedMul;
    public float JumpSpeedMin;
    public float JumpSpeedMax;
    public float SecondJumpSpeed;
    public float MinDoubleJumpSpeed;
    public float JumpOnFloorTimeTolerance;
    public float AvatarHitWallBounceSpeed;
    public float AvatarHitWallBounceVerticalSpeed;
    public float AvatarHitWallSecondBounceVerticalSpeed;
    public float MinBounceDurationTime;
    public float MaxBounceDurationTime;
    public float EarlyStartDuration;
    public float EarlyStartSpeed;
    public float PortalExitInvulnerabilityTime;
    public float RespawnInvulnerabilityTime;
    public float ResurrectInvulnerabilityTime;
    public float LuckyBreakInvulnerabilityTime;
    public float ShieldInvulnerabilityTime;
    public float ShieldInvulnerabilityResetTime;
    public float VehicleLostInvulnerabilityTime;
    public float NitroFuelConsumptionRate;
    public float energyMax;
    public float energyLoseSpeed;
    /// <summary>
    /// phoneCostMax, lifeMax and attackForce are ints here, as on the road class. Their road
    /// defaults are 100, 3 and 1.
    /// </summary>
    public int phoneCostMax;
    public int lifeMax;
    public int attackForce;
    public float attackWidth;
    public float attackHeight;
    public float attackMoveSpeed;
    public float attackHitTime;
    public float attackHitMoveDistanc;
    public float attackTripSpeed;
    /// <summary>
    /// ActTripFly.OnUpdate compares the time spent in TripFly with this value. With the road
    /// default of 1, hitType goes to None on the first update after 1 s in the state.
    /// </summary>
    public float attackTripTime;
    public float attackTripResetTime;
    public float attackFlySpeed;
    public float attackFlyResetTime;
    public float attackGameStartTime;
    /// <summary>
    /// AvatarAnimation.IsHitWallAnimationFinished uses this as the hit-wall animation length. With
    /// the road default of 1, it returns true once the current action reaches 1.0 s.
    /// </summary>
    public float hitWallGapTime;
    public float hitWallMaxSpeed;
    public float hitWallMaxSpeedTime;
    /// <summary>
    /// Mirrors the road default of 2 once assigned.
    /// </summary>
    public float avatarDeadTime;
    /// <summary>
    /// A Vector3 struct field, so it reads the zero vector until assigned.
    /// </summary>
    public Vector3 initSite;
    /// <summary>
    /// engineSpeedMul and engineAccMul have no road counterpart. They start at 1, so they leave a
    /// value unchanged until something sets them.
    /// </summary>
    public float engineSpeedMul = 1f;
    public float engineAccMul = 1f;
    /// <summary>
    /// scoreAddScale and the fields after it have no road counterpart and start at 0 until set.
    /// </summary>
    public float scoreAddScale;
    /// <summary>
    /// attackPlebsAddWidth and attackPlebsAddHeight sit beside the attackWidth and attackHeight
    /// mirrors but have no road field, so they stay at 0 unless set directly.
    /// </summary>
    public float attackPlebsAddWidth;
    public float attackPlebsAddHeight;
    /// <summary>
    /// Has no road counterpart and starts at 0 until set.
    /// </summary>
    public float fuelSecondProgressReduceRatePreFrame;
}
