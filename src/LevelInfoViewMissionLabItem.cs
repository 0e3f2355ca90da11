/*
 * A caller fills the hidden fields, then ShowAll pushes text, sprite name and number to the row's
 * widgets.
 */
using UnityEngine;

/// <summary>
/// 关卡任务的一行：说明文字、收集物图标和数量
/// </summary>
public class LevelInfoViewMissionLabItem : MonoBehaviour
{
    public UILabel txtLable;
    public UISprite iconSprite;
    public UINum numLable;

    [HideInInspector]
    public string txtLableTxt;
    [HideInInspector]
    public string spriteName;
    [HideInInspector]
    public int numLableTxt;

    public void ShowAll()
    {
        // Formats with an empty string, so a {0} placeholder in the text disappears.
        txtLable.text = string.Format(txtLableTxt, "");
        iconSprite.spriteName = spriteName;
        numLable.SetValue(numLableTxt);
    }
}
