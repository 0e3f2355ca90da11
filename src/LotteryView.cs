/*
 * Runs the lottery screen. Refresh shows how many draws the player's gold (2000 each) and diamonds
 * (140 each) would pay for. The two buttons buy one or ten draws through SDKBuy, and its callback
 * releases the click guard and opens LotteryRewardView with the drawn items. Rewards come from
 * comma lists in BackBomUIInterface's lottery config, which are walked in a rotation whose
 * position is kept in PlayerPrefs. A VIP player also gets a timed free ten-draw, and OnUpdate
 * redraws its countdown every frame, while OnEnable refills a separate daily allowance of up to
 * three VIP draws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Howin;

public class LotteryView : BaseTweenView
{
    public const string Name = "LotteryView";
    public static LotteryView instance;

    public UILabel normalPrice;
    public UILabel superPrice;

    public List<SuperLotteryConfig> superLotteryConfig;

    const string freeSpriteName = "duobao_mianfei";
    const string costSpriteName = "duobao_ptdb";

    private List<ItemUI> rewardItem;
    /// <summary>
    /// OnClose reopens this panel; the value "None" means nothing is reopened.
    /// </summary>
    private string fromPanel;

    public UINum diamondCountNum;
    public GameObject diamondObj;
    public UINum coinCountNum;
    public GameObject coinCountObj;
    const string vipLastLevelKey = "last_vip_level";
    const string LastChangeTimeKey = "LastGetVipLotteryTime";
    /// <summary>
    /// Public so that MenuView.ShowLotteryCount can use the same PlayerPrefs key for its badge
    /// total.
    /// </summary>
    public const string vipLotteryCointkey = "can_vip_lottery_today";
    private System.DateTime nowTime;
    /// <summary>
    /// Guards against double taps: set on the first click and cleared when a purchase result
    /// comes back or the view is enabled again.
    /// </summary>
    LevelInfoViewClickType clickType = LevelInfoViewClickType.None;

    public UILabel timeLable;
    /// <summary>
    /// Only GetSuperTimesFree fills this, from the stored free-draw time, and CheckSurplusTime
    /// counts down from it.
    /// </summary>
    private DateTime lastRecordTime;
    /// <summary>
    /// Wait in seconds before the free ten-draw for VIP level 1; vipForWhileGoldFreeTime covers
    /// level 2 and vipForDiamondFreeTime every level from 3 up.
    /// </summary>
    public int vipForGoldFreeTime;
    public int vipForWhileGoldFreeTime;
    public int vipForDiamondFreeTime;

    public string timeLableString = "剩余:{0}天{1}小时{2}分{3}秒";

    public string superFreeSpriteName;
    public string superNormalSpriteName;
    public UISprite superButtonSprite;

    float curTime = 0;

    public float changeHandTime;
    public UISprite handSprite;
    public string upHand;
    public string downHand;
    /// <summary>
    /// Cleared after a successful draw, which hides the hint hand; nothing in this class sets it
    /// back to true.
    /// </summary>
    public bool isHandChange = true;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Runs each time the view is enabled, so the daily VIP draw allowance is rechecked on
        // every opening, not only the first; the close button's claim on the click guard is
        // released here too.
        clickType = LevelInfoViewClickType.None;
        VipLotteryToday();
    }

    void Start()
    {
        Refresh();
    }

    protected override void OnBack()
    {
        OnClose();
    }

    public void SetFromPanel(string panelName)
    {
        fromPanel = panelName;
    }

    #region 抽检UI

    /// <summary>
    /// Integer division rounds the counts down: 4500 gold gives 2 draws, and 139 diamonds gives
    /// none, which hides that badge. Counts above 99 show as 99. SetSuperButtonSprite runs first
    /// and, as a side effect, fills lastRecordTime for the countdown.
    /// </summary>
    public void Refresh()
    {
        int goldCount = DataItemCenter.GetItemCount((int)ItemID.GAME_GOLD);
        int coinCount = goldCount / 2000;
        SetSuperButtonSprite();
        int diamondCount = DataItemCenter.GetItemCount((int)ItemID.DIAMOND) / 140;
        if (diamondCount > 0)
        {
            diamondObj.SetActive(true);
            if (diamondCount > 99)
            {
                diamondCountNum.SetValue(99);
            }
            else
                diamondCountNum.SetValue(diamondCount);
        }
        else
        {
            diamondObj.SetActive(false);
        }
        if (coinCount > 0)
        {
            coinCountObj.SetActive(true);
            if (coinCount > 99)
            {
                coinCountNum.SetValue(99);
            }
            else
                coinCountNum.SetValue(coinCount);
        }
        else
        {
            coinCountObj.SetActive(false);
        }
    }
    #endregion

    #region 抽奖点击
    /// <summary>
    /// The guard is claimed here and released only by NormalLotteryBuyResult or OnEnable, so a
    /// second tap while the purchase is pending does nothing.
    /// </summary>
    public void OnNormalClick()
    {
        if (IsNoneClick(LevelInfoViewClickType.Start))
        {
            return;
        }

        // The price comes from the buy entry whose count is 1; if there is no such entry the price
        // stays 0.
        DataPropBuyVO[] normalBuy = DataCenter.GetPropBuyLevelList((int)ItemID.LOTTERY_NORMAL);
        int priceNormalbuy = 0;
        for (int i = 0; i < normalBuy.Length; i++)
        {
            if (normalBuy[i].count == 1)
            {
                priceNormalbuy = normalBuy[i].price;
                break;
            }
        }
        SDKBuy.instance.ItemBuy((int)ItemID.LOTTERY_NORMAL, 1, priceNormalbuy, NormalLotteryBuyResult, PayPos.POS_13);

        if(LevelView.instance != null)
            LevelView.instance.ShowLotteryCount();
    }

    /// <summary>
    /// Releases the guard whether the purchase succeeded or failed; on success it hides the hint
    /// hand and shows one reward item.
    /// </summary>
    private void NormalLotteryBuyResult(bool isSuccess)
    {
        clickType = LevelInfoViewClickType.None;

        if (isSuccess)
        {
            PortMgr.portSound.PlayFx<SndIdMenu>(SndIdMenu.CH_057);
            isHandChange = false;
            rewardItem = GetNormalLotteryData();
            UIManager.OpenView("LotteryRewardView", Name);
            LotteryRewardView.instance.Refresh(rewardItem);
        }
    }

    public void OnSuperClick()
    {
        if (IsNoneClick(LevelInfoViewClickType.Start))
        {
            return;
        }

        DataPropBuyVO[] superbuy = DataCenter.GetPropBuyLevelList((int)ItemID.LOTTERY_NORMAL);
        int priceSuperbuy = 0;
        for (int i = 0; i < superbuy.Length; i++)
        {
            if (superbuy[i].count == 10)
            {
                priceSuperbuy = superbuy[i].price;
                break;
            }
        }

        // On the free path the result handler is called directly with no payment. The current time
        // is then stored so the next free draw waits the full period, and the sprite is set after
        // that store so it shows the paid look.
        if (GetSuperTimesFree())
        {
            SuperLotteryBuyResult(true);
            if (LevelView.instance != null)
                LevelView.instance.ShowLotteryCount();
            SetSuperTimesFree();
            SetSuperButtonSprite();
        }
        else
        {
            SDKBuy.instance.ItemBuy((int)ItemID.LOTTERY_NORMAL, 10, priceSuperbuy, SuperLotteryBuyResult, PayPos.POS_13);
            if (LevelView.instance != null)
                LevelView.instance.ShowLotteryCount();
        }
    }

    private void SuperLotteryBuyResult(bool isSuccess)
    {
        clickType = LevelInfoViewClickType.None;

        if (isSuccess)
        {
            PortMgr.portSound.PlayFx<SndIdMenu>(SndIdMenu.CH_057);
            isHandChange = false;
            rewardItem = GetSuperLotteryData();
            UIManager.OpenView("LotteryRewardView", Name);
            LotteryRewardView.instance.Refresh(rewardItem);
        }
    }
#endregion

    /// <summary>
    /// Reads the stored position before advancing it, so successive calls return entries 0 to 9 of
    /// config row 5 and then wrap back to 0. Row 5 therefore needs at least ten entries.
    /// </summary>
    public List<ItemUI> GetNormalLotteryData()
    {
        int index = PlayerPrefs.GetInt("NormalLotteryIndex", 0);
        if (index >= 9)
        {
            PlayerPrefs.SetInt("NormalLotteryIndex", 0);
        }
        else
        {
            PlayerPrefs.SetInt("NormalLotteryIndex", index + 1);
        }

        List<ItemUI> result = GetDataByIndex(5);
        List<ItemUI> finalResult = new List<ItemUI>();
        finalResult.Add(result[index]);

        return finalResult;
    }

    /// <summary>
    /// Cycles config rows 0 to 4 in the same way, one row per call, and returns the whole row
    /// shuffled.
    /// </summary>
    public List<ItemUI> GetSuperLotteryData()
    {
        int index = PlayerPrefs.GetInt("LotteryIndex", 0);
        if (index >= 4)
        {
            PlayerPrefs.SetInt("LotteryIndex", 0);
        }
        else
        {
            PlayerPrefs.SetInt("LotteryIndex", index + 1);
        }
        List<ItemUI> result = GetDataByIndex(index);

        return MakeListIndexChaos(result);
    }

    /// <summary>
    /// Each comma-separated entry has the form id_min_max_sprite_atlas. UnityEngine.Random.Range
    /// with ints excludes the max, so "7_1_5_x_y" gives a count from 1 to 4. A malformed entry
    /// makes int.Parse throw.
    /// </summary>
    public List<ItemUI> GetDataByIndex(int index)
    {
        string _content = BackBomUIInterface.instance.lotterySuperConfig[index].Content;
        string[] contents = _content.Split(',');

        // This check only logs; parsing goes on with however many entries the row has.
        if (contents.Length != 10)
        {
            Debug.LogError("infs.Length is wrong is " + contents.Length);
        }

        List<ItemUI> items = new List<ItemUI>();
        for (int i = 0; i < contents.Length; i++)
        {
            string content = contents[i];
            string[] fields = content.Split('_');
            int id = int.Parse(fields[0]);
            int countmin = int.Parse(fields[1]);
            int countmax = int.Parse(fields[2]);
            string spriteName = fields[3];
            string atlasName = fields[4];
            ItemUI item = new ItemUI(id, UnityEngine.Random.Range(countmin, countmax), spriteName, atlasName);
            items.Add(item);
        }
        return items;
    }

    /// <summary>
    /// Performs Count swaps, each between two positions picked independently, so a swap can pick
    /// the same slot twice and change nothing. The same list object is reordered in place and
    /// returned.
    /// </summary>
    public List<ItemUI> MakeListIndexChaos(List<ItemUI> items)
    {
        for(int i = 0;i < items.Count; i++)
        {
            int index = UnityEngine.Random.Range(0, items.Count);
            int indexOther = UnityEngine.Random.Range(0, items.Count);
            ItemUI indexItem = items[index];
            ItemUI indexOtherItem = items[indexOther];
            items[index] = indexOtherItem;
            items[indexOther] = indexItem;
        }

        return items;
    }

    #region 设置及关闭
    /// <summary>
    /// Claims the click guard and never releases it; OnEnable clears it the next time the view
    /// opens. LevelView's own guard is reset so that its buttons respond again.
    /// </summary>
    public void OnClose()
    {
        if (IsNoneClick(LevelInfoViewClickType.Start))
        {
            return;
        }
        if (LevelView.instance != null)
        {
            LevelView.instance.ClickType = LevelViewClickType.None;
        }
        UIManager.CloseView(Name);

        // After the source panel reopens, the badge of whichever menu exists is refreshed, and
        // MenuView comes first.
        if (fromPanel != "None")
            UIManager.OpenView(fromPanel, Name);
        if (MenuView.instance != null)
        {
            MenuView.instance.ShowLotteryCount();
        }
        else if (LevelView.instance != null)
        {
            LevelView.instance.ShowLotteryCount();
        }
    }
    #endregion

    /// <summary>
    /// Refills the VIP draw allowance and returns true when it does. A VIP level above the stored
    /// one refills at once. Otherwise a refill needs more than 86400 seconds since the last one, or
    /// a day-of-month gap above one. With no stored time the fallback date is two days back, so the
    /// first check refills. A VIP count of 0 never refills.
    /// </summary>
    public bool VipLotteryToday()
    {
        Item item = ItemManager.instance.GetItem(ItemID.GOLD_VIP);
        if (item.Count > 0)
        {
            if (item.Count > lastVipLevel)
            {
                nowTime = System.DateTime.Now;
                lastVipLevel = item.Count;
                vipLotteryCount = GetVipLotteryCount();
                LastVipLotteryTime = nowTime;
                return true;
            }
            // nowTime has to be set before LastVipLotteryTime is read, because that getter builds
            // its fallback date from nowTime.
            nowTime = System.DateTime.Now;
            int difSecond = (int)(nowTime - LastVipLotteryTime).TotalSeconds;
            int dif = nowTime.Day - LastVipLotteryTime.Day;
            if (difSecond > 60 * 60 * 24 || dif > 1)
            {
                lastVipLevel = item.Count;
                vipLotteryCount = GetVipLotteryCount();
                LastVipLotteryTime = nowTime;
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// The allowance is the VIP level capped at three: level 2 gives 2 and level 5 gives 3.
    /// </summary>
    int GetVipLotteryCount()
    {
        int count = DataItemCenter.GetItemCount((int)ItemID.GOLD_VIP);
        if (count < 3)
        {
            return count;
        }
        return 3;
    }

    /// <summary>
    /// Stored in PlayerPrefs as a string and parsed on every read; a missing key reads as 0.
    /// </summary>
    int vipLotteryCount
    {
        get
        {
            string count = PlayerPrefs.GetString(vipLotteryCointkey, 0 + "");
            Debug.Log("get free count " + int.Parse(count));
            return int.Parse(count);
        }
        set
        {
            Debug.Log("set free count " + value);
            PlayerPrefs.SetString(vipLotteryCointkey, value + "");
        }
    }

    int lastVipLevel
    {
        get
        {
            string level = PlayerPrefs.GetString(vipLastLevelKey, 0 + "");
            return int.Parse(level);
        }
        set
        {
            PlayerPrefs.SetString(vipLastLevelKey, value + "");
        }
    }

    DateTime LastVipLotteryTime
    {
        get
        {
            string lastTime = PlayerPrefs.GetString(LastChangeTimeKey, "");
            if (lastTime != "")
            {
                return new DateTime(long.Parse(lastTime));
            }
            return new DateTime(nowTime.Year, nowTime.Month, nowTime.Day - 2, nowTime.Hour, nowTime.Minute, nowTime.Second);
        }
        set
        {
            PlayerPrefs.SetString(LastChangeTimeKey, value.Ticks + "");
        }
    }

    /// <summary>
    /// Returns true when another action already holds the guard. Otherwise it records the given
    /// type and returns false, so the first caller wins.
    /// </summary>
    bool IsNoneClick(LevelInfoViewClickType type)
    {
        if (clickType != LevelInfoViewClickType.None)
        {
            return true;
        }
        clickType = type;
        return false;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        CheckVipSurplusTime();


        //handSprites
        curTime += Time.deltaTime;
        ChangeHand(ref curTime);
    }

    /// <summary>
    /// Level 0 passes -1, so once a free time is recorded its countdown always reads as finished.
    /// The other levels use the same three thresholds as GetSuperTimesFree.
    /// </summary>
    private void CheckVipSurplusTime()
    {
        int vipLevel = DataItemCenter.GetItemCount((int)ItemID.GOLD_VIP);

        switch (vipLevel) {
            case 0:
                CheckSurplusTime(-1);
                break;
            case 1:
                CheckSurplusTime(vipForGoldFreeTime);
                break;
            case 2:
                CheckSurplusTime(vipForWhileGoldFreeTime);
                 break;
            default:
                CheckSurplusTime(vipForDiamondFreeTime);
                break;
        }

    }

    private void CheckSurplusTime(int _needTime)
    {
        // GetSuperTimesFree还没读到记录的免费时间：与它一样不算免费，也没有倒计时
        if (lastRecordTime == default(DateTime))
        {
            timeLable.gameObject.SetActive(false);
            return;
        }

        // Seconds remaining: with a threshold of 86400 and 3661 seconds elapsed, 82739 are left,
        // shown as 0 days, 22 hours, 58 minutes and 59 seconds.
        int _time = (int)(_needTime - (DateTime.Now - lastRecordTime).TotalSeconds);

        if (_time <= 0)
        {
            SetSuperButtonFree();
            timeLable.gameObject.SetActive(false);
            return;
        }

        timeLable.gameObject.SetActive(true);
        int _day = _time / 86400;
        _time -= _day * 86400;
        int _hour = _time / 3600;
        _time -= _hour * 3600;
        int _mini = _time / 60;
        _time -= _mini * 60;
        timeLable.text = string.Format(timeLableString, _day, _hour, _mini, _time);
    }

    /// <summary>
    /// Also stores the parsed time in lastRecordTime for CheckSurplusTime. The draw is free once
    /// the elapsed seconds plus one reach the level's threshold: with a threshold of 3600 and 3599
    /// seconds elapsed, 3600 is not greater than 3600, so the draw is free. An empty stored string,
    /// or VIP level 0, is never free.
    /// </summary>
    public bool GetSuperTimesFree()
    {
        string _time = DataItemCenter.GetVipFreeTime("");

        if (_time == "")
        {
            return false;
        }

        lastRecordTime = DateTime.Parse(_time);
        int _timeValue = (int)(DateTime.Now - lastRecordTime).TotalSeconds;

        int vipLevel = DataItemCenter.GetItemCount((int)ItemID.GOLD_VIP);

        switch (vipLevel)
        {
            case 0:
                return false;
            case 1:
                if (vipForGoldFreeTime > _timeValue + 1)
                    return false;
                break;
            case 2:
                if (vipForWhileGoldFreeTime > _timeValue + 1)
                    return false;
                break;
            default:
                if (vipForDiamondFreeTime > _timeValue + 1)
                    return false;
                break;
        }

        return true;
    }

    public static void SetSuperTimesFree()
    {
        // Writes DateTime.Now.ToString(), which GetSuperTimesFree reads back with DateTime.Parse.
        DataItemCenter.SetVipFreeTime(DateTime.Now.ToString());
    }

    public void SetSuperButtonSprite()
    {
        if (GetSuperTimesFree())
        {
            superButtonSprite.spriteName = superFreeSpriteName;
        }
        else
        {
            superButtonSprite.spriteName = superNormalSpriteName;
        }
    }

    /// <summary>
    /// Does nothing for non-VIP players. The diamond badge here shows one more than Refresh does
    /// (300 diamonds give 2 + 1 = 3), and it is always shown because the value is at least 1.
    /// </summary>
    public void SetSuperButtonFree()
    {
        if (DataItemCenter.GetItemCount((int)ItemID.GOLD_VIP) > 0)
        {
            int diamondCount = DataItemCenter.GetItemCount((int)ItemID.DIAMOND) / 140 + 1;
            if (diamondCount > 0)
            {
                diamondObj.SetActive(true);
                if (diamondCount > 99)
                {
                    diamondCountNum.SetValue(99);
                }
                else
                    diamondCountNum.SetValue(diamondCount);
            }
            superButtonSprite.spriteName = superFreeSpriteName;
        }
        
    }

    /// <summary>
    /// Hides the hand's parent while disabled. Otherwise it flips between upHand and downHand each
    /// time the accumulated time reaches changeHandTime, then resets the timer through the
    /// reference. Any other sprite name counts as not up and becomes upHand.
    /// </summary>
    void ChangeHand(ref float _curTime)
    {
        if (!isHandChange)
        {
            handSprite.transform.parent.gameObject.SetActive(false);
            return;
        }
        handSprite.transform.parent.gameObject.SetActive(true);

        if (_curTime < changeHandTime)
        {
            return;
        }

        if(handSprite.spriteName == upHand)
        {
            handSprite.spriteName = downHand;
        }
        else
        {
            handSprite.spriteName = upHand;
        }

        _curTime = 0;
    }
}

[Serializable]
public class SuperLotteryConfig
{
    public int id;
    public string Content;
}
