/*
 * Avatar picker. Start copies each name in SetPlayerNameAndSpriteView.headSpriteName into the
 * PlayHeadSpriteItem at the same index, so headSpriteList needs at least that many entries.
 * Closing unlocks the parent view's buttons.
 */
using UnityEngine;

public class SetPlayerHeadSpriteView : BaseTweenView
{
    public PlayHeadSpriteItem[] headSpriteList;
	
	private void Start()
	{
        for (int i = 0; i < SetPlayerNameAndSpriteView.instance.headSpriteName.Length; i++)
        {
            headSpriteList[i].headSprite.spriteName = SetPlayerNameAndSpriteView.instance.headSpriteName[i];
            headSpriteList[i].headSpriteName = SetPlayerNameAndSpriteView.instance.headSpriteName[i];
        }
	}
	
	#region 按钮方法
	
	public void OnClickClose()
	{
		UIManager.CloseView("SetPlayerHeadSpriteView");
        SetPlayerNameAndSpriteView.instance.IsButtonCanClick = true;
	}
	
	#endregion
}
