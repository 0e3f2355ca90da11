/*
 * initView records the target item and its origin, shows the name, current level and the price of
 * prop-buy entry 18, then tweens in. OnClickBuy hands the purchase to SDKBuy with target level 5
 * and OnBuy as the callback. isBuying blocks further taps until the callback arrives. A successful
 * purchase shows a tip and closes. Closing always calls AfterClose, which subclasses override to
 * return to their own parent view.
 */
using UnityEngine;

/// <summary>
/// 一键满级：把角色、滑板或武器直接升到5级，价格是道具购买表第18行的价格
/// </summary>
public class OneKeyView : BaseTweenView
{
    public static OneKeyView instance;

    public const int OneKeyPropBuyId = 18;

    public UILabel itemName;
    public UILabel levelLabel;
    public UISprite paySprite;
    public UINum priceNum;
    public GameObject blackGround;
    /// <summary>
    /// 是否从活动界面打开，关闭时回到活动界面
    /// </summary>
    public bool isActiveView = false;

    private int itemId;
    private bool isBuying = false;

    protected virtual void Awake()
    {
        instance = this;
        // The backdrop stays hidden until ShowBlackGround is called.
        blackGround.SetActive(false);
    }

    public void initView(int id, bool isActive)
    {
        itemId = id;
        isActiveView = isActive;
        itemName.text = DataItemCenter.GetItem(itemId).name;
        levelLabel.text = "Lv." + DataItemCenter.GetItemLevel(itemId);
        PayConfigItem pcf = PayConfigManager.getPayConfig(DataCenter.GetPropBuyLevel(OneKeyPropBuyId).price);
        UILocalData.ShowPayKind(pcf, paySprite, priceNum);
        ShowTweenInvoke();
    }

    public void ShowBlackGround()
    {
        blackGround.SetActive(true);
    }

    public void OnClickBuy()
    {
        if (isBuying) return;
        isBuying = true;
        SDKBuy.instance.ItemBuy(itemId, 5, DataCenter.GetPropBuyLevel(OneKeyPropBuyId).price, UpgradeType.ONE_KEY_UPGRADE, OnBuy, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
    }

    private void OnBuy(bool isSucceed)
    {
        isBuying = false;
        // A failed purchase only clears the flag and leaves the view open for another try.
        if (isSucceed)
        {
            UIManager.instance.ShowAlertTip("恭喜你，" + DataItemCenter.GetItem(itemId).name + "已升到满级");
            OnClickClose();
        }
    }

    public void OnClickClose()
    {
        UIManager.CloseView(name);
        AfterClose();
    }

    /// <summary>
    /// 关闭后回到打开它的界面，并放开它的按钮
    /// </summary>
    protected virtual void AfterClose()
    {
        // The PvP result view takes priority whatever isActiveView is. Activity views are restored
        // only when this view was opened from one, and the end view is checked before the start
        // view.
        if (PvPEndView.instance != null)
        {
            PvPEndView.instance.CloseOneKeyView();
        }
        else if (isActiveView && GetPhoneMoneyEndView.instance != null)
        {
            GetPhoneMoneyEndView.instance.ResetClickType();
            GetPhoneMoneyEndView.instance.ShowView();
        }
        else if (isActiveView && GetPhoneMoneyStartView.instance != null)
        {
            GetPhoneMoneyStartView.instance.ResetClickType();
            GetPhoneMoneyStartView.instance.ShowView();
        }
    }

    protected override void OnBack()
    {
        OnClickClose();
    }
}
