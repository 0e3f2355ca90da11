/*
 * Defines the player's action state graph. InitActions registers one action object per behavior,
 * and InitEventMatrix sets which event moves the player from one ActionCode to another. Running is
 * the hub that Sliding, Speed, Jumping, Grinding, HitWall and Respawning all return to. Each of
 * Running, Sliding, Speed, Jumping, Grinding and HitWall moves to Respawning on EvnDead, and
 * Respawning leads only back to Running.
 */
using Code_Data;
using UnityEngine;

public class PlayerStateMachine : AvatarStateMachine
{
    public PlayerStateMachine()
        : base()
    {

    }

    /// <summary>
    /// 链接事件池内所有事件
    /// </summary>
    protected override void InitEventMatrix()
    {
        // Adds the EvnVersusEnd route into VersusEnd, the only transition here that is not tied to
        // a single source state.
        AddDeadTransitions();
        //从跑步  到 攻击
        AddEventTransition(ActionCode.Running, ActionCode.Sliding, new EvnAttack());
        //从跑步  到 加速
        AddEventTransition(ActionCode.Running, ActionCode.Speed, new EvnSprint());
        //从跑步  到 Jump
        AddEventTransition(ActionCode.Running, ActionCode.Jumping, new EvnJump());
        //从跑步  到 磨轨
        AddEventTransition(ActionCode.Running, ActionCode.Grinding, new EvnTouchRail());
        //撞墙
        AddEventTransition(ActionCode.Running, ActionCode.HitWall, new EvnHitWall());
        //从跑步 到 Dead
        AddEventTransition(ActionCode.Running, ActionCode.Respawning, new EvnDead());
        //从攻击 到跑步
        AddEventTransition(ActionCode.Sliding, ActionCode.Running, new EvnAttackEnd());
        //从攻击 撞墙
        AddEventTransition(ActionCode.Sliding, ActionCode.HitWall, new EvnHitWall());
        AddEventTransition(ActionCode.Sliding, ActionCode.Speed, new EvnSprint());
        AddEventTransition(ActionCode.Sliding, ActionCode.Grinding, new EvnTouchRail());
        AddEventTransition(ActionCode.Sliding, ActionCode.Respawning, new EvnDead());

        //从加速 到跑步
        AddEventTransition(ActionCode.Speed, ActionCode.Running, new EvnStopSprint());
        //从加速 到Jump
        AddEventTransition(ActionCode.Speed, ActionCode.Jumping, new EvnJump());
        AddEventTransition(ActionCode.Speed, ActionCode.Grinding, new EvnTouchRail());
        AddEventTransition(ActionCode.Speed, ActionCode.HitWall, new EvnHitWall());
        AddEventTransition(ActionCode.Speed, ActionCode.Respawning, new EvnDead());

        //从Jump 到 Grinding
        AddEventTransition(ActionCode.Jumping, ActionCode.Grinding, new EvnTouchRail());
        //从Jump 到 跑步
        AddEventTransition(ActionCode.Jumping, ActionCode.Running, new EvnOnFloor());
        // A jump can go straight into Speed without landing first.
        AddEventTransition(ActionCode.Jumping, ActionCode.Speed, new EvnSprint());
        AddEventTransition(ActionCode.Jumping, ActionCode.Respawning, new EvnDead());

        AddEventTransition(ActionCode.Grinding, ActionCode.Running, new EvnGrindingReachsEndOfRail());
        AddEventTransition(ActionCode.Grinding, ActionCode.Respawning, new EvnDead());

        AddEventTransition(ActionCode.Respawning, ActionCode.Running, new EvnRespawn());

        //从撞墙  到跑步
        AddEventTransition(ActionCode.HitWall, ActionCode.Running, new EvnHitWallEnd());
        AddEventTransition(ActionCode.HitWall, ActionCode.Respawning, new EvnDead());

        //从等侍大乱斗开始 走路 到 跑步
        AddEventTransition(ActionCode.VersusStart, ActionCode.Speed, new EvnVersusStartEnd());
    }

    /// <summary>
    /// 连接去死亡状态机
    /// </summary>
    private void AddDeadTransitions()
    {
        ActionCode[] allStates = { ActionCode.VersusEnd };
        AddEventTransitionFromAllStates(ActionCode.VersusEnd, new EvnVersusEnd(), allStates);//无条件切换车状态
    }

    #region Code_Action_Overrid

    /// <summary>
    /// 初始化动作
    /// </summary>
    protected override void InitActions()
    {
        AddAction(new ActSliding(avatar));//攻击
        AddAction(new ActAttack(avatar));//攻击
        AddAction(new ActSpriting(avatar));//跑步
        AddAction(new ActJumping(avatar));//跳跃
        AddAction(new ActHitWall(avatar));//撞墙
        AddAction(new ActGrinding(avatar));//磨脚
        AddAction(new ActPlayerRespawning(avatar));//复活
        AddAction(new ActWaitingVersusStart(avatar));//大乱斗等待开始
        AddAction(new ActVersusFinished(avatar));//大乱斗结束
        AddAction(new ActEmptyLife(avatar));//残血
    }

    #endregion
}
