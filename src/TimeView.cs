/*
 * Runs the out-of-time prompt of a timed level. A countdown drains a frame sprite from full to
 * empty, and when it ends, or the player backs out, the level ends without a purchase. Continuing
 * spends the first owned time item, reports the buy with that item's data value and closes the
 * view. With no time item owned, the view hides itself and opens GiftView with the free or the
 * paid time gift. The countdown stays paused after a continue click until StartCountDown resumes
 * it.
 */
using UnityEngine;

/// <summary>
/// 限时关卡时间用完：按顺序用掉一个时间道具（单次免费、单次、累计）继续比赛，
/// 没有时就打开时间礼包，倒计时结束或返回则关卡结束
/// </summary>
public class TimeView : BaseTweenView
{
    public static TimeView instance;

    public float countdownTime = 2f;
    public UISprite frameSpriteForTime;
    public UISprite timeSprite;
    public UILabel countLable;

    public string timeSpriteName = "time";
    public string time1SpriteName = "time1";
    public string time2SpriteName = "time2";

    private static readonly int[] timeItems = { DataItemID.time2, DataItemID.time, DataItemID.time1 };
    private float curTime;
    private bool stopCountTime = false;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        curTime = countdownTime;
        ShowPanel();
    }

    protected override void OnUpdate()
    {
        if (!stopCountTime)
        {
            // Unscaled time keeps the countdown running even when the game's time scale is 0 while
            // the prompt is up.
            curTime -= Time.unscaledDeltaTime;
            if (curTime <= 0)
            {
                OnClickReturn();
            }
        }
        // With the default 2 s, 0.5 s left gives a fill of 0.25; the Max keeps the fill from going
        // negative.
        frameSpriteForTime.fillAmount = Mathf.Max(0, curTime) / countdownTime;
    }

    private int GetTimeItem()
    {
        // Items are checked in the array's fixed order. The first with a positive count wins, and
        // -1 means none is owned.
        foreach (int itemId in timeItems)
        {
            if (DataItemCenter.GetItemCount(itemId) > 0) return itemId;
        }
        return -1;
    }

    private void ShowPanel()
    {
        int itemId = GetTimeItem();
        // An id of -1 falls through to time2SpriteName, so that icon shows when nothing is owned.
        timeSprite.spriteName = itemId == DataItemID.time ? timeSpriteName : itemId == DataItemID.time1 ? time1SpriteName : time2SpriteName;
        countLable.text = "当前拥有" + (itemId < 0 ? 0 : DataItemCenter.GetItemCount(itemId)) + "个";
    }

    public void StartCountDown()
    {
        stopCountTime = false;
    }

    public void OnClickGoOn()
    {
        stopCountTime = true;
        int itemId = GetTimeItem();
        if (itemId < 0)
        {
            UIManager.OpenView("GiftView", "TimeView");
            if (DataItemCenter.GetFirstBuy("freeGift", 0) == 0 && !UILocalData.SkipGiftFreePayment())
                GiftView.instance.InitDataSprite(DataItemID.timeFreeGift, GiftType.TIME);
            else
                GiftView.instance.InitDataSprite(DataItemID.timeGift, GiftType.TIME);
            // The view is only hidden here, not closed through UIManager.
            gameObject.SetActive(false);
            return;
        }
        DataItemCenter.UseItem(itemId, 1);
        PortMgr.portGame.LevelEndBuy(true, DataCenter.GetDataItemInt(itemId));
        UIManager.CloseView("TimeView");
    }

    public void OnClickReturn()
    {
        PortMgr.portGame.LevelEndBuy(false, 0f);
        UIManager.CloseView("TimeView");
    }

    protected override void OnBack()
    {
        OnClickReturn();
    }
}
