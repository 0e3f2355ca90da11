/*
 * A civilian that walks back and forth between its local origin and endPoint without stopping,
 * turning to face its direction of travel at each end. timeCurr counts up on the outbound leg and
 * down on the return leg. The position is always endPoint scaled by timeCurr / timeTotal.
 */
using UnityEngine;

public class ItemTrapPlebsLoop : ItemTrapPlebsBase
{
    //结束点
    [HowinInspectorLabel("结束点")]
    public Transform endPoint;

    //当前时间
    private float timeCurr = 0f;
    //总时间(各个平民距离结束点距离不同,根据平民的移动速度来计算所花的时间)
    private float timeTotal = 0f;
    //是否在回头
    private bool isBack = false;

    protected override void StartMove(Avatar avatar)
    {
        base.StartMove(avatar);

        timeCurr = 0f;
        timeTotal = endPoint.localPosition.magnitude / moveSpeed;
        // The model faces the endpoint before the first leg starts.
        model.localRotation = Quaternion.LookRotation(endPoint.localPosition);
    }

    protected override void OnMove(float dt)
    {
        base.OnMove(dt);
        
        //已到回头状态
        if (isBack)
        {
            // On the return leg, counting down to 0 brings the model back to the origin. There
            // timeCurr is pinned to 0 and the direction flips.
            timeCurr -= dt;
            if (timeCurr <= 0f)
            {
                isBack = false;
                timeCurr = 0f;
                //人物旋转角度
                model.localRotation = Quaternion.LookRotation(endPoint.localPosition);
            }
        }
        else
        {
            // When the outbound leg reaches timeTotal, timeCurr is pinned there, so the return leg
            // starts exactly at endPoint.
            timeCurr += dt;
            if (timeCurr >= timeTotal)
            {
                isBack = true;
                timeCurr = timeTotal;
                //人物反向旋转角度
                model.localRotation = Quaternion.LookRotation(endPoint.localPosition * (-1));
            }
        }
        //人物移动
        model.localPosition = endPoint.localPosition * Mathf.Clamp01(timeCurr / timeTotal);
    }
}
