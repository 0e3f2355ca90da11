/*
 * Clicking this fragment entry stores its level id on the shared FindFragmentView and asks that
 * view to check the entry at this transform.
 */
using UnityEngine;

public class FindFragmentButton : MonoBehaviour {

    public int levelId;//检查点
    public UISprite itemSprite;//图片
    public UILabel itemNameLable;//名称
    public UILabel itemCountLable;//合成

    /// <summary>
    /// 查看碎片来源
    /// </summary>
    public void OnClickCheck()
    {
        FindFragmentView.instance.levelId = levelId;
        FindFragmentView.instance.CheckCurItem(transform, levelId);
    }   
}
