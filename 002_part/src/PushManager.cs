using UnityEngine;

/// <summary>
/// 推送引导：按关卡、位置和进入次数(或推送id)找到推送表的一行，从它开始按id顺序一步步执行，
/// 直到“结束”；界面完成当前一步后调用NextPush
/// </summary>
public static class PushManager
{
    private static DataPushVO curPush;

    public static DataPushVO CurPush
    {
        get { return curPush; }
    }

    public static void StartPush(int levelId, DataPushGameSite gameSite, DataPushPlayTimesType playTimesType = DataPushPlayTimesType.不检测)
    {
        if (!DataItemCenter.GetPushOpend(gameSite))
        {
            return;
        }
        PushSystem.instance.gameSite = gameSite;
        Run(DataCenter.GetPush(levelId, gameSite, playTimesType));
    }

    public static void StartPush(int pushId)
    {
        Run(DataCenter.GetPush(pushId));
    }

    /// <summary>
    /// 当前一步完成，执行下一步
    /// </summary>
    public static void NextPush()
    {
        if (curPush == null)
        {
            return;
        }
        Run(DataCenter.GetPush(curPush.id + 1));
    }

    private static void Run(DataPushVO push)
    {
        curPush = push;
        if (push == null)
        {
            return;
        }
        HowinLog.Print("Push", push.id, push.actionType, push.action1, push.action2);
        switch (push.actionType)
        {
            case DataPushActionType.结束:
                curPush = null;
                break;
            case DataPushActionType.跳转:
                Run(DataCenter.GetPush(int.Parse(push.action1)));
                break;
        }
    }
}
