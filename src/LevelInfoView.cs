/*
 * InitInfo fills the level detail panel from the level record and then tweens it in. It shows the
 * name, the mission text with the one-to-three-star values joined by slashes, the per-star value
 * labels, the earned stars and the stamina cost. OnClickStart spends stamina; if that fails it
 * opens the stamina purchase view instead. Otherwise it records the level as the current main-line
 * level, closes this view and tells LevelView to close with a Start action. Closing instead
 * restores LevelView's top bar and click state.
 */
using UnityEngine;

/// <summary>
/// 关卡详情：关卡名、任务（星级条件和数值）和已得星级；开始时消耗体力进入关卡，体力不足打开体力界面
/// </summary>
public class LevelInfoView : BaseTweenView
{
    public static LevelInfoView instance;

    public UILabel levelName;
    public UILabel missionLabel;
    public UILabel[] starValueLabels;
    public GameObject[] stars;
    public UILabel physicalLabel;

    private DataLevelVO levelVO;
    private LevelInfoViewClickType clickType = LevelInfoViewClickType.None;

    void Awake()
    {
        instance = this;
    }

    public void InitInfo(int levelId)
    {
        levelVO = DataCenter.GetDataLevel(levelId);
        levelName.text = levelVO.levelName;
        int[] starValue = levelVO.StarValue();
        // 任务文字里的{0}是一到三星的数值，如"收集100/200/300个金币"
        missionLabel.text = string.Format(levelVO.starInfo, string.Join("/", System.Array.ConvertAll(starValue, v => v.ToString())));
        // Stops at the shorter array, so extra labels keep their old text and extra values are not
        // shown.
        for (int i = 0; i < starValueLabels.Length && i < starValue.Length; i++)
        {
            starValueLabels[i].text = starValue[i].ToString();
        }
        int star = DataItemCenter.GetLevelStar(levelId);
        for (int i = 0; i < stars.Length; i++)
        {
            // Star i lights when i is below the saved count; for example, 2 stars lights indices 0
            // and 1.
            stars[i].SetActive(i < star);
        }
        physicalLabel.text = levelVO.physical.ToString();
        ShowTweenInvoke();
    }

    public void OnClickStart()
    {
        if (clickType != LevelInfoViewClickType.None) return;
        if (!PhysicalSystem.instance.UsePhysical(levelVO.physical))
        {
            UIManager.OpenView(PhysicPackageView.PhysicalView, "LevelInfoView");
            PhysicPackageView.instance.Refresh(DataItemID.physical, PushType.physicPush);
            return;
        }
        // Set only after stamina has been spent, so a failed attempt leaves the start button
        // usable.
        clickType = LevelInfoViewClickType.Start;
        PortMgr.portGame.SetCurrLevel(LevelGameType.关卡, levelVO.levelId);
        BackBomUIInterface.instance.LevelId = levelVO.levelId;
        UIManager.CloseView("LevelInfoView");
        LevelView.instance.CloseView(LevelViewClickType.Start);
    }

    public void OnClickClose()
    {
        UIManager.CloseView("LevelInfoView");
        LevelView.instance.ShowTopBar();
        LevelView.instance.ClickType = LevelViewClickType.None;
    }

    protected override void OnBack()
    {
        OnClickClose();
    }
}
