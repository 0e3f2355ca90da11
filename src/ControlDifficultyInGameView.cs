/*
 * In-game pause panel that toggles road rotation between free (index 0) and auto (index 1). The
 * toggle stores the new index, updates the button and the description, has the running game
 * reapply the setting, starts the pending push if one was set, and closes. Return instead unpauses
 * the game and restores the game view's pause button. Start shows the texts for the stored mode
 * when the panel first appears.
 */
using UnityEngine;

public class ControlDifficultyInGameView : BaseTweenView {
    public static ControlDifficultyInGameView instance;
    public UILabel descriptionLable;

    public string freeControlText;
    public string AutoControlText;

    public UISprite buttonClickSprite;
    public UILabel spriteLable;

    public string freeControlSpriteName;
    public string autoControlSpriteName;

    /// <summary>
    /// Once OnClickReturn sets this false, both buttons ignore presses; nothing here sets it back.
    /// </summary>
    private bool isButtonCanPress = true;

    /// <summary>
    /// 0 means no push follows the toggle; a nonzero id must be given through SetPushId before the
    /// press.
    /// </summary>
    int pushId = 0;

    void Awake()
    {
        instance = this;
    }

    void SetRoadRotationFree()
    {
        DataItemCenter.SetRoadRotationSpeedIndex(0);
        SetFreeUI();
    }
    void SetRoadRotationAuto()
    {
        DataItemCenter.SetRoadRotationSpeedIndex(1);
        SetAutoUI();
    }

    public void OnSetRotationClick()
    {
        if (!isButtonCanPress) return;

        // Switches to the other mode, stores it and applies it to the running race.
        if (IsRoadRotationFree())//当前是FREE
        {
            SetRoadRotationAuto();
        }
        else//当前选择Auto
        {
            SetRoadRotationFree();
        }
        PortMgr.portGame.CharhelperFlagsRoadRotation();
        GoPush();
        UIManager.CloseView("ControlDifficultyInGameView");
    }

    private bool IsRoadRotationFree()
    {
        // 0自由，1自动, as ControlDifficultyView and AvatarFlags read it.
        return DataItemCenter.GetRoadRotationSpeedIndex() == 0;
    }

    public void OnClickReturn()
    {
        if (!isButtonCanPress) return;

        isButtonCanPress = false;
        PortMgr.portGame.PlayerCallPushSetPause(false);

        GameView.instance.pauseButtonObj.SetActive(true);
        GameView.instance.pausePushBln = false;

        UIManager.CloseView("ControlDifficultyInGameView");
    }

    void Start()
    {
        if (IsRoadRotationFree())//当前是FREE
        {
            SetFreeUI();
        }
        else
        {
            SetAutoUI();
        }
    }

    void SetAutoUI()
    {
        // Without spriteLable the name is applied to the button sprite; with one, the same string
        // is shown as label text instead.
        if (spriteLable == null)
            buttonClickSprite.spriteName = autoControlSpriteName;
        else
            spriteLable.text = autoControlSpriteName;

        descriptionLable.text = AutoControlText;
    }

    void SetFreeUI()
    {
        if (spriteLable == null)
            buttonClickSprite.spriteName = freeControlSpriteName;
        else
            spriteLable.text = freeControlSpriteName;

        descriptionLable.text = freeControlText;
    }

    void GoPush()
    {
        if (pushId != 0)
            PushManager.StartPush(pushId);
    }

    public void SetPushId(int _pushId) 
    { 
        pushId = _pushId;
    }
}
