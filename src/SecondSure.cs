/*
 * Holds the state and callbacks of a shared confirmation dialog. OpenSecondView stores the title,
 * message and layout kind and subscribes the callbacks, then opens SecondSurePanel, which reads
 * that state in OnEnable. Either button runs its callback, then Clear resets the state and the
 * panel closes.
 */
using UnityEngine;

public class SecondSure : MonoBehaviour
{
    public static SecondSure instance;
    /// <summary>
    /// Chooses the button layout in SecondSurePanel; -1 matches no layout.
    /// </summary>
    public int kindOfSecondPanel = -1;
    public string msg = "";
    public string titleStr = "";
    private SecondSure.SureButtonHandle _sureButton;
    private SecondSure.CancelButtonHandle _cancelButton;

    private void Awake()
    {
        SecondSure.instance = this;
    }

    public event SecondSure.SureButtonHandle SureButtonEvent;

    public event SecondSure.CancelButtonHandle CancelButtonEvent;

    public void SecondPanelResign(SecondSure.SureButtonHandle sureButton, SecondSure.CancelButtonHandle cancelButton)
    {
        this.SureButtonEvent += sureButton;
        this.CancelButtonEvent += cancelButton;
        this._sureButton = sureButton;
        this._cancelButton = cancelButton;
    }

    public void Clear()
    {
        this.SureButtonEvent -= this._sureButton;
        this.CancelButtonEvent -= this._cancelButton;
        // Nulling the events drops every subscriber, including any added by repeated
        // SecondPanelResign calls without a Clear between them.
        this.SureButtonEvent = null;
        this.CancelButtonEvent = null;
        this.msg = "";
        this.kindOfSecondPanel = -1;
    }

    public void OpenSecondView(SecondSure.SureButtonHandle sureButton, SecondSure.CancelButtonHandle cancelButton, int _kindOfSecondPanel, string _msg, string _title = "提  示")
    {
        this.titleStr = _title;
        this.kindOfSecondPanel = _kindOfSecondPanel;
        this.msg = _msg;
        // State is set before the panel opens because the panel copies it when enabled.
        this.SecondPanelResign(sureButton, cancelButton);
        UIManager.OpenView("SecondSurePanel", "None");
    }

    public void OnOKButton()
    {
        if (SecondSure.instance.SureButtonEvent != null)
            SecondSure.instance.SureButtonEvent();
        this.Clear();
        UIManager.CloseView("SecondSurePanel");
    }

    public void OnCancelButton()
    {
        if (SecondSure.instance.CancelButtonEvent != null)
            SecondSure.instance.CancelButtonEvent();
        this.Clear();
        UIManager.CloseView("SecondSurePanel");
    }

    public delegate void SureButtonHandle();

    public delegate void CancelButtonHandle();
}
