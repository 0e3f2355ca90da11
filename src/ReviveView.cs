/*
 * Offers a paid revive item and reports the player's choice to the game via LevelEndRevive before
 * closing itself.
 */
using UnityEngine;


public class ReviveView : BaseTweenView
{
	public static ReviveView instance;

	private void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		// Logs a page view and adds 1 to the show counter each time the view is enabled.
		AldeniaManager.instance.logSender.SendPageLog(false, "死亡复活界面", "死亡事件", "");
		GameDataManager.addVal(G_DataType.ReviveViewShow, 1);
	}

	public void OnClickGoOn()
	{
        // A false purchase result does nothing, so the view stays open for another try.
        SDKBuy.instance.ItemBuy((int)ItemID.ITEM_REVIVE, 1, ItemManager.instance.GetItem(ItemID.ITEM_REVIVE).price, new SDKBuyHandle((bool result) =>
        {
            if (result)
                OnRevive(true);
        }), PayPos.PayView_move9);
	}

	public void OnClickReturn()
	{
		OnRevive(false);
	}

    private void OnRevive(bool isResult)
    {
        PortMgr.portGame.LevelEndRevive(isResult);
        UIManager.CloseView("ReviveView");
    }
}
