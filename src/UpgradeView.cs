/*
 * Shows one role, snowboard or weapon at its current level and, below level 5, the next level's
 * attribute and price. initPanel must be called first, since it stores the tab and item id that
 * Refresh and OnClickUpgrade use. An upgrade goes through SDKBuy with the next level's price id.
 * OnUpgrade then clears the busy flag and, on success, plays the effect and redraws from the new
 * level.
 */
using UnityEngine;

/// <summary>
/// 升级界面：显示角色、滑板或武器当前等级和下一级的属性，按下一级的价格购买升级
/// </summary>
public class UpgradeView : BaseTweenView
{
    public static UpgradeView instance;

    public UILabel itemName;
    public UILabel curLevelLabel;
    public UILabel nextLevelLabel;
    public UILabel curAttLabel;
    public UILabel nextAttLabel;
    public UISprite paySprite;
    public UINum priceNum;
    public GameObject upgradeButton;
    /// <summary>
    /// Busy flag: it is true while a purchase waits for its callback, so further upgrade clicks are
    /// ignored.
    /// </summary>
    public bool isBackClick = false;

    private int panelIndex;
    private int itemId;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// panel: 1角色 2滑板 3武器
    /// </summary>
    public void initPanel(int panel, int id)
    {
        panelIndex = panel;
        itemId = id;
        isBackClick = false;
        Refresh();
        ShowTweenInvoke();
    }

    private void Refresh()
    {
        int level = DataItemCenter.GetItemLevel(itemId);
        itemName.text = DataItemCenter.GetItem(itemId).name;
        curLevelLabel.text = "Lv." + level;
        // Role, snowboard and weapon level data all come back as DataEquipLevelVO, so one code
        // path reads the name, short value and price for every tab.
        DataEquipLevelVO curVo = GetLevel(panelIndex, itemId, level);
        curAttLabel.text = curVo.viewAtt1Name + curVo.viewAtt1CountShort;
        // 5 is the top level; at 5, the button and every next-level widget are hidden.
        bool isMax = level >= 5;
        upgradeButton.SetActive(!isMax);
        nextLevelLabel.gameObject.SetActive(!isMax);
        nextAttLabel.gameObject.SetActive(!isMax);
        priceNum.gameObject.SetActive(!isMax);
        paySprite.gameObject.SetActive(!isMax);
        if (!isMax)
        {
            DataEquipLevelVO nextVo = GetLevel(panelIndex, itemId, level + 1);
            nextLevelLabel.text = "Lv." + (level + 1);
            nextAttLabel.text = nextVo.viewAtt1Name + nextVo.viewAtt1CountShort;
            PayConfigItem pcf = PayConfigManager.getPayConfig(nextVo.price);
            if (pcf.priceInMoney > 0)
            {
                UILocalData.ShowPayKind(pcf, paySprite, nextAttLabel, UILocalData.rmbDscTxt, priceNum);
            }
            else
            {
                // Coin, diamond or fragment prices show as a currency icon plus a number.
                sync_showInfo(pcf, paySprite, priceNum);
            }
        }
    }

    public void OnClickUpgrade()
    {
        if (isBackClick) return;
        int level = DataItemCenter.GetItemLevel(itemId);
        if (level >= 5) return;
        isBackClick = true;
        // The level passed is the target level, and the price id comes from that level's data,
        // e.g. level 2 buys level 3 at level 3's price.
        SDKBuy.instance.ItemBuy(itemId, level + 1, GetLevel(panelIndex, itemId, level + 1).price, UpgradeType.ONE_KEY_UPGRADE, OnUpgrade, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
    }

    private void OnUpgrade(bool isSucceed)
    {
        // Cleared whatever the result, so a failed purchase can be tried again.
        isBackClick = false;
        if (isSucceed)
        {
            UpgradeParticle.instance.ShowParticle();
            UIManager.instance.ShowAlertTip("升级成功");
            // Refresh re-reads the level, so the screen moves on to the new level and, at 5, hides
            // the upgrade controls.
            Refresh();
        }
    }

    public void OnClickClose()
    {
        UIManager.CloseView("UpgradeView");
        // 选人界面的隐藏动画还没播完时先关掉它，否则动画结束会关掉重新打开的选人界面
        UIManager.CloseView("SelectView");
        UIManager.OpenView("SelectView", "UpgradeView");
    }

    protected override void OnBack()
    {
        OnClickClose();
    }

    private static DataEquipLevelVO GetLevel(int panel, int id, int level)
    {
        // Any value other than 1 or 2 reads weapon data, e.g. 0 or 4.
        switch (panel)
        {
            case 1: return GetRoleLevel(id, level);
            case 2: return GetSnowLevel(id, level);
            default: return GetWeaponLevel(id, level);
        }
    }

    public static DataRoleLevelVO GetRoleLevel(int id, int level)
    {
        return DataCenter.GetDataRoleLevel(id, level);
    }

    public static DataSnowboardLevelVO GetSnowLevel(int id, int level)
    {
        return DataCenter.GetDataSnowboardLevel(id, level);
    }

    public static DataWeaponLevelVO GetWeaponLevel(int id, int level)
    {
        return DataCenter.GetDataWeaponLevel(id, level);
    }

    /// <summary>
    /// 显示金币、钻石或碎片价格
    /// </summary>
    public static void sync_showInfo(PayConfigItem pcf, UISprite paySprite, UINum priceNum)
    {
        UILocalData.ShowPayKind(pcf, paySprite, priceNum);
    }
}
