/*
 * Shows which item is on trial and how long is left. The item id is taken from TrySystem in Awake,
 * its name is set once in Start, and the remaining-time label is rebuilt every frame.
 */
using UnityEngine;

/// <summary>
/// 试玩提示：正在试玩的道具和剩余时间，可以直接购买
/// </summary>
public class TryAdvanceView : BaseTweenView
{
    public static TryAdvanceView instance;

    public UILabel itemName;
    public UILabel timeLabel;
    public int itemId;

    void Awake()
    {
        instance = this;
        itemId = TrySystem.instance.GetTryItem();
    }

    void Start()
    {
        itemName.text = DataItemCenter.GetItem(itemId).name;
        ShowTweenInvoke();
    }

    protected override void OnUpdate()
    {
        timeLabel.text = TrySystem.instance.GetSurplusTimeText();
    }

    /// <summary>
    /// 试玩道具已买下时关闭
    /// </summary>
    public void ClosePanel()
    {
        UIManager.CloseView("TryAdvanceView");
    }

    protected override void OnBack()
    {
        ClosePanel();
    }
}
