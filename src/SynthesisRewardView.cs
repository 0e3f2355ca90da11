/*
 * Reward popup. Its confirm button works once, unlocks SynthesisMachineView's buttons, and closes
 * this view.
 */
using UnityEngine;

public class SynthesisRewardView : BaseTweenView {

    public UISprite rewardSprite;
    public UILabel rewardCountLable;

    private bool isButtonCanClick = true;

    #region 按钮事件
    public void OnClickSure()
    {
        if (!isButtonCanClick)
            return;
        isButtonCanClick = false;
        SynthesisMachineView.instance.IsButtonCanClick = true;
        UIManager.CloseView("SynthesisRewardView");
    }
    #endregion
}
