/*
 * Shows the confirmation dialog described by SecondSure and forwards its clicks there.
 */
using UnityEngine;

public class SecondSurePanel : BaseTweenView
{
    public UILabel informationLab;
    public UILabel titleLab;
    public GameObject sure1Button;
    public GameObject cancel1Button;
    public GameObject sure2Button;
    public GameObject close2Button;
    public GameObject sure3Button;
    public GameObject cancel3Button;

    private void OnEnable()
    {
        // Title and message are read on every enable, so they match the latest OpenSecondView
        // call.
        this.titleLab.text = SecondSure.instance.titleStr;
        this.informationLab.text = SecondSure.instance.msg;
        // Kinds 0, 1 and 2 each show one button pair and hide the other two; any other kind leaves
        // the buttons as last set.
        switch (SecondSure.instance.kindOfSecondPanel)
        {
            case 0:
                this.sure1Button.SetActive(true);
                this.cancel1Button.SetActive(true);
                this.sure2Button.SetActive(false);
                this.close2Button.SetActive(false);
                this.sure3Button.SetActive(false);
                this.cancel3Button.SetActive(false);
                break;
            case 1:
                this.sure1Button.SetActive(false);
                this.cancel1Button.SetActive(false);
                this.sure2Button.SetActive(true);
                this.close2Button.SetActive(true);
                this.sure3Button.SetActive(false);
                this.cancel3Button.SetActive(false);
                break;
            case 2:
                this.sure1Button.SetActive(false);
                this.cancel1Button.SetActive(false);
                this.sure2Button.SetActive(false);
                this.close2Button.SetActive(false);
                this.sure3Button.SetActive(true);
                this.cancel3Button.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// SecondSure runs the callback, clears its state and closes this panel.
    /// </summary>
    public void OnOKButton()
    {
        SecondSure.instance.OnOKButton();
    }

    public void OnCancelButton()
    {
        SecondSure.instance.OnCancelButton();
    }
}
