/*
 * Holds static state handed between screens, plus helpers that fill price widgets and keep
 * per-item counts of unseen fragments in PlayerPrefs. The ShowPayKind overloads choose between a
 * money price shown in a label and an item price shown as an icon plus a number. The four-argument
 * overload decides which to use and hides the unused widgets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面之间共享的本地数据
/// </summary>
public static class UILocalData
{
    /// <summary>
    /// 上次进入的关卡，-999为还没选过关卡
    /// </summary>
    public static int preGuanQia = -999;
    /// <summary>
    /// 进入关卡前该关的星级，用于结算后播放新星动画
    /// </summary>
    public static int preStars;
    /// <summary>
    /// 关卡地图上已播放过星级动画的最远关卡，-1为未播放
    /// </summary>
    public static int levelViewStarId = -1;
    /// <summary>
    /// 本次运行是否还没显示过开始广告
    /// </summary>
    public static bool initTencentAD = true;
    /// <summary>
    /// 是否已登录360
    /// </summary>
    public static bool login360;

    /// <summary>
    /// 选人界面三个页签（角色、滑板、武器）需要点红提示的道具id，-1为没有
    /// </summary>
    public static int[] curSelectViewIndex = { -1, -1, -1 };
    /// <summary>
    /// 选人界面需要点红提示的页签（1角色、2滑板、3武器），-1为没有
    /// </summary>
    public static int[] curSelectViewPanel = { -1, -1, -1 };
    /// <summary>
    /// 选人界面上次打开的页签
    /// </summary>
    public static int lastSelectPanel = 1;

    /// <summary>
    /// 角色、滑板、武器是否需要随机
    /// </summary>
    public static bool randomRole;
    public static bool randomSnowboard;
    public static bool randomWeapon;

    /// <summary>
    /// PVP类型：0金币场，1钻石场
    /// </summary>
    public static int gameType;
    /// <summary>
    /// PVP本局对手
    /// </summary>
    public static List<PvPNpcAttVO> pvpNpcList = new List<PvPNpcAttVO>();
    /// <summary>
    /// PVP排名：[名次, 0]为玩家(-1)或对手序号，[名次, 1]为排名
    /// </summary>
    public static int[,] playerRank = new int[4, 2];

    /// <summary>
    /// 魔能转盘上次抽中的位置，-1为还没抽过
    /// </summary>
    public static int isFirstIntegralLottery = -1;

    /// <summary>
    /// 合成机合成过的道具，用','分隔
    /// </summary>
    public static string synthesisItemList = "";
    /// <summary>
    /// 合成机上次合成的道具
    /// </summary>
    public static int synthesisLastItem;

    /// <summary>
    /// 试玩：是否免费试玩和试玩的道具
    /// </summary>
    public static bool isTryFree;
    public static int TryItemId;

    /// <summary>
    /// 自动转弯推送的选择："真"或"假"
    /// </summary>
    public static string isAutoPush = "";

    /// <summary>
    /// 人民币价格的文字
    /// </summary>
    public static string rmbDscTxt = "{0}元";

    /// <summary>
    /// 未拥有的装备是否显示角标（服务器的选人界面折扣开关）
    /// </summary>
    public static bool isCornerSpriteShow
    {
        // Read from DataItemCenter on every access, with no caching.
        get { return DataItemCenter.GetSelectViewDiscount() == 1; }
    }

    /// <summary>
    /// 服务器开关：不送免费礼包
    /// </summary>
    public static bool SkipGiftFreePayment()
    {
        // A missing parameter reads as 0, which keeps the free gift on.
        return ServerData.GetIntParam("skipGiftFreePayment", 0) == 1;
    }

    /// <summary>
    /// 新获得、还没看过的碎片数
    /// </summary>
    public static int GetNewFragment(int itemId)
    {
        // The key is the prefix plus the id, e.g. "NewFragment12" for item 12; a key never written
        // gives 0.
        return PlayerPrefs.GetInt("NewFragment" + itemId, 0);
    }

    public static void SetNewFragment(int itemId, int count)
    {
        // Adds to the stored count rather than replacing it: 2 stored plus a count of 3 stores 5.
        PlayerPrefs.SetInt("NewFragment" + itemId, GetNewFragment(itemId) + count);
    }

    public static void ClearFragment(int itemId)
    {
        // Writes 0 instead of deleting the key; GetNewFragment reads 0 either way.
        PlayerPrefs.SetInt("NewFragment" + itemId, 0);
    }

    /// <summary>
    /// 按钮旁的人民币说明：money大于0且isShow时显示格式化后的文字，否则隐藏
    /// </summary>
    public static void SetButtonAdvanceTxt(UILabel label, int money, string format = "{0}元", bool isShow = true)
    {
        // A money value of 0 or less hides the label even when isShow is true.
        bool show = isShow && money > 0;
        label.gameObject.SetActive(show);
        if (show)
        {
            // Text is only written when the label is visible, so a hidden label keeps its previous
            // text.
            label.text = string.Format(format, money);
        }
    }

    /// <summary>
    /// 付费按钮的文字：有文本时写文本，有图片时换成该文字的图片
    /// </summary>
    public static void SetPayButton(ButtonType type, UILabel label, UISprite sprite)
    {
        if (label != null)
        {
            // The enum member's name is used both as the text and as the sprite name, so each
            // ButtonType used needs a sprite of the same name.
            label.text = type.ToString();
        }
        if (sprite != null)
        {
            sprite.spriteName = type.ToString();
        }
    }

    /// <summary>
    /// 显示金币、钻石或碎片价格：货币图标和数量
    /// </summary>
    public static void ShowPayKind(PayConfigItem pcf, UISprite kindSprite, UINum num)
    {
        // Coin wins over diamond, and diamond over fragment: coin 0 and diamond 50 gives the
        // diamond icon and 50. With both at 0, the fragment id and priceInFragment are used,
        // whatever their values.
        int itemId = pcf.priceInCoin > 0 ? DataItemID.coin : pcf.priceInDiamond > 0 ? DataItemID.diamond : pcf.buyInFragmentId;
        int price = pcf.priceInCoin > 0 ? pcf.priceInCoin : pcf.priceInDiamond > 0 ? pcf.priceInDiamond : pcf.priceInFragment;
        kindSprite.gameObject.SetActive(true);
        Item item = DataItemCenter.GetItem(itemId);
        // An id with no item leaves the sprite name empty instead of failing.
        kindSprite.spriteName = item != null ? item.spriteName : "";
        num.gameObject.SetActive(true);
        num.SetValue(price);
    }

    /// <summary>
    /// 显示人民币价格：隐藏货币图标和数量，显示格式化后的价格
    /// </summary>
    public static void ShowPayKind(PayConfigItem pcf, UISprite kindSprite, UILabel rmbLabel, string format, UINum num)
    {
        // rmbLabel is shown here, but the three-argument overload never hides it; only the
        // four-argument overload does.
        kindSprite.gameObject.SetActive(false);
        num.gameObject.SetActive(false);
        rmbLabel.gameObject.SetActive(true);
        rmbLabel.text = string.Format(format, pcf.priceInMoney);
    }

    /// <summary>
    /// 显示价格：人民币价格显示在rmbLabel，否则隐藏rmbLabel，显示货币图标和数量
    /// </summary>
    public static void ShowPayKind(PayConfigItem pcf, UISprite kindSprite, UILabel rmbLabel, UINum num)
    {
        if (pcf.priceInMoney > 0)
        {
            // Uses the shared rmbDscTxt, so changing that field changes every price shown this
            // way.
            ShowPayKind(pcf, kindSprite, rmbLabel, rmbDscTxt, num);
        }
        else
        {
            rmbLabel.gameObject.SetActive(false);
            ShowPayKind(pcf, kindSprite, num);
        }
    }

    /// <summary>
    /// 隐藏价格相关的控件
    /// </summary>
    public static void ClosePayKind(params Component[] list)
    {
        foreach (Component c in list)
        {
            // Null entries are skipped, so optional widgets can be passed as they are; calling
            // with no arguments does nothing.
            if (c != null)
            {
                c.gameObject.SetActive(false);
            }
        }
    }
}
