/*
 * Activity menu. The exchange and lottery buttons swap this view for another view and pass this
 * view's name as the origin; the reward and new activity buttons hand off to the Joymeng SDK;
 * closing goes back to the menu view.
 */
using UnityEngine;

public class ActivityView : BaseTweenView
{
    public const string Name = "ActivityView";

    public void OnExchangeClick()
    {
        Debug.Log("OnLotteryClick");
        UIManager.CloseView(Name);
        UIManager.OpenView("ExchangeView",Name);
    }
    
    public void OnLotteryClick()
    {
        UIManager.CloseView(Name);
        UIManager.OpenView("LotteryView",Name);
        // Runs after OpenView, so LotteryView.instance is read only once the lottery view has been
        // opened.
        LotteryView.instance.SetFromPanel(Name);
    }

    public void OnGetRewardClick()
    {
        Debug.Log("get reward");
        JoymengManager.instance.joymengSDK.openOldRank("","reward");
    }

    public void OnNewActivityClick()
    {
        Debug.Log("new activity");
        // A false return from the SDK is reported to the player as a network-check alert.
        if (!JoymengManager.instance.joymengSDK.showActivityPage(false))
        {
            UIManager.instance.ShowAlertTip("数据异常，检查你的网络是否正常！");
        }
    }

    public void OnClose()
    {
        UIManager.CloseView(Name);
        UIManager.OpenView("MenuView",Name );
    }

}
