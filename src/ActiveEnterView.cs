/*
 * Entry screen opened over either the select screen or the level screen, leading on to the cup
 * game start view, the player name setup or PvP. A click latch, clickType, accepts only the first
 * button press on this instance. The hide tween's end hands input back to whichever caller screen
 * exists and then closes the view. Show works through the static instance that Awake sets, so the
 * view must already be awake when OpenView returns.
 */
using UnityEngine;

public class ActiveEnterView : BaseTweenView
{
    private const string Name = "ActiveEnterView";

    public static ActiveEnterView instance;

    ActiveFrom mFrom;

    public Transform self;
    public UISprite backGroundSprite;

    /// <summary>
    /// Alpha written to the background when the select screen is present; levelViewGroundAlpha is
    /// the one used when only the level screen is present.
    /// </summary>
    public int selectViewGroundAlpha = 255;

    public int levelViewGroundAlpha = 255;

    public ActiveEnterViewClickType clickType = ActiveEnterViewClickType.NONE;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ChangeBackGround();
    }

    public static void Show(ActiveFrom from, string fromPanel)
    {
        UIManager.OpenView(Name, fromPanel);

        // ShowPage only records the origin; the PvP button later maps it to a page name for
        // logging.
        instance.ShowPage(from);
    }

    void ShowPage(ActiveFrom from)
    {
        mFrom = from;
    }

    /// <summary>
    /// Copies the sprite's current RGB and picks the alpha by which screen exists, checking
    /// SelectView first. If neither exists, the new Color keeps its default alpha of zero.
    /// </summary>
    void ChangeBackGround()
    {
        Color backGroundColor = new Color();
        backGroundColor.r = backGroundSprite.color.r;
        backGroundColor.g = backGroundSprite.color.g;
        backGroundColor.b = backGroundSprite.color.b;

        if (SelectView.instance != null)
            backGroundColor.a = selectViewGroundAlpha;
        else if (LevelView.instance != null)
            backGroundColor.a = levelViewGroundAlpha;

        backGroundSprite.color = backGroundColor;
    }

    protected override void HideTweenEnd()
    {
        // Runs after the hide tween. It clears the force-in-game flag, shows the one-key-buy
        // particle again and resets the caller's click type so the screen underneath takes input
        // again, then closes this view.
        base.HideTweenEnd();

        if (SelectView.instance != null)
        {
            SelectView.instance.isForceInGame = false;

            SelectView.instance.OneKeyBuyParticle.SetActive(true);
            SelectView.instance.clickType = SelectViewClickType.None;
        }
        else if (LevelView.instance != null)
        {
            LevelView.instance.ClickType = LevelViewClickType.None;
        }

        UIManager.CloseView(Name);
    }

    public void OnClickReturnBack()
    {
        if (!CheckClickType(ActiveEnterViewClickType.BACK))
            return;

        HideTween();
    }

    public void OnClickLevelInCupGame()
    {
        if (!CheckClickType(ActiveEnterViewClickType.INGAME))
            return;

        UIManager.OpenView("GetPhoneMoneyStartView", "None");
        HideView();
    }

    public void HideView()
    {
        self.gameObject.SetActive(false);
    }

    public void ShowView()
    {
        self.gameObject.SetActive(true);
    }

    /// <summary>
    /// First press wins: it stores its type and returns true. For example, BACK pressed first sets
    /// clickType to BACK, so a following PvP or cup game press returns false and does nothing.
    /// </summary>
    public bool CheckClickType(ActiveEnterViewClickType _clickType)
    {
        if (clickType == ActiveEnterViewClickType.NONE)
        {
            clickType = _clickType;
            return true;
        }

        return false;
    }

    #region PvP

    public void OnClickShowPvPView()
    {
        if (!CheckClickType(ActiveEnterViewClickType.INGAME))
            return;

        // While the PvP flag is still 0, the player is sent to the name and sprite setup view
        // instead of PvP.
        if (DataItemCenter.GetPvPIsShow(0) == 0) //如果PvP首次进入时，玩家名字被修改后PvP才显示
        {
            HideView();
            UIManager.OpenView("SetPlayerNameAndSpriteView", "GetPhoneMoneyStartView");
        }
        else
        {
            // Stays empty when mFrom matches neither case, and the log is then sent with an empty
            // page name.
            string pageName = "";
            switch (mFrom)
            {
                case ActiveFrom.关卡选择界面:
                    pageName = "关卡选择界面";
                    break;
                case ActiveFrom.选人界面:
                    pageName = "选人界面";
                    break;
            }
            JoymengManager.instance.logSender.SendPageLog(false, pageName, "PVP按钮", "");

            HideView();
            UIManager.OpenView("PvPStartView", "GetPhoneMoneyStartView");
        }
        
    }

    #endregion
}
