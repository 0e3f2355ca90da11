/*
 * Shows a prompt made of one label sprite and one button caption sprite, chosen by enum value,
 * then opens the advance pack view. ShowTxtLab clears the last prompt, stores the callback, shows
 * the chosen sprites and opens the view. PressButton later runs whatever callback is stored.
 */
using UnityEngine;

public class AdvanceSystem : MonoBehaviour
{

    public delegate void OnGoToHandle();
    OnGoToHandle OnGoToHandleEvent;
    /// <summary>
    /// The enum values index these arrays directly: value n shows element n. Array order must match
    /// enum order, and NONE is never used as an index.
    /// </summary>
    public UISprite[] advanceLableTextSprite;//显示的图片放这
    public UISprite[] advanceButtonTxtSprite;//显示按钮的图片字
    AdvanceButtonType advanceButtonTxtType;
    AdvanceTxtType advanceTxtType;
    UISprite showTxtSprite = null;
    UISprite showButtonTxtSprite = null;
    public GameObject AdvancePanel;
    void Reset()
    {
        advanceButtonTxtType = AdvanceButtonType.NONE;
        advanceTxtType = AdvanceTxtType.NONE;
        if (showTxtSprite != null)
            showTxtSprite.gameObject.SetActive(false);
        if (showButtonTxtSprite != null)
            showButtonTxtSprite.gameObject.SetActive(false);
        OnGoToHandleEvent = null;
    }
    /// <summary>
    /// 显示文本框的内容
    /// </summary>
    /// <param name="advTxtType"></param>
    /// <param name="advButtonTxtType"></param>
    void ShowInfomation(AdvanceTxtType advTxtType, AdvanceButtonType advButtonTxtType)
    {
        if (advTxtType != AdvanceTxtType.NONE)
        {
            showTxtSprite = advanceLableTextSprite[(int)advTxtType];
            showTxtSprite.gameObject.SetActive(true);
        }
        if (advButtonTxtType != AdvanceButtonType.NONE)
        {
            showButtonTxtSprite = advanceButtonTxtSprite[(int)advButtonTxtType];
            showButtonTxtSprite.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 打开进阶包界面
    /// </summary>
    void OpenAdvancePanel()
    {
        UIManager.OpenView("AdvanceView", "None");
    }
    public void ShowTxtLab(AdvanceTxtType advTxtType, AdvanceButtonType advButtonTxtType, OnGoToHandle evt)
    {
        Reset();
        OnGoToHandleEvent = evt;
        ShowInfomation(advTxtType, advButtonTxtType);
        OpenAdvancePanel();
    }
    public void PressButton()
    {
        // Does nothing when ShowTxtLab was given a null callback.
        if (OnGoToHandleEvent != null)
            OnGoToHandleEvent();
    }
}
