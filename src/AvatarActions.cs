/*
 * State classes for the avatar state machine. Each one passes an ActionCode and the avatar to the
 * AvatarAction base constructor, and overrides only the OnEnter, OnUpdate or OnExit hooks it
 * needs. Those hooks play animations, change engine speed or set flags and UI. What one state sets
 * on entry, such as dead animation, hrip or rail, its OnExit undoes.
 */
using UnityEngine;

/// <summary>
/// 滑行（普通的跑步状态）
/// </summary>
public class ActSliding : AvatarAction
{
    public ActSliding(Avatar avatarVal) : base(ActionCode.Running, avatarVal) { }
}

/// <summary>
/// 攻击冲撞：拿出武器对锁定的对手出手，由IAttack播放准备动作、连击和命中，打完后IAttack调用AttackEnd
/// </summary>
public class ActAttack : AvatarAction
{
    public ActAttack(Avatar avatarVal) : base(ActionCode.Sliding, avatarVal) { }

    public override void OnEnter()
    {
        // The weapon is shown and hitType set to Hit before AttackReady and AttackStart run, so
        // the attack starts with the Hit flag already in place.
        avatar.SetWeapon(true);
        avatar.flags.hitType = AvatarHitType.Hit;
        avatar.attackAction.AttackReady();
        avatar.attackAction.AttackStart();
    }
}

/// <summary>
/// 冲刺：加速时间内速度上限提高（见AvatarPhysics）
/// </summary>
public class ActSpriting : AvatarAction
{
    public ActSpriting(Avatar avatarVal) : base(ActionCode.Speed, avatarVal) { }
}

/// <summary>
/// 跳跃：起跳速度由物理给出
/// </summary>
public class ActJumping : AvatarAction
{
    public ActJumping(Avatar avatarVal) : base(ActionCode.Jumping, avatarVal) { }

    public override void OnEnter()
    {
        avatar.avatarAnimation.PlayAnim("Jump");
    }
}

/// <summary>
/// 撞墙：减速并弹开
/// </summary>
public class ActHitWall : AvatarAction
{
    public ActHitWall(Avatar avatarVal) : base(ActionCode.HitWall, avatarVal) { }

    public override void OnEnter()
    {
        avatar.avatarAnimation.PlayAnim("HitWall");
    }
}

/// <summary>
/// 磨轨
/// </summary>
public class ActGrinding : AvatarAction
{
    public ActGrinding(Avatar avatarVal) : base(ActionCode.Grinding, avatarVal) { }

    public override void OnExit()
    {
        // Clearing the rail on exit stops later states from seeing the rail this state was
        // grinding on.
        avatar.flags.rail = null;
    }
}

/// <summary>
/// 没有生命后倒下，等待复活
/// </summary>
public class ActPlayerRespawning : AvatarAction
{
    public ActPlayerRespawning(Avatar avatarVal) : base(ActionCode.Respawning, avatarVal) { }

    public override void OnEnter()
    {
        avatar.avatarAnimation.EnterDeadState();
        // Zero engine speed stops the fallen avatar from driving on while it waits to respawn.
        avatar.physics.SetEngineSpeed(0f);
    }

    public override void OnExit()
    {
        avatar.avatarAnimation.ExitDeadState();
    }
}

/// <summary>
/// 等待比赛开始，原地不动
/// </summary>
public class ActWaitingVersusStart : AvatarAction
{
    public ActWaitingVersusStart(Avatar avatarVal) : base(ActionCode.VersusStart, avatarVal) { }

    public override void OnEnter()
    {
        avatar.physics.SetEngineSpeed(0f);
        avatar.avatarAnimation.SetVersusStartMovie();
    }
}

/// <summary>
/// 比赛结束后减速停下
/// </summary>
public class ActVersusFinished : AvatarAction
{
    public ActVersusFinished(Avatar avatarVal) : base(ActionCode.VersusEnd, avatarVal) { }

    public override void OnEnter()
    {
        // This zeroes the multiplier instead of calling SetEngineSpeed, so the end-stop animation
        // plays with no engine drive.
        avatar.flags.engineSpeedMultiplier = 0f;
        avatar.avatarAnimation.SetVersusEndStop();
    }
}

/// <summary>
/// 残血
/// </summary>
public class ActEmptyLife : AvatarAction
{
    public ActEmptyLife(Avatar avatarVal) : base(ActionCode.Destroyed, avatarVal) { }
}

/// <summary>
/// 被绊倒飞出
/// </summary>
public class ActTripFly : AvatarAction
{
    public ActTripFly(Avatar avatarVal) : base(ActionCode.TripFly, avatarVal) { }

    public override void OnEnter()
    {
        // SetHrip here pairs with SetHripEnd in OnExit.
        avatar.SetHrip();
    }

    /// <summary>
    /// 击倒的持续时间过后站起来
    /// </summary>
    public override void OnUpdate()
    {
        // This only clears hitType and does not leave the state. With attackTripTime 1, the first
        // update after 1 s in TripFly sets None, and every later update sets it again.
        if (avatar.avatarStateMachine.GetCurrentActionTime() > avatar.attributes.attackTripTime)
        {
            avatar.flags.hitType = AvatarHitType.None;
        }
    }

    public override void OnExit()
    {
        avatar.SetHripEnd();
    }
}

/// <summary>
/// NPC死亡：被打倒时记一次击倒，界面显示击倒（对手还显示奖励）；对手复位时提示已复活
/// </summary>
public class ActGhostDead : AvatarAction
{
    public ActGhostDead(Avatar avatarVal) : base(ActionCode.GhostDead, avatarVal) { }

    public override void OnEnter()
    {
        avatar.avatarAnimation.EnterDeadState();
        // While life is above 0 the dead animation still plays, but no kill is counted and no UI
        // is shown. Only life of 0 or less reaches the kill logic.
        if (avatar.flags.life > 0) return;
        LevelScoreFlags comboFlags = LevelMgr.instance.comboFlags;
        comboFlags.AddKillNPC();
        if (avatar.IsGhost)
        {
            // OnExit passes the same role id minus 100 and name to GameViewGhostReset, so the kill
            // and reset calls get matching values.
            PortMgr.portUI.GameViewKillGhost(avatar.dataRoleVO.id - 100, comboFlags.killNPCNum, avatar.dataRoleVO.name);
        }
        else
        {
            PortMgr.portUI.GameViewKillPlebs(comboFlags.killNPCNum);
        }
    }

    public override void OnExit()
    {
        avatar.avatarAnimation.ExitDeadState();
        // This runs on every exit, including exits after the early return in OnEnter where no kill
        // was shown.
        if (avatar.IsGhost)
        {
            PortMgr.portUI.GameViewGhostReset(avatar.dataRoleVO.id - 100, avatar.dataRoleVO.name);
        }
    }
}
