using UnityEngine;

/// <summary>
/// One gift entry in a cup slot: SetGiftItem writes the count label and activates self, and
/// HideGiftItem deactivates it.
/// </summary>
public class CupItemVO : MonoBehaviour {

    public GameObject self;
    public UISprite itemSprite;
    public UILabel itemCountLable;


    /// <summary>
    /// 设置CupItem中的Gift对象的数据
    /// </summary>
    public void SetGiftItem(int _count)
    {
        itemCountLable.text = "" + _count;
        ShowGiftItem();
    }

    /// <summary>
    /// 让这个礼物物品可见
    /// </summary>
    public void ShowGiftItem()
    {
        self.SetActive(true);
    }

    /// <summary>
    /// 让这个礼物物品消失
    /// </summary>
    public void HideGiftItem()
    {
        self.SetActive(false);
    }

}
