/*
 * Runs the level-end result screen for the phone-money mode. Start reads the phone-money count
 * from item 815, plays the chest intro, stores the score, stars, gold and road rotation index in
 * GameDataManager, and sends the play log. GetPushButtonMessage picks an equipped item to
 * recommend for upgrading and hides the upgrade button when there is none. clickType latches the
 * first button action, and later clicks are ignored until ResetClickType runs. The chest methods
 * delegate animation to a tween and EndVChestItem, and the phone-money section shows and
 * acknowledges the count.
 */
using UnityEngine;

public class GetPhoneMoneyEndView : BaseTweenView
{
    public static GetPhoneMoneyEndView instance;

    public Transform selfTrans;
    public UILabel phoneMoneyLable;
    public string phoneMoneyLableTxt;
    public GameObject upLevelButton;
    /// <summary>
    /// Zero means there is no item to recommend upgrading.
    /// </summary>
    int pushId = 0;
    private int phoneMoneyCount = 0;
    /// <summary>
    /// True only when the weapon is chosen for its classLevel being below 2 rather than its level
    /// being below 5.
    /// </summary>
    public bool isEvoLution = false;
    

    //  宝箱
    public GameObject chestZHE_ZHAO;
    public GameObject chest;
    public TweenPosition chestTWP;
    public EndVChestItem chestItem;

    public GameObject phoneMoneyObj;
    public UILabel phoneMoneyObjLable;

    //  控制点击 防止连续点击
    public GetPhoneMoneyEndClickType clickType = GetPhoneMoneyEndClickType.NONE;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        RefeshPanel();
        ChestStart();
        GameDataManager.setVal(G_DataType.BI_ZHAN, PortMgr.portGame.LevelGetScore());
        GameDataManager.setVal(G_DataType.LEVEL_SCORE, PortMgr.portGame.GetLevelFlags().starCount);
        GameDataManager.setVal(G_DataType.BATTLE_GOLD, PortMgr.portGame.LevelGetGold());
        GameDataManager.setVal(G_DataType.ROTATION_INDEX, DataItemCenter.GetRoadRotationSpeedIndex());
        AldeniaManager.instance.logSender.sendPlayLog(true);
    }

    public void HideView()
    {
        selfTrans.gameObject.SetActive(false);
    }

    public void ShowView()
    {
        GetPushButtonMessage();
        // Once hidden, the upgrade button is never reactivated here, even if a later call finds an
        // item.
        if (pushId == 0)
        {
            upLevelButton.SetActive(false);
        }
        // Activating an inactive object also fires OnEnable, which recomputes pushId a second
        // time.
        selfTrans.gameObject.SetActive(true);
    }

    public void RefeshPanel()
    {
        int _count = DataItemCenter.GetItemCount(815);
        SetPhoneMoneyNumber(_count);
    }

    private void SetPhoneMoneyNumber(int _count)
    {
        phoneMoneyCount = _count;
        // phoneMoneyLableTxt is a format string whose {0} receives the count, so "x{0}" with 12
        // gives "x12".
        string _phoneMoneyLableTxt = string.Format(phoneMoneyLableTxt, _count);
        phoneMoneyLable.text = _phoneMoneyLableTxt == null ? "" : _phoneMoneyLableTxt;
    }

    public void OnClickEnd()
    {
        // The first accepted action locks the others until ResetClickType.
        if (!CheckClickType(GetPhoneMoneyEndClickType.GO_TO_MENU))
            return;
        Loader.GotoMenu();
    }

    public void OnClick_ZhuanPan()
    {
        if (!CheckClickType(GetPhoneMoneyEndClickType.ZHUAN_PAN))
            return;
        HideView();
        UIBigWheelMainPanel.Show(UIBigWheelMainPanel.CompetitionType.HuaFeiSai, 100);
    }

    private void GetPushButtonMessage()
    {
        // Priority is snowboard, then pet, then weapon, each needing count > 0. For example, a
        // snowboard at level 3 wins. With the snowboard at level 5 and the pet at level 2, the pet
        // wins. If both are at 5 and the owned weapon is level 5 with classLevel 1, the weapon
        // wins with isEvoLution set.
        int _snowBoardId = GameDataManager.getVali(G_DataType.SNOWBOARD_ID);
        int _petId = GameDataManager.getVali(G_DataType.PET_ID);
        isEvoLution = false;

        Item _snowBoardItem = DataItemCenter.GetItem(_snowBoardId);
        if (_snowBoardItem.Level < 5 && DataItemCenter.GetItemCount(_snowBoardId) > 0)
        {
            pushId = _snowBoardId;
            return;
        }
        else
        {
            Item _petItem = DataItemCenter.GetItem(_petId);
            if (_petItem.Level < 5 && DataItemCenter.GetItemCount(_petId) > 0)
            {
                pushId = _petId;
                return;
            }
            else
            {
                int _weaponId = GameDataManager.getVali(G_DataType.WEAPON_ID);
                // An unset (0) or unowned weapon leaves nothing to recommend.
                if (_weaponId == 0 || DataItemCenter.GetItemCount(_weaponId) <= 0)
                {
                    pushId = 0;
                }
                else
                {
                    Item _weaponItem = DataItemCenter.GetItem(_weaponId);
                    if (_weaponItem.Level < 5 && DataItemCenter.GetItemCount(_weaponId) > 0)
                    {
                        pushId = _weaponId;
                        return;
                    }
                    else if (DataCenter.GetDataWeapon(_weaponId).classLevel < 2 && DataItemCenter.GetItemCount(_weaponId) > 0)
                    {
                        // Reached only when the weapon's level is 5 or more, so evolution is
                        // suggested instead of a level-up; with classLevel 2 or more, pushId
                        // becomes 0.
                        pushId = _weaponId;
                        isEvoLution = true;
                        return;
                    }
                    else
                        pushId = 0;
                }
            }
        }
    }

    public void OnClickUpLevel()
    {
        if (!CheckClickType(GetPhoneMoneyEndClickType.SHENG_JI))
            return;
        // OneKeyView is opened first, so its instance exists before it is flagged and initialized
        // with pushId; isEvoLution is not passed.
        UIManager.OpenView("OneKeyView", "None");
        OneKeyView.instance.isActiveView = true;
        OneKeyView.instance.initView(pushId, true);
        HideView();
    }

    void OnEnable()
    {
        // Recomputed every time the object becomes active, so the recommendation follows the
        // current equipment.
        GetPushButtonMessage();
        if (pushId == 0)
        {
            upLevelButton.SetActive(false);
        }
    }

    public bool CheckClickType(GetPhoneMoneyEndClickType _clickType)
    {
        // Only the first action since the last reset is accepted and recorded; every other call
        // returns false.
        if (clickType == GetPhoneMoneyEndClickType.NONE)
        {
            clickType = _clickType;
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// The only way to clear the latch; without it every button stays ignored after one click.
    /// </summary>
    public void ResetClickType()
    {
        clickType = GetPhoneMoneyEndClickType.NONE;
    }

    #region ========宝箱========
    /// <summary>
    /// 开始时执行
    /// </summary>
    public void ChestStart()
    {
        // The mask is optional and null-checked, while chest, chestTWP and chestItem are not.
        if (chestZHE_ZHAO != null)
            chestZHE_ZHAO.SetActive(true);
        ShowChest();
        ChestMove();
    }

    /// <summary>
    /// 显示宝箱
    /// </summary>
    private void ShowChest()
    {
        chest.SetActive(true);
    }

    /// <summary>
    /// 开始一连串动画
    /// </summary>
    private void ChestMove()
    {
        // Rewinding before PlayForward makes the tween replay from its start even if it already
        // finished.
        chestTWP.ResetToBeginning();
        chestTWP.PlayForward();
    }

    /// <summary>
    /// 掉落宝箱
    /// </summary>
    public void ChestDown()
    {
        chestItem.SetChestDown();
    }

    /// <summary>
    /// 打开宝箱
    /// </summary>
    public void OpenChest()
    {
        chestItem.PlayOpenChest();
    }

    /// <summary>
    /// 隐藏宝箱
    /// </summary>
    private void HideChest()
    {
        chest.SetActive(false);
    }
    #endregion

    #region ========话费========
    public void ShowPhoneMoneyObj()
    {
        // Shows the count stored by the last RefeshPanel call, which Start runs before anything
        // else.
        phoneMoneyObjLable.text = phoneMoneyCount.ToString();
        phoneMoneyObj.SetActive(true);
    }

    private void HidePhoneMoneyObj()
    {
        phoneMoneyObj.SetActive(false);
    }

    public void OnClickGetPhoneMoney()
    {
        // Only shows an alert; item 815 is left unchanged, and the main panel is shown again.
        string _str = "恭喜获得话费×" + phoneMoneyCount;
        UIManager.ShowAlert(_str);
        HidePhoneMoneyObj();
        selfTrans.gameObject.SetActive(true);
    }
    #endregion
}
