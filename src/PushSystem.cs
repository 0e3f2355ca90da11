/*
 * Keeps the site of the running push sequence in one shared instance and resumes that sequence
 * when the push purchase view reports back. Success and failure both just move the sequence to its
 * next step.
 */
using UnityEngine;

/// <summary>
/// 推送购买：记录推送打开的位置，推送购买界面的购买结果让推送继续
/// </summary>
public class PushSystem
{
    public static readonly PushSystem instance = new PushSystem();

    public DataPushGameSite gameSite = DataPushGameSite.空的;

    public void SucceedToBuy()
    {
        PushManager.NextPush();
    }

    public void FailToBuy()
    {
        PushManager.NextPush();
    }

    /// <summary>
    /// 打开推送购买界面，展示指定道具
    /// </summary>
    public void OpenItemBuyViewSpecial(string iconSpriteName, string title, string aniName, int itemId)
    {
        UIManager.OpenView("PushPanel", "None");
        PushPanel.instance.SetTitleText(title);
        PushPanel.instance.SetAniName(aniName);
        PushPanel.instance.Initialization(itemId, true);
    }
}
