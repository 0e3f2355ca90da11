/*
 * Sets up the opponent's actions and the events that move between them. Global transitions fire
 * from any state except the listed ones. The others are single source-to-target edges, so Running
 * reaches TripFly only through EvnTripFly and returns on EvnAttackEnd.
 */
using UnityEngine;

/// <summary>
/// 对手的状态机：等待开赛，滑行，被绊倒，死亡（NPCAvatarBase在死亡时间后复位），比赛结束
/// </summary>
public class GhostStateMachine : AvatarStateMachine
{
    protected override void InitActions()
    {
        AddAction(new ActSliding(avatar));//滑动
        AddAction(new ActTripFly(avatar));//绊倒飞
        AddAction(new ActGhostDead(avatar));//死亡
        AddAction(new ActWaitingVersusStart(avatar));//等待开始
        AddAction(new ActVersusFinished(avatar));//结束
    }

    protected override void InitEventMatrix()
    {
        // 死了的对手等复位，不进结束状态
        AddEventTransitionFromAllStates(ActionCode.VersusEnd, new EvnVersusEnd(), new[] { ActionCode.VersusEnd, ActionCode.GhostDead });
        // Both EvnDead and EvnDeadFall lead to GhostDead from every state except GhostDead itself,
        // so a death event while already dead triggers no transition.
        AddEventTransitionFromAllStates(ActionCode.GhostDead, new EvnDead(), new[] { ActionCode.GhostDead });
        AddEventTransitionFromAllStates(ActionCode.GhostDead, new EvnDeadFall(), new[] { ActionCode.GhostDead });
        AddEventTransition(ActionCode.VersusStart, ActionCode.Running, new EvnVersusStartEnd());
        AddEventTransition(ActionCode.Running, ActionCode.TripFly, new EvnTripFly());
        AddEventTransition(ActionCode.TripFly, ActionCode.Running, new EvnAttackEnd());
    }
}
