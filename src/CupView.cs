/*
 * Shows one cup's three reward tiers. Initialization looks up the cup that ends at the given
 * level, totals the stars earned over its level range for display, and sets up each CupItem from
 * the tier ids cup1 to cup3 in order, marking tiers already claimed. A clicked tier switches to
 * the claimed look only when its CupItem grants it. Closing resets LevelView's click state and,
 * while the cup-touch guide is active, ends it.
 */
using UnityEngine;

/// <summary>
/// 奖杯界面：一个奖杯的三档奖励(CupItem)，关卡区间内的星星数达到该档要求时可以领取，领过的保持已领取
/// </summary>
public class CupView : BaseTweenView
{
    public static CupView instance;

    public CupItem[] cupItems;
    public UILabel cupName;
    public UINum curStarNum;
    public bool isButtonCanPress = true;

    private DataCupVO cupVO;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// levelId为奖杯的最后一关
    /// </summary>
    public void Initialization(int levelId)
    {
        // cupVO must be set before GetCurStarCount runs, because that method reads its level
        // range.
        cupVO = DataCenter.GetDataCupOfLevel(levelId);
        cupName.text = cupVO.name;
        curStarNum.SetValue(GetCurStarCount());
        int[] cupLevelIds = { cupVO.cup1, cupVO.cup2, cupVO.cup3 };
        // Only as many tiers are set up as there are both slots and tier ids; with two CupItems
        // the third tier is skipped.
        for (int i = 0; i < cupItems.Length && i < cupLevelIds.Length; i++)
        {
            DataCupLevelVO cupLevelVO = DataCenter.GetDataCupLevel(cupLevelIds[i]);
            cupItems[i].Initialization(cupLevelVO, i);
            cupItems[i].CheckIsItemBeenGeted(cupLevelVO.id);
        }
        ShowTweenInvoke();
    }

    /// <summary>
    /// 奖杯关卡区间内获得的星星总数
    /// </summary>
    public int GetCurStarCount()
    {
        int count = 0;
        // The range includes both ends, so startLevel 1 and endLevel 10 sum ten levels, and any
        // negative star value counts as 0.
        for (int levelId = cupVO.startLevel; levelId <= cupVO.endLevel; levelId++)
        {
            count += Mathf.Max(0, DataItemCenter.GetLevelStar(levelId));
        }
        return count;
    }

    /// <summary>
    /// 领到后这一档显示为已领取
    /// </summary>
    public void OnClickGetItem(int index)
    {
        if (cupItems[index].GetItem())
        {
            cupItems[index].HaveBeenGetItem();
        }
    }

    /// <summary>
    /// 推送的小手点奖杯时，关闭后推送继续
    /// </summary>
    public void OnClickClose()
    {
        UIManager.CloseView("CupView");
        LevelView.instance.ClickType = LevelViewClickType.None;
        if (LevelView.instance.isCupCanTouch)
        {
            LevelView.instance.EndHandTouchCup();
        }
    }

    protected override void OnBack()
    {
        OnClickClose();
    }
}
