/*
 * Drives the end-screen chest: SetChestDown replays the drop tween from its start, and
 * PlayOpenChest swaps the sprite to the open image.
 */
using UnityEngine;

/// <summary>
/// 结算界面的宝箱：落下后打开
/// </summary>
public class EndVChestItem : MonoBehaviour
{
    public TweenPosition downTween;
    public UISprite chestSprite;
    public string openSpriteName = "";

    public void SetChestDown()
    {
        downTween.ResetToBeginning();
        downTween.PlayForward();
    }

    public void PlayOpenChest()
    {
        chestSprite.spriteName = openSpriteName;
    }
}
