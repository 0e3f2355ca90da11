/*
 * One avatar choice in the picker. Clicking it copies its sprite name into
 * SetPlayerNameAndSpriteView's pending selection and preview, closes the picker and unlocks that
 * view's buttons.
 */
using UnityEngine;

public class PlayHeadSpriteItem : MonoBehaviour {
    public UISprite headSprite;

    /// <summary>
    /// SetPlayerHeadSpriteView.Start fills this in, not the inspector.
    /// </summary>
    [HideInInspector]
    public string headSpriteName;

    /// <summary>
    /// 选择头像按钮
    /// </summary>
    public void OnClickChooseHeadSprite()
    {
        SetPlayerNameAndSpriteView.instance.pvpSpriteName = headSpriteName;
        SetPlayerNameAndSpriteView.instance.headSprite.spriteName = headSpriteName;
        UIManager.CloseView("SetPlayerHeadSpriteView");
        SetPlayerNameAndSpriteView.instance.IsButtonCanClick = true;
    }
}
