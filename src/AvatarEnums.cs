/// <summary>
/// 角色状态。状态机里用到的是真正的状态，其它写法是同一状态的别名；
/// Destroyed之前的状态都算活着（见Avatar.Alive）。平常滑行的状态就是None（玩家只锁定处于None的对手）
/// </summary>
public enum ActionCode
{
    /// <summary>
    /// None is 0, so a default or freshly allocated ActionCode field holds the gliding state.
    /// </summary>
    None,
    Sliding,
    Speed,
    Jumping,
    Grinding,
    HitWall,
    VersusStart,
    VersusEnd,
    TripFly,
    Warp,
    Ghetto,
    Fly,
    Gliding,
    GroundBrake,
    TrickBrake,
    AvatarDoubleJumping,
    冲刺,
    空中连招,
    留白,
    获得成就,
    Destroyed,
    Respawning,
    GhostDead,

    /// <summary>
    /// The aliases below share the value of a real state, so a switch cannot list both an alias and
    /// its target, and ToString on any of these values may return any name that shares it.
    /// </summary>
    EmptyAction = None,
    Running = None,
    Run = Running,
    FSM_RUN = Running,
    Start = Running,
    RaceTraffic = Running,
    待机 = Running,
    Attack = Sliding,
    Sprint = Speed,
    加速 = Speed,
    InGame_Player_Jump = Jumping,
    滑翔起跳 = Jumping,
    Grind = Grinding,
    碰撞下滑 = HitWall,
    RaceStart = VersusStart,
    本局结束 = VersusEnd,
    /// <summary>
    /// These aliases resolve to Respawning, which sits after Destroyed, so by the ordering rule in
    /// the summary none of them counts as alive.
    /// </summary>
    InGame_Player_Hurt_BackwardFalling = Respawning,
    大冒险坠崖等待 = Respawning,
    Dead = Respawning,
    WriteOff = Respawning,
    本帧死亡 = GhostDead,
}

/// <summary>
/// 角色被击中后的反应
/// </summary>
public enum AvatarHitType
{
    None,
    /// <summary>
    /// The attack events treat Move and Hit as attacking and Trip as tripping; None, Allow and Hurt
    /// count as neither, so they end an attack.
    /// </summary>
    Allow,
    Move,
    Hit,
    Hurt,
    Trip,
}

/// <summary>
/// 武器的攻击方式
/// </summary>
public enum AttackType
{
    None,
    AttackStick,
    AttackShield,
}

/// <summary>
/// 载具
/// </summary>
public enum VehicleType
{
    None,
    Board,
    Jetpack,
    NPC_HO,
}

/// <summary>
/// 交通NPC的种类
/// </summary>
public enum NpcType
{
    None,
    NORMAL,
}

/// <summary>
/// 拾取物出现的方式
/// </summary>
public enum PickupLocationType
{
    Track,
    SpawnerSkully,
}

/// <summary>
/// 道具的种类
/// </summary>
public enum ItemType
{
    None,
    Obstacle,
    Water,
}
