/*
 * A breakable item whose model slides from its start position to endTr's position over moveTime
 * seconds once the player first touches it. The model spins at rotateSpeed the whole time, and any
 * later player touch breaks the item. timeCurr doubles as the state: timeNone before the first
 * touch, the elapsed time while sliding, and timeEnd once the slide has finished. OnInit captures
 * both positions, so model and endTr must be assigned before it runs.
 */
using UnityEngine;

public class ItemBreakableMove : BaseItem
{
    private const int timeNone = -1;    //未触发
    private const int timeEnd = -2;     //已到结束点

    public Transform model;

    public Transform endTr;

    [DataSerializable]
    private float moveTime;

    [DataSerializable]
    private Vector3 rotateSpeed;

    //移动的起点
    private Vector3 startVec;
    //移动的结点
    private Vector3 endVec;

    //已触发运动时间
    private float timeCurr = timeNone;

    protected override void OnInit()
    {
        base.OnInit();

        timeCurr = timeNone;
        endVec = endTr.localPosition;
        startVec = model.localPosition;
    }

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);

        dataSerializer.Serialize("moveTime", ref moveTime);
        dataSerializer.Serialize("rotateSpeed", ref rotateSpeed);
    }

    protected override void OnReset()
    {
        base.OnReset();

        timeCurr = timeNone;
        //还原原位
        model.localPosition = startVec;
    }

    protected override void OnHitByAvatar(Avatar avatar, Collider collider)
    {
        if (avatar.IsPlayer)
        {
            // The first touch only starts the slide and breaks nothing. A moveTime of zero or less
            // goes straight to timeEnd, so Update never divides by zero.
            if (timeCurr == timeNone)
            {
                if (moveTime > 0f)
                {
                    timeCurr = 0f;
                }
                else
                {
                    timeCurr = timeEnd;
                }
            }
            else
            {
                Hit(avatar);
            }
        }
    }

    private void Update()
    {
        //运动
        if (timeCurr >= 0f)
        {
            timeCurr = timeCurr + Time.deltaTime;
            // Lerp clamps its factor, so the frame that passes moveTime lands exactly on endVec.
            // With moveTime 2 and timeCurr 2.1, the factor is 1.05 and is clamped to 1.
            model.localPosition = Vector3.Lerp(startVec, endVec, timeCurr / moveTime);
            if (timeCurr > moveTime)
            {
                timeCurr = timeEnd;
            }
        }
        // Spinning runs in every state, before the first touch and after the slide ends too.
        model.Rotate(rotateSpeed * Time.deltaTime);
    }

    private void Hit(Avatar avatar)
    {
        ParticleSystemManager.Instance.PlayItemDestroyedByAvatarEffect(this.model.position, avatar);
        var state = avatar.avatarStateMachine.GetCurrentState();
        // Only an avatar in the Run state gets SetLife. The effect and the destruction happen
        // whatever the state.
        if (state == ActionCode.Run)
        {
            SetLife(avatar);
        }
        //将Jar移位销毁
        this.trans.position = model.position;
        DestroyByAvatar(avatar);
    }
}
