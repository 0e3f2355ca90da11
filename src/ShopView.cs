/*
 * Shop screen for coins and diamonds. Three counters for physical, coin and diamond follow the
 * item counts through the ItemCountChangeEvent listener, added in Awake and removed in OnDestroy.
 * A buy looks up the price id for the requested count and calls SDKBuy with CoinBuyResult, and
 * isClick blocks another buy until that callback runs. Three panels are paged by sliding a spring
 * panel 1200 units per step. On hide, the first open view found in a fixed order gets its click
 * state restored before the shop closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopView : BaseTweenView
{
    public static ShopView instance;

    public List<UINum> m_numList;

    /// <summary>
    /// buyItem and buyCount are kept until CoinBuyResult, so the success tip can name the item and
    /// the amount.
    /// </summary>
    private Item buyItem;
    private int buyCount;

    /// <summary>
    /// Set by a coin or diamond buy click and cleared only in CoinBuyResult; both purchase kinds
    /// share it.
    /// </summary>
    bool isClick = false;

    public UILabel buyCoin5000Lable;
    public UILabel buyCoin20000Lable;

    public UILabel diamond20Lable;
    public UILabel diamond70Lable;
    public UILabel diamond180Lable;
    public UILabel diamond600Lable;

    int curPanel = 1;
    public GameObject leftButton;
    public GameObject rightButton;

    public SpringPanel targetSpringView;
    private void Start()
    {
        this.ShowTweenStart();
        sync_data();
        CheckCurShop();

        ShowAdvanceTxt();
    }
	
	private void Awake()
	{
		instance = this;
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemChange);
	}
    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemChange);
    }

    private void OnItemChange(object sender, GameEvent evt)
    {
        sync_data();
    }
	
	protected override void HideTween()
	{
		base.HideTween();
	}
	
    protected void sync_data()
    {
        m_numList[0].SetValue(DataItemCenter.GetItemCount(DataItemID.physical));
        m_numList[1].SetValue(DataItemCenter.GetItemCount(DataItemID.coin));
        m_numList[2].SetValue(DataItemCenter.GetItemCount(DataItemID.diamond));
    }
	
	protected override void HideTweenEnd()
	{
		// Only the first non-null instance in this order is unlocked. For example, with both
		// PvPShopView and SelectView open, only PvPShopView is unlocked.
		if(PvPChooseNpcView.instance != null)
		{
			PvPChooseNpcView.instance.isButtonCanClick = true;
		}
		else if(PvPShopView.instance != null)
		{
			PvPShopView.instance.isButtonCanClick = true;
		}
		else if(PvPStartView.instance != null)
		{
			PvPStartView.instance.isButtonCanClick = true;
		}
		else if(SelectView.instance != null)
		{
			if(SelectView.instance.OneKeyBuyParticle != null)
			{
				SelectView.instance.OneKeyBuyParticle.SetActive(true);
			}
			
			SelectView.instance.clickType = SelectViewClickType.None;
		}
		else if(LevelView.instance != null)
		{
			LevelView.instance.ClickType = LevelViewClickType.None;
		}
        else if (UpgradeView.instance != null)
        {
            UpgradeView.instance.isBackClick = false;
        }
		
		UIManager.CloseView("ShopView");
	}

    #region 按钮方法

    public void OnClickReturn()
    {
        // Ignored until the show tween has ended and once hiding has begun, so a second press
        // cannot start another hide.
        if (isShowEnd && !isHideStart)
            this.HideTween();
    }

    public void BuyCoin(int count)
    {
        if (isClick)
        {
            return;
        }
        isClick = true;
        // Coin offers come from prop list 2 and item 2. The first row whose count equals the
        // request supplies the price id.
        DataPropBuyVO[] data = DataCenter.GetPropBuyLevelList(2);

        int priceId = 0;

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].count == count)
            {
                priceId = data[i].price;
                break;
            }
        }

        buyItem = DataItemCenter.GetItem(2);
        buyCount = count;
		
		// A count with no matching row leaves priceId at 0. This is logged, and the purchase
		// request is still sent.
		if(priceId == 0)
		{
		    Debug.LogError("price id is 0");
		    
		}
		
		SDKBuy.instance.ItemBuy(2, count, priceId, new SDKBuyHandle(CoinBuyResult), PayPos.ShopCoin);
		
		
		Debug.Log("  count is  " + count);
		
    }

    /// <summary>
    /// 购买金币回调
    /// </summary>
    /// <param name="isSucceed"></param>
    void CoinBuyResult(bool isSucceed)
    {
        // Cleared on failure too, so a cancelled purchase can be tried again.
        isClick = false;
        if (isSucceed)
        {
            UIManager.instance.ShowAlertTip(buyItem.name + "+" + buyCount);
        }
    }

    /// <summary>
    /// 购买钻石
    /// </summary>
    /// <param name="count"></param>
    public void BuyDiamond(int count)
    {
        if (isClick)
        {
            return;
        }
        isClick = true;
        DataPropBuyVO[] data = DataCenter.GetPropBuyLevelList(1);

        int priceId = 0;

        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].count == count)
            {
                priceId = data[i].price;
                break;
            }
        }

        buyItem = DataItemCenter.GetItem(1);
        buyCount = count;
        SDKBuy.instance.ItemBuy(1, count, priceId, new SDKBuyHandle(CoinBuyResult), PayPos.ShopCoin);
    }

    public void BuyEnergy(int count = 50)
    {
    }

    #endregion

    #region 左右切换

    public void CheckCurShop()
    {
        curPanel = 1;

        RefashPanel();
    }

    public void LeftButton()
    {
        // curPanel is kept within 1 to 3 by these guards.
        if (curPanel <= 1)
            return;

        curPanel--;

        RefashPanel();
    }

    public void RightButton()
    {
        if (curPanel >= 3)
            return;

        curPanel++;

        RefashPanel();
    }

    public void RefashPanel()
    {
        if (curPanel >= 3)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }
        if (curPanel <= 1)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }

        rightButton.SetActive(false);
        leftButton.SetActive(false);

        // Panel 1 targets x 0, panel 2 targets x -1200 and panel 3 targets x -2400. Enabling the
        // spring panel starts the slide.
        targetSpringView.target = (curPanel - 1) * new Vector3(-1200f, 0f, 0f);
        targetSpringView.enabled = true;
    }

    #endregion

    /// <summary>
    /// 跳转到体力包界面
    /// </summary>
    public void OnClickPhysical()
    {
        this.HideTween();
        UIManager.OpenView(PhysicPackageView.PhysicalView, "ShopView");
        PhysicPackageView.instance.Refresh(240, PushType.physicPush);
    }

    #region 手机物理返回按钮处理
    /// <summary>
    /// The back button goes through the same guarded return and does not call base.OnBack.
    /// </summary>
    protected override void OnBack()
    {
        this.OnClickReturn();
    }
    #endregion

    private void ShowAdvanceTxt()
    {
        UILocalData.SetButtonAdvanceTxt(buyCoin5000Lable, PaymentManager.instance.getChargeItem(13).money);
        UILocalData.SetButtonAdvanceTxt(buyCoin20000Lable, PaymentManager.instance.getChargeItem(14).money);

        UILocalData.SetButtonAdvanceTxt(diamond20Lable, PaymentManager.instance.getChargeItem(15).money);
        UILocalData.SetButtonAdvanceTxt(diamond70Lable, PaymentManager.instance.getChargeItem(16).money);
        UILocalData.SetButtonAdvanceTxt(diamond180Lable, PaymentManager.instance.getChargeItem(17).money);
        UILocalData.SetButtonAdvanceTxt(diamond600Lable, PaymentManager.instance.getChargeItem(18).money);
    }
}
