/*
 * Runs the main menu. Start syncs sound settings, shows an ad, the player id and the lottery
 * badge, then plays the show tween and sets up the channel-specific SDK buttons. The settings
 * button toggles a sliding panel whose sound and input icons mirror the current state. Starting
 * the game claims a one-shot click guard and hides the menu with a tween; HideTweenEnd then either
 * loads level 1 for a new quick-game player or opens player selection, and closes the menu. Other
 * buttons open views through UIManager or call the SDK managers.
 */
using UnityEngine;
using Howin;

public enum MenuViewClickType
{
    None,
    Start,
}

public class MenuView : BaseTweenView
{
    public static MenuView instance;

    public GameObject giftBtn;
    /// <summary>
    /// 音效，输入，帮助，关于
    /// </summary>
    public GameObject[] settings;
    public GameObject aboutButton;
    public GameObject helpButton;
    public GameObject inputButton;
    public GameObject soundButton;
    public GameObject soundOpen;
    public GameObject soundClose;
    public GameObject inputGravity;
    public GameObject inputScene;
    public UILabel uid;
    public TweenRotation settingButtonTw;
    public GameObject showSettingPanel;
    public Transform showSettingPanelTrans;

    public UITexture texActIcon;
    public GameObject rlActivity;

    public UILabel numLable;
    public GameObject numObj;

    public GameObject redPoint;

    [HowinInspectorTag("运营商")]
    [HowinInspectorLabel("更多游戏")]
    public GameObject sdkMoreGame;
    [HowinInspectorLabel("客服")]
    public GameObject sdkService;
    [HowinInspectorLabel("活动中心")]
    public GameObject sdkActivity;
    [HowinInspectorLabel("腾讯登录")]
    public GameObject sdkLoginTencent;
    [HowinInspectorLabel("360登录")]
    public GameObject sdkLogin360;
    [HowinInspectorLabel("话费活动")]
    public GameObject sdkPhone;
    [HowinInspectorLabel("Q币活动")]
    public GameObject sdkQB;
    [HowinInspectorLabel("Q币活动按钮")]
    public UIButton sdkQBBtn;
    [HowinInspectorLabel("Q币活动图片")]
    public UISprite sdkQBSpr;
    [HowinInspectorLabel("Q币活动图片pps名称")]
    public string sdkQBSprPPS;
    [HowinInspectorLabel("Q币活动图片4399名称")]
    public string sdkQBSpr4399;
    [HowinInspectorLabel("邮箱角标")]
    public GameObject sdkMailLogo;
    [HowinInspectorLabel("邮箱数字")]
    public UILabel sdkMailNum;

    /// <summary>
    /// The first start tap claims this, and nothing in this class clears it, so later start taps on
    /// this instance are ignored.
    /// </summary>
    MenuViewClickType clickType = MenuViewClickType.None;

    public bool quickGame = false;
    /// <summary>
    /// In this class, isGravity only decides which input icon is shown.
    /// </summary>
    public bool isGravity = false;
    public bool isSettingOpen = false;

    void Awake()
    {
        Debug.LogError("MenuView");
        instance = this;
    }

    /// <summary>
    /// Replays the settings-icon tween and slides the panel back out.
    /// </summary>
    public void SetOffSetting()
    {
        SettingShowIcon();
        OtherShowBackwardIcon();
    }

    /// <summary>
    /// Clears the inherited isBack flag, then asks the SDK to exit the game.
    /// </summary>
    protected override void OnBack()
    {
        isBack = false;
        OnEndOffGmaeClick();
    }

    public void SettingShowIcon()
    {
        settingButtonTw.ResetToBeginning();
        settingButtonTw.PlayForward();
    }

    public void OtherShowForwardIcon()
    {
        showSettingPanel.transform.position = showSettingPanelTrans.position;
        showSettingPanel.SetActive(true);
        showSettingPanel.GetComponent<TweenPosition>().PlayForward();
    }

    public void OtherShowBackwardIcon()
    {
        showSettingPanel.transform.position = showSettingPanelTrans.position;
        showSettingPanel.GetComponent<TweenPosition>().PlayReverse();
    }

    /// <summary>
    /// Shows the panel from its anchor position. The sound icon is chosen from the music volume,
    /// where 0 or below counts as muted, and the input icon from isGravity.
    /// </summary>
    private void SetOnSetting()
    {
        SettingShowIcon();
        OtherShowForwardIcon();
        if (PortMgr.portSound.GetMusicVolume() <= 0)
        {
            soundOpen.SetActive(false);
            soundClose.SetActive(true);
        }
        else
        {
            soundClose.SetActive(false);
            soundOpen.SetActive(true);
        }
        if (!isGravity)
        {
            inputGravity.SetActive(false);
            inputScene.SetActive(true);

        }
        else
        {
            inputScene.SetActive(false);
            inputGravity.SetActive(true);
        }

    }

    public void OnClickSound()
    {
        // Only a music volume of exactly 1 counts as on; any other value switches sound on. The
        // saved volume, fx volume and music volume always change together.
        if (PortMgr.portSound.GetMusicVolume() == 1)
        {
            DataItemCenter.SetGameVolume(0);
            soundOpen.SetActive(false);
            soundClose.SetActive(true);
            PortMgr.portSound.SetFxVolume(0);
            PortMgr.portSound.SetMusicVolume(0);
        }
        else
        {
            DataItemCenter.SetGameVolume(1);
            soundClose.SetActive(false);
            soundOpen.SetActive(true);
            PortMgr.portSound.SetFxVolume(1);
            PortMgr.portSound.SetMusicVolume(1);
        }
    }

    public void OnClickInput()
    {
        if (isGravity)
        {
            inputGravity.SetActive(false);
            inputScene.SetActive(true);
            isGravity = false;
        }
        else
        {
            inputScene.SetActive(false);
            inputGravity.SetActive(true);
            isGravity = true;
        }
    }

    public void OnClickHelp()
    {
        UIManager.OpenView("HelpView", "MenuView");
    }

    public void OnClickAbout()
    {
        UIManager.OpenView("AboutView", "MenuView");
    }

    public void OnSettingClick()
    {
        // isSettingOpen decides whether the next tap opens or closes the panel.
        if (!isSettingOpen)
        {
            SetOnSetting();
            isSettingOpen = true;
        }
        else
        {
            isSettingOpen = false;
            SetOffSetting();
        }
    }

    void Start()
    {
        if (rlActivity != null)
        {
            JoymengManager.instance.joymengSDK.RegisterActLogo(texActIcon, true, (result) =>
            {
                // The activity entry is shown only after the SDK reports the logo loaded and the
                // texture still exists.
                if (result == true)
                {
                    if (texActIcon != null)
                    {
                        rlActivity.SetActive(true);
                    }
                }
            });
        }
        // 音效
        PortMgr.portSound.SetMusicVolume(DataItemCenter.GetGameVolume());
        // Toggles twice, so that for a stored volume of 0 or 1 the sound ends where it was saved.
        // Along the way the fx volume, the icons and the saved value are brought in line with it.
        OnClickSound();
        OnClickSound();
        // 显示广告，初始化开始广告的音效
        Invoke("ShowAD", 0.5f);

        uid.text = "ID: " + JoymengManager.instance.joymengSDK.getUid();
        ShowLotteryCount();
        // isGotoLevel returns false, so the show tween and the SDK setup always run.
        if (isGotoLevel())
            return;
        ShowTweenInvoke();
        SDKInit();
    }

    public void RefreshFirstGiftBtn()
    {
        // The first-gift button stays visible until the pref holds exactly "true".
        giftBtn.SetActive(PlayerPrefs.GetString("isGetFirstVip", "") != "true");
    }

    private void ShowAD()
    {
        JoymengManager.instance.joymengSDK.showInitAd();
    }

    /// <summary>
    /// Runs each time the show tween starts, so the gift button reflects the latest purchase.
    /// </summary>
    protected override void ShowTweenStart()
    {
        RefreshFirstGiftBtn();
        base.ShowTweenStart();
        PortMgr.portSound.PlayFx<SndIdMenu>(SndIdMenu.CH_056);
    }

    protected override void ShowTweenEnd()
    {
        base.ShowTweenEnd();
    }

    public void OnEndOffGmaeClick()
    {
        SDKManager.instance.sdkInstance.ExitGame();
    }

    public void OnActivityClick()
    {
        UIManager.CloseView("MenuView");
        UIManager.OpenView("ExchangeView", "MenuView");
    }

    public void OnRanking()
    {
        UIManager.CloseView("MenuView");
        UIManager.OpenView("FirstGiftView", "MenuView");
    }

    private bool isGotoLevel()
    {
        return false;
    }

    public void OnStartClick()
    {
        Debug.Log("time scale is  " + Time.timeScale);
        if (IsNoneClick(MenuViewClickType.Start))
        {
            return;
        }

        // Level 1 is chosen before the hide tween so that HideTweenEnd can load it; the settings
        // panel is closed as the menu hides.
        if (quickGame && DataItemCenter.GetItemCount((int)ItemID.LEVEL_GUIDE) == 0)
        {
            UILocalData.preGuanQia = 1;
            PortMgr.portGame.SetCurrLevel(LevelGameType.normal, 1);
        }

        PortMgr.portSound.PlayGui<SndIdMenu>(SndIdMenu.CH_053);
        HideTween();
        SetOffSetting();
        isSettingOpen = false;
    }

    public void charge()
    {
        UIManager.CloseView("VipView");
    }

    /// <summary>
    /// Hides the banner. With quick-game on and no guide progress, it sets level 1 and guide role 0
    /// and loads the game; otherwise player selection opens. The menu closes in both cases.
    /// </summary>
    protected override void HideTweenEnd()
    {
        base.HideTweenEnd();
        ShowNotice(false);
        if (quickGame && DataItemCenter.GetItemCount((int)ItemID.LEVEL_GUIDE) == 0)
        {
            BackBomUIInterface.instance.LevelId = 1;
            GameDataManager.setVal(G_DataType.PLAYER_GUIDE_ROLE_INDEX, 0);
            Loader.GotoGame();
        }
        else
        {
            PortMgr.portGame.MainViewSclectPlayer();
        }
        UIManager.CloseView("MenuView");
    }

    private bool IsNoneClick(MenuViewClickType type)
    {
        if (clickType != MenuViewClickType.None)
        {
            return true;
        }
        clickType = type;
        return false;
    }

    public void VipButton()
    {
        UIManager.OpenView("VipView", "MenuView" );
    }

    #region 抽检相关
    public void OnLotteryClick()
    {
        UIManager.CloseView("MenuView");

        UIManager.OpenView("LotteryView", "MenuView");
        // Runs after OpenView so that LotteryView.instance refers to the opened view; the
        // lottery's close button then reopens the menu.
        LotteryView.instance.SetFromPanel("MenuView");
    }
    #endregion

    [ContextMenu("显示上浮文字")]
    public void Test()
    {
        UIManager.instance.ShowAlertTip("i am test\n你是谁");
    }

    public void PayForBuy()
    {
        // Debug purchase of item 102 at a price of 1, with TestSDKBuy as the callback, which logs
        // that item's count.
        SDKBuy.instance.ItemBuy(102, 1, 1, TestSDKBuy, PayPos.NONE);
    }
//---------------------DEBUG--------------------
    public void TestSDKBuy(bool isSucceed)
    {
        Debug.Log(DataItemCenter.GetItemCount(102));

        int newRolePrice = ((DataEquipLevelVO)DataCenter.GetDataRoleLevel(((DataEquipVO)DataCenter.GetDataRole(100)).level1Id)).price;
        int newSnowBoardPrice = ((DataEquipLevelVO)DataCenter.GetDataSnowboardLevel(((DataEquipVO)DataCenter.GetDataSnowboard(960)).level1Id)).price;
        DataPropBuyVO[] data = DataCenter.GetPropBuyLevelList((int)ItemID.GOLD_VIP);
    }

    /// <summary>
    /// The badge total uses the same divisors as LotteryView.Refresh plus the value under the VIP
    /// allowance key: 5000 gold (2) plus 300 diamonds (2) plus 1 gives 5. A total of zero shows the
    /// red point instead, and totals above 99 show "99+".
    /// </summary>
    public void ShowLotteryCount()
    {
        int hideCount =PlayerPrefs.GetInt(LotteryView.vipLotteryCointkey);
        int coinCount = DataItemCenter.GetItemCount((int)ItemID.GAME_GOLD) / 2000;
        int diamondCount = DataItemCenter.GetItemCount((int)ItemID.DIAMOND) / 140 ;
        int count = coinCount + diamondCount + hideCount;
        if (count > 0)
        {
            redPoint.SetActive(false);
            numObj.SetActive(true);
            if (count <= 99)
                numLable.text = count + "";
            else
                numLable.text = "99+";
        }
        else
        {
            redPoint.SetActive(true);
            numObj.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化调用的新api-SDK
    /// </summary>
    private void ShowTencentAD()
    {
        if(UILocalData.initTencentAD)
        {
            HowinLog.Print("ShowTencentAD");
            // The flag is cleared before the call, so the ad shows once each time the flag is set.
            UILocalData.initTencentAD = false;
            SDKManager.instance.sdkInstance.ShowAD();
        }
    }
    private void ShowNotice(bool isShow)
    {
        HowinLog.Print("ShowNotice");
        SDKManager.instance.sdkInstance.ShowInitBanner(isShow);
    }
    /// <summary>
    /// Called only from Start, after the show tween is started.
    /// </summary>
    private void SDKInit()
    {
        ShowSDKView();
        ShowTencentAD();
        ShowNotice(true);
        InitMail();
    }
    /// <summary>
    /// SDK功能及运营平台相关内容
    /// </summary>
    private void ShowSDKView()
    {
        // Each entry is null-checked, so a scene without that button skips it. Visibility comes
        // from the payment SDK, the other SDK's checks, the channel or server parameters.
        if (sdkMoreGame != null)
        {
            if (PaymentManager.instance.paymentSdk != null)
            {
                sdkMoreGame.SetActive(PaymentManager.instance.paymentSdk.haveMoreGame());
            }
            else
            {
                sdkMoreGame.SetActive(false);
            }
        }
        if (sdkService != null)
        {
            if(JoymengManager.instance.joymengSDK != null)
            {
                sdkService.SetActive(!JoymengManager.instance.joymengSDK.IsCM());
            }
            else
            {
                sdkService.SetActive(false);
            }
        }
        if (sdkActivity != null)
        {
            if (JoymengManager.instance.joymengSDK != null)
            {
                sdkActivity.SetActive(!JoymengManager.instance.joymengSDK.IsCM());
            }
            else
            {
                sdkActivity.SetActive(false);
            }
        }
        if(sdkLoginTencent != null)
        {
            if(GameDataManager.getCurrentChannel() == GameChannel.QQ || GameDataManager.getCurrentChannel() == GameChannel.QQ_AMIGO)
            {
                sdkLoginTencent.SetActive(GameDataManager.getVali(G_DataType.GAME_TENCENT_LOGIN_ENABLE, false) == 1);
            }
            else
            {
                sdkLoginTencent.SetActive(false);
            }
        }
        if (sdkLogin360 != null)
        {
			if(GameDataManager.getCurrentChannel() == GameChannel.X360){
				// On this channel the login button hides once UILocalData.login360 is set.
				if(UILocalData.login360){
					sdkLogin360.SetActive(false);
				}else{
					sdkLogin360.SetActive(true);
				}
			}else{
				sdkLogin360.SetActive(false);
			}
        }
        if(sdkPhone != null)
        {
            sdkPhone.SetActive(ServerData.GetIntParam("isOpenTelBtn", 0) == 1);
        }
        if(sdkQB != null)
        {
            // The sprite changes with the channel check the SDK reports, but the entry's
            // visibility depends only on the server's isOpenRoleBtn flag.
            if (JoymengManager.instance.joymengSDK.isPPS())
            {
                SetButtonSprite(sdkQBBtn, sdkQBSpr, sdkQBSprPPS);
            }
            else if (JoymengManager.instance.joymengSDK.is4399())
            {
                SetButtonSprite(sdkQBBtn, sdkQBSpr, sdkQBSpr4399);
            }
            sdkQB.SetActive(ServerData.GetIntParam("isOpenRoleBtn", 0) == 1);
        }
    }

    public void Hide360Login()
    {
        if (sdkLogin360 != null)
        {
            sdkLogin360.SetActive(false);
        }
    }

    /// <summary>
    /// 邮箱
    /// </summary>
    private void InitMail()
    {
        // The listener is added before the request, so a reply raised during the call is still
        // received.
        GameEventDispatcher.addListener("OnMailCountChangeEvent", OnEmailChanged);
        JoymengManager.instance.joymengSDK.GetNeverReadMailNum();
    }

    private void OnEmailChanged(object sender, GameEvent evt)
    {
        if(sdkMailLogo != null)
        {
            // Uses an as cast, and the mail badge shows only for a positive count.
            OnMailCountChangeEvent curEvent = evt as OnMailCountChangeEvent;
            HowinLog.Print("EmailCount", curEvent.curCount);
            if(curEvent.curCount > 0)
            {
                sdkMailLogo.SetActive(true);
                sdkMailNum.text = curEvent.curCount.ToString();
            }
            else
            {
                sdkMailLogo.SetActive(false);
            }
        }
    }
    
    public void OnSDKEmailClick()
    {
        HowinLog.Print("OnSDKEmailClick");
        JoymengManager.instance.joymengSDK.showMailDialogT("normal");
    }

    private void SetButtonSprite(UIButton button, UISprite sprite, string spriteName)
    {
        // All four button states get the same sprite, so the button looks the same when hovered,
        // pressed or disabled.
        button.normalSprite = spriteName;
        button.disabledSprite = spriteName;
        button.hoverSprite = spriteName;
        button.pressedSprite = spriteName;
        sprite.spriteName = spriteName;
    }

    public void OnSDKTencentLogin()
    {
        HowinLog.Print("OnSDKTencentLogin");
        // Both login buttons call the same SDK Login.
        SDKManager.instance.sdkInstance.Login();
    }
    public void OnSDK360Login()
    {
        HowinLog.Print("OnSDK360Login");
        SDKManager.instance.sdkInstance.Login();
    }

    public void OnSDKQBClick()
    {
        HowinLog.Print("OnSDKQBClick");
        JoymengManager.instance.joymengSDK.openOldRank("", "role");
    }

    public void OnSDKActivityClick()
    {
        HowinLog.Print("OnSDKActivityClick");
        // When the SDK returns false, a network alert is shown.
        if(!JoymengManager.instance.joymengSDK.showActivityPage(false))
        {
            UIManager.instance.ShowAlertTip("数据异常，检查你的网络是否正常！");
        }
    }
    

    public void OnSDKPhoneClick()
    {
        HowinLog.Print("OnSDKPhoneClick");
        JoymengManager.instance.joymengSDK.openOldRank("", "phoneFare");
    }

    public void OnSDKKefu()
    {
        HowinLog.Print("OnSDKKefu");
        JoymengManager.instance.joymengSDK.openKefu();
    }

    public void OnSDKMoreGame()
    {
        HowinLog.Print("OnSDKMoreGame");
        PaymentManager.instance.paymentSdk.startMoreGame();
    }
}
