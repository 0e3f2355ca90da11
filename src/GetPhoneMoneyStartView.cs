/*
 * Drives the entry screen for the phone-money activity. Start zeroes item 815, so each session
 * begins with no phone money. The start button resolves pending random selections, sets the
 * current level to the first activity level as a Prop game, sets ACTIVITY_TYPE to 1 and loads the
 * game. Back hands control to ActiveEnterView or LevelView and clears its click latch. The upgrade
 * recommendation and click latch work the same way as in GetPhoneMoneyEndView.
 */
using UnityEngine;

public class GetPhoneMoneyStartView : BaseTweenView
{
    public static GetPhoneMoneyStartView instance;

    public Transform selfTrans; 
    /// <summary>
    /// Zero means no item is recommended for upgrading.
    /// </summary>
    int pushId = 0;
    /// <summary>
    /// True only when the weapon is chosen for evolution (classLevel below 2) rather than for a
    /// level-up.
    /// </summary>
    public bool isEvoLution = false;
    public GameObject upLevelButton;
    public GetPhoneMoneyStartClickType clickType = GetPhoneMoneyStartClickType.NONE;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Clears the phone money from any earlier run; GetPhoneMoneyEndView later reads item 815.
        DataItemCenter.SetItemCount(815, 0);
    }

    public void HideView()
    {
        selfTrans.gameObject.SetActive(false);
    }

    public void ShowView()
    {
        GetPushButtonMessage();
        if (pushId == 0)
        {
            upLevelButton.SetActive(false);
        }
        selfTrans.gameObject.SetActive(true);
    }

    public void OnClickLevelInPhoneMoneyGame()
    {
        if (!CheckClickType(GetPhoneMoneyStartClickType.INGAME))
            return;
        PortMgr.portSound.PlayGui(SndIdMenu.OBLIGATE_CLICK);
        // Each random flag is consumed: it is cleared and then its random selection runs once.
        if (UILocalData.randomRole)
        {
            UILocalData.randomRole = false;
            PortMgr.portGame.SelectPlayer(true);
        }
        if (UILocalData.randomSnowboard)
        {
            UILocalData.randomSnowboard = false;
            PortMgr.portGame.SelectSnowboard(true);
        }
        if (UILocalData.randomWeapon)
        {
            UILocalData.randomWeapon = false;
            PortMgr.portGame.SelectWeapon(true);
        }

        // Uses the first entry of dataLevelActivityList as the activity level.
        PortMgr.portGame.SetCurrLevel(LevelGameType.Prop, DataCenter.dataLevelActivityList[0].levelId);

        // Set before Loader.GotoGame so the flag is in place when the game scene loads.
        GameDataManager.setVal(G_DataType.ACTIVITY_TYPE, 1);
        Loader.GotoGame();
    }

    private void CheckItem(int _itemId)
    {
        // Result 0, meaning no matching tag, selects nothing.
        switch (CheckItemFunc(_itemId))
        {
            case 1:
                PortMgr.portGame.SelectPlayer(true);
                break;
            case 2:
                PortMgr.portGame.SelectSnowboard(true);
                break;
            case 3:
                PortMgr.portGame.SelectWeapon(true);
                break;
        }
    } 

    private int CheckItemFunc(int _itemId)
    {
        // Tags are tested in order avatar, snowboard, weapon; an item carrying several tags gets
        // the first match.
        if (DataItemCenter.CheckItemTag(_itemId, "avatar"))
        {
            return 1;
        }
        else if (DataItemCenter.CheckItemTag(_itemId, "snowboard"))
        {
            return 2;
        }
        else if (DataItemCenter.CheckItemTag(_itemId, "weapon"))
        {
            return 3;
        }
        else return 0;
    }

    public void OnClickEnd()
    {
        if (!CheckClickType(GetPhoneMoneyStartClickType.BACK))
            return;
        // ActiveEnterView takes precedence; if neither view exists, nothing is reset, but this
        // view still closes.
        if (ActiveEnterView.instance != null)
        {
            ActiveEnterView.instance.clickType = ActiveEnterViewClickType.NONE;
            ActiveEnterView.instance.ShowView();
        }
        else if(LevelView.instance != null)
        {
            // Only clears LevelView's latch; unlike the ActiveEnterView branch, no ShowView is
            // called.
            LevelView.instance.ClickType = LevelViewClickType.None;
        }

        UIManager.CloseView("GetPhoneMoneyStartView");
    }

    public void OnClick_ZhuanPan()
    {
        if (!CheckClickType(GetPhoneMoneyStartClickType.ZHUAN_PAN))
            return;
        HideView();
        UIBigWheelMainPanel.Show(UIBigWheelMainPanel.CompetitionType.HuaFeiSai, 100);
    }

    private void GetPushButtonMessage()
    {
        // Priority is snowboard, then pet, then weapon. Each candidate must have count > 0.
        // Snowboard and pet need a level below 5. The weapon is chosen for a level below 5, or
        // otherwise for evolution when classLevel is below 2.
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
                        // flagged.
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
        if (!CheckClickType(GetPhoneMoneyStartClickType.SHENG_JI))
            return;
        // OneKeyView is opened before its instance is flagged and initialized with pushId; this
        // view is then hidden.
        UIManager.OpenView("OneKeyView", "None");
        OneKeyView.instance.isActiveView = true;
        OneKeyView.instance.initView(pushId, true);
        HideView();
    }

    void OnEnable()
    {
        // Recomputed on each activation, so the upgrade button reflects the current equipment.
        GetPushButtonMessage();
        if (pushId == 0)
        {
            upLevelButton.SetActive(false);
        }
    }

    public bool CheckClickType(GetPhoneMoneyStartClickType _clickType)
    {
        // Only the first action since the last reset is accepted and recorded; every other call
        // returns false.
        if (clickType == GetPhoneMoneyStartClickType.NONE)
        {
            clickType = _clickType;
            return true;
        }
        else
            return false;
    }

    public void ResetClickType()
    {
        // The only way to unlock the buttons again after an accepted click.
        clickType = GetPhoneMoneyStartClickType.NONE;
    }
}
