/*
 * Popup that shows a lottery prize; confirming closes it and sets back the shop's click flag,
 * which the lottery left false.
 */
using UnityEngine;

public class PvPRewardView : BaseTweenView
{
    public UISprite rewardSprite;
    public UILabel rewardCountLable;
    private bool isButtonCanClick = true;
    /*确认关闭按钮*/
    public void OnClickSure()
    {
        if (!isButtonCanClick)
        {
            return;
        }
        isButtonCanClick = false;
        PvPShopView.instance.isButtonCanClick = true;
        UIManager.CloseView("PvPRewardView");
    }

}
