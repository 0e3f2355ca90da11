/*
 * Road rotation choice during the tutorial: each button stores index 0 or 1, moves the push
 * sequence on and records the choice in UILocalData.isAutoPush.
 */
using UnityEngine;

public class ControlDifficultyView : BaseTweenView {
    public void SetRoadRotationFree()
    {
        DataItemCenter.SetRoadRotationSpeedIndex(0);
        PushManager.NextPush();

        UILocalData.isAutoPush = "真";
    }
    public void SetRoadRotationAuto()
    {
        DataItemCenter.SetRoadRotationSpeedIndex(1);
        PushManager.NextPush();

        UILocalData.isAutoPush = "假";
    }
}
