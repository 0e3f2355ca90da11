/*
 * The base for civilian trap items that react to the player. Touching the collider named MoveBox
 * starts a walk. Touching any other collider starts a fly-off if the player is attacking, and
 * otherwise applies hurt and sets the hit state. Update runs only one of OnFly, OnMove or OnHit
 * per frame, and subclasses supply the motion through those hooks and overridden Start methods.
 * Every instance registers with PlebsManager on awake.
 */
using UnityEngine;
using HuaXue.GameData;

public class ItemTrapPlebsBase : BaseItem
{
    public const int AVATAR_IND_BASE = 200;

    //玩家速度最大
    [HowinInspectorLabel("玩家速度最大值")] public float playerSpeedMax = 80f;  //可能影响设计过程方便，有些手动配置不合理也可以得到
    //限速型曲线
    [HowinInspectorTag("与玩家速度关系")][HowinInspectorLabel("行驶速度")] public AnimationCurve moveSpeedCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    //对应属性ID(预设属性: 不用设置的技能ID,会随进入的Avatar的Gel袄给Avatar)
    [HowinInspectorLabel("对应的属性ID")] public int attributeInd = 0;
    [DataSerializable]
    private int attributeSceneInd = -1;
    /// <summary>
    /// attributeSceneInd starts at -1, meaning no scene value. A scene value of 3 returns 3, while
    /// -1 falls back to attributeInd.
    /// </summary>
    public int GetAttributeInd()
    {
        if (attributeSceneInd >= 0)
        {
            return attributeSceneInd;
        }
        return attributeInd;
    }

    protected bool isMove = false;
    protected bool isFly = false;
    protected bool isHit = false;

    [HowinInspectorTag("使用的属性")]
    [HowinInspectorLabel("移动对象")] public Transform model;
    [HowinInspectorLabel("角色动画")] public Animator anim;
    [HowinInspectorLabel("角色动画初始化状态")] public string animInitState;

    [HowinInspectorLabel("对应的平民ID")] public string plebsIds;

    [HowinInspectorHide] public int avatarInd = 0;
    [HowinInspectorHide] public int plebsId = -1; //玩家随机获得到的ID(随机多个ID中的某个)

    protected float moveSpeed;
    protected Vector3 startFlyPos;

    public override void OnAwake()
    {
        base.OnAwake();
        PlebsManager.instance.AddTrapPlebs(this);
    }

    protected override void OnInit()
    {
        base.OnInit();

        OnNPCInit();
    }

    protected override void OnReset()
    {
        base.OnReset();

        OnNPCInit();
    }

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);

        dataSerializer.Serialize("attributeInd", ref attributeInd);
        dataSerializer.Serialize("attributeSceneInd", ref attributeSceneInd);
    }

    /// <summary>
    /// Init and reset share this path, so a pooled civilian always returns to its initial animation
    /// and pose with every motion flag cleared and every collider on, the MoveBox that a walk
    /// switched off included.
    /// </summary>
    protected virtual void OnNPCInit()
    {
        anim.Play(animInitState);
        model.ExtendGroup().ResetLocalTrans();
        isMove = false;
        isFly = false;
        isHit = false;
        EnableColliders(true);
    }

    protected override void OnHitByAvatar(Avatar avatar, Collider collider)
    {
        base.OnHitByAvatar(avatar, collider);
        if (avatar.IsPlayer)
        {
            //和地板碰撞后启动移动
            if (collider.name.Equals("MoveBox"))
            {
                // Disabling this trigger stops further contact from restarting the walk and
                // resetting its speed.
                collider.enabled = false;
                StartMove(avatar);
            }
            else
            {
                ActionCode actionCode = avatar.avatarStateMachine.GetCurrentState();
                if (actionCode == ActionCode.Attack)
                {
                    StartFly(avatar);
                }
                else
                {
                    StartHit(avatar);
                }
            }
        }
    }

    protected virtual void StartMove(Avatar avatar)
    {
        isMove = true;
        moveSpeed = GetCurveValue(avatar, moveSpeedCurve);
    }

    private float GetCurveValue(Avatar avatar, AnimationCurve curve)
    {
        // The speed ratio is clamped to 0..1 before the curve is sampled, then scaled back up.
        // With playerSpeedMax 80 and an engine speed of 40, the default linear curve gives 0.5 ×
        // 80 = 40. An engine speed of 120 clamps to 1 and gives 80.
        return curve.Evaluate(Mathf.Clamp01(avatar.physics.GetEngineSpeed() / playerSpeedMax)) * playerSpeedMax;
    }

    protected virtual void StartFly(Avatar avatar)
    {
        // Clearing the move and hit flags matters because Update checks fly first and would
        // otherwise still run the other branches later.
        DisableColliders(false);
        isFly = true;
        isMove = false;
        isHit = false;
        startFlyPos = model.localPosition;
    }

    protected virtual void StartHit(Avatar avatar)
    {
        // isMove is left as it is, so a walking civilian keeps walking, and OnHit only runs once
        // isMove is false.
        SetHurtLifeHitWall(avatar);
        isHit = true;
    }

    public virtual void OnStartAttack()
    {

    }
    //------执行逻辑 begin------

    void Update()
    {
        if (isFly)
        {
            OnFly(Time.deltaTime);
        }
        else if (isMove)
        {
            OnMove(Time.deltaTime);
        }
        else if (isHit)
        {
            OnHit(Time.deltaTime);
        }
    }

    protected virtual void OnMove(float dt)
    {

    }

    protected virtual void OnFly(float dt)
    {

    }

    protected virtual void OnHit(float dt)
    {

    }

    //------执行逻辑 end------
}
