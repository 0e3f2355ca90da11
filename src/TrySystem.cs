/*
 * Keeps the single trial item and its start time in memory and mirrors them to a saved "id,ticks"
 * record, so a trial survives a restart. A trial requested by the energy screen only starts on the
 * next ContinueTry, which also ends an expired trial. StopTry clears the record and raises
 * ActiveTryHandleEvent. The trial length is re-read from DataItemCenter on every check.
 */
using System;
using System.Globalization;

/// <summary>
/// 试玩：同一时间只试玩一件道具，时长为服务器的试玩小时数；每件道具只能试玩一次。
/// 体力界面的试玩按钮设置UILocalData.isTryFree和TryItemId，下次查询时开始试玩
/// </summary>
public class TrySystem
{
    public static readonly TrySystem instance = new TrySystem();

    /// <summary>
    /// 试玩结束时触发
    /// </summary>
    public event CallBack_Void ActiveTryHandleEvent;

    private int tryItem;
    private DateTime startTime;

    private TrySystem()
    {
        string[] record = DataItemCenter.GetLastTimeRecord().Split(',');
        // After StopTry the record is empty, and "".Split(',') yields one element, so nothing is
        // restored and tryItem stays 0.
        if (record.Length == 2)
        {
            tryItem = int.Parse(record[0]);
            startTime = new DateTime(long.Parse(record[1], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 是否正在试玩（先开始体力界面约定的试玩，试玩到时自动结束）
    /// </summary>
    public bool ContinueTry()
    {
        if (UILocalData.isTryFree)
        {
            // The flag is cleared first so the request is used up once, even when StartTry refuses
            // the item.
            UILocalData.isTryFree = false;
            StartTry(UILocalData.TryItemId);
        }
        if (tryItem == 0)
        {
            return false;
        }
        if (GetSurplusTime() <= TimeSpan.Zero)
        {
            StopTry();
            return false;
        }
        return true;
    }

    public int GetTryItem()
    {
        return tryItem;
    }

    /// <summary>
    /// 没拥有也没试玩过的道具可以试玩
    /// </summary>
    public bool CheckCanStartTry(int itemId)
    {
        return DataItemCenter.GetItemCount(itemId) <= 0 && !HasTried(itemId);
    }

    private bool HasTried(int itemId)
    {
        // Whole ids are compared as strings, so with a list of "3_17", item 7 does not count as
        // tried.
        return Array.IndexOf(DataItemCenter.GetLastTryItem().Split('_'), itemId.ToString()) >= 0;
    }

    private void StartTry(int itemId)
    {
        if (!CheckCanStartTry(itemId))
        {
            return;
        }
        tryItem = itemId;
        startTime = DateTime.Now;
        DataItemCenter.SetLastTryItem(itemId.ToString());
        // Ticks are written with the invariant culture to match how the constructor parses them.
        DataItemCenter.SetLastTimeRecord(itemId + "," + startTime.Ticks.ToString(CultureInfo.InvariantCulture));
    }

    public void StopTry()
    {
        tryItem = 0;
        DataItemCenter.SetLastTimeRecord("");
        if (ActiveTryHandleEvent != null)
        {
            ActiveTryHandleEvent();
        }
    }

    private TimeSpan GetSurplusTime()
    {
        // DateTime.Now is the local clock, so changing the device clock lengthens or shortens the
        // trial.
        return startTime.AddHours(DataItemCenter.GetTrialWeaponTime()) - DateTime.Now;
    }

    /// <summary>
    /// 剩余时间，如"11:59:30"
    /// </summary>
    public string GetSurplusTimeText()
    {
        TimeSpan time = GetSurplusTime();
        if (time < TimeSpan.Zero)
        {
            time = TimeSpan.Zero;
        }
        // TotalHours is cast rather than Hours used, so 26 hours left shows 26:00:00, not
        // 02:00:00.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }
}
