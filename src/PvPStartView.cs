/*
 * Runs the PvP entry screen: a five-row daily leaderboard, today's diamond earnings, the coin,
 * diamond and integral counts, and buttons to a match, the shops or the previous screen. On Start,
 * ResetEveryDayGet either reloads today's saved board or, on a new day, rolls the reward totals
 * over and builds and saves a random board. ShowRanking then merges the player's score into that
 * board. Entering a match needs a ticket item; without one, a purchase starts whose callback
 * retries the entry.
 */
using GameData;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PvPStartView : BaseTweenView
{
    /// <summary>
    /// Passed to PayConfigManager.getPayConfig to choose the purchase entry for a coin-match
    /// ticket; diamondGameTicketPrice does the same for the diamond match.
    /// </summary>
    public int coinGameTicketPrice = 0;
    public int diamondGameTicketPrice = 0;
    public static PvPStartView instance;
    [HideInInspector]
    public bool isButtonCanClick = true;
    public int coinIntegral = 10;
    public int diamondIntegral = 100;
    public DataNameVO[] nameVO;
    /// <summary>
    /// Leaderboard scores, parallel to nameVO by index.
    /// </summary>
    private int[] diamondNumArr;
    public UILabel[] nameLableList;
    public UINum[] diamondLableList;
    public UILabel everyDayGetDiamondLable;
    private int everyDayGetDiamondNum = 0;
    public string everyDayGetDiamondTxt = "今日获得{0}钻石";
    public UINum coinNum;
    public UINum diamondNum;
    public UINum integralNum;

    private void Awake()
    {
        PvPStartView.instance = this;
        // OnDestroy removes this same listener.
        GameEventDispatcher.addListener("ItemCountChangeEvent", new OnGameEvent(this.SetCurData));
    }

    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", new OnGameEvent(this.SetCurData));
    }

    private void Start()
    {
        // Order matters: ResetEveryDayGet fills nameVO, diamondNumArr and everyDayGetDiamondNum,
        // which the next two calls read.
        this.ResetEveryDayGet();
        this.ShowRanking();
        this.ShowEveryDayGetDiamond();
        this.SetCurData(null, null);
    }

    /// <summary>
    /// First and second name parts come from two independent GetRandomInt calls, so a row can join
    /// parts from different entries of DataCenter.dataNameList. Within each call the five indices
    /// are distinct, so no part repeats in its column. With fewer than five entries, unfilled
    /// indices stay 0.
    /// </summary>
    public void GetName()
    {
        this.nameVO = new DataNameVO[5];
        for (int index = 0; index < this.nameVO.Length; ++index)
            this.nameVO[index] = new DataNameVO();
        List<DataNameVO> dataNameList = DataCenter.dataNameList;
        int toCount = dataNameList.Count - 1;
        int[] randomInt1 = this.GetRandomInt(5, toCount, 0);
        int[] randomInt2 = this.GetRandomInt(5, toCount, 0);
        for (int index = 0; index < this.nameVO.Length; ++index)
        {
            this.nameVO[index].firstName = dataNameList[randomInt1[index]].firstName;
            this.nameVO[index].secondName = dataNameList[randomInt2[index]].secondName;
        }
    }

    private void GetDiamondList()
    {
        this.diamondNumArr = new int[5];
        for (int index = 0; index < this.diamondNumArr.Length; ++index)
            this.diamondNumArr[index] = this.GetRandomDiamondNum();
        // Row 0 becomes the highest score.
        this.SetSequence(this.diamondNumArr);
    }

    /// <summary>
    /// Sorts in place, highest first, by swapping whenever a later value is larger. Example: {1200,
    /// 2450, 1990} becomes {2450, 1200, 1990}, then {2450, 1990, 1200}.
    /// </summary>
    private void SetSequence(int[] _intArr)
    {
        for (int index1 = 0; index1 < _intArr.Length; ++index1)
        {
            if (index1 < _intArr.Length - 1)
            {
                for (int index2 = index1 + 1; index2 < _intArr.Length; ++index2)
                {
                    if (_intArr[index1] < _intArr[index2])
                    {
                        int num = _intArr[index1];
                        _intArr[index1] = _intArr[index2];
                        _intArr[index2] = num;
                    }
                }
            }
        }
    }

    private int GetRandomDiamondNum()
    {
        // Integer Range excludes its upper bound, so this gives multiples of 10 from 1000 to 2990.
        // Example: 2 and 45 give 2450.
        return UnityEngine.Random.Range(1, 3) * 1000 + UnityEngine.Random.Range(0, 100) * 10;
    }

    private void ShowRanking()
    {
        // The player's score takes the first row whose stored value it reaches or beats. Because
        // playerShown is set, it only takes one row; the NPC that would have been in that row is dropped.
        // If the score is lower than every row, the player does not appear at all.
        bool playerShown = false;
        // nameLableList and diamondLableList need at least as many entries as diamondNumArr.
        for (int index = 0; index < this.diamondNumArr.Length; ++index)
        {
            // Example: with scores {2450, 1990, 1200} and a player score of 2000, row 1 shows the
            // player.
            if (this.diamondNumArr[index] <= this.GetMyScore() && !playerShown)
            {
                playerShown = true;
                this.nameLableList[index].text = DataItemCenter.GetPvPName("None");
                this.diamondLableList[index].SetValue(this.GetMyScore());
            }
            else
            {
                this.nameLableList[index].text = this.nameVO[index].firstName + this.nameVO[index].secondName;
                this.diamondLableList[index].SetValue(this.diamondNumArr[index]);
            }
        }
    }

    private int GetMyScore()
    {
        // The player's board score is the previous day's stored reward total, not today's
        // earnings.
        return this.GetLastDayReward();
    }

    /// <summary>
    /// Ticket item 816 gates the coin match. With a ticket, the entry is logged, the NPC selection
    /// view opens, gameType is set to 0 and this view closes. Without one, a one-item purchase
    /// starts and the gate stays closed until OnBuyCoinTicket runs.
    /// </summary>
    public void OnClickEnterCoinGame()
    {
        if (!this.isButtonCanClick)
            return;
        this.isButtonCanClick = false;
        if (DataItemCenter.GetItemCount(816) > 0)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "PVP入口界面", "金币场", "");
            UIManager.OpenView("PvPChooseNpcView", "PvPStartView");
            UILocalData.gameType = 0;
            UIManager.CloseView("PvPStartView");
        }
        else
        {
            this.isButtonCanClick = false;
            PayConfigItem payConfig = PayConfigManager.getPayConfig(this.coinGameTicketPrice);
            SDKBuy.instance.ItemBuy(816, 1, payConfig.id, new SDKBuyHandle(this.OnBuyCoinTicket), PayPos.PVP_TICKET);
        }
    }

    /// <summary>
    /// Same flow as the coin match, with item 817, gameType 1 and OnBuyDiamondTicket.
    /// </summary>
    public void OnClickEnterDiamondGame()
    {
        if (!this.isButtonCanClick)
            return;
        this.isButtonCanClick = false;
        if (DataItemCenter.GetItemCount(817) > 0)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "PVP入口界面", "钻石场", "");
            UIManager.OpenView("PvPChooseNpcView", "PvPStartView");
            UILocalData.gameType = 1;
            UIManager.CloseView("PvPStartView");
        }
        else
        {
            this.isButtonCanClick = false;
            PayConfigItem payConfig = PayConfigManager.getPayConfig(this.diamondGameTicketPrice);
            SDKBuy.instance.ItemBuy(817, 1, payConfig.id, new SDKBuyHandle(this.OnBuyDiamondTicket), PayPos.PVP_TICKET);
        }
    }

    /// <summary>
    /// On success it sets the ticket count to 1, reopens the gate and calls the entry handler
    /// again, which now finds the ticket. On failure it only reopens the gate.
    /// </summary>
    public void OnBuyCoinTicket(bool _isSucceed)
    {
        if (_isSucceed)
        {
            DataItemCenter.SetItemCount(816, 1);
            this.isButtonCanClick = true;
            this.OnClickEnterCoinGame();
        }
        else
            this.isButtonCanClick = true;
    }

    public void OnBuyDiamondTicket(bool _isSucceed)
    {
        if (_isSucceed)
        {
            DataItemCenter.SetItemCount(817, 1);
            this.isButtonCanClick = true;
            this.OnClickEnterDiamondGame();
        }
        else
            this.isButtonCanClick = true;
    }

    public void OnClickReturn()
    {
        if (!this.isButtonCanClick)
            return;
        this.isButtonCanClick = false;
        ActiveEnterView.instance.clickType = ActiveEnterViewClickType.NONE;
        ActiveEnterView.instance.ShowView();
        UIManager.CloseView("PvPStartView");
    }

    protected override void OnBack()
    {
        base.OnBack();
        // The back action follows the return button's path, click gate included.
        this.OnClickReturn();
    }

    public void OnClickPvPShop()
    {
        if (!this.isButtonCanClick)
            return;
        this.isButtonCanClick = false;
        UIManager.OpenView("PvPShopView", "PvPStartView");
        UIManager.CloseView("PvPStartView");
    }

    public int GetLastDayReward()
    {
        return DataItemCenter.GetLastDayPvPReward(0);
    }

    /// <summary>
    /// Returns 1 if the saved date is at or after today's midnight, 0 if it falls within yesterday,
    /// and -1 if it is older or missing. Example: at 10:00 secondsSinceMidnight is 36000. A last
    /// date of yesterday 20:00 gives 50400, which is above 36000 and not above 122400, so 0. A
    /// saved time later than now gives a negative difference, so 1.
    /// </summary>
    private int CheckDate()
    {
        if (DataItemCenter.GetLastPvPDate("") == "")
        {
            return -1;
        }
        DateTime lastDate = DateTime.Parse(DataItemCenter.GetLastPvPDate(""));
        double secondsSinceLast = (DateTime.Now - lastDate).TotalSeconds;
        double secondsSinceMidnight = (DateTime.Now - new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0)).TotalSeconds;
        double secondsSinceYesterdayMidnight = secondsSinceMidnight + 86400.0;
        if (secondsSinceLast > secondsSinceMidnight && secondsSinceLast <= secondsSinceYesterdayMidnight)
            return 0;
        return secondsSinceLast <= secondsSinceMidnight ? 1 : -1;
    }

    private void ResetEveryDayGet()
    {
        // Only a same-day visit reloads the saved board; yesterday, older or missing dates all
        // take the rollover branch.
        if (this.CheckDate() == 1)
        {
            this.everyDayGetDiamondNum = DataItemCenter.GetEveryDayPvPReward(0);
            // Entries are comma-joined firstName_secondName_score, so splitting on both separators
            // gives flat triples: "A_B_2450,C_D_1990" yields six fields and two entries.
            string[] fields = DataItemCenter.GetLastDayPvPRanking("").Split('_', ',');
            int fieldsPerEntry = 3;
            int length = fields.Length / fieldsPerEntry;
            this.nameVO = new DataNameVO[length];
            for (int index = 0; index < this.nameVO.Length; ++index)
                this.nameVO[index] = new DataNameVO();
            this.diamondNumArr = new int[length];
            for (int index = 0; index < length; ++index)
            {
                this.nameVO[index].firstName = fields[index * fieldsPerEntry];
                this.nameVO[index].secondName = fields[index * fieldsPerEntry + 1];
                this.diamondNumArr[index] = int.Parse(fields[index * fieldsPerEntry + 2]);
            }
        }
        else
        {
            // Rollover: today's total becomes the last-day reward used as the player's score, the
            // date is stamped now and today's total restarts at zero.
            DataItemCenter.SetLastDayPvPReward(DataItemCenter.GetEveryDayPvPReward(0));
            DataItemCenter.SetLastPvPDate(DateTime.Now.ToString());
            DataItemCenter.SetEveryDayPvPReward(0);
            this.GetName();
            this.GetDiamondList();
            // Writes the board in the format the same-day branch parses back.
            string ranking = this.nameVO[0].firstName + "_" + this.nameVO[0].secondName + "_" + this.diamondNumArr[0];
            for (int index = 1; index < this.nameVO.Length; ++index)
            {
                ranking = ranking + "," + this.nameVO[index].firstName + "_" + this.nameVO[index].secondName + "_" + this.diamondNumArr[index];
            }
            DataItemCenter.SetLastDayPvPRanking(ranking);
            this.everyDayGetDiamondNum = 0;
        }
    }

    private void ShowEveryDayGetDiamond()
    {
        this.everyDayGetDiamondLable.text = string.Format(this.everyDayGetDiamondTxt, this.everyDayGetDiamondNum);
    }

    /// <summary>
    /// Draws _needCount distinct values from _minInt to _maxInt inclusive, removing each pick from
    /// the candidates. When candidates run out, Range(0, 0) returns 0, indexing the empty list
    /// throws, and the loop logs and stops. Example: five from 0..2 fills three slots and leaves
    /// two at 0.
    /// </summary>
    private int[] GetRandomInt(int _needCount, int _maxInt, int _minInt = 0)
    {
        int[] result = new int[_needCount];
        List<int> intList = new List<int>();
        for (int index = _minInt; index <= _maxInt; ++index)
            intList.Add(index);
        int drawn = 0;
        int slot = 0;
        while (drawn < _needCount)
        {
            int pick = UnityEngine.Random.Range(0, intList.Count);
            try
            {
                result[slot] = intList[pick];
                ++drawn;
            }
            catch (Exception)
            {
                Debug.LogError("输入的数据过少");
                break;
            }
            intList.RemoveAt(pick);
            ++slot;
        }
        return result;
    }

    public void OnClickOpenShop()
    {
        if (!this.isButtonCanClick)
            return;
        this.isButtonCanClick = false;
        // The shop opens over this view, which stays open.
        UIManager.OpenView("ShopView", "PvPStartView");
    }

    /// <summary>
    /// The default parameters let Start call it directly, and the signature fits the item-count
    /// listener.
    /// </summary>
    private void SetCurData(object sender = null, GameEvent evt = null)
    {
        this.coinNum.SetValue(DataItemCenter.GetItemCount(DataItemID.coin));
        this.diamondNum.SetValue(DataItemCenter.GetItemCount(DataItemID.diamond));
        this.integralNum.SetValue(DataItemCenter.GetItemCount(DataItemID.integral));
    }
}
