/*
 * Drives a level-end panel offering a paid continue or a plain end. Init stores the remaining
 * tries and total money, writes both labels and calls RefeshPanel, which shows the price from the
 * pay config payId. Continuing starts an SDKBuy purchase whose result arrives in OnBuy. A success
 * reports LevelEndBuy(true) and closes the view, and a failure re-enables the buttons. Ending
 * writes totalMoney into item 815 and reports LevelEndBuy(false). isButttonCanPress blocks double
 * presses while a purchase or close is in progress.
 */
using UnityEngine;

public class GetPhoneMoneyActionAdvanceView : BaseTweenView
{
    public static GetPhoneMoneyActionAdvanceView instance;

    public UILabel totalMoneyLable;
    public UILabel surplusTimesLable;
    public UISprite costSprite;
    public UILabel costLable;

    public string costSpriteNameCoin;
    public string costSpriteNameDiamond;

    /// <summary>
    /// When zero or less, RefeshPanel hides the continue button and OnClickGoOnGame returns early.
    /// </summary>
    int surplusTimes = 0;
    int totalMoney = 0;
    public int priceId;

    public GameObject goOnButton;

    /// <summary>
    /// Cleared when a purchase or end starts; only a failed purchase sets it back to true.
    /// </summary>
    private bool isButttonCanPress = true;
    /// <summary>
    /// Used both to look up the displayed price and as the purchase id, so the shown cost matches
    /// what is bought.
    /// </summary>
    public int payId = 69;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        
    }

    private void SetTotalMoneyLable(int _value)
    {
        totalMoneyLable.text = _value.ToString();
    }

    private void SetSurplusTimesLable(int _value)
    {
        surplusTimesLable.text = _value.ToString();
    }

    private void RefeshPanel()
    {
        // The continue button is only ever hidden here, so a later Init with positive tries does
        // not show it again.
        if(surplusTimes <= 0)
            goOnButton.SetActive(false);

        PayConfigItem _config = PayConfigManager.getPayConfig(payId);

        // Price kinds are checked in order fragment, coin, diamond, and the first positive one is
        // shown: fragment 0, coin 50, diamond 10 displays the coin sprite with "50".
        if (_config.priceInFragment > 0)
        {
            costSprite.gameObject.SetActive(true);
            costLable.gameObject.SetActive(true);
            // The fragment icon comes from the item named by buyInFragmentId rather than from a
            // sprite name field.
            costSprite.spriteName = DataItemCenter.GetItem(_config.buyInFragmentId).spriteName;
            costLable.text = _config.priceInFragment.ToString();
        }
        else if(_config.priceInCoin > 0)
        {
            costSprite.gameObject.SetActive(true);
            costLable.gameObject.SetActive(true);
            costSprite.spriteName = costSpriteNameCoin;
            costLable.text = _config.priceInCoin.ToString();
        }
        else if (_config.priceInDiamond > 0)
        {
            costSprite.gameObject.SetActive(true);
            costLable.gameObject.SetActive(true);
            costSprite.spriteName = costSpriteNameDiamond;
            costLable.text = _config.priceInDiamond.ToString();
        }
        else
        {
            // With no positive price, both cost widgets are hidden.
            costSprite.gameObject.SetActive(false);
            costLable.gameObject.SetActive(false);
        }
    }

    private void SetSurplusTimes(int _value)
    {
        surplusTimes = _value;
    }

    private void SetTotalMoney(int _value)
    {
        totalMoney = _value;
    }

    /// <summary>
    /// Must run before the buttons are used, since the click handlers rely on surplusTimes and
    /// totalMoney set here.
    /// </summary>
    public void Init(int _surplusTimes,int _totalMoney)
    {
        SetSurplusTimes(_surplusTimes);
        SetTotalMoney(_totalMoney);
        SetTotalMoneyLable(_totalMoney);
        SetSurplusTimesLable(_surplusTimes);
        RefeshPanel();
    }

    public void OnClickGoOnGame()
    {
        if (!isButttonCanPress)
            return;
        if (surplusTimes <= 0)
            return;
        isButttonCanPress = false;
        SDKBuy.instance.ItemBuy(100, 1, payId, OnBuy,PayPos.USE_PROP_PROP);
    }

    public void OnBuy(bool _isSuccceed)
    {
        if (_isSuccceed)
        {
            // On success isButttonCanPress stays false, because the view is closing.
            PortMgr.portGame.LevelEndBuy(true, 0.0f);
            UIManager.CloseView("GetPhoneMoneyActionAdvanceView");
        }
        else
            isButttonCanPress = true;
    }

    public void OnClickEndGame()
    {
        if (!isButttonCanPress)
            return;
        // Overwrites item 815's count with totalMoney before reporting the level end.
        DataItemCenter.SetItemCount(815, totalMoney);
        isButttonCanPress = false;
        PortMgr.portGame.LevelEndBuy(false, 0.0f);
        UIManager.CloseView("GetPhoneMoneyActionAdvanceView");
    }
}
