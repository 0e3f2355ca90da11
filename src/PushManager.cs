/*
 * Runs a guided push sequence one row at a time. The single static curPush records the step in
 * progress, so NextPush can load the row whose id is one higher. Steps that wait on a view return
 * without advancing, and the sequence resumes only when NextPush is called later. Other steps
 * advance at once by recursing through NextPush. A null row or an end row clears curPush and runs
 * the end hooks for the current PushSystem.instance.gameSite.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// 推送引导：按关卡、位置和进入次数(或推送id)找到推送表的一行，从它开始按id顺序一步步执行，
/// 直到“结束”；要等界面的步骤(对话框、移动地图、库拉卡、奖杯、小手点奖杯、自动寻路弹框、推送礼包)由界面完成后调用NextPush，
/// 其它步骤做完直接执行下一步，不属于这些界面的步骤跳过。关卡界面前的推送结束时关卡界面才可以点击，
/// 开场镜头后的推送结束时比赛显示目标并开始倒计时
/// </summary>
public static class PushManager
{
    /// <summary>
    /// The only state shared between steps; it is null whenever no sequence is running.
    /// </summary>
    private static DataPushVO curPush;

    /// <summary>
    /// The site is stored before Run, so the end handling sees it even when no push runs. If pushes
    /// are not open for this site, Run(null) ends at once; for example, at 关卡界面前 the level view is
    /// released immediately.
    /// </summary>
    public static void StartPush(int levelId, DataPushGameSite gameSite, DataPushPlayTimesType playTimesType = DataPushPlayTimesType.不检测)
    {
        PushSystem.instance.gameSite = gameSite;
        Run(DataItemCenter.GetPushOpend(gameSite) ? DataCenter.GetPush(levelId, gameSite, playTimesType) : null);
    }

    /// <summary>
    /// Starts from an explicit push id and leaves PushSystem.instance.gameSite as the last
    /// site-based start set it.
    /// </summary>
    public static void StartPush(int pushId)
    {
        Run(DataCenter.GetPush(pushId));
    }

    /// <summary>
    /// 当前一步完成，执行下一步
    /// </summary>
    public static void NextPush()
    {
        // With no active sequence, a call here does nothing, so a NextPush after the end cannot
        // restart anything.
        if (curPush == null)
        {
            return;
        }
        // Rows of one sequence must have consecutive ids; a gap yields a null row, which ends the
        // sequence.
        Run(DataCenter.GetPush(curPush.id + 1));
    }

    private static void Run(DataPushVO push)
    {
        curPush = push;
        if (push == null || push.actionType == DataPushActionType.结束)
        {
            curPush = null;
            if (PushSystem.instance.gameSite == DataPushGameSite.关卡界面前 && LevelView.instance != null)
            {
                LevelView.instance.EndLevelViewPush();
            }
            // 开场镜头后的推送结束才显示关卡目标和倒计时
            if (PushSystem.instance.gameSite == DataPushGameSite.游戏相机后 && VersusStartView.instance != null)
            {
                // Resetting the site means a later end handled at 空的 does not show the level tip a
                // second time.
                PushSystem.instance.gameSite = DataPushGameSite.空的;
                VersusStartView.instance.ShowLevelTip();
            }
            return;
        }
        HowinLog.Print("Push", push.id, push.actionType, push.action1, push.action2);
        switch (push.actionType)
        {
            // Jumps to the id in action1 without calling NextPush, so the steps after it continue
            // from the target's id plus one.
            case DataPushActionType.跳转:
                Run(DataCenter.GetPush(int.Parse(push.action1)));
                return;
            // Returns without advancing, so the sequence waits for a NextPush after the dialog.
            case DataPushActionType.对话框文字:
                UIManager.OpenView("TalkPanel", "None");
                TalkPanel.instance.SetTalk(push.action2, push.action1, "");
                return;
            case DataPushActionType.对话框关闭操作:
                UIManager.CloseView(push.action1);
                break;
            case DataPushActionType.对话框显示小手:
                if (LevelView.instance != null) LevelView.instance.ShowHandDelay();
                break;
            case DataPushActionType.选人界面开始游戏按钮显示小手:
                if (SelectPush.instance != null) SelectPush.instance.StartPushGameStartButtonOnHand();
                break;
            case DataPushActionType.开启自动寻路弹框关卡:
                UIManager.OpenView("ControlDifficultyView", "None");
                return;
            case DataPushActionType.移动地图:
                LevelView.instance.MoveList(int.Parse(push.action1));
                return;
            case DataPushActionType.移动库拉卡:
                LevelView.instance.MoveRival(int.Parse(push.action1));
                return;
            case DataPushActionType.设置库拉卡名字:
                LevelView.instance.SetRivalName(push.action1);
                break;
            case DataPushActionType.设置库拉卡关卡:
                LevelView.instance.SetRivalLevel(int.Parse(push.action1));
                break;
            case DataPushActionType.开启奖杯:
                LevelView.instance.MoveCup(int.Parse(push.action1));
                return;
            case DataPushActionType.设置小手X坐标:
                // InvariantCulture keeps '.' as the decimal separator on every device locale, so a
                // value such as 1.5 parses the same everywhere.
                LevelView.instance.SethandTouchPosX(float.Parse(push.action1, CultureInfo.InvariantCulture));
                break;
            case DataPushActionType.设置小手Y坐标:
                LevelView.instance.SetHandTouchPosY(float.Parse(push.action1, CultureInfo.InvariantCulture));
                break;
            case DataPushActionType.设置小手Z坐标:
                LevelView.instance.SetHandTouchPosZ(float.Parse(push.action1, CultureInfo.InvariantCulture));
                break;
            case DataPushActionType.小手点奖杯:
                LevelView.instance.HandTouchCup();
                return;
            case DataPushActionType.新手教学:
                // bool.Parse accepts only True or False, in any letter case; the int.Parse calls
                // throw on a non-numeric action1.
                PortMgr.portGame.PlayerCallPushSetTeach(bool.Parse(push.action1));
                break;
            case DataPushActionType.游戏碰撞:
                PortMgr.portGame.PlayerCallPushSetHitPush(int.Parse(push.action1));
                break;
            case DataPushActionType.试用武器:
                PortMgr.portGame.PlayerCallPushTryWeapon(int.Parse(push.action1));
                break;
            case DataPushActionType.推送礼包事件:
                // Opens the gift view with the gift list for the id in action1, then returns, so
                // the sequence waits for a later NextPush.
                UIManager.OpenView("LittleGiftView", "None").GetComponent<LittleGiftView>().ShowGift(DataCenter.GetGiftList(int.Parse(push.action1)), true);
                return;
        }
        // Every step that breaks, including action types with no case here, moves to the next id.
        // Because this recurses, a run of such steps completes inside one call before returning.
        NextPush();
    }
}
