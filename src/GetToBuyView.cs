/*
 * Prompts the player to buy equipment they lack. init stores the panel and item, picks the level 1
 * price from the role, snowboard or weapon table, shows the pay kind and opens the view. On a
 * successful purchase the item may be added, a tip is shown and SelectView equips it on the same
 * panel. Either way the view then closes and SelectView's click state is reset.
 */
using UnityEngine;

/// <summary>
/// 开始游戏时装备还没拥有：提示购买，买下后回到选人界面
/// </summary>
public class GetToBuyView : BaseTweenView
{
    public static GetToBuyView instance;

    public UILabel itemName;
    public UISprite paySprite;
    public UINum priceNum;
    public UILabel rmbLabel;

    private int panelIndex;
    private int itemId;
    private int priceId;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// panel: 1角色 2滑板 3武器
    /// </summary>
    public void init(int panel, int id)
    {
        panelIndex = panel;
        itemId = id;
        itemName.text = DataItemCenter.GetItem(itemId).name;
        switch (panelIndex)
        {
            case 1: priceId = DataCenter.GetDataRoleLevel(itemId, 1).price; break;
            case 2: priceId = DataCenter.GetDataSnowboardLevel(itemId, 1).price; break;
            // Any panel value other than 1 or 2 is priced from the weapon table, not only 3.
            default: priceId = DataCenter.GetDataWeaponLevel(itemId, 1).price; break;
        }
        UILocalData.ShowPayKind(PayConfigManager.getPayConfig(priceId), paySprite, rmbLabel, priceNum);
        ShowTweenInvoke();
    }

    public void OnClickBuy()
    {
        SDKBuy.instance.ItemBuy(itemId, 1, priceId, OnBuy, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
    }

    private void OnBuy(bool isSucceed)
    {
        if (isSucceed)
        {
            // The item is added here only when priceInMoney is 0 or less.
            if (PayConfigManager.getPayConfig(priceId).priceInMoney <= 0)
            {
                DataItemCenter.AddItemCount(itemId, 1);
            }
            UIManager.instance.ShowAlertTip("恭喜你获得" + DataItemCenter.GetItem(itemId).name + "×1");
            SelectView.EquipChooseItemWhichChooseById(panelIndex, itemId);
        }
        // This runs after both success and failure, so the view always closes once the purchase
        // reports back.
        OnClickClose();
    }

    public void OnClickClose()
    {
        UIManager.CloseView("GetToBuyView");
        SelectView.instance.clickType = SelectViewClickType.None;
    }

    protected override void OnBack()
    {
        OnClickClose();
    }
}
