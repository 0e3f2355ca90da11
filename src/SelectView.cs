/*
 * Drives the equipment selection screen, which has three tabs numbered 1 to 3 for role, snowboard
 * and weapon. Switching tabs rebuilds a horizontal carousel of item cells, centres the selected
 * item, places the dot indicator and tells the game scene which model or animation to show.
 * Choosing an item goes through EquipChooseItem, which saves its id into the matching P_*_ID slot;
 * GetCurId, the start checks and the fight-value sums read that slot back. One clickType lock
 * serializes the handlers that open other views or start purchases, and the purchase callbacks
 * release it. Update turns one-finger horizontal swipes into left and right steps. After a delay
 * it also offers a one-key bundle of the role, board and weapon linked to the current item; when
 * the bundle is bought, copies of its icons fly to the other tabs.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 选择界面，UI超级复杂
/// </summary>
public class SelectView : BaseTweenView
{
    /// <summary>
    /// Set in Awake. The static EquipChooseItem methods reach the live screen through this field,
    /// so the most recently awakened instance receives those calls.
    /// </summary>
    public static SelectView instance;
    /// <summary>
    /// Indexed by tab number minus one. SetSelectTab turns on the highlighted object of the active
    /// tab and the plain button of each other tab.
    /// </summary>
    public GameObject[] selectTabSelectList;
    public GameObject[] selectTabBtnList;
    // 三个页面一件购买的图片
    public UISprite[] oneKeyActiveSprite;
    // 三个页面一件购买图片的位置
    public Vector3[] oneKeyActiveLocalPoses;

    /// <summary>
    /// Parent of the carousel cells. A cell's local x is its slot number times itemWidth inside
    /// this object.
    /// </summary>
    public GameObject scrollView;

    /// <summary>
    /// One cell prefab per tab. Each instance is named with its item's order, which ShowInMiddle
    /// parses back into a number.
    /// </summary>
    public GameObject selectItemHeroPrefab;
    public GameObject selectItemBoardPrefab;
    public GameObject selectItemWeaponPrefab;

    public UINum money;
    public UINum diamond;

    public string[] levelRoleWord;
    public string[] levelSkiBoardWord;
    public float scaleBig;
    /// <summary>
    /// Action lock shared by the click handlers and Update. None means free, and any other value
    /// blocks new actions and pauses the swipe handling.
    /// </summary>
    public SelectViewClickType clickType = SelectViewClickType.None;
    public float itemHeight = 160;
    /// <summary>
    /// Horizontal spacing between carousel slots. The ShowLite methods place new cells at order
    /// times this width, and ShowInMiddle uses it to compute tween targets.
    /// </summary>
    public float itemWidth = 110;
    /// <summary>
    /// Cells of the current tab, kept in data order. ClearListItem empties it on each valid tab
    /// switch, and the arrow handlers and ShowInMiddle search it for a given order or name.
    /// </summary>
    public List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// Current tab: 1 for role, 2 for snowboard, 3 for weapon. It chooses the branch in the
    /// switches below and the saved slot that EquipChooseItem writes.
    /// </summary>
    [HideInInspector]
    public int panelIndex = 1;

    /// <summary>
    /// 开始游戏按钮的索引
    /// 0 => 正常
    /// 1 => 活动按钮
    /// </summary>
    public int startButtonIndex = 0;
    /// <summary>
    /// The tab shown before the latest OnClickSelectTab call. It is read only to choose the scene
    /// transition.
    /// </summary>
    private int prepanelIndex = 0;
    // 信息是否在直接游戏时发送
    public bool isForceInGame = false;

    /// <summary>
    /// 选择过的索引
    /// </summary>
    [HideInInspector]
    public int preInd = -1;
    /// <summary>
    /// 选择过的面板
    /// </summary>
    [HideInInspector]
    public int prePanel = -1;

    // 当前的选中对象id
    public int m_indexID;

    // 圆点选择组件列表
    public List<GameObject> m_choosePointBackgoundList;
    // 圆点选择组件选中的位置
    public GameObject m_choosePoint;
    /// <summary>
    /// Target position of the selection dot. ShowChooseButton sets it, and OnUpdate copies it to
    /// the dot each frame, so the dot keeps its last place when ShowChooseButton returns early.
    /// </summary>
    private Vector3 m_choosePointPosition;
    // 选择界面左侧的显示区
    public SelectShowItem selectShowItem;

    // 左侧要购买物品等级显示
    public UISprite m_GradeNum;
    // 左侧购买按钮
    public UISprite m_BuyGrade;
    // 左侧购买按钮上的金钱图标
    public UISprite m_CoinAndDiamond;
    // 左侧购买按钮上的金钱数字
    public UINum m_CoinAndDiamondNum;

    public UISprite fragmentSprite;
    public UILabel fragmentLable;

    /// <summary>
    /// 正确RMB充值显示
    /// </summary>
    public UILabel rmbLable;
    /// <summary>
    /// 购买RMB充值显示
    /// </summary>
    public UILabel buyRmbLable;

    /// <summary>
    /// Board id most recently chosen through EquipChooseItem on tab 2.
    /// </summary>
    public int chooseSnowBoardId = 0;

    /// <summary>
    /// 绿色按钮的等级
    /// </summary>
    private int greenButtonLevel;
    /// <summary>
    /// 绿色按钮显示的PayConfig
    /// </summary>
    private PayConfigItem greenButtonPcf;
    /// <summary>
    /// 拥有此物品的数量
    /// </summary>
    private int greenItemCount;

    private float maxMove;

    /// <summary>
    /// 一屏显示的物品数
    /// </summary>
    public int showNum = 5;

    /// <summary>
    /// Scale of ordinary and newly created cells. ShowInMiddle tweens the centred cell to
    /// bigCoefficient and all the others back to this value.
    /// </summary>
    public float smallCoefficient = 0.6f;
    public float bigCoefficient = 0.8f;

    /// <summary>
    /// Length in seconds of the scale and position tweens that ShowInMiddle starts for each cell.
    /// </summary>
    public float duration = 0.3f;

    /// <summary>
    /// Extra outward shift, in local units, applied only to the two cells directly beside the
    /// centred one.
    /// </summary>
    public float adustCoefficient = 10;

    /// <summary>
    /// Length of the bar along which DoShowStick spaces its divider lines.
    /// </summary>
    public float barMaxLength = 1;

    public float minMove;

    public SpringPanel m_springPanel;

    private UpgradeItem curUpgradeItem;

    [HideInInspector]
    public List<GameObject> separateLineList = new List<GameObject>();

    public GameObject separateLinePrefab;


    // 一件购买按钮
    public GameObject oneKeyActiveButton;
    // 一件购买的特效
    public GameObject OneKeyBuyParticle;
    /// <summary>
    /// Shows the price text for the bundle offered by the one-key button. CheckOneKeyBuy fills it
    /// from the role's gift tag.
    /// </summary>
    public UILabel oneKeyBuyLable;
    // 一键购买掉落的图片的父物体
    public Transform allKeyInstantiateParent;
    // 一件购买掉落sprite后的位置
    public Vector3[] allKeySpriteEndPosition;

    /// <summary>
    /// Tab buttons, indexed by tab number minus one. They carry the red-point tip and the fragment
    /// marker, and they are the landing targets of the flying bundle icons.
    /// </summary>
    public IndexData[] chooseButton;

    /// <summary>
    /// Curve and duration for the flight of the bought-item copies toward the other tabs in
    /// SetAllKeySpriteMove.
    /// </summary>
    public AnimationCurve animationCurve;
    public float moveDuation;
    //UI调整变量
    public GameObject startGameButton;
    /// <summary>
    /// Hidden or shown only by CheckAllPeoplePlayButton, which Start calls once.
    /// </summary>
    public GameObject allPeoplePlayButton;

    //战斗力数值
    public UINum fightValueNum;
    //右上角战斗力显示
    public TweenPosition fightTWP;
    /// <summary>
    /// ShowFightValue restarts the position and alpha tweens together each time it runs.
    /// </summary>
    public TweenAlpha fightTWA;
    //装备升级界面战斗力显示
    public UILabel equipFightLable;
    /// <summary>
    /// ShowFightForEquip restarts the equip-view position and alpha tweens together after it sets
    /// the label.
    /// </summary>
    public TweenPosition equipFightTWP;
    public TweenAlpha equipFightTWA;

    /// <summary>
    /// Static, so its value outlives any single instance of this screen. While it is false,
    /// OnClickSelectTab ignores tab changes.
    /// </summary>
    public static bool isChangeClickable = true;

    /// <summary>
    /// Selects which saved item the FindPersonal methods read. The values 1 to 3 line up with the
    /// tab numbers.
    /// </summary>
    private enum personalId
    {
        NONE = 0,
        ROLE = 1,
        SNOWBOARD = 2,
        WEAPON = 3,
    }

    #region view
    /// <summary>
    /// Opens the shop over this screen with the one-key particle hidden. The Diamond lock is still
    /// set when this method returns.
    /// </summary>
    public void OnClickOpenShop()
    {
        // One action at a time: any other pending click type blocks opening the shop.
        if (clickType != SelectViewClickType.None) return;
        clickType = SelectViewClickType.Diamond;
        OneKeyBuyParticle.SetActive(false);
        UIManager.OpenView("ShopView", "SelectView");
    }

    /// <summary>
    /// Assigns the static instance during Awake, before any Start in the scene runs.
    /// </summary>
    void Awake()
    {
        instance = this;
        // Paired with removal in OnDestroy, so the static dispatcher never calls a destroyed view.
        GameEventDispatcher.addListener("ItemCountChangeEvent", sync_coinAndDiamond);
    }

    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", sync_coinAndDiamond);
    }

    /// <summary>
    /// Returns the saved id for tab 1, 2 or 3, and -1 for any other value. Only the weapon slot has
    /// a fallback when nothing is stored.
    /// </summary>
    public int GetCurId(int type)
    {
        switch (type)
        {
            case 1:
                return GameDataManager.getVali(G_DataType.P_PLAYER_ID, false);
            case 2:
                return GameDataManager.getVali(G_DataType.P_BOARD_ID, false);
            case 3:
                // An id of 0 means no weapon is stored. The scan looks only at the leading entries
                // whose weaponBase is 1100 and stops at the first other base. The last owned one
                // wins; if none is owned, the result is 1100.
                int id = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
                if (id == 0)
                {
                    var weapons = DataCenter.dataWeaponList.ToArray();
                    for (int i = 0; i < weapons.Length; i++)
                    {
                        if (weapons[i].weaponBase == 1100)
                        {
                            if (DataItemCenter.GetItemCount(weapons[i].id) > 0)
                            {
                                id = weapons[i].id;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (id == 0)
                        id = 1100;
                }
                return id;
        }
        return -1;
    }
    /// <summary>
    /// The base view's back action goes through the same locked path as the on-screen back button.
    /// </summary>
    protected override void OnBack()
    {
        OnClickBack();
    }

    /// <summary>
    /// Level of the saved item for tab 1 to 3. An unset weapon slot reads the level of 1100
    /// directly, without the owned-weapon scan that GetCurId does. Any other type pauses the editor
    /// with Debug.Break and returns -1.
    /// </summary>
    public int GetCurLevel(int type)
    {
        switch (type)
        {
            case 1:
                return DataItemCenter.GetItemLevel(GameDataManager.getVali(G_DataType.P_PLAYER_ID, false));
            case 2:
                return DataItemCenter.GetItemLevel(GameDataManager.getVali(G_DataType.P_BOARD_ID, false));
            case 3:
                int id = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
                if (id == 0)
                    id = 1100;
                return DataItemCenter.GetItemLevel(id);
        }
        Debug.Break();
        return -1;
    }
    /// <summary>
    /// Owned count of the saved item. A count of 0 means the item is not owned, and onClickupdate
    /// uses that to choose buying over upgrading.
    /// </summary>
    public int GetCurCount(int type)
    {
        switch (type)
        {
            case 1:
                return DataItemCenter.GetItemCount(GameDataManager.getVali(G_DataType.P_PLAYER_ID, false));
            case 2:
                return DataItemCenter.GetItemCount(GameDataManager.getVali(G_DataType.P_BOARD_ID, false));
            case 3:
                int id = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
                if (id == 0)
                    id = 1100;
                return DataItemCenter.GetItemCount(id);
        }
        return -1;
    }

    /// <summary>
    /// Order matters here. The saved tab is read, the game side may override it, m_indexID is
    /// derived from the result, and then OnClickSelectTab builds that tab. The three random* flags
    /// are cleared each time the screen starts.
    /// </summary>
    private void Start()
    {
        ShowTweenInvoke();
        panelIndex = UILocalData.lastSelectPanel;
        UILocalData.randomRole = false;
        UILocalData.randomSnowboard = false;
        UILocalData.randomWeapon = false;
        // An auto-tab of 1-3 from the game side overrides the last saved tab, and 0 keeps it.
        switch (PortMgr.portGame.MenuGetAutoTab())
        {
            case 0:
                break;
            case 1:
                panelIndex = 1;
                break;
            case 2:
                panelIndex = 2;
                break;
            case 3:
                panelIndex = 3;
                break;
        }
        // Red points from an earlier bundle purchase are restored on the tab buttons before any
        // tab is built.
        InitRedPoint();
        // Taken from the saved slot, so the carousel opens on the stored item.
        m_indexID = GetCurId(panelIndex);
        // An ongoing trial reopens its panel when this screen starts.
        if (TrySystem.instance.ContinueTry())
        {
            UIManager.OpenView("TryAdvanceView", "None");
        }
        // 宝箱的最后一级按钮
        for (int i = 0; i < chooseButton.Length; i++)
        {
            chooseButton[i].OpenFragment(i);
        }
        // Builds the list and dot for the starting tab. It returns without building anything if
        // isChangeClickable is false at this moment.
        OnClickSelectTab(panelIndex);
        CheckAllPeoplePlayButton();
        // Shows the balances at once instead of waiting for the first OnUpdate or
        // ItemCountChangeEvent.
        sync_coinAndDiamond();
    }

    /// <summary>
    /// The signature fits the event dispatcher's callback, so the method can be registered
    /// directly. Both arguments are ignored, and the two balances are read fresh.
    /// </summary>
    public void sync_coinAndDiamond(object sender = null, GameEvent evt = null)
    {
        money.SetValue(DataItemCenter.GetItemCount(DataItemID.coin));
        diamond.SetValue(DataItemCenter.GetItemCount(DataItemID.diamond));
    }


    /// <summary>
    /// Maps quality 0-4 to sprite names; anything else gives an empty name.
    /// </summary>
    public static string qualityToString(int i)
    {
        switch (i)
        {
            case 0:
                return "sj-D";
            case 1:
                return "sj-C";
            case 2:
                return "sj-B";
            case 3:
                return "sj-A";
            case 4:
                return "sj-S";
            default:
                return "";
        }
    }
    #endregion
    #region animation
    protected override void OnUpdate()
    {
        base.OnUpdate();
        // 白色的圆圈移动
        m_choosePoint.transform.localPosition = m_choosePointPosition;
        // Balances are refreshed every frame as well as on ItemCountChangeEvent.
        sync_coinAndDiamond();
    }
    protected override void ShowTweenStart()
    {
        base.ShowTweenStart();
    }
    protected override void ShowTweenEnd()
    {
        base.ShowTweenEnd();
    }
    #endregion
    #region logic

    /// <summary>
    /// Starts the hide tween and closes the view in the same call. When the tween ends,
    /// HideTweenEnd requests the close again.
    /// </summary>
    public void OnClickBack()
    {
        if (clickType != SelectViewClickType.None) return;
        clickType = SelectViewClickType.Back;
        PortMgr.portGame.BackMenu();
        HideTween();
        // The Back lock is not cleared in this class after closing.
        UIManager.CloseView("SelectView");
    }

    /// <summary>
    /// Sets startButtonIndex to 0 for the normal entry. It then checks that the saved role, board
    /// and optional weapon are owned before opening the level list.
    /// </summary>
    public void OnClickStart()
    {
        if (clickType != SelectViewClickType.None) return;
        clickType = SelectViewClickType.Start;
        startButtonIndex = 0;
        int[] ids;
        // A weapon id of 0 means no weapon is equipped, so only role and board are checked.
        int weaponId = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
        if (weaponId != 0)
        {
            ids = new int[] { GameDataManager.getVali(G_DataType.P_PLAYER_ID, false), GameDataManager.getVali(G_DataType.P_BOARD_ID, false), weaponId };
        }
        else
        {
            ids = new int[] { GameDataManager.getVali(G_DataType.P_PLAYER_ID, false), GameDataManager.getVali(G_DataType.P_BOARD_ID, false) };
        }

        // 提示购买功能
        if (!isForceInGame)//如果是进入加速界面，则不执行购买列表
        {
            // The first unowned piece opens the buy dialog, with its panel number as i + 1, and
            // stops the start. During a trial, the trial item is allowed even though it is not
            // owned.
            for (int i = 0; i < ids.Length; i++)
            {
                int count = DataItemCenter.GetItemCount(ids[i]);
                if (TrySystem.instance.ContinueTry())
                {
                    if (count == 0)
                    {
                        // The trial item is the only unowned id allowed through. Any other unowned
                        // piece still opens the buy dialog during a trial.
                        if (TrySystem.instance.GetTryItem() != ids[i])
                        {
                            UIManager.OpenView("GetToBuyView", "SelectView");
                            GetToBuyView.instance.init(i + 1, ids[i]);
                            return;
                        }
                    }
                }
                else
                {
                    if (count == 0)
                    {
                        //弹出购买对话框
                        UIManager.OpenView("GetToBuyView", "SelectView");
                        GetToBuyView.instance.init(i + 1, ids[i]);
                        return;
                    }
                }
            }
        }

        //进入关卡界面
        UIManager.OpenView("LevelView", "SelectView");
        // The screen tweens out only on the path with no missing piece. The Start lock remains
        // set.
        HideTween();
    }

    /// <summary>
    /// Runs the same ownership check as OnClickStart, but it takes its lock through IsNoneClick and
    /// ends at the activity entry instead of the level list.
    /// </summary>
    public void OnClickLevelActivity()
    {

        // startButtonIndex 1 marks the activity entry for later views.
        if (IsNoneClick(SelectViewClickType.InActive)) return;
        startButtonIndex = 1;
        int[] ids;
        int weaponId = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
        if (weaponId != 0)
        {
            ids = new int[] { GameDataManager.getVali(G_DataType.P_PLAYER_ID, false), GameDataManager.getVali(G_DataType.P_BOARD_ID, false), weaponId };
        }
        else
        {
            ids = new int[] { GameDataManager.getVali(G_DataType.P_PLAYER_ID, false), GameDataManager.getVali(G_DataType.P_BOARD_ID, false) };
        }

        // 提示购买功能
        if (!isForceInGame)//如果是进入加速界面，则不执行购买列表
        {
            for (int i = 0; i < ids.Length; i++)
            {
                int count = DataItemCenter.GetItemCount(ids[i]);
                if (TrySystem.instance.ContinueTry())
                {
                    if (count == 0)
                    {
                        if (TrySystem.instance.GetTryItem() != ids[i])
                        {
                            UIManager.OpenView("GetToBuyView", "SelectView");
                            GetToBuyView.instance.init(i + 1, ids[i]);
                            return;
                        }
                    }
                }
                else
                {

                    if (count == 0)
                    {
                        //弹出购买对话框
                        UIManager.OpenView("GetToBuyView", "SelectView");
                        GetToBuyView.instance.init(i + 1, ids[i]);
                        return;
                    }
                }
            }
        }

        // Hides the one-key particle before the activity view opens, in the same way
        // OnClickOpenShop does before the shop opens.
        OneKeyBuyParticle.SetActive(false);
        ActiveEnterView.Show(ActiveFrom.选人界面, "SelectView");
    }

    /// <summary>
    /// 切换选择页面
    /// </summary>
    /// <param name="ind"></param>
    public void OnClickSelectTab(int ind)
    {
        // isChangeClickable is cleared by the board swipe and by buying a board. While it is
        // false, tab changes are ignored.
        print(isChangeClickable);
        if (!isChangeClickable) return;

        // The previous tab decides the camera and animation move: whether to move back to the
        // front or to put the weapon away.
        prepanelIndex = panelIndex;
        // m_indexID is reloaded from the saved slot for the new tab. The carousel and the dot are
        // then built around that id.
        panelIndex = ind;
        m_indexID = GetCurId(ind);
		PortMgr.portGame.ShowPlayerDuiZhang(false);

        // The shown weapon model is removed on each switch. Only the weapon case rebuilds it,
        // through ResetWeapon.
        PortMgr.portGame.DestroyWeapon();
		PortMgr.portGame.SetPlayAnimPanelIndex(panelIndex);



        // Each valid case follows the same steps: choose the scene transition from prepanelIndex,
        // clear this tab's pending red point, highlight the tab, rebuild the list, then centre and
        // equip. Any other value returns after panelIndex has already changed, without saving the
        // tab or moving the dot.
        switch (ind)
        {
            case 1:
                if (prepanelIndex == 2)
                {
					PortMgr.portGame.MoveFront();
                }
                else if (prepanelIndex == 3)
                {
                    PortMgr.portGame.SetPlayerAnim("RecycleWeapon");
                    PortMgr.portGame.SetPlayerAction(m_indexID);
                }
                // A red point left by a bundle purchase on another tab is cleared once this tab is
                // visited.
                if (UILocalData.curSelectViewPanel[0] != -1)
                {
                    chooseButton[0].CloseTip();
                    UILocalData.curSelectViewPanel[0] = -1;
                }
                chooseButton[0].CloseFragment();
                // SetSelectTab takes a zero-based index, so tab 1 becomes index 0.
                SetSelectTab(ind - 1);
                ClearListItem();
                ShowLiteRole();
                //将显示的人物调整到中间
                ShowInMiddle(DataCenter.GetDataRole(m_indexID).order);
                // This call is not forced, so it does nothing unless the data entry's id differs
                // from m_indexID.
                EquipChooseItem(DataCenter.GetDataRole(m_indexID).id);
                CheckOneKeyBuy(false);
                break;
            case 2:
                // The board tab resets the player action and moves the scene back. Leaving it for
                // tab 1 or 3 moves the scene to the front again.
                PortMgr.portGame.SetPlayerAction(0);
                PortMgr.portGame.MoveBack();
                if (UILocalData.curSelectViewPanel[1] != -1)
                {
                    chooseButton[1].CloseTip();
                    UILocalData.curSelectViewPanel[1] = -1;
                }
                chooseButton[1].CloseFragment();
                SetSelectTab(ind - 1);
                ClearListItem();
                showLiteBoard();
                //将显示的滑板调整到中间
                ShowInMiddle(DataCenter.GetDataSnowboard(m_indexID).order);
                EquipChooseItem(DataCenter.GetDataSnowboard(m_indexID).id);
                CheckOneKeyBuy(false);
                break;
            case 3:
                if (m_indexID == 0)
                {
                    var weapons = DataCenter.dataWeaponList.ToArray();
                    for (int i = 0; i < weapons.Length; i++)
                    {
                        if (weapons[i].weaponBase == 1100)
                        {
                            if (DataItemCenter.GetItemCount(weapons[i].id) > 0)
                            {
                                m_indexID = weapons[i].id;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (m_indexID == 0)
                        m_indexID = 1100;
                }
				// Coming from the board tab, the scene moves to the front. From any other tab, the
				// dig-weapon animation plays instead.
				if (prepanelIndex == 2) {
					PortMgr.portGame.MoveFront();
				} else {
					PortMgr.portGame.SetPlayerAnim("DigWeapon");
				}
                if (UILocalData.curSelectViewPanel[2] != -1)
                {
                    chooseButton[2].CloseTip();
                    UILocalData.curSelectViewPanel[2] = -1;
                }
                chooseButton[2].CloseFragment();
                SetSelectTab(ind - 1);
                ClearListItem();
                showLiteWeapon();
                ShowInMiddle(DataCenter.GetDataWeapon(m_indexID).order);
                EquipChooseItem(DataCenter.GetDataWeapon(m_indexID).id);
                // Rebuilds the weapon model that was destroyed at the top of the switch, using the
                // weapon now selected.
                PortMgr.portGame.ResetWeapon(m_indexID);
                CheckOneKeyBuy(false);
                break;
            default:
                return;
        }
        // Saved only after a valid case, so Start reopens this tab the next time the screen
        // starts.
        UILocalData.lastSelectPanel = ind;

        // Runs after m_indexID is final for the tab, because the dot is placed by that item's
        // order.
        ShowChooseButton();
    }

    /// <summary>
    /// Builds or refreshes one cell per role, in dataRoleList order. It marks the selected cell and
    /// opens the bundle tip and the new-fragment marker where they apply.
    /// </summary>
    private void ShowLiteRole()
    {
        List<DataRoleVO> roles = DataCenter.dataRoleList;
        // Cells are created only when the list is empty, because each tab switch clears it.
        // Otherwise existing cells are reused by index, so the list order must match the data
        // order. Each cell's name is its order, which ShowInMiddle parses.
        bool isNew = itemList.Count <= 0;
        for (int i = 0; i < roles.Count; i++)
        {
            DataRoleVO item = roles[i];
            // Compared with m_indexID, so callers set m_indexID before this runs, as
            // EquipChooseItem does.
            bool isChoose = DataCenter.dataRoleList[i].id == m_indexID;
            //初始化cell数据
            SelectViewItemHero cell = null;
            int ord = item.order;
            if (isNew)
            {
                cell = ((GameObject)GameObject.Instantiate(selectItemHeroPrefab)).GetComponent<SelectViewItemHero>();
                cell.gameObject.SetActive(true);
                cell.name = ord.ToString();
                itemList.Add(cell.gameObject);
                cell.transform.parent = scrollView.transform;
                // New cells start at x = order × itemWidth at the small scale. ShowInMiddle then
                // tweens them to their slots around the centred item.
                cell.transform.localPosition = new Vector3(itemWidth * ord, 0, 0);
                cell.transform.localRotation = Quaternion.identity;
                cell.transform.localScale = Vector3.one * smallCoefficient;
            }
            else
            {
                cell = itemList[i].GetComponent<SelectViewItemHero>();
            }
            // curSelectViewIndex[0] holds a role id bought in a bundle from another tab, or -1.
            // Only the cell with that id opens its tip.
            if (UILocalData.curSelectViewIndex[0] != -1)
            {
                if (item.id == UILocalData.curSelectViewIndex[0])
                {
                    cell.OpenTip();
                }
            }
            cell.initItem(item);
            // The marker opens if any fragment of the item has a new count above zero; one such
            // fragment is enough.
            for (int j = 0; j < item.GetFragments().Length; j++)
            {
                if (UILocalData.GetNewFragment(item.GetFragments()[j]) > 0)
                {
                    cell.OpenFragment();
                }
            }
            cell.ChooseItem(isChoose);

        }
    }

    /// <summary>
    /// Same steps as ShowLiteRole, but with the board prefab and slot 1 of the tip arrays.
    /// </summary>
    private void showLiteBoard()
    {
        List<DataSnowboardVO> snowboard = DataCenter.dataSnowboardList;
        bool isNew = itemList.Count <= 0;
        for (int i = 0; i < snowboard.Count; i++)
        {
            DataSnowboardVO item = snowboard[i];
            bool isChoose = DataCenter.dataSnowboardList[i].id == m_indexID;
            SelectViewItemBoard cell = null;
            int ord = item.order;
            if (isNew)
            {
                cell = ((GameObject)GameObject.Instantiate(selectItemBoardPrefab)).GetComponent<SelectViewItemBoard>();
                cell.gameObject.SetActive(true);
                cell.name = ord.ToString();
                itemList.Add(cell.gameObject);
                cell.transform.parent = scrollView.transform;
                cell.transform.localPosition = new Vector3(itemWidth * ord, 0, 0);
                cell.transform.localRotation = Quaternion.identity;
                cell.transform.localScale = Vector3.one * smallCoefficient;
            }
            else
            {
                cell = itemList[i].GetComponent<SelectViewItemBoard>();
            }
            if (UILocalData.curSelectViewIndex[1] != -1)
            {
                if (item.id == UILocalData.curSelectViewIndex[1])
                {
                    cell.OpenTip();
                }
            }
            cell.initItem(item);
            for (int j = 0; j < item.GetFragments().Length; j++)
            {
                if (UILocalData.GetNewFragment(item.GetFragments()[j]) > 0)
                {
                    cell.OpenFragment();
                }
            }
            cell.ChooseItem(isChoose);
        }
    }


    /// <summary>
    /// Same pattern for weapons, but over the collapsed list from SequenceWeapon, so each
    /// weaponBase run gets one cell. Slot 2 of the tip arrays is used.
    /// </summary>
    private void showLiteWeapon()
    {
        int index = 0;
        // SequenceWeapon writes order on the shared weapon entries it keeps. ShowChooseButton and
        // the arrow handlers later read those same entries through DataCenter.GetDataWeapon.
        List<DataWeaponVO> weapons = SequenceWeapon(DataCenter.dataWeaponList);
        // With no stored weapon, a random entry of the collapsed list is picked and saved, so the
        // carousel always has a selection.
        if (GameDataManager.getVali(G_DataType.P_WEAPON_ID, false) == 0)
        {
            // Unity's integer Random.Range excludes the max, so any index from 0 to Count - 1 can
            // be picked.
            int i = Random.Range(0, weapons.Count);
            GameDataManager.setVal(G_DataType.P_WEAPON_ID, weapons[i].id);
            m_indexID = weapons[i].id;
        }
        bool isNew = itemList.Count <= 0;
        for (int i = 0; i < weapons.Count; i++)
        {
            DataWeaponVO item = weapons[i];
            int ord = item.order;
            bool isChoose = weapons[i].id == m_indexID;
            SelectViewItemWeapon cell = null;
            if (isNew)
            {
                cell = ((GameObject)GameObject.Instantiate(selectItemWeaponPrefab)).GetComponent<SelectViewItemWeapon>();
                cell.gameObject.SetActive(true);
                cell.name = ord.ToString();
                itemList.Add(cell.gameObject);
                cell.transform.parent = scrollView.transform;
                cell.transform.localPosition = new Vector3(itemWidth * ord, 0, 0);
                cell.transform.localRotation = Quaternion.identity;
                cell.transform.localScale = Vector3.one * smallCoefficient;
            }
            else
            {
                cell = itemList[index].GetComponent<SelectViewItemWeapon>();
            }
            if (UILocalData.curSelectViewIndex[2] != -1)
            {
                if (item.id == UILocalData.curSelectViewIndex[2])
                {
                    cell.OpenTip();
                }
            }
            cell.initItem(item);
            for (int j = 0; j < item.GetFragments().Length; j++)
            {
                if (UILocalData.GetNewFragment(item.GetFragments()[j]) > 0)
                {
                    cell.OpenFragment();
                }
            }
            cell.ChooseItem(isChoose);
            index++;
        }
    }

    /// <summary>
    /// Collapses each run of consecutive weapons sharing a weaponBase into one entry. The entry is
    /// the owned weapon with the highest classLevel, or the first of the run if none is owned. The
    /// list must be grouped by weaponBase for this to work. The surviving entry takes over the
    /// order of the first weapon in its run, so the carousel slots stay 0..n-1. An empty list gives
    /// null.
    /// </summary>
    private List<DataWeaponVO> SequenceWeapon(List<DataWeaponVO> _weaponList)
    {
        if (_weaponList.Count <= 0)
            return null;
        List<DataWeaponVO> resultList = new List<DataWeaponVO>();
        resultList.Add(_weaponList[0]);
        // Worked case: a run of A1 (classLevel 1, not owned), A2 (2, owned), A3 (3, not owned),
        // followed by B1. This gives [A2 carrying A1's order, B1], because only owned weapons can
        // replace the first entry of a run.
        for (int i = 1; i < _weaponList.Count; i++)
        {
            //判断是否是同一种武器
            if (_weaponList[i].weaponBase == resultList[resultList.Count - 1].weaponBase)
            {
                //判断该武器是否已有高级武器
                if (DataItemCenter.GetItemCount(_weaponList[i].id) > 0)
                {
                    //判断该武器与保存的武器的高低
                    if (_weaponList[i].classLevel >= resultList[resultList.Count - 1].classLevel)
                    {
                        // Keep the slot order of the entry being replaced. Ties in classLevel go
                        // to the later weapon.
                        int weaponOrderCache = resultList[resultList.Count - 1].order;
                        resultList.RemoveAt(resultList.Count - 1);
                        resultList.Add(_weaponList[i]);
                        resultList[resultList.Count - 1].order = weaponOrderCache;
                    }

                }
            }
            else
            {
                // A different weaponBase starts a new run, and its first weapon keeps its own
                // order.
                resultList.Add(_weaponList[i]);
            }
        }
        return resultList;
    }

    /// <summary>
    /// 选择按钮数组
    /// </summary>
    /// <param name="_count"></param>
    /// <param name="_spaceCount"></param>
    private void ChooseButtonArray(int _count, float _spaceCount)
    {
        //清除超出的数组icon
        while (m_choosePointBackgoundList.Count > _count)
        {
            // Surplus dots are removed from the end. Entry 0 is the template for new dots, so the
            // list needs at least one dot to grow.
            int i = m_choosePointBackgoundList.Count - 1;
            GameObject.Destroy(m_choosePointBackgoundList[i]);
            m_choosePointBackgoundList.RemoveAt(i);
        }
        //补充不够的数组icon
        while (m_choosePointBackgoundList.Count < _count)
        {
            // The new dot gets the template's parent and unit scale before its position is set in
            // the loop below.
            GameObject dot = GameObject.Instantiate(m_choosePointBackgoundList[0]) as GameObject;
            dot.transform.parent = m_choosePointBackgoundList[0].transform.parent;
            dot.transform.localScale = Vector3.one;
            m_choosePointBackgoundList.Add(dot);
        }
        //按给定的_spaceCount使icon列队整齐
        for (int i = 0; i < _count; i++)
        {
            // Centres the row on x = 0. With 5 dots at spacing 60 this gives -120, -60, 0, 60 and
            // 120.
            m_choosePointBackgoundList[i].transform.localPosition = new Vector3(i * _spaceCount - (_count - 1) * _spaceCount / 2, 0, 0);
        }

    }

    /// <summary>
    /// Resizes the dot row to the tab's data count and points the selection dot at the order of the
    /// current item.
    /// </summary>
    private void ShowChooseButton()
    {
        switch (panelIndex)
        {
            case 1:
                //要改装配组件挑选的逻辑很简单，在ChooseButtonArray方法里，把m_choosePointBackgoundList里生成component换成通过数据生成组件数量的即可
                ChooseButtonArray(DataCenter.dataRoleList.Count, 60);
                DataRoleVO vo = DataCenter.GetDataRole(m_indexID);
                // The dot index is the item's order, which must be within 0..count-1. Otherwise
                // the dot keeps its old position.
                if (vo.order >= m_choosePointBackgoundList.Count || vo.order < 0)
                {
                    UnityEngine.Debug.LogError("ShowChooseButton 人物数组越界 ： " + vo.id + "_" + vo.order + "_" + m_indexID + "__" + panelIndex);
                    return;
                }
                // Only the target is stored here; OnUpdate moves the dot to it on the next frame.
                m_choosePointPosition = m_choosePointBackgoundList[vo.order].transform.localPosition;
                break;
            case 2:
                ChooseButtonArray(DataCenter.dataSnowboardList.Count, 60);
                DataSnowboardVO vo1 = DataCenter.GetDataSnowboard(m_indexID);
                if (vo1.order >= m_choosePointBackgoundList.Count || vo1.order < 0)
                {
                    UnityEngine.Debug.LogError("ShowChooseButton 滑板数组越界 ： " + vo1.id + "_" + vo1.order + "_" + m_indexID + "__" + panelIndex);
                    return;
                }
                m_choosePointPosition = m_choosePointBackgoundList[vo1.order].transform.localPosition;
                break;
            case 3:
                if (m_indexID == 0)
                {
                    m_indexID = 1100;
                }
                ChooseButtonArray(DataCenter.dataWeaponList.Count, 60);
                DataWeaponVO vo2 = DataCenter.GetDataWeapon(m_indexID);
                if (vo2.order >= m_choosePointBackgoundList.Count || vo2.order < 0)
                {
                    UnityEngine.Debug.LogError("ShowChooseButton 武器数组越界 ： " + vo2.id + "_" + vo2.order + "_" + m_indexID + "__" + panelIndex);
                    return;
                }
                m_choosePointPosition = m_choosePointBackgoundList[vo2.order].transform.localPosition; break;
        }
    }

    private int getCoinAndDiamondNumj()
    {
        return 100;
    }

    /// <summary>
    /// 根据Id，切换要展示的人物
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="id"></param>
    public static void EquipChooseItemWhichChooseById(int panel, int id)
    {
        // Ignores requests for any tab other than the visible one. Otherwise it forces a redraw,
        // even when the id is already selected.
        if (panel == instance.panelIndex)
        {
            EquipChooseItem(id, true);
        }
    }


    /// <summary>
    /// Nothing happens if the id is already selected, unless forced. Forcing is used after a
    /// purchase so the cell states redraw for the same id. The id is saved to the slot matching the
    /// current tab.
    /// </summary>
    public static void EquipChooseItem(int id, bool isForceRefresh = false)
    {
        if (!isForceRefresh && instance.m_indexID == id)
            return;

        switch (instance.panelIndex)
        {
            case 1:
                // The scene model changes first, and then m_indexID, because the list rebuild
                // marks the chosen cell by comparing against m_indexID.
                PortMgr.portGame.MenuChangePlayer(id);
                instance.m_indexID = id;
                instance.ShowLiteRole();
                GameDataManager.setVal(G_DataType.P_PLAYER_ID, id);

                break;
            case 2:
                instance.chooseSnowBoardId = id;

                PortMgr.portGame.MenuChangeSnowboard(id);
                instance.m_indexID = id;
                instance.showLiteBoard();
                GameDataManager.setVal(G_DataType.P_BOARD_ID, id);
                break;
            case 3:
                PortMgr.portGame.ResetWeapon(id);
                instance.m_indexID = id;
                instance.showLiteWeapon();
                GameDataManager.setVal(G_DataType.P_WEAPON_ID, id);
                break;
        }
        // Moves the dot to the newly chosen item. The carousel itself is not recentred here.
        instance.ShowChooseButton();
    }
    #endregion

    /// <summary>
    /// 绿色按钮显示的数据的刷新
    /// </summary>
    public void GreenButtonDataRefresh(int _level, PayConfigItem pcf, int _itemCount)
    {
        greenButtonLevel = _level;
        greenButtonPcf = pcf;
        greenItemCount = _itemCount;
        // A count of zero means the item is not owned, so the button buys instead of upgrading.
        // With no money price, the button moves right to make room for the currency icon. The
        // extra charge text appears only when the player has too few fragments.
        if (_itemCount == 0)
        {

            if (pcf.priceInMoney == 0)
            {
                m_BuyGrade.transform.localPosition = new Vector3(80, 5, 0);
                if (pcf.priceInFragment > 0)
                {
                    if (DataItemCenter.GetItemCount(pcf.buyInFragmentId) < pcf.priceInFragment)
                        UILocalData.SetButtonAdvanceTxt(buyRmbLable, PaymentManager.instance.getChargeItem(28).money, "购买当前碎片需要{0}元");
                    else
                        UILocalData.SetButtonAdvanceTxt(buyRmbLable, 0);
                }
                else
                {
                    UILocalData.SetButtonAdvanceTxt(buyRmbLable, 0);
                }
                UILocalData.ShowPayKind(pcf, m_CoinAndDiamond, m_CoinAndDiamondNum);
            }
            else
            {
                m_BuyGrade.transform.localPosition = new Vector3(2, 5, 0);
                UILocalData.ShowPayKind(pcf, m_CoinAndDiamond, rmbLable, UILocalData.rmbDscTxt, m_CoinAndDiamondNum);
                UILocalData.SetButtonAdvanceTxt(buyRmbLable, 0);
            }
            UILocalData.SetPayButton(ButtonType.购买, null, m_BuyGrade);
            m_GradeNum.gameObject.SetActive(false);
        }
        else
        {
            // The incoming level is flipped to the number of upgrades left, and the switch below
            // flips it back. Example: level 2 shows "updateNum-3" and offers an upgrade. Level 5
            // hides the number and takes the default branch, which is max level.
            _level = 5 - _level;
            if (_level > 0)
            {
                m_GradeNum.gameObject.SetActive(true);

                m_GradeNum.spriteName = "updateNum-" + _level;
            }
            else
            {
                m_GradeNum.gameObject.SetActive(false);
            }
            // This equals the original _level. Cases 1-4 can still be upgraded; anything else is
            // treated as max level.
            switch (5 - _level)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    // Within the upgrade range the currency icon and its number are hidden
                    // whatever the money price is. The upgrade label then replaces the buy label.
                    if (pcf.priceInMoney == 0)
                    {
                        m_BuyGrade.transform.localPosition = new Vector3(2, 5, 0);
                        m_CoinAndDiamond.gameObject.SetActive(false);
                        m_CoinAndDiamondNum.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_BuyGrade.transform.localPosition = new Vector3(2, 5, 0);
                        m_CoinAndDiamond.gameObject.SetActive(false);
                        m_CoinAndDiamondNum.gameObject.SetActive(false);
                    }
                    UILocalData.ClosePayKind(m_CoinAndDiamond, m_CoinAndDiamondNum, null, rmbLable, null, null, null, null, buyRmbLable);
                    UILocalData.SetPayButton(ButtonType.升级, null, m_BuyGrade);
                    UILocalData.SetButtonAdvanceTxt(buyRmbLable, 0);
                    break;
                default:
                    UILocalData.ClosePayKind(m_CoinAndDiamond, m_CoinAndDiamondNum, null, rmbLable, null, null, null, null, buyRmbLable);
                    UILocalData.SetPayButton(ButtonType.已满级, null, m_BuyGrade);
                    UILocalData.SetButtonAdvanceTxt(buyRmbLable, 0);
                    m_BuyGrade.transform.localPosition = new Vector3(2, 5, 0);
                    m_CoinAndDiamond.gameObject.SetActive(false);
                    m_CoinAndDiamondNum.gameObject.SetActive(false);
                    break;
            }
        }
    }


    /// <summary>
    /// 购买回调
    /// </summary>
    /// <param name="isSuccess"></param>
    public void onBuy(bool isSuccess)
    {
        // The purchased item is given a count of 1, then re-equipped with a forced refresh. The
        // one-key-buy timer restarts, and a trial panel for the same item is closed. The lock is
        // released whether or not the purchase succeeded.
        if (isSuccess)
        {
            // Ownership is set to a count of exactly 1 for the current tab's saved item, which is
            // the slot EquipChooseItem writes when an item is chosen.
            DataItemCenter.SetItemCount(GetCurId(panelIndex), 1);
            if (panelIndex == 3 && m_indexID == 0)
                m_indexID = 1100;
            if (panelIndex == 2)//这里是为了防止升级滑板时候还是切换滑板
                isChangeClickable = false;
            // A forced refresh is needed because the id is unchanged. Without it EquipChooseItem
            // would return at its first check, and the cells would keep showing the item as
            // unowned.
            EquipChooseItem(m_indexID, true);

            // Hides the bundle button and restarts its delay, so the offer is worked out again
            // with the new ownership.
            CheckOneKeyBuy(false);

            sync_coinAndDiamond();

            UpgradeParticle.instance.ShowParticle();
            // A trial panel for the item just bought is closed.
            if (TryAdvanceView.instance != null && m_indexID == TryAdvanceView.instance.itemId)
            {
                TryAdvanceView.instance.ClosePanel();
            }



        }
        // The lock is released on both success and failure, so a cancelled purchase does not
        // freeze the screen.
        clickType = SelectViewClickType.None;
    }


    /// <summary>
    /// 右下角按钮点击
    /// </summary>
    public void onClickupdate()
    {
        //如果当前等级为0需要购买
        int panelTemp = panelIndex;

        // An unowned item is bought at the price of its current level. An owned one opens the
        // upgrade panel.
        if (GetCurCount(panelIndex) == 0)
        {
            if (IsNoneClick(SelectViewClickType.Gold)) return;
            int price = 0;
            int id = 0;
            switch (panelIndex)
            {
                case 1:
                    // Holds the current level, which selects the level entry whose price is
                    // charged.
                    id = DataItemCenter.GetItemLevel(m_indexID);
                    DataRoleLevelVO rVo = UpgradeView.GetRoleLevel(m_indexID, id);
                    price = rVo.price;
                    break;
                case 2:
                    id = DataItemCenter.GetItemLevel(m_indexID);
                    DataSnowboardLevelVO sVo = UpgradeView.GetSnowLevel(m_indexID, id);
                    price = sVo.price;
                    break;
                case 3:
                    if (m_indexID == 0)
                        m_indexID = 1100;
                    id = DataItemCenter.GetItemLevel(m_indexID);
                    DataWeaponLevelVO wVo = UpgradeView.GetWeaponLevel(m_indexID, id);
                    price = wVo.price;
                    break;
            }
            // Buys one unit of m_indexID at that price. onBuy receives the result and releases the
            // Gold lock.
            SDKBuy.instance.ItemBuy(m_indexID, 1, price, onBuy, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
        }
        else
        {
            if (clickType != SelectViewClickType.None) return;
            // Opening the upgrade view takes the Energy lock. This class does not release it
            // afterwards.
            clickType = SelectViewClickType.Energy;

            switch (panelTemp)
            {
                case 1:
                    UIManager.OpenView("UpgradeView", "SelectView");
                    CloseMenu();
                    UpgradeView.instance.initPanel(panelIndex, m_indexID);

                    break;
                case 2:
                    UIManager.OpenView("UpgradeView", "SelectView");
                    UpgradeView.instance.initPanel(panelIndex, m_indexID);
                    CloseMenu();

                    break;
                case 3:
                    if (m_indexID == 0)
                        m_indexID = 1100;
                    UIManager.OpenView("UpgradeView", "SelectView");
                    UpgradeView.instance.initPanel(panelIndex, m_indexID);
                    CloseMenu();

                    break;
                default:
                    return;
            }
        }
    }

    /// <summary>
    /// 更换当前装备的方法
    /// 在根据tab选择显示时调用
    /// 在点击装备时调用
    /// </summary>
    /// <param name="ind"></param>
    public void EquipItem(int ind)
    {
        // Re-applies the saved item of the current tab to the scene model, without touching the
        // carousel, the dot or m_indexID.
        if (panelIndex == 1)
        {
            PortMgr.portGame.MenuChangePlayer(DataCenter.GetDataRole(GetCurId(1)).id);
        }
        else if (panelIndex == 2)
        {
            PortMgr.portGame.MenuChangeSnowboard(DataCenter.GetDataSnowboard(GetCurId(2)).id);
        }
        else if (panelIndex == 3)
        {
            PortMgr.portGame.ResetWeapon(DataCenter.GetDataWeapon(GetCurId(3)).id);
        }
    }


    /// <summary>
    /// 设置选择页面
    /// </summary>
    /// <param name="ind"></param>
    private void SetSelectTab(int ind)
    {
        // Takes a zero-based index. Exactly one highlight is on, and the plain button of that same
        // tab is hidden.
        int i;
        for (i = 0; i < selectTabSelectList.Length; i++)
        {
            selectTabSelectList[i].SetActive(i == ind);
        }
        for (i = 0; i < selectTabBtnList.Length; i++)
        {
            selectTabBtnList[i].SetActive(i != ind);
        }
    }

    /// <summary>
    /// 清空列表
    /// </summary>
    private void ClearListItem()
    {
        // Walks backward so that RemoveAt does not shift entries still to be visited. Destroy
        // takes effect at the end of the frame, but the list is empty at once, so the next
        // ShowLite call creates fresh cells.
        for (int i = itemList.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(itemList[i]);
            itemList.RemoveAt(i);
        }
    }
    protected override void HideTween()
    {
        // An open trial panel closes together with this screen.
        if (TryAdvanceView.instance != null)
        {
            UIManager.CloseView("TryAdvanceView");
        }
        base.HideTween();
    }

    protected override void HideTweenEnd()
    {
        base.HideTweenEnd();
        // Runs when the hide tween finishes, closing the view through the UI manager.
        UIManager.CloseView("SelectView");
    }

    /// <summary>
    /// Returns true when another action already holds the lock. Otherwise it takes the lock for the
    /// given type and returns false. The lock is released in onBuy, in OnBuyOneKeyBuy, or by
    /// whatever view the action opens.
    /// </summary>
    private bool IsNoneClick(SelectViewClickType type)
    {
        if (clickType != SelectViewClickType.None)
            return true;
        clickType = type;
        return false;
    }

    public void ShowInMiddle(int num)
    {
        // Refreshes the left info panel first, from m_indexID, so callers set m_indexID before
        // centring.
        RefreshSelectShowItem();

        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].name == num.ToString())
                TweenScale.Begin(itemList[i], duration, Vector3.one * bigCoefficient);
            else
                TweenScale.Begin(itemList[i], duration, Vector3.one * smallCoefficient);
            // Slot of each cell relative to the centred item, offset so the centred one sits in
            // the middle of a screen of showNum cells. Example: num 3, showNum 5: the cell named
            // "3" gets slot 2 (x = 220 at itemWidth 110), the cell named "1" gets slot 0 (x = 0).
            // Cell names must be the item's order as an integer, which the ShowLite methods set.
            int order = int.Parse(itemList[i].name) - num + showNum / 2;
            float ad = 0;
            int offset = int.Parse(itemList[i].name ?? "") - num;
            // Direct neighbours of the centred item are pushed outward by adustCoefficient, so
            // they clear its larger scale. Example: the cell named "2" moves to 1 * 110 - 10 =
            // 100.
            if (offset == -1)
                ad = -adustCoefficient;
            else if (offset == 1)
                ad = adustCoefficient;
            // Cells slide to their slots while the scale tween runs, both over duration seconds.
            TweenPosition.Begin(itemList[i], duration, new Vector3(order * itemWidth + ad, 0, 0));

        }
    }

    public void ShowDontView()
    {
        UIManager.OpenView("DontOpenView", "SelectView");
    }

    public void CloseMenu()
    {
        HideTween();
    }

    /// <summary>
    /// Places separateCount - 1 dividers evenly along the bar. Example: a separateCount of 4 with a
    /// barMaxLength of 1 gives x = 0.25, 0.5 and 0.75.
    /// </summary>
    private void DoShowStick(Transform parentTrans)
    {
        for (int i = 1; i < UpgradeItemMgr.instance.separateCount; i++)
        {
            Transform line = ((GameObject)GameObject.Instantiate(separateLinePrefab, Vector3.zero, Quaternion.identity)).transform;

            line.parent = parentTrans;
            line.localPosition = Vector3.zero + new Vector3(barMaxLength / UpgradeItemMgr.instance.separateCount, 0, 0) * i;
            line.localScale = Vector3.one;
            separateLineList.Add(line.gameObject);
        }
    }

    public void OnClickLeftButton()
    {
        // Steps by order and finds the target through each cell's isOrder. The target cell's own
        // OnClickChoose then does the equip.
        switch (panelIndex)
        {
            case 1:
                // 当前摄像机人物索引的位置
                int ord1 = DataCenter.GetDataRole(m_indexID).order;

                // Moves one slot left with wrap-around. Example: order 0 in a list of 5 wraps to
                // 4. The chosen cell's own click handler does the equip.
                ord1--;
                if (ord1 < 0)
                    ord1 = itemList.Count - 1;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].GetComponent<SelectViewItemHero>().isOrder(ord1))
                    {
                        itemList[i].GetComponent<SelectViewItemHero>().OnClickChoose();
                        break;
                    }
                }
                break;
            case 2:
                // Stepping through boards clears isChangeClickable, which blocks tab changes.
                isChangeClickable = false;
                int ord2 = DataCenter.GetDataSnowboard(m_indexID).order;
                ord2--;
                if (ord2 < 0)
                    ord2 = itemList.Count - 1;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].GetComponent<SelectViewItemBoard>().isOrder(ord2))
                    {
                        itemList[i].GetComponent<SelectViewItemBoard>().OnClickChoose();
                        break;
                    }
                }
                break;
            case 3:
                // For weapons, order is the slot value that SequenceWeapon wrote, which matches
                // the cell names in the collapsed carousel.
                int ord3 = DataCenter.GetDataWeapon(m_indexID).order;
                ord3--;
                if (ord3 < 0)
                    ord3 = itemList.Count - 1;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].GetComponent<SelectViewItemWeapon>().isOrder(ord3))
                    {
                        itemList[i].GetComponent<SelectViewItemWeapon>().OnClickChoose();
                        break;
                    }
                }
                break;


        }
    }
    public void OnClickRightButton()
    {
        switch (panelIndex)
        {
            case 1:
                // 当前摄像机人物索引的位置
                int ord1 = DataCenter.GetDataRole(m_indexID).order;

                // Moves one slot right, wrapping from the last slot back to 0.
                ord1++;
                if (ord1 > itemList.Count - 1)
                    ord1 = 0;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].GetComponent<SelectViewItemHero>().isOrder(ord1))
                    {
                        itemList[i].GetComponent<SelectViewItemHero>().OnClickChoose();
                        break;
                    }
                }
                break;
            case 2:
                isChangeClickable = false;
                int ord2 = DataCenter.GetDataSnowboard(m_indexID).order;
                ord2++;
                if (ord2 > itemList.Count - 1)
                    ord2 = 0;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].GetComponent<SelectViewItemBoard>().isOrder(ord2))
                    {
                        itemList[i].GetComponent<SelectViewItemBoard>().OnClickChoose();
                        break;
                    }
                }
                break;
            case 3:
                if (m_indexID == 0)
                    m_indexID = 1100;
                int ord3 = DataCenter.GetDataWeapon(m_indexID).order;
                ord3++;
                if (ord3 > itemList.Count - 1)
                    ord3 = 0;
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (itemList[i].GetComponent<SelectViewItemWeapon>().isOrder(ord3))
                    {
                        itemList[i].GetComponent<SelectViewItemWeapon>().OnClickChoose();
                        break;
                    }
                }
                break;

        }

    }
    // 滑动切换的参数
    private Vector2 mouse = Vector2.zero;
    private Vector2 mouseUp = Vector2.up;
    private float angleValue = 0.6f;
    private float length = 20f;
    private bool active = true;
    // 关于一键购买套装的参数
    public float timeToShowOneKeyBuy = 0;
    /// <summary>
    /// Seconds since the last CheckOneKeyBuy(false) reset. Update advances it only while no lock is
    /// held.
    /// </summary>
    private float oneKeyCurTime = 0;
    private bool hasBeenShowOneKeyBuyButton = false;
    /// <summary>
    /// Ids of the offered bundle, or -1 when none is offered. CheckOneKeyBuy sets them, and
    /// BuyOneKeyBuy, OnBuyOneKeyBuy and GetOneKeyBuyItemId read them.
    /// </summary>
    private int oneKeyBuyRoleId = -1;
    private int oneKeyBuyWeaponId = -1;
    private int oneKeyBuySnowBoardId = -1;
    private string giftTag = "";
    /// <summary>
    /// Set when a bundle purchase starts, and cleared by OnBuyOneKeyBuy or when the gift tag is
    /// unknown.
    /// </summary>
    private bool isPressOneKeyBuy = false;
    void Update()
    {
        // While any click lock is held, the swipe handling and the one-key-buy timer are both
        // paused.
        if (clickType != SelectViewClickType.None) return;

        // This runs every frame, but CheckOneKeyBuy shows the button at most once per timer cycle.
        // CheckOneKeyBuy(false) resets both the timer and that flag.
        CheckTimeToShowOneKeyBuy(oneKeyCurTime);
        // The time is checked before it is advanced. With the default delay of 0, the check passes
        // on the first unlocked frame after a reset.
        oneKeyCurTime += Time.deltaTime;

        // 点击选择左右换面板
        var tCount = Input.touchCount;
        // Vector2.zero marks "no start point yet". It is reset when no finger is down, so the next
        // touch records a fresh origin.
        if (tCount == 0)
        {
            // 没触摸时要重新复制mouse ，在下次touch时，touch阶段为 0 时是刚初始化触摸
            mouse = Vector2.zero;
            // touch结束后将两次触摸设为true
            active = true;
        }
        else if (tCount == 1 && active)
        {
            //单手触摸
            var touch = Input.GetTouch(0);
            //刚触摸，或者触摸结束的时刻
            if (touch.phase == TouchPhase.Began ||
                touch.phase == TouchPhase.Ended ||
                touch.phase == TouchPhase.Canceled)
                mouse = touch.position;

            //如果mouse不等于零说明不是开始触摸那一帧
            if (mouse != Vector2.zero)
            {
                Vector2 curMouse = touch.position;
                // Dot product with straight up: values within ±angleValue (0.6) mean the drag is
                // mostly horizontal, more than about 53° away from vertical. Only those drags
                // count as swipes.
                float ag = Vector2.Dot(mouseUp, (curMouse - mouse).normalized);
                if (ag > -angleValue && ag < angleValue)
                {
                    // Finger moving left by length (20) pixels or more advances to the next item,
                    // and moving right goes to the previous one. Clearing active limits this to
                    // one step per touch, until all fingers lift.
                    if (mouse.x - curMouse.x >= length)
                    {
                        Debug.Log("left!!!!!" + (mouse.x - curMouse.x));
                        OnClickRightButton();
                        active = false;
                    }
                    else if (curMouse.x - mouse.x >= length)
                    {
                        Debug.Log("right!!!!!" + (curMouse.x - mouse.x));
                        OnClickLeftButton();
                        active = false;
                    }
                }
            }
            else
            {
                mouse = touch.position;
            }
        }
    }


    /// <summary>
    /// 查找个人喜好中的滑板
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    private int FindPersonalSnowBoard(personalId _type)
    {
        // Returns the snowboard that the data links to the saved role or weapon. SNOWBOARD and
        // NONE give -1.
        switch (_type)
        {
            case personalId.ROLE:
                return DataCenter.GetDataRole(GameDataManager.getVali(G_DataType.P_PLAYER_ID, false)).snowboard;
            case personalId.WEAPON:
                int weaponId = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
                if (weaponId == 0)
                    weaponId = 1100;
                return DataCenter.GetDataWeapon(weaponId).snowboard;
            default:
                return -1;
        }
    }

    /// <summary>
    /// 查找个人喜好中的武器
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    private int FindPersonalWeapon(personalId _type)
    {
        // Returns the weapon linked to the saved role or snowboard. WEAPON and NONE give -1.
        switch (_type)
        {
            case personalId.ROLE:
                return DataCenter.GetDataRole(GameDataManager.getVali(G_DataType.P_PLAYER_ID, false)).weapon;
            case personalId.SNOWBOARD:
                return DataCenter.GetDataSnowboard(GameDataManager.getVali(G_DataType.P_BOARD_ID, false)).weapon;
            default:
                return -1;
        }
    }

    /// <summary>
    /// 查找个人喜好中的角色
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    private int FindPersonalRole(personalId _type)
    {
        // Returns the role linked to the saved weapon or snowboard, with the 1100 fallback for an
        // unset weapon. ROLE and NONE give -1.
        switch (_type)
        {
            case personalId.WEAPON:
                int weaponId = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
                if (weaponId == 0)
                    weaponId = 1100;
                return DataCenter.GetDataWeapon(weaponId).role;
            case personalId.SNOWBOARD:
                return DataCenter.GetDataSnowboard(GameDataManager.getVali(G_DataType.P_BOARD_ID, false)).role;
            default:
                return -1;
        }
    }

    // 到达显示时间后检查一键购买按钮
    private void CheckTimeToShowOneKeyBuy(float _curTime)
    {
        // The flag inside CheckOneKeyBuy keeps this per-frame call from rebuilding the offer more
        // than once per delay cycle.
        if (_curTime >= timeToShowOneKeyBuy)
        {
            CheckOneKeyBuy(true);
        }
    }

    /// <summary>
    /// 检查左下角的一件购买按钮
    /// </summary>
    public void CheckOneKeyBuy(bool _isTimeToShow = false)
    {
        // false hides the button and restarts the delay. true builds the offer at most once until
        // the next reset.
        if (!_isTimeToShow)
        {
            oneKeyActiveButton.SetActive(false);
            oneKeyCurTime = 0;
            hasBeenShowOneKeyBuyButton = false;
        }
        else
        {
            // hasBeenShowOneKeyBuyButton keeps the set from being rebuilt each frame after the
            // delay. It is set before the early returns, so a set that is unavailable or already
            // owned is not checked again until the next reset.
            if (!oneKeyActiveButton.activeSelf && !hasBeenShowOneKeyBuyButton)
            {
                hasBeenShowOneKeyBuyButton = true;
                // Slot 0 shows the first linked item and slot 1 the second. The current tab's own
                // item is not drawn.
                UISprite sprite1 = oneKeyActiveSprite[0];
                UISprite sprite2 = oneKeyActiveSprite[1];
                switch (panelIndex)
                {
                    case 1:
                        int snowboardId = FindPersonalSnowBoard(personalId.ROLE);
                        // A matching id of 0 means this item has no set, so the button stays
                        // hidden.
                        if (!CheckOneKeyActiveButtonAtive(snowboardId))
                        {
                            return;
                        }
                        int weaponId = FindPersonalWeapon(personalId.ROLE);
                        // An unset linked weapon is treated as 1100 before the ownership test and
                        // before its icon is looked up.
                        if (weaponId == 0)
                            weaponId = 1100;
                        // The button is not shown when all three pieces of the set are already
                        // owned.
                        if (CheckIsBuyAll(snowboardId, weaponId, GameDataManager.getVali(G_DataType.P_PLAYER_ID, false)))
                        {
                            return;
                        }
                        sprite1.spriteName = DataCenter.GetDataSnowboard(snowboardId).icon;
                        sprite1.transform.localPosition = new Vector3(-23.3f, 5, 0);
                        sprite1.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                        sprite2.spriteName = DataCenter.GetDataWeapon(weaponId).icon;

                        sprite1.MakePixelPerfect();
                        sprite2.MakePixelPerfect();

                        // 给面板附赠id

                        oneKeyBuyRoleId = GameDataManager.getVali(G_DataType.P_PLAYER_ID, false);
                        oneKeyBuySnowBoardId = snowboardId;
                        oneKeyBuyWeaponId = weaponId;

                        break;
                    case 2:
                        int roleId = FindPersonalRole(personalId.SNOWBOARD);
                        if (!CheckOneKeyActiveButtonAtive(roleId))
                        {
                            return;
                        }
                        int weaponId1 = FindPersonalWeapon(personalId.SNOWBOARD);
                        if (weaponId1 == 0)
                            weaponId1 = 1100;
                        if (CheckIsBuyAll(roleId, weaponId1, GameDataManager.getVali(G_DataType.P_BOARD_ID, false)))
                        {
                            return;
                        }
                        sprite1.spriteName = DataCenter.GetDataRole(roleId).icon;
                        sprite1.transform.localPosition = new Vector3(-26f, 6, 0);
                        sprite1.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                        sprite2.spriteName = DataCenter.GetDataWeapon(weaponId1).icon;

                        sprite1.MakePixelPerfect();
                        sprite2.MakePixelPerfect();

                        // 给面板附赠id
                        oneKeyBuySnowBoardId = GameDataManager.getVali(G_DataType.P_BOARD_ID, false);
                        oneKeyBuyRoleId = roleId;
                        oneKeyBuyWeaponId = weaponId1;

                        break;
                    case 3:
                        int roleId2 = FindPersonalRole(personalId.WEAPON);
                        if (!CheckOneKeyActiveButtonAtive(roleId2))
                        {
                            return;
                        }

                        int snowboardId2 = FindPersonalSnowBoard(personalId.WEAPON);

                        if (CheckIsBuyAll(roleId2, snowboardId2, GameDataManager.getVali(G_DataType.P_WEAPON_ID, false)))
                        {
                            return;
                        }
                        sprite1.spriteName = DataCenter.GetDataRole(roleId2).icon;
                        sprite1.transform.localPosition = new Vector3(-26f, 6, 0);
                        sprite1.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                        sprite2.spriteName = DataCenter.GetDataSnowboard(snowboardId2).icon;

                        // These two lines overwrite the position and scale set just above, so the
                        // weapon tab places sprite1 the same way the role tab does.
                        sprite1.transform.localPosition = new Vector3(-23.3f, 5, 0);
                        sprite1.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

                        sprite1.MakePixelPerfect();
                        sprite2.MakePixelPerfect();

                        // 给面板附赠id
                        oneKeyBuyWeaponId = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);
                        oneKeyBuyRoleId = roleId2;
                        oneKeyBuySnowBoardId = snowboardId2;
                        break;
                }
                // The button stays hidden while the buy or shop view is open, but its ids and
                // tween are still prepared.
                if (GetToBuyView.instance == null && ShopView.instance == null)
                    oneKeyActiveButton.SetActive(true);
                else
                    oneKeyActiveButton.SetActive(false);
                // The slide-in tween restarts even when the button stays hidden because the buy or
                // shop view is open.
                oneKeyActiveButton.GetComponent<TweenPosition>().ResetToBeginning();
                oneKeyActiveButton.GetComponent<TweenPosition>().PlayForward();

                // The price text comes from the gift tag of the bundle's role on all three tabs.
                // An unknown tag leaves the label as it was.
                giftTag = DataCenter.GetDataRole(oneKeyBuyRoleId).gift;
                switch (giftTag)
                {
                    case "队长套装":
                        UILocalData.SetButtonAdvanceTxt(oneKeyBuyLable, PaymentManager.instance.getChargeItem(22).money, "购买需要{0}元");
                        break;
                    case "小偷套装":
                        UILocalData.SetButtonAdvanceTxt(oneKeyBuyLable, PaymentManager.instance.getChargeItem(24).money, "购买需要{0}元");
                        break;
                    case "夏威夷套装":
                        UILocalData.SetButtonAdvanceTxt(oneKeyBuyLable, PaymentManager.instance.getChargeItem(23).money, "购买需要{0}元");
                        break;
                    case "斯巴达套装":
                        UILocalData.SetButtonAdvanceTxt(oneKeyBuyLable, PaymentManager.instance.getChargeItem(25).money, "购买需要{0}元");
                        break;
                }
            }
        }
    }
    /// <summary>
    /// 查看一件购买的按钮是否达到显示要求
    /// </summary>
    /// <param name="_id"></param>
    /// <returns></returns>
    private bool CheckOneKeyActiveButtonAtive(int _id)
    {
        // Only an id of 0 fails; negative ids pass this test.
        if (_id == 0)
        {
            oneKeyActiveButton.SetActive(false);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 检测是否全部购买
    /// </summary>
    /// <param name="_id1"></param>
    /// <param name="_id2"></param>
    /// <param name="_id3"></param>
    /// <returns></returns>
    private bool CheckIsBuyAll(int _id1, int _id2, int _id3)
    {
        // True only when each of the three ids has a count above zero, so the order of the
        // arguments does not matter.
        if (DataItemCenter.GetItemCount(_id1) > 0 && DataItemCenter.GetItemCount(_id2) > 0 && DataItemCenter.GetItemCount(_id3) > 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 购买一件购买的套装
    /// </summary>
    public void BuyOneKeyBuy()
    {
        // isPressOneKeyBuy and the click lock block repeated taps until OnBuyOneKeyBuy runs. An
        // unknown gift tag releases both at once.
        if (isPressOneKeyBuy)
            return;

        if (IsNoneClick(SelectViewClickType.Gold)) return;

        isPressOneKeyBuy = true;

        // The tag is read again from the role, so it matches oneKeyBuyRoleId even if the field was
        // changed after the offer was built.
        giftTag = DataCenter.GetDataRole(oneKeyBuyRoleId).gift;
        switch (giftTag)
        {
            case "队长套装":
                // Each known tag buys its matching big gift, and OnBuyOneKeyBuy receives the
                // result.
                SDKBuy.instance.ItemBuy(BigGift.BIG_GIFT_DUI_ZHANG, OnBuyOneKeyBuy, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
                break;
            case "小偷套装":
                SDKBuy.instance.ItemBuy(BigGift.BIG_GIFT_XIAO_TOU, OnBuyOneKeyBuy, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
                break;
            case "夏威夷套装":
                SDKBuy.instance.ItemBuy(BigGift.BIG_GIFT_XIA_WEI_YI, OnBuyOneKeyBuy, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
                break;
            case "斯巴达套装":
                SDKBuy.instance.ItemBuy(BigGift.BIG_GIFT_SI_BA_DA, OnBuyOneKeyBuy, PayPos.PPT_SELECTVIEW_UPGRADAPANEL1_BUY);
                break;
            default:
                // An unknown tag starts no purchase, so both locks are released here instead of in
                // the callback.
                isPressOneKeyBuy = false;
                clickType = SelectViewClickType.None;
                break;
        }
    }

    /// <summary>
    /// 购买回调
    /// </summary>
    /// <param name="_isSucceed"></param>
    public void OnBuyOneKeyBuy(bool _isSucceed)
    {
        if (_isSucceed)
        {
            // The names are read before the ids are cleared at the end of this branch.
            string s = "恭喜你获得\n" +
            DataItemCenter.GetItem(oneKeyBuyRoleId).name + "×1\n"
                 + DataItemCenter.GetItem(oneKeyBuySnowBoardId).name + "×1\n"
                 + DataItemCenter.GetItem(oneKeyBuyWeaponId).name + "×1\n";
            UIManager.instance.ShowAlertTip(s);

            // Only the current tab's list is redrawn. It reuses the existing cells, which pick up
            // the new ownership state.
            switch (panelIndex)
            {
                case 1:
                    ShowLiteRole();
                    break;
                case 2:
                    showLiteBoard();
                    break;
                case 3:
                    showLiteWeapon();
                    break;
            }

            oneKeyActiveButton.SetActive(false);
            sync_coinAndDiamond();

            UpgradeParticle.instance.ShowParticle();

            GetAllKeySprite();

            // The ids are cleared only after GetAllKeySprite has used them to set the red-point
            // targets.
            oneKeyBuyWeaponId = -1;
            oneKeyBuySnowBoardId = -1;
            oneKeyBuyRoleId = -1;

        }
        isPressOneKeyBuy = false;
        clickType = SelectViewClickType.None;
    }

    /// <summary>
    /// 购买后的滑动图片的动作
    /// </summary>
    private void GetAllKeySprite()
    {
        // Copies each bundle icon's parent object so the copies can fly off while the originals
        // stay on the button.
        List<GameObject> allKeyObj = new List<GameObject>();

        //将图片复制两份
        for (int i = 0; i < oneKeyActiveSprite.Length; i++)
        {
            // Each copy is first parented to the original so that the zeroed local position is the
            // original's spot. It is then moved under allKeyInstantiateParent, and Unity keeps its
            // world position, so it starts its flight from there.
            GameObject copy = (GameObject)GameObject.Instantiate(oneKeyActiveSprite[i].transform.parent.gameObject);
            copy.transform.parent = oneKeyActiveSprite[i].transform.parent;
            copy.transform.localScale = Vector3.one;
            copy.transform.localPosition = Vector3.zero;
            allKeyObj.Add(copy);
            copy.transform.parent = allKeyInstantiateParent;
        }

        //给复制的两个图片赋动画
        SetAllKeySpriteMove(allKeyObj);

        //获取展示图片的对应的id
        GetOneKeyBuyItemId();
    }

    /// <summary>
    /// 获取展示图片的对应的id
    /// </summary>
    private void GetOneKeyBuyItemId()
    {
        // Only the tabs other than the current one are marked with the bought item's id. ShowLite*
        // later opens that cell's tip, and switching to the tab clears the mark.
        int i = 0;
        // Clears the markers of all tabs first, so only the latest bundle is marked.
        for (; i < UILocalData.curSelectViewPanel.Length; i++)
        {
            UILocalData.curSelectViewPanel[i] = -1;
            UILocalData.curSelectViewIndex[i] = -1;

        }
        i = 0;

        while (i < allKeySpriteEndPosition.Length)
        {
            // i is zero-based and panelIndex is one-based, so this skips the tab the player is on.
            if (panelIndex - 1 == i)
            {
                i++;
                continue;
            }
            switch (i)
            {
                case 0:
                    // InitRedPoint tests these panel values only against -1. The stored id is what
                    // the ShowLite methods compare against cell ids.
                    UILocalData.curSelectViewPanel[0] = 1;
                    UILocalData.curSelectViewIndex[0] = oneKeyBuyRoleId;
                    break;
                case 1:
                    UILocalData.curSelectViewPanel[1] = 2;
                    UILocalData.curSelectViewIndex[1] = oneKeyBuySnowBoardId;
                    break;
                case 2:
                    UILocalData.curSelectViewPanel[2] = 3;
                    UILocalData.curSelectViewIndex[2] = oneKeyBuyWeaponId;
                    break;
            }
            i++;
        }
    }

    /// <summary>
    /// 获取红点是否应该显示
    /// </summary>
    public void InitRedPoint()
    {
        int i = 0;
        // A value of -1 means the tab has no pending red point.
        while (i < UILocalData.curSelectViewPanel.Length)
        {
            if (UILocalData.curSelectViewPanel[i] == -1)
            {
                i++;
                continue;

            }
            // Opens the tip on each tab button whose marker is not -1. chooseButton shares its
            // indices with curSelectViewPanel.
            chooseButton[i].OpenTip();
            i++;
        }
    }

    /// <summary>
    /// 给物体添加tween效果
    /// </summary>
    /// <param name="_obj"></param>
    private void SetAllKeySpriteMove(List<GameObject> _obj)
    {
        List<Vector3> vecterList = new List<Vector3>();
        List<IndexData> IndexDataList = new List<IndexData>();
        int i = 0;

        //如果是当前，就不飘过去以及不设置id值
        while (i < allKeySpriteEndPosition.Length)
        {

            // Closes the tip of each tab, including the current one. The other tabs reopen theirs
            // when their copy lands.
            chooseButton[i].CloseTip();
            //去掉红色小点

            if (panelIndex - 1 == i)
            {
                i++;
                continue;
            }
            // Targets are collected for the other tabs in tab order. CheckOneKeyBuy puts the icons
            // in that same order, so each copy flies to the tab of the item it shows: on the board
            // tab the role icon goes to tab 1 and the weapon icon to tab 3.
            vecterList.Add(allKeySpriteEndPosition[i]);
            IndexDataList.Add(chooseButton[i]);
            i++;
        }



        i = 0;

        //给每个掉落的图片添加位移tween
        for (; i < _obj.Count; i++)
        {
            // from is the copy's current local position under allKeyInstantiateParent, and the end
            // positions are read in that same parent space.
            TweenPosition twp = _obj[i].AddComponent<TweenPosition>();
            twp.from = _obj[i].transform.localPosition;
            twp.to = vecterList[i];
            twp.animationCurve = animationCurve;
            twp.duration = moveDuation;

            // When a copy lands, the matching tab's red point opens and the copy is destroyed.
            EventDelegate eventDele = new EventDelegate(IndexDataList[i], "OpenTip");

            // EventDelegate finds OpenTip and SetMoveSpriteHide by name, so renaming either method
            // stops the callback from being found.
            EventDelegate hideDele = new EventDelegate(instance, "SetMoveSpriteHide");
            // The parameter slot is replaced with one that carries this copy, so each tween
            // destroys its own object.
            hideDele.parameters[0] = new EventDelegate.Parameter();
            hideDele.parameters[0].obj = _obj[i];

            twp.AddOnFinished(eventDele);
            twp.AddOnFinished(hideDele);
            twp.PlayForward();
        }
    }

    /// <summary>
    /// 删除飘动效果后的组件
    /// </summary>
    /// <param name="_sprite"></param>
    public void SetMoveSpriteHide(GameObject _sprite)
    {
        GameObject.Destroy(_sprite);
    }

    /// <summary>
    /// 当前位置的照片刷新
    /// </summary>
    void RefreshSelectShowItem()
    {
        // Gives the left panel the item, its entry at the current level and its level-1 entry.
        switch (panelIndex)
        {
            case 1:
                DataRoleVO roleVo = DataCenter.GetDataRole(m_indexID);
                int roleLevel = DataItemCenter.GetItemLevel(m_indexID);
                DataRoleLevelVO roleLevelVo = UpgradeView.GetRoleLevel(m_indexID, roleLevel);
                DataRoleLevelVO roleFirstLevelVo = UpgradeView.GetRoleLevel(m_indexID, 1);
                selectShowItem.RoleRefresh(roleVo, roleLevelVo, roleFirstLevelVo);

                break;
            case 2:
                DataSnowboardVO snowVo = DataCenter.GetDataSnowboard(m_indexID);
                int snowLevel = DataItemCenter.GetItemLevel(m_indexID);
                DataSnowboardLevelVO snowLevelVo = UpgradeView.GetSnowLevel(m_indexID, snowLevel);
                DataSnowboardLevelVO snowFirstLevelVo = UpgradeView.GetSnowLevel(m_indexID, 1);
                selectShowItem.boardRefresh(snowVo, snowLevelVo, snowFirstLevelVo);
                break;
            case 3:
                DataWeaponVO weaponVo;
                if (m_indexID != 0)
                    weaponVo = DataCenter.GetDataWeapon(m_indexID);
                else
                    weaponVo = DataCenter.GetDataWeapon(m_indexID = 1100);
                int weaponLevel = DataItemCenter.GetItemLevel(m_indexID);
                DataWeaponLevelVO weaponLevelVo = UpgradeView.GetWeaponLevel(m_indexID, weaponLevel);
                DataWeaponLevelVO weaponFirstLevelVo = UpgradeView.GetWeaponLevel(m_indexID, 1);
                selectShowItem.weaponRefresh(weaponVo, weaponLevelVo, weaponFirstLevelVo);
                break;
        }
    }

    /// <summary>
    /// 查看是否显示展示更多选项的按钮
    /// </summary>
    void CheckAllPeoplePlayButton()
    {
        // The button appears only once the count of item 1150 reaches showAllPeopleButtonLevel (3
        // by default).
        if (DataItemCenter.GetItemCount(DataItemID.level_Max) < showAllPeopleButtonLevel)
            allPeoplePlayButton.gameObject.SetActive(false);
        else
            allPeoplePlayButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// 战斗力值，角色最大装备等级后累积
    /// </summary>
    public int fightValue = 0;

    /// <summary>
    /// 计算战斗力值
    /// </summary>
    void CalcFightValueNum()
    {
        // Sums the fight values of the saved role, board and weapon at their current levels, plus
        // a bonus from the count of item 803. Example: a role at level 2 reads the entry at
        // level2Id.
        int roleId = GameDataManager.getVali(G_DataType.P_PLAYER_ID, false);
        int roleIdLevel = DataItemCenter.GetItemLevel(roleId);

        int roleFightValue = 0;
        // A level outside 1 to 5 matches no case and contributes 0.
        switch (roleIdLevel)
        {
            case 1:
                roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level1Id).fightValue;
                break;
            case 2:
                roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level2Id).fightValue;
                break;
            case 3:
                roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level3Id).fightValue;
                break;
            case 4:
                roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level4Id).fightValue;
                break;
            case 5:
                roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level5Id).fightValue;
                break;
        }

        int snowboardId = GameDataManager.getVali(G_DataType.P_BOARD_ID, false);
        int snowboardIdLevel = DataItemCenter.GetItemLevel(snowboardId);

        int snowboardFightValue = 0;
        switch (snowboardIdLevel)
        {
            case 1:
                snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level1Id).fightValue;
                break;
            case 2:
                snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level2Id).fightValue;
                break;
            case 3:
                snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level3Id).fightValue;
                break;
            case 4:
                snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level4Id).fightValue;
                break;
            case 5:
                snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level5Id).fightValue;
                break;
        }

        // A weapon slot of 0 contributes 0, without the 1100 fallback used elsewhere in this
        // class.
        int weaponId = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);

        int weaponFightValue = 0;
        if (weaponId != 0)
        {
            int weaponIdLevel = DataItemCenter.GetItemLevel(weaponId);
            switch (weaponIdLevel)
            {
                case 1:
                    weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level1Id).fightValue;
                    break;
                case 2:
                    weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level2Id).fightValue;
                    break;
                case 3:
                    weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level3Id).fightValue;
                    break;
                case 4:
                    weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level4Id).fightValue;
                    break;
                case 5:
                    weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level5Id).fightValue;
                    break;
            }
        }


        //计算勇气的战斗力
        int courageNum = DataItemCenter.GetItemCount(803);
        int courageFightValue = 0;
        // The bonus is 500, 750 or 1000 for counts of 1, 2 or 3, and 0 for any other count.
        switch (courageNum)
        {
            case 1:
                courageFightValue = 500;
                break;
            case 2:
                courageFightValue = 750;
                break;
            case 3:
                courageFightValue = 1000;
                break;
        }





        // Stored in the public field so ShowFightValue can display it after the sum is done.
        fightValue = roleFightValue + snowboardFightValue + weaponFightValue + courageFightValue;
    }















    /// <summary>
    /// Threshold compared against the level_Max item count by CheckAllPeoplePlayButton.
    /// </summary>
    public int showAllPeopleButtonLevel = 3;


    public void ShowFightValue()
    {
        // The value is recomputed before the tweens restart, so each call shows the current
        // equipment.
        CalcFightValueNum();

        fightTWP.ResetToBeginning();
        fightTWP.PlayForward();
        fightTWA.ResetToBeginning();
        fightTWA.PlayForward();
        fightValueNum.SetValue(fightValue);


    }

    //装备升级界面的UI刷新
    public string fightForEquipStr = "战斗力为：{0}";


    //计算升级装备后的战斗力
    public void ShowFightForEquip()
    {
        // Shows only the current tab's item value at its level, with 0 for levels outside 1-5 or
        // no weapon.
        switch (panelIndex)
        {
            case 1:
                int roleId = GameDataManager.getVali(G_DataType.P_PLAYER_ID, false);
                int roleIdLevel = DataItemCenter.GetItemLevel(roleId);

                int roleFightValue = 0;
                switch (roleIdLevel)
                {
                    case 1:
                        roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level1Id).fightValue;
                        break;
                    case 2:
                        roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level2Id).fightValue;
                        break;
                    case 3:
                        roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level3Id).fightValue;
                        break;
                    case 4:
                        roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level4Id).fightValue;
                        break;
                    case 5:
                        roleFightValue = DataCenter.GetDataRoleLevel(DataCenter.GetDataRole(roleId).level5Id).fightValue;
                        break;
                }

                // The value fills the {0} placeholder of fightForEquipStr.
                equipFightLable.text = string.Format(fightForEquipStr, roleFightValue);
                break;
            case 2:
                int snowboardId = GameDataManager.getVali(G_DataType.P_BOARD_ID, false);
                int snowboardIdLevel = DataItemCenter.GetItemLevel(snowboardId);

                int snowboardFightValue = 0;
                switch (snowboardIdLevel)
                {
                    case 1:
                        snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level1Id).fightValue;
                        break;
                    case 2:
                        snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level2Id).fightValue;
                        break;
                    case 3:
                        snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level3Id).fightValue;
                        break;
                    case 4:
                        snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level4Id).fightValue;
                        break;
                    case 5:
                        snowboardFightValue = DataCenter.GetDataSnowboardLevel(DataCenter.GetDataSnowboard(snowboardId).level5Id).fightValue;
                        break;
                }

                equipFightLable.text = string.Format(fightForEquipStr, snowboardFightValue);
                break;
            case 3:
                int weaponId = GameDataManager.getVali(G_DataType.P_WEAPON_ID, false);

                int weaponFightValue = 0;
                if (weaponId != 0)
                {
                    int weaponIdLevel = DataItemCenter.GetItemLevel(weaponId);
                    switch (weaponIdLevel)
                    {
                        case 1:
                            weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level1Id).fightValue;
                            break;
                        case 2:
                            weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level2Id).fightValue;
                            break;
                        case 3:
                            weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level3Id).fightValue;
                            break;
                        case 4:
                            weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level4Id).fightValue;
                            break;
                        case 5:
                            weaponFightValue = DataCenter.GetDataWeaponLevel(DataCenter.GetDataWeapon(weaponId).level5Id).fightValue;
                            break;
                    }
                }

                equipFightLable.text = string.Format(fightForEquipStr, weaponFightValue);
                break;
        }

        // The tweens replay even when panelIndex matched no case and the label was left unchanged.
        equipFightTWP.ResetToBeginning();
        equipFightTWP.PlayForward();
        equipFightTWA.ResetToBeginning();
        equipFightTWA.PlayForward();
    }
}
