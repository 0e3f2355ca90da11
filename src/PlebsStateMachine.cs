/*
 * Sets up the plebs NPC state graph: it registers three actions, lets Running and TripFly switch
 * back and forth, and routes EvnDead or EvnDeadFall to GhostDead.
 */
using Code_Data;
using UnityEngine;

public class PlebsStateMachine : AvatarStateMachine
{
    
    #region Code_Action_Overrid

    /// <summary>
    /// 初始化动作
    /// </summary>
    protected override void InitActions()
    {
        AddAction(new ActSliding(avatar));//滑动
        AddAction(new ActTripFly(avatar));//绊倒飞
        AddAction(new ActGhostDead(avatar));//死亡
    }

    #endregion

    #region Code_Event_Action

    /// <summary>
    /// 链接事件池内所有事件
    /// </summary>
    protected override void InitEventMatrix()
    {
        AddDeadTransitions();
        //从滑动 到 绊倒飞
        AddEventTransition(ActionCode.Running, ActionCode.TripFly, new EvnTripFly());
        //从绊倒飞  到 滑动
        AddEventTransition(ActionCode.TripFly, ActionCode.Running, new EvnAttackEnd());
    }

    /// <summary>
    /// 连接去死亡状态机
    /// </summary>
    private void AddDeadTransitions()
    {
        ActionCode[] allStates = { ActionCode.GhostDead };
        // Both death events lead to GhostDead, so a fall and an ordinary death end in the same
        // state.
        AddEventTransitionFromAllStates(ActionCode.GhostDead, new EvnDead(), allStates);//无条件切换车状态
        AddEventTransitionFromAllStates(ActionCode.GhostDead, new EvnDeadFall(), allStates);//无条件切换车状态
    }

    #endregion
}
