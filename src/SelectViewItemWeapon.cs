/*
 * One weapon tile in the selection list. initItem stores a DataWeaponVO and sets the icon and
 * frame sprites. sync_button then picks the buy, upgrade, evolve or max label and decides whether
 * a price shows. Choosing a tile, by click or by id, pushes its next-level price, fight values and
 * fragment count to the shared SelectView and clears the tile's red point and new-fragment badge.
 * The badge sums the new counts of every fragment the weapon lists, and those counts are cleared
 * once seen.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectViewItemWeapon : MonoBehaviour {
	public UISprite m_heroSpecies;
	public UISprite m_paySpecies;
	
	/// <summary>
	/// Assigned only in initItem. isOrder, getID, sync_button and the fragment and choose methods
	/// read it, so initItem must run before them.
	/// </summary>
	private DataWeaponVO m_data;
	public List<UISprite> m_heroBackground;
	public List<UISprite> m_skillList;
	public UISprite m_heroName;
		
	public GameObject m_chooseSprite;
	
	public UISprite m_buyAndUpgrade;
	
	public List<UISprite> m_background;
	
	public UISprite m_quality;
	
	public UINum m_pirce;

    public GameObject m_payKind;
	
	public GameObject greenEvoParticle;

    public GameObject redPoint;//精灵点红
    public UILabel fragmentLable;//碎片文本
    public GameObject fragmentObj;

	
	/// <summary>
	/// Maps a skill code to sprites in m_skillList. Code "0" hides slots 0 and 2 and sets only slot
	/// 1; codes "1" to "4" set slots 0 and 1; any other code changes nothing.
	/// </summary>
	private void SetSkill(string i)
	{
		switch(i)
		{
		case "0":
			m_skillList[0].gameObject.SetActive(false);
			m_skillList[2].gameObject.SetActive(false);
			m_skillList[1].spriteName = "wuteji";
			break;
		case "1":
			m_skillList[0].spriteName = "shijian";
			m_skillList[1].spriteName = "game1_0004_-----7";
			break;
		case "2":
			m_skillList[0].spriteName = "jingsu";
			m_skillList[1].spriteName = "game1_0007_-----2";
			break;
		case "3":
			m_skillList[0].spriteName = "nengliang";
			m_skillList[1].spriteName = "game1_0004_-----7";
			break;
		case "4":
			m_skillList[0].spriteName = "shouji";
			m_skillList[1].spriteName = "game1_0006_-----9";
			break;
		default:
			break;
		}
	}
	
	int GetData1()
	{
		return 1;
	}
	
	public bool isOrder(int o)
	{
		return m_data.order == o;
	}

    public int getID()
    {
        return m_data.id;
    }
	
	public void initItem(DataWeaponVO data)
	{
		m_data = data;
		
		m_heroSpecies.spriteName = "sj-weapon-" + m_data.id;

        foreach (UISprite sprite in m_heroBackground)
        {
            sprite.spriteName = "sj-tou-xiang-kuang-" + DataItemCenter.GetItemLevel(m_data.id);
        }

		sync_button();
		
	}

	private void sync_button()
	{
        int curLevel = DataItemCenter.GetItemLevel(m_data.id);
        int curCount = DataItemCenter.GetItemCount(m_data.id);		

		// Level 5 with classLevel 2 is the top state: it shows the max label with no price or pay
		// icon, moved up 15 units.
		if (curLevel == 5 && m_data.classLevel == 2)
		{
			m_buyAndUpgrade.spriteName = "levelMaxWord";
			m_payKind.SetActive(false);
			m_pirce.gameObject.SetActive(false);
			m_buyAndUpgrade.transform.localPosition = new Vector3(0f, 15f, 0f);
            m_buyAndUpgrade.MakePixelPerfect();
		}
		else
		{
            // Levels divisible by 5 show the evolve label, and level 0 also lands here since 0 % 5
            // is 0. Other levels show upgrade when the weapon is owned and buy when it is not.
            if (curLevel % 5 == 0)
            {
                m_buyAndUpgrade.spriteName = "EvolutionGreen";
                m_buyAndUpgrade.MakePixelPerfect();
            }
            else
            {
                m_buyAndUpgrade.spriteName = curCount > 0 ? "upgrade_word" : "goumai";
                m_buyAndUpgrade.MakePixelPerfect();
            }
			
			// An unowned weapon is priced at level 1. An owned one is priced at the next level,
			// capped at 5, so level 2 uses level 3 and level 5 stays at 5.
			DataEquipLevelVO levelVo = GetEquipLevel(curCount == 0 ? 1 : Mathf.Min(5, 1 + curLevel));
			PayConfigItem payConfig = PayConfigManager.getPayConfig(levelVo.price);
			
			if (curCount == 0)
			{
			    // A price shows only for an unowned weapon whose config has priceInMoney 0, with
			    // the label centred. Otherwise the label sits 15 units up and no price shows.
			    if (payConfig.priceInMoney == 0)
				{
			        UpgradeView.sync_showInfo(payConfig, m_paySpecies, m_pirce);
					m_buyAndUpgrade.transform.localPosition = new Vector3(0f, 0f, 0f);
					m_paySpecies.gameObject.SetActive(true);
			        m_pirce.gameObject.SetActive(true);

			    }
			    else
			    {
					m_buyAndUpgrade.transform.localPosition = new Vector3(0f, 15f, 0f);
					m_paySpecies.gameObject.SetActive(false);
			        m_pirce.gameObject.SetActive(false);
			    }
			}
			else
			{
				m_paySpecies.gameObject.SetActive(false);
			    m_pirce.gameObject.SetActive(false);
				m_buyAndUpgrade.transform.localPosition = new Vector3(0f, 15f, 0f);
			}
		}
	}
	
    /// <summary>
    /// Maps levels 1 to 5 to the matching level id field. Any other level leaves the id at 0 for
    /// the lookup.
    /// </summary>
    public DataWeaponLevelVO GetEquipLevel(int level)
    {
        int id = 0;
        switch (level)
        {
            case 1:
                id = m_data.level1Id;
                break;
            case 2:
                id = m_data.level2Id;
                break;
            case 3:
                id = m_data.level3Id;
                break;
            case 4:
                id = m_data.level4Id;
                break;
            case 5:
                id = m_data.level5Id;
                break;
            default:
                break;
        }

        return DataCenter.GetDataWeaponLevel(id);
    }

    #region 碎片
    /// <summary>
    /// Hides both the red point and the fragment badge, so OpenTip and OpenFragment each start with
    /// neither shown.
    /// </summary>
    void SetCurTips()
    {
        if (redPoint.activeSelf)
        {
            redPoint.SetActive(false);
        }
        if (fragmentObj.activeSelf)
        {
            fragmentObj.SetActive(false);
        }
    }

    /// <summary>
    /// 开启点红
    /// </summary>
    public void OpenTip()
    {
        SetCurTips();
        ShowRedPoint(true);
    }
    public void CloseTip()
    {
        ShowRedPoint(false);
    }

    /// <summary>
    /// 设置点红
    /// </summary>
    /// <param name="_isActive"></param>
    private void ShowRedPoint(bool _isActive)
    {
        redPoint.SetActive(_isActive);
    }
    /// <summary>
    /// 开启碎片
    /// </summary>
    public void OpenFragment()
    {
        SetCurTips();
        int count = 0;
        // Adds up the new count of each listed fragment; for example, counts 2 and 0 give a badge
        // of 2.
        for (int i = 0; i < m_data.GetFragments().Length; i++)
        {
            int _id = m_data.GetFragments()[i];
            count += UILocalData.GetNewFragment(_id);
        }
        // When nothing is new, the stored fragment entries are cleared and the badge stays hidden
        // from SetCurTips.
        if (count <= 0)
        {
            for (int i = 0; i < m_data.GetFragments().Length; i++)
            {
                int _id = m_data.GetFragments()[i];
                UILocalData.ClearFragment(_id);
            }
            return;
        }
        fragmentLable.text = count + "";
        ShowFragment(true);
    }
    public void CloseFragment()
    {
        // Stored counts are cleared only while the badge is visible.
        if (!fragmentObj.activeSelf) { return; }
        for (int i = 0; i < m_data.GetFragments().Length; i++)
        {
            int _id = m_data.GetFragments()[i];
            UILocalData.ClearFragment(_id);
        }
        ShowFragment(false);
    }

    private void ShowFragment(bool _isActive)
    {
        fragmentObj.SetActive(_isActive);
    }

    #endregion

    /// <summary>
    /// 在选中的一个
    /// 装备提高按钮刷新数据
    /// </summary>
    /// <param name="bl"></param>
    public void ChooseItem(bool bl)
    {
		if(bl)
		{
            int curLevel = DataItemCenter.GetItemLevel(m_data.id);
            int curCount = DataItemCenter.GetItemCount(m_data.id);
			// Uses the same price rule as sync_button: level 1 when unowned, otherwise the next
			// level capped at 5.
			DataEquipLevelVO levelVo = GetEquipLevel(curCount == 0 ? 1 : Mathf.Min(5, curLevel + 1));
            SelectView.instance.GreenButtonDataRefresh(curLevel, PayConfigManager.getPayConfig(levelVo.price), DataItemCenter.GetItemCount(m_data.id));
			
			greenEvoParticle.SetActive(false);
		    // Level 5 below classLevel 2 can evolve, so the particle shows and SelectView's buy
		    // button takes the evolve sprite.
		    if (curLevel == 5 && m_data.classLevel < 2)
			{
				greenEvoParticle.SetActive(true);
				SelectView.instance.m_BuyGrade.spriteName = "EvolutionGreen";
			}

            //清理点红
            if (m_data.id == UILocalData.curSelectViewIndex[2])
            {
                CloseTip();
                UILocalData.curSelectViewIndex[2] = -1;
            }
            CloseFragment();
            ShowFragmentCount();
            SelectView.instance.ShowFightValue();
		    SelectView.instance.ShowFightForEquip();
		}
    }

    /// <summary>
    /// 对外接口，点击选中该物品
    /// 用于一键装备和选择后自动执行
    /// </summary>
    /// <param name="id"></param>
    public void ChooseItem(int id)
    {
        // Every tile receives the id, but only the matching tile runs the selected path;
        // ChooseItem(false) does nothing.
        bool choose = (id == m_data.id);
        ChooseItem(choose);
    }
	
	public void OnClickChoose()
	{
		// Equips through SelectView first, then centres the list on the weapon SelectView reports
		// as current for its panel index.
		SelectView.EquipChooseItem(m_data.id);

        SelectView.instance.ShowInMiddle(DataCenter.GetDataWeapon(SelectView.instance.GetCurId(SelectView.instance.panelIndex)).order);
		
		SelectView.instance.CheckOneKeyBuy(false);

        //清理点红
        if (m_data.id == UILocalData.curSelectViewIndex[2])
        {
            CloseTip();
            UILocalData.curSelectViewIndex[2] = -1;
        }
        CloseFragment();
        ShowFragmentCount();
		SelectView.instance.ShowFightValue();
	    SelectView.instance.ShowFightForEquip();
	}

    void ShowFragmentCount()
    {
        int fragment_id = DataCenter.GetDataWeapon(m_data.id).GetFragments()[0];
        // When the weapon's first fragment id is 1099, the counter is hidden. Otherwise the
        // counter shows that fragment's sprite and count, for example "×3".
        if (fragment_id == 1099)
        {
            SelectView.instance.fragmentSprite.gameObject.SetActive(false);
            SelectView.instance.fragmentLable.gameObject.SetActive(false);
            return;
        }
        SelectView.instance.fragmentSprite.spriteName = DataItemCenter.GetItem(fragment_id).spriteName;
        SelectView.instance.fragmentLable.text = "×" + DataItemCenter.GetItemCount(fragment_id);
        SelectView.instance.fragmentSprite.gameObject.SetActive(true);
        SelectView.instance.fragmentLable.gameObject.SetActive(true);
    }
	
	public void boardBuy(bool isSucceed)
	{
		if(isSucceed)
		{
			// Sets the count to 1, so curCount > 0 and sync_button treats the weapon as owned,
			// then equips it.
			DataItemCenter.SetItemCount(m_data.id, 1);
			
			SelectView.EquipChooseItem(m_data.id, true);
		}
	}
}
