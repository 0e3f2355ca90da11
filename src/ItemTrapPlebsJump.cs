/*
 * A civilian that, once its walk starts, moves in a straight line from its local origin to
 * endPoint at the curve-derived speed and then stops.
 */
using UnityEngine;

public class ItemTrapPlebsJump : ItemTrapPlebsBase
{
    //结束点
    [HowinInspectorLabel("结束点")]
    public Transform endPoint;

    //当前时间
    private float timeCurr = 0f;
    //总时间(各个平民距离结束点距离不同,根据平民的移动速度来计算所花的时间)
    private float timeTotal = 0f;

    protected override void StartMove(Avatar avatar)
    {
        base.StartMove(avatar);

        timeCurr = 0;
        // Duration is distance divided by speed, so 20 units at 10 per second takes 2 seconds. A
        // moveSpeed of 0 gives an infinite duration, and the model stays at the origin.
        timeTotal = endPoint.localPosition.magnitude / moveSpeed;
    }

    protected override void OnMove(float dt)
    {
        base.OnMove(dt);

        timeCurr += dt;
        float ratio = timeCurr / timeTotal;
        if (ratio >= 1f)
        {
            isMove = false;
            ratio = 1f;

            StopAndStand();
        }
        model.localPosition = endPoint.localPosition * ratio;
    }

    //平民停止运动立正
    private void StopAndStand()
    {
    }
}
