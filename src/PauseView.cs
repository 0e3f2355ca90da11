/*
 * Every button unpauses through PortMgr before acting. Continue closes this view and notifies
 * GameView, restart reloads the game scene through Loader, and menu loads the menu scene.
 */
using UnityEngine;

/// <summary>
/// 比赛暂停：继续、重新开始或回到主菜单
/// </summary>
public class PauseView : BaseTweenView
{
    public static PauseView instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 暂停界面上的推送引导
    /// </summary>
    public void SetIsPush(int pushId, bool isPush)
    {
        // Nothing happens when isPush is false.
        if (isPush)
        {
            PushManager.StartPush(pushId);
        }
    }

    public void OnClickContinue()
    {
        UIManager.CloseView("PauseView");
        PortMgr.portGame.PauseManager_SetPause(false);
        GameView.instance.SetResePause();
    }

    public void OnClickRestart()
    {
        // Unpauses before the scene change, so the paused state is cleared before loading begins.
        PortMgr.portGame.PauseManager_SetPause(false);
        Loader.GotoGame();
    }

    public void OnClickMenu()
    {
        PortMgr.portGame.PauseManager_SetPause(false);
        Loader.GotoMenu();
    }

    protected override void OnBack()
    {
        // The back key acts as continue.
        OnClickContinue();
    }
}
