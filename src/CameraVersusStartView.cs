/*
 * Overlay shown during the versus camera intro. The skip button or a back press tells the game to
 * skip the camera and closes the view, guarded so this happens once. ShowAvatarPanel shows a bar
 * with a name and an index and replays its slide tween.
 */
using UnityEngine;

public class CameraVersusStartView : BaseTweenView {

    public static CameraVersusStartView instance;

    public GameObject avatarBar;
    public UILabel nameLable;
    public UILabel indexLable;
    public TweenPosition twP;

    private bool isClickClose = false;


    void Awake()
    {
        instance = this;
    }

    public void OnClickSkip()
    {
        SkipCamera();
    }

    protected override void OnBack()
    {
        SkipCamera();
    }

    /// <summary>
    /// 跳过CameraVersusStart
    /// </summary>
    void SkipCamera()
    {
        // Nothing here clears isClickClose, so any later skip on this instance is ignored.
        if (isClickClose) return;

        isClickClose = true;

        PortMgr.portGame.CameraVersusStartSetSkip();

        UIManager.CloseView("CameraVersusStartView");
    }

    public void ShowAvatarPanel(int _index , string _name)
    {
        SetAvatarBarOpen();

        ResetTwp();

        nameLable.text = _name;
        indexLable.text = "" + _index;
    }

    /// <summary>
    /// 关闭AvatarBar
    /// </summary>
    public void SetAvatarBarClose()
    {
        avatarBar.SetActive(false);
    }
    /// <summary>
    /// 打开AvatarBar
    /// </summary>
    void SetAvatarBarOpen()
    {
        avatarBar.SetActive(true);
    }

    void ResetTwp()
    {
        // Rewinding before PlayForward restarts the slide from its start each time a new avatar is
        // shown.
        twP.ResetToBeginning();
        twP.PlayForward();
    }

}
