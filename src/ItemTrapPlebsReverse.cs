/*
 * A civilian that walks backwards along the track points of the chunk it is attached to, from a
 * point near its own position down to point 0. StartMove snaps the model onto a matching track
 * point and faces it toward the previous point. With no chunk or no match, the walk is cancelled.
 * Every segment takes the same time, worked out from the length of the first segment, so longer
 * segments are crossed faster.
 */
using UnityEngine;

public class ItemTrapPlebsReverse : ItemTrapPlebsBase
{
    //轨迹点集合
    private TrackPoint[] trackPointList;

    //轨迹包容器的位置
    private Vector3 trackPos;
    //当前轨迹点的位置
    private int trackListInd = 0;
    //当前轨迹段运动的时间
    private float trackPosTime = 0f;
    //经过的时间
    private float timeCurr = 0f;

    protected override void StartMove(Avatar avatar)
    {
        base.StartMove(avatar);

        // 禁止遭遇到玩家没有碰撞
        if (attachedChunk == null)
        {
            isMove = false;
            return;
        }

        timeCurr = 0f;
        
        //轨迹包容器的位置
        trackPos = attachedChunk.transform.position;
        //计算的平民离轨迹包容器的距离
        Vector3 npcToParent = model.position - trackPos;
        //轨迹点集合
        trackPointList = attachedChunk.GetTrackPoints();
        //每段轨迹移动需要的时间
        trackPosTime = Vector3.Distance(trackPointList[0].position, trackPointList[1].position) / moveSpeed;
        trackListInd = 0;
        // The scan goes from the last point downward, and the first point within 20 units of the
        // model's offset from the chunk wins. Index 0 is never tested, and the code needs at least
        // two track points.
        for (int i = trackPointList.Length - 1; i > 0; i--)
        {
            var tp = trackPointList[i];
            HowinLog.Log(Vector3.Distance(tp.position, npcToParent));
            //平民的位置到轨迹包容器的距离是否和其中某段已知的轨迹相近,如果是则停止运动,开始反向移动(因为无轨迹的位置则认为是错误的,则开始坐播放的入戏)
            if (Vector3.Distance(tp.position, npcToParent) < 20f)
            {
                // The chosen index must be at least 1, because the facing below reads the point
                // before it.
                trackListInd = i;
                //改变平民的位置
                model.position = tp.position + trackPos;
                //改变平民的方向位置
                model.rotation = Quaternion.LookRotation(trackPointList[trackListInd - 1].position - trackPointList[trackListInd].position);
                break;
            }
        }
        //播放的根据定制的轨迹点集合播放的
        if (trackListInd == 0)
        {
            isMove = false;
        }
    }

    protected override void OnMove(float dt)
    {
        base.OnMove(dt);

        timeCurr += dt;
        // A long frame can cross several segments. With trackPosTime 0.5 and 1.2 s accumulated,
        // the civilian steps back two points and keeps 0.2 s into the next segment.
        while (timeCurr >= trackPosTime)
        {
            trackListInd--;
            timeCurr -= trackPosTime;
        }
        // Reaching index 0 ends the walk and leaves the model at its last interpolated position.
        if (trackListInd <= 0)
        {
            isMove = false;
        }
        else
        {
            model.position = (Vector3.Lerp(trackPointList[trackListInd].position, trackPointList[trackListInd - 1].position, timeCurr / trackPosTime)) + trackPos;
            model.rotation = Quaternion.LookRotation(trackPointList[trackListInd - 1].position - trackPointList[trackListInd].position);
        }
    }
}
