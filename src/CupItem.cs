using UnityEngine;

/// <summary>
/// One cup reward slot. Initialization fills the gift icons and counts from a DataCupLevelVO and
/// shows the star requirement. GetItem grants the rewards when allowed, and CheckIsItemBeenGeted
/// gives the slot its claimed look once the save marks it claimed. Claim state lives in
/// DataItemCenter, keyed by the cup level id, while the current stars and the press gate come from
/// CupView.instance. Each icon's atlas name maps to one of four serialized atlases.
/// </summary>
public class CupItem : MonoBehaviour {

    /// <summary>
    /// Set by Initialization and only stored and returned within this class.
    /// </summary>
    private int index;

    public CupItemVO[] items;

    public UINum needStarNum;

    public UISprite getItemSprite;//“获得”注释

    public UISprite starSprite;//需要的星星

    //每个奖励物品的配置图集
    public UIAtlas menuCommonAtlas;
    public UIAtlas headIconAtlas;
    public UIAtlas giftAtlas;
    public UIAtlas MenuLevelAtlas;


    /// <summary>
    /// 获取Cup对象的index值
    /// </summary>
    /// <returns>Cup的index</returns>
	public int GetIndex () {
        return index;
	}

    /// <summary>
    /// 设定CupItem的Index值
    /// </summary>
    /// <param name="_value">index的设定值</param>
    public void SetIndex(int _value)
    {
        index = _value;
    }

    public void HaveBeenGetItem()
    {
        // Replaces the star and the requirement number with the claimed marker; nothing here
        // reverses it.
        starSprite.gameObject.SetActive(false);
        needStarNum.gameObject.SetActive(false); 
        getItemSprite.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stays null until Initialization. GetItem refuses while it is null, and
    /// CheckButtonLableForEveryItem reads its id, so that method needs Initialization first.
    /// </summary>
    DataCupLevelVO dataLevelVO =null;
    /// <summary>
    /// cup的初始化
    /// </summary>
    public void Initialization(DataCupLevelVO _dataLevelVO , int _index)
    {
        dataLevelVO = _dataLevelVO;
        SetIndex(_index);// To know the index of Cup

        //cup的礼物的配置
        DataCupLevelItemVO cupItemVO;
        // Only the first items.Length config entries are shown. Example: 5 configured gifts and 3
        // slots fill 3 slots; slots beyond the config keep their earlier active state.
        for (int i = 0;i < dataLevelVO.GetCupItem().Length;i++)
        {
            if(i >= items.Length)//这里主要是容错。为了 防止在策划配置表里配置多,导致报空
            {
                break;
            }

            cupItemVO = dataLevelVO.GetCupItem()[i];
            items[i].SetGiftItem(cupItemVO.count);
            string str = ItemManager.instance.GetItem(cupItemVO.itemId).spriteName;//获取物品对应的图片名字
            GetItemSpriteName( items[i].itemSprite, dataLevelVO.GetCupItem()[i].itemSpriteName,dataLevelVO.GetCupItem()[i].itemSpriteAtlas);
            //调节此cupItem处于显示状态 
            items[i].gameObject.SetActive(true);
        }

        //需要的星星
        needStarNum.SetValue(_dataLevelVO.starCount);
    }


    public bool CheckIsItemBeenGeted(int _cupLevelId)
    {
        // A true result also switches the slot to its claimed look as a side effect.
        if (DataItemCenter.GetCupLevelState(_cupLevelId) == true)
        {
            HaveBeenGetItem();
            return true;
        }                      
        else                   
        {                      
            return false;      
        }                      
    }

    public void SetGetItem(int _cupLevelId)
    {
        DataItemCenter.SetCupLevelState(_cupLevelId);
    }


    /// <summary>
    /// 获取cup的奖励物品
    /// </summary>
    public bool GetItem() 
    {
        // All four conditions must hold: the slot is initialized, the current stars reach the
        // requirement, the level is not yet claimed, and the CupView press gate is open. The
        // claimed check also applies the claimed look when it finds a claim.
        if(dataLevelVO != null && CupView.instance.GetCurStarCount() >= dataLevelVO.starCount && CheckIsItemBeenGeted(dataLevelVO.id) == false && CupView.instance.isButtonCanPress)
        {
            // The claim is saved before any item is added.
            SetGetItem(dataLevelVO.id);

            string info = "恭喜你获得:\n";
            for (int i = 0; i < dataLevelVO.GetCupItem().Length; i++)
            {
                // Items tagged fragment are also recorded as new fragments with their count,
                // before the count is added to the inventory.
                if (DataItemCenter.CheckItemTag(dataLevelVO.GetCupItem()[i].itemId, "fragment"))
                {
                    UILocalData.SetNewFragment(dataLevelVO.GetCupItem()[i].itemId, dataLevelVO.GetCupItem()[i].count);
                }
                DataItemCenter.AddItemCount(dataLevelVO.GetCupItem()[i].itemId, dataLevelVO.GetCupItem()[i].count);
                // Each reward adds one line to the alert text: the item name, ×, and the count.
                info += DataItemCenter.GetItem(dataLevelVO.GetCupItem()[i].itemId).name + "×" + dataLevelVO.GetCupItem()[i].count + "\n";
            }
            Debug.LogError(info);
            UIManager.instance.ShowAlertTip(info);

            // Refreshes the currency shown on LevelView, so LevelView.instance must exist when a
            // claim succeeds.
            LevelView.instance.ShowCurrencyPublic();// 刷新货币显示
            return true;
        }
        else
        {
            UIManager.instance.ShowAlertTip("您当前的星星数不够，请继续收集哟！");
            return false;
        }
    }

    public bool CheckButtonLableForEveryItem()
    {
        return CheckIsItemBeenGeted(dataLevelVO.id);
    }


    /// <summary>
    /// 给 CupCOllection 的奖励物品  赋值spriteName
    /// </summary>
    /// <param name="_uiSprite"></param>
    /// <param name="_spriteName"></param>
    public void GetItemSpriteName(UISprite _uiSprite, string _spriteName,string _atlasName)
    {
        ShowIcon(_uiSprite, _spriteName,_atlasName);
    }

    /// <summary>
    /// 根据图集名显示对应图片
    /// </summary>
    /// <param name="itemSprite">显示物品位置的UI</param>
    private void ShowIcon(UISprite itemSprite, string _spriteName,string _atlasName)
    {
        ShowIconFunc(itemSprite, GetAtlas(_atlasName), _spriteName);
    }

    private UIAtlas GetAtlas(string _atlasName)
    {
        // Matching is exact on the string. Any other name returns null, and the sprite is left
        // with no atlas.
        switch (_atlasName)
        {
            case "MenuCommon":
                return menuCommonAtlas;
            case "headIcon":
                return headIconAtlas;
            case "menuGiftAltas":
                return giftAtlas;
            case "MenuLevelInfo":
                return MenuLevelAtlas;
        }
        return null;
    }
    /// <summary>
    /// ShowIcon下面的一个函数
    /// </summary>
    /// <param name="itemSprite"></param>
    /// <param name="itemAtlas"></param>
    /// <param name="itemSpriteName"></param>
    private void ShowIconFunc(UISprite itemSprite, UIAtlas itemAtlas, string itemSpriteName)
    {
        itemSprite.atlas = itemAtlas;
        itemSprite.spriteName = itemSpriteName;
    }
}
