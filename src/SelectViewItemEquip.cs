/*
 * Shows one role or snowboard entry in the selection list. InitData stores the equip data, sets
 * the icon and level frames and picks the button state. Subclasses supply only the tab index, the
 * sprite prefix and the level row lookup. Choosing an entry sends its next-level price to
 * SelectView's green button and clears its tips. The red point and the fragment badge both go
 * through SetCurTips, so opening one hides the other.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 选人界面里的一个角色或滑板：图标、头像框、购买/升级按钮和价格，以及点红和碎片提示
/// （武器用SelectViewItemWeapon）
/// </summary>
public abstract class SelectViewItemEquip : MonoBehaviour
{
    public UISprite m_heroSpecies;
    public UISprite m_paySpecies;
    public List<UISprite> m_heroBackground;
    public GameObject m_chooseSprite;
    public UISprite m_buyAndUpgrade;
    public UINum m_pirce;

    public GameObject redPoint;//精灵点红
    public UILabel fragmentLable;//碎片文本
    public GameObject fragmentObj;

    /// <summary>
    /// Set by InitData; every other member reads it, so InitData must run first.
    /// </summary>
    protected DataEquipVO m_data;

    /// <summary>
    /// 在UILocalData.curSelectViewIndex中的页签下标
    /// </summary>
    protected abstract int TabIndex { get; }
    protected abstract string SpritePrefix { get; }
    protected abstract DataEquipLevelVO GetEquipLevel(int level);

    public bool isOrder(int o)
    {
        return m_data.order == o;
    }

    protected void InitData(DataEquipVO data)
    {
        m_data = data;
        m_heroSpecies.spriteName = SpritePrefix + m_data.id;
        foreach (UISprite sprite in m_heroBackground)
        {
            // The frame sprite follows the item's level; for example, level 3 gives
            // "sj-tou-xiang-kuang-3".
            sprite.spriteName = "sj-tou-xiang-kuang-" + DataItemCenter.GetItemLevel(m_data.id);
        }
        sync_button();
    }

    /// <summary>
    /// 未拥有显示购买和价格，已拥有显示升级，满级显示满级
    /// </summary>
    private void sync_button()
    {
        int curLevel = DataItemCenter.GetItemLevel(m_data.id);
        int curCount = DataItemCenter.GetItemCount(m_data.id);
        // An item that is owned and at level 5 or above counts as maxed, and no price is shown.
        if (curCount > 0 && curLevel >= 5)
        {
            m_buyAndUpgrade.spriteName = "levelMaxWord";
            m_paySpecies.gameObject.SetActive(false);
            m_pirce.gameObject.SetActive(false);
            return;
        }
        m_buyAndUpgrade.spriteName = curCount > 0 ? "upgrade_word" : "goumai";
        // An unowned item prices its level 1 row; an owned item prices its next level, so level 2
        // looks up level 3.
        PayConfigItem payConfig = PayConfigManager.getPayConfig(GetEquipLevel(curCount == 0 ? 1 : curLevel + 1).price);
        // A price shows only for an unowned item whose row is not priced in money. An owned item,
        // or a money price, hides it.
        bool showPrice = curCount == 0 && payConfig.priceInMoney == 0;
        if (showPrice)
        {
            UILocalData.ShowPayKind(payConfig, m_paySpecies, m_pirce);
        }
        m_paySpecies.gameObject.SetActive(showPrice);
        m_pirce.gameObject.SetActive(showPrice);
    }

    public void OpenTip()
    {
        SetCurTips();
        redPoint.SetActive(true);
    }

    public void CloseTip()
    {
        redPoint.SetActive(false);
    }

    public void OpenFragment()
    {
        SetCurTips();
        int count = 0;
        // Sums the new-fragment counts of all of the item's fragments. With a total of zero the
        // badge stays hidden, since SetCurTips already hid it.
        foreach (int id in m_data.GetFragments())
        {
            count += UILocalData.GetNewFragment(id);
        }
        if (count <= 0)
        {
            return;
        }
        fragmentLable.text = count + "";
        fragmentObj.SetActive(true);
    }

    private void CloseFragment()
    {
        // Fragment counts are cleared only when the badge was showing.
        if (!fragmentObj.activeSelf) { return; }
        foreach (int id in m_data.GetFragments())
        {
            UILocalData.ClearFragment(id);
        }
        fragmentObj.SetActive(false);
    }

    private void SetCurTips()
    {
        redPoint.SetActive(false);
        fragmentObj.SetActive(false);
    }

    /// <summary>
    /// 选中时刷新右下角按钮，清掉点红和碎片提示
    /// </summary>
    public void ChooseItem(bool bl)
    {
        m_chooseSprite.SetActive(bl);
        if (!bl)
        {
            return;
        }
        int curLevel = DataItemCenter.GetItemLevel(m_data.id);
        int curCount = DataItemCenter.GetItemCount(m_data.id);
        // Clamped so a maxed item at level 5 asks for the level 5 row rather than level 6.
        DataEquipLevelVO levelVo = GetEquipLevel(curCount == 0 ? 1 : Mathf.Min(5, curLevel + 1));
        SelectView.instance.GreenButtonDataRefresh(curLevel, PayConfigManager.getPayConfig(levelVo.price), curCount);
        ClearTips();
        SelectView.instance.ShowFightValue();
        SelectView.instance.ShowFightForEquip();
    }

    /// <summary>
    /// 点击选中并装备
    /// </summary>
    public void OnClickChoose()
    {
        SelectView.EquipChooseItem(m_data.id);
        SelectView.instance.ShowInMiddle(m_data.order);
        SelectView.instance.CheckOneKeyBuy(false);
        ClearTips();
        SelectView.instance.ShowFightValue();
        SelectView.instance.ShowFightForEquip();
    }

    private void ClearTips()
    {
        // Only the entry matching the tab's stored index clears its red point. Resetting the index
        // to -1 stops any entry from matching it again.
        if (m_data.id == UILocalData.curSelectViewIndex[TabIndex])
        {
            CloseTip();
            UILocalData.curSelectViewIndex[TabIndex] = -1;
        }
        CloseFragment();
    }
}

/// <summary>
/// 选人界面里的一个角色
/// </summary>
public class SelectViewItemHero : SelectViewItemEquip
{
    /// <summary>
    /// Tab 0 in UILocalData.curSelectViewIndex; snowboards use tab 1.
    /// </summary>
    protected override int TabIndex { get { return 0; } }
    protected override string SpritePrefix { get { return "sj-role-"; } }

    public void initItem(DataRoleVO data)
    {
        InitData(data);
    }

    protected override DataEquipLevelVO GetEquipLevel(int level)
    {
        return DataCenter.GetDataRoleLevel(m_data.id, level);
    }
}

/// <summary>
/// 选人界面里的一个滑板
/// </summary>
public class SelectViewItemBoard : SelectViewItemEquip
{
    protected override int TabIndex { get { return 1; } }
    protected override string SpritePrefix { get { return "sj-board-"; } }

    public void initItem(DataSnowboardVO data)
    {
        InitData(data);
    }

    protected override DataEquipLevelVO GetEquipLevel(int level)
    {
        return DataCenter.GetDataSnowboardLevel(m_data.id, level);
    }
}
