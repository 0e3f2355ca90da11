/*
 * A table-driven state machine for one avatar: subclasses register actions and transitions in
 * InitActions and InitEventMatrix, and InitStateMachine must run first, since it clears both
 * tables and binds each event to this machine. UpdateStateMachine runs the current action's
 * OnUpdate, then tests transitions in registration order and switches on the first match, so at
 * most one switch happens per call and earlier registrations win. The state timer that events read
 * restarts at zero on each switch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 事件编号
/// </summary>
public enum EventCode
{
    EVN_ATTACK,
    EVN_ATTACK_END,
    EVN_DEAD,
    EVN_DEAD_FALL,
    EVN_GRINDING_REACHS_END_OF_RAIL,
    EVN_HIT_WALL,
    EVN_HIT_WALL_END,
    EVN_JUMP,
    EVN_ON_FLOOR,
    EVN_RESPAWN,
    EVN_SPRINT,
    EVN_STOP_SPRINT,
    EVN_TOUCH_RAIL,
    EVN_TRIP_FLY,
    EVN_VERSUS_END,
    EVN_VERSUS_START_END,
    EVN_WARP_END,
    EVN_WARP_HIT,
    EVN_WATER_SKIP,
}

/// <summary>
/// 状态转换的事件：Check为真时状态机从当前状态切换到目标状态
/// </summary>
public class IEvent
{
    public EventCode code;
    /// <summary>
    /// These stay null until Bind runs, which AddEventTransition does, so Check is only meaningful
    /// on a registered event.
    /// </summary>
    protected Avatar avatar;
    protected AvatarFlags flags;
    protected AvatarPhysics physics;
    protected AvatarStateMachine stateMachine;

    public IEvent(EventCode codeVal)
    {
        code = codeVal;
    }

    public void Bind(AvatarStateMachine stateMachineVal)
    {
        stateMachine = stateMachineVal;
        avatar = stateMachineVal.avatar;
        // flags and physics are looked up on the avatar's GameObject, so every event sees the same
        // components as the avatar.
        flags = avatar.GetComponent<AvatarFlags>();
        physics = avatar.GetComponent<AvatarPhysics>();
    }

    public virtual bool Check()
    {
        return false;
    }
}

/// <summary>
/// 一个状态里的动作：进入、每帧和离开时做的事
/// </summary>
public class AvatarAction
{
    public ActionCode code;
    protected Avatar avatar;

    public AvatarAction(ActionCode codeVal, Avatar avatarVal)
    {
        code = codeVal;
        avatar = avatarVal;
    }

    public virtual void OnEnter()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnExit()
    {
    }
}

/// <summary>
/// 角色状态机：每个状态最多一个动作，每帧先检查对所有状态有效的转换，再检查当前状态的转换，
/// 第一个成立的事件把状态切到它的目标
/// </summary>
public class AvatarStateMachine : MonoBehaviour
{
    private class Transition
    {
        public ActionCode from;
        public ActionCode to;
        public IEvent evn;
        /// <summary>
        /// A non-null excluded marks a from-all-states transition, and from is then ignored.
        /// </summary>
        public ActionCode[] excluded;
    }

    [HideInInspector]
    public Avatar avatar;

    private Dictionary<ActionCode, AvatarAction> actions = new Dictionary<ActionCode, AvatarAction>();
    private List<Transition> transitions = new List<Transition>();
    private ActionCode currentState = ActionCode.None;
    private AvatarAction currentAction;
    private float currentActionTime;

    public void InitStateMachine()
    {
        avatar = GetComponent<Avatar>();
        actions.Clear();
        transitions.Clear();
        InitActions();
        InitEventMatrix();
    }

    protected virtual void InitEventMatrix()
    {
    }

    protected virtual void InitActions()
    {
    }

    protected void AddAction(AvatarAction action)
    {
        // A second action with the same code replaces the first.
        actions[action.code] = action;
    }

    protected void AddEventTransition(ActionCode from, ActionCode to, IEvent evn)
    {
        evn.Bind(this);
        transitions.Add(new Transition { from = from, to = to, evn = evn });
    }

    /// <summary>
    /// 从除excluded以外的任何状态都能转换到to
    /// </summary>
    protected void AddEventTransitionFromAllStates(ActionCode to, IEvent evn, ActionCode[] excluded)
    {
        evn.Bind(this);
        transitions.Add(new Transition { to = to, evn = evn, excluded = excluded });
    }

    public void UpdateStateMachine()
    {
        // The timer advances before transitions are tested, so on the first update after a switch
        // GetCurrentActionTime already reports that frame's delta.
        currentActionTime += Time.deltaTime;
        if (currentAction != null)
        {
            currentAction.OnUpdate();
        }
        foreach (Transition t in transitions)
        {
            // Example: with excluded {Destroyed} and current Jumping, IndexOf returns -1, so the
            // transition applies; an empty excluded array matches every state.
            bool fromHere = t.excluded == null ? t.from == currentState : System.Array.IndexOf(t.excluded, currentState) < 0;
            if (fromHere && t.evn.Check())
            {
                SwitchTo(t.to);
                // Returning after the first switch lets only one transition fire per update; the
                // new action's OnUpdate waits for the next call.
                return;
            }
        }
    }

    public void SwitchTo(ActionCode state)
    {
        // Switching to the current state still runs OnExit and OnEnter and restarts the timer.
        if (currentAction != null)
        {
            currentAction.OnExit();
        }
        currentState = state;
        currentActionTime = 0;
        // A state with no registered action leaves currentAction null, so entering it runs nothing
        // and the next switch calls no OnExit.
        actions.TryGetValue(state, out currentAction);
        if (currentAction != null)
        {
            currentAction.OnEnter();
        }
    }

    public ActionCode GetCurrentState()
    {
        return currentState;
    }

    /// <summary>
    /// 当前状态已持续的时间
    /// </summary>
    public float GetCurrentActionTime()
    {
        return currentActionTime;
    }
}
