/*
 * Shows one dialogue step of the push guide by filling the name, text and head sprite. On close or
 * back, it hands control to PushManager for the next push.
 */
using UnityEngine;

/// <summary>
/// 推送引导的对话框：头像、名字和文字，关闭时继续下一步推送
/// </summary>
public class TalkPanel : BaseTweenView
{
    /// <summary>
    /// Points at the panel whose Awake ran last.
    /// </summary>
    public static TalkPanel instance;

    public UILabel nameLabel;
    public UILabel talkLabel;
    public UISprite headSprite;

    void Awake()
    {
        instance = this;
    }

    public void SetTalk(string nameStr, string talkStr, string headSpriteName)
    {
        nameLabel.text = nameStr;
        talkLabel.text = talkStr;
        headSprite.spriteName = headSpriteName;
    }

    public void CloseTalkPanel()
    {
        UIManager.CloseView("TalkPanel");
    }

    public void OnClickNext()
    {
        // Order matters: this view is closed before PushManager.NextPush runs, so whatever the
        // next push opens comes after this close.
        CloseTalkPanel();
        PushManager.NextPush();
    }

    protected override void OnBack()
    {
        OnClickNext();
    }
}
