/*
 * Offers two fragment gift packs, with prices taken from charge items 31 and 30, and buys the
 * chosen one through SDKBuy. One flag, isButtonCanPress, blocks further clicks from the moment a
 * buy or close starts. On a successful purchase, OnBuy refreshes the fragment data on
 * SynthesisMachineView and closes the view. Closing re-enables that view's buttons, and if the
 * gift view was opened from its roll, it runs synthesis again.
 */
using UnityEngine;

public class GetSpecialFragmentView : BaseTweenView
{
    public UILabel bigGiftRmbLable;
    public UILabel littleGiftRmbLable;

    public UISprite bigGiftBuySprite;
    public UISprite littleGiftBuySprite;

    private void Start()
    {
        ShowButtonAdvance();
    }

    #region 手机物理返回按钮处理
    protected override void OnBack()
    {
        base.OnBack();
        this.OnClickClose();
    }
    #endregion

    /// <summary>
    /// A buy click or a close click clears this flag, and only OnBuy sets it again. A failed
    /// purchase therefore re-enables the buttons, while a close keeps them locked until the view is
    /// gone.
    /// </summary>
    private bool isButtonCanPress = true;

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClickClose()
    {
        if (!isButtonCanPress)
            return;
        isButtonCanPress = false;
        SynthesisMachineView.instance.IsButtonCanClick = true;
        // Synthesis resumes only when a purchase succeeded and the gift view came from the roll.
        // The roll flag is reset afterwards either way.
        if (isBuySucceed && SynthesisMachineView.instance.isOpenGiftViewFromRoll)
        {
            SynthesisMachineView.instance.OnClickSynthesis();
        }
        SynthesisMachineView.instance.isOpenGiftViewFromRoll = false;
        UIManager.CloseView("GetSpecialFragmentView");
    }

    public int bigGiftCount = 50;
    public int priceIdForBig = 0;
    public int littleGiftCount = 10;
    public int priceIdForLittle = 0;
    private bool isBuySucceed = false;
    private int curGift = 0;

    private void ShowButtonAdvance()
    {
        UILocalData.SetButtonAdvanceTxt(bigGiftRmbLable, PaymentManager.instance.getChargeItem(31).money);
        UILocalData.SetButtonAdvanceTxt(littleGiftRmbLable, PaymentManager.instance.getChargeItem(30).money);

        UILocalData.SetPayButton(ButtonType.立即领取, null, bigGiftBuySprite);
        UILocalData.SetPayButton(ButtonType.立即领取, null, littleGiftBuySprite);
    }

    /// <summary>
    /// 购买大礼包
    /// </summary>
    public void OnClickBuyBigGift()
    {
        if (!isButtonCanPress)
            return;
        isButtonCanPress = false;
        // Records the big pack as the current gift; the little pack sets 0.
        curGift = 1;
        SDKBuy.instance.ItemBuy(1090, bigGiftCount, priceIdForBig, new SDKBuyHandle(OnBuy), PayPos.BuySpecialFragmentBig);
    }

    /// <summary>
    /// 购买小礼包
    /// </summary>
    public void OnClickBuyLittleGift()
    {
        if (!isButtonCanPress)
            return;
        isButtonCanPress = false;
        curGift = 0;
        SDKBuy.instance.ItemBuy(1090, littleGiftCount, priceIdForLittle, new SDKBuyHandle(OnBuy), PayPos.BuySpecialFragmentBig);
    }

    /// <summary>
    ///  礼包购买回调
    /// </summary>
    /// <param name="_isSucceed"></param>
    public void OnBuy(bool _isSucceed)
    {
        // The flag must be set back to true before OnClickClose runs below, or the close would
        // return early at its own guard.
        isButtonCanPress = true;
        if (_isSucceed)
        {
            SynthesisMachineView.instance.SetTempFragments();
            SynthesisMachineView.instance.ShowSynthesisItem();//刷新下碎片信息
            SynthesisMachineView.instance.SetCurSpecialCountOnCorner();//现阶段刷新紫色碎片数量
            isBuySucceed = _isSucceed;
            OnClickClose();
        }
    }

}
