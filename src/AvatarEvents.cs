/*
 * Conditions for the avatar state machine's transitions, each a subclass of IEvent whose Check
 * reads the flags, physics, input, animation or state timer that AvatarStateMachine bound to it.
 * Check only reports whether its condition holds this frame, and the machine switches to the
 * transition's target on the first true one. Several come in pairs whose checks are exact
 * complements, such as sprint and stop sprint or dead and respawn, so both directions of a pair
 * never hold at the same time.
 */
using UnityEngine;

/// <summary>
/// 开始攻击
/// </summary>
public class EvnAttack : IEvent
{
    public EvnAttack() : base(EventCode.EVN_ATTACK) { }

    public override bool Check()
    {
        return flags.hitType == AvatarHitType.Move || flags.hitType == AvatarHitType.Hit;
    }
}

/// <summary>
/// 攻击或绊倒结束
/// </summary>
public class EvnAttackEnd : IEvent
{
    public EvnAttackEnd() : base(EventCode.EVN_ATTACK_END) { }

    public override bool Check()
    {
        // Trip is excluded as well, so this stays false while tripped and holds only for None,
        // Allow and Hurt.
        return flags.hitType != AvatarHitType.Move && flags.hitType != AvatarHitType.Hit && flags.hitType != AvatarHitType.Trip;
    }
}

/// <summary>
/// 生命用完
/// </summary>
public class EvnDead : IEvent
{
    public EvnDead() : base(EventCode.EVN_DEAD) { }

    public override bool Check()
    {
        return flags.life <= 0;
    }
}

/// <summary>
/// 掉下赛道
/// </summary>
public class EvnDeadFall : IEvent
{
    public EvnDeadFall() : base(EventCode.EVN_DEAD_FALL) { }

    public override bool Check()
    {
        // -10 is a fixed world height, so anything below it counts as off the track whatever the
        // level layout.
        return avatar.trans.position.y < -10f;
    }
}

/// <summary>
/// 磨轨到了滑轨尽头
/// </summary>
public class EvnGrindingReachsEndOfRail : IEvent
{
    public EvnGrindingReachsEndOfRail() : base(EventCode.EVN_GRINDING_REACHS_END_OF_RAIL) { }

    public override bool Check()
    {
        // A missing rail ends grinding at once; otherwise the state times out after one second in
        // the current state, whether or not the rail really ends there.
        return flags.rail == null || stateMachine.GetCurrentActionTime() > 1f;
    }
}

/// <summary>
/// 撞墙
/// </summary>
public class EvnHitWall : IEvent
{
    public EvnHitWall() : base(EventCode.EVN_HIT_WALL) { }

    public override bool Check()
    {
        return physics.HitSomething();
    }
}

/// <summary>
/// 撞墙动画结束
/// </summary>
public class EvnHitWallEnd : IEvent
{
    public EvnHitWallEnd() : base(EventCode.EVN_HIT_WALL_END) { }

    public override bool Check()
    {
        return avatar.avatarAnimation.IsHitWallAnimationFinished();
    }
}

/// <summary>
/// 在地面上按下跳跃
/// </summary>
public class EvnJump : IEvent
{
    public EvnJump() : base(EventCode.EVN_JUMP) { }

    public override bool Check()
    {
        // Either flag counts, but only while grounded; AvatarInput.InputProcessed clears both, so
        // a press made in the air is lost once that runs rather than kept for landing.
        return (avatar.avatarInput.Jump || avatar.avatarInput.JumpDown) && physics.IsOnFloor();
    }
}

/// <summary>
/// 跳起后落回地面
/// </summary>
public class EvnOnFloor : IEvent
{
    public EvnOnFloor() : base(EventCode.EVN_ON_FLOOR) { }

    public override bool Check()
    {
        // The 0.1 s guard keeps this from firing in the first frames of a jump, while physics may
        // still report the floor just left.
        return physics.IsOnFloor() && stateMachine.GetCurrentActionTime() > 0.1f;
    }
}

/// <summary>
/// 复活后又有了生命
/// </summary>
public class EvnRespawn : IEvent
{
    public EvnRespawn() : base(EventCode.EVN_RESPAWN) { }

    public override bool Check()
    {
        return flags.life > 0;
    }
}

/// <summary>
/// 开始加速
/// </summary>
public class EvnSprint : IEvent
{
    public EvnSprint() : base(EventCode.EVN_SPRINT) { }

    public override bool Check()
    {
        return flags.speedUpTime > 0;
    }
}

/// <summary>
/// 加速时间用完
/// </summary>
public class EvnStopSprint : IEvent
{
    public EvnStopSprint() : base(EventCode.EVN_STOP_SPRINT) { }

    public override bool Check()
    {
        return flags.speedUpTime <= 0;
    }
}

/// <summary>
/// 碰到滑轨
/// </summary>
public class EvnTouchRail : IEvent
{
    public EvnTouchRail() : base(EventCode.EVN_TOUCH_RAIL) { }

    public override bool Check()
    {
        return flags.rail != null;
    }
}

/// <summary>
/// 被绊倒
/// </summary>
public class EvnTripFly : IEvent
{
    public EvnTripFly() : base(EventCode.EVN_TRIP_FLY) { }

    public override bool Check()
    {
        return flags.hitType == AvatarHitType.Trip;
    }
}

/// <summary>
/// 比赛结束
/// </summary>
public class EvnVersusEnd : IEvent
{
    public EvnVersusEnd() : base(EventCode.EVN_VERSUS_END) { }

    public override bool Check()
    {
        // versusState is the copy kept in the flags, which Reset takes from VersusMgr at a new
        // game.
        return flags.versusState == VersusState.end;
    }
}

/// <summary>
/// 倒计时结束，比赛开始
/// </summary>
public class EvnVersusStartEnd : IEvent
{
    public EvnVersusStartEnd() : base(EventCode.EVN_VERSUS_START_END) { }

    public override bool Check()
    {
        return flags.versusState == VersusState.versus;
    }
}
