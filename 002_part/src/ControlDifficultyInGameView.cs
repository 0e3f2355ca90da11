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

    private bool isButtonCanPress = true;

    int pushId = 0;

    void Awake()
    {
        instance = this;
    }

    void SetRoadRotationFree()
    {
        SetFreeUI();
    }
    void SetRoadRotationAuto()
    {
        SetAutoUI();
    }

    public void OnSetRotationClick()
    {
        // Set to false by Return and never set back, so after Return the buttons stay ignored for
        // this instance.
        if (!isButtonCanPress) return;

        // Only the UI is switched here; the stored index is not changed.
        if (GetRoadRotation())
        {
            SetRoadRotationFree();
        }
        else//当前选择Auto
        {
            SetRoadRotationAuto();
        }
        GoPush();
        UIManager.CloseView("ControlDifficultyInGameView");
    }

    private bool GetRoadRotation()
    {
        // Index 1 is read as the free setting by these checks and the UI, while
        // ControlDifficultyView writes 1 in its Auto setter.
        return DataItemCenter.GetRoadRotationSpeedIndex() == 1;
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
        if (GetRoadRotation())//当前是FREE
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
        // With no label assigned the sprite name is swapped; otherwise the label shows the name as
        // text.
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
        // 0 means no follow-up push is queued.
        if (pushId != 0)
            PushManager.StartPush(pushId);
    }

    public void SetPushId(int _pushId) 
    { 
        pushId = _pushId;
    }
}
