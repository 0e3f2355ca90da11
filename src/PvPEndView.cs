/*
 * Fills the end-of-match PvP result rows and pays out the player's reward. Start runs SetItems,
 * which reads UILocalData.playerRank, fills one PvPEndViewItem per row at that row's finishing
 * place, credits the player's coin or diamond plus integral, and records which NPC came first.
 * SetItems hides the want-to-buy button when the player came first and otherwise shows it, unless
 * the player already owns the winning NPC's role, snowboard and weapon at or above that NPC's
 * levels. The button's click handler and CloseOneKeyView share isButtonCanClick to block repeated
 * clicks while another view is open. PvPEndViewItem reads sprite names and format strings through
 * the static instance set in Awake.
 */
using UnityEngine;

//========================================================
/** PVP结束界面View
 * 
 * npc三件套ID即为装备ID，请务必注意Item里Icon图片的名字不能修改！
 */     
//========================================================


	//数据结构：奖励1  玩家 -1   
	//		   奖励2  玩家 -1 
	//		   奖励3  玩家 -1
	//          奖励4  玩家 -1
	//         其他同理 0-3
	//1d/2d数组暂时不做区分
public class PvPEndView : BaseTweenView
{
    /// <summary>
    /// Set in Awake, so PvPEndViewItem.SetItemInfo, which runs from Start, can read this view's
    /// sprite names and format strings.
    /// </summary>
    public static PvPEndView instance;

	//奖励数值
    public string rewardCountStr = "×[F0F0F0]{0}[-]";
    public string rewardIntegralStr = "×[F0F0F0]{0}[-]";

    public string playerBgSpriteName;
    public string npcBgSpriteName;
    /// <summary>
    /// Indexed by item level minus one, so a level 1 item uses entry 0; every level shown must fall
    /// in 1..length.
    /// </summary>
    public string[] itemLevelSpriteNameList;
    /// <summary>
    /// Result rows indexed by 0-based finishing place, like the four parallel reward arrays below,
    /// which must all cover every place that appears in playerRank.
    /// </summary>
    public PvPEndViewItem[] items;
	public int[] getDiamond;
	public int[] diamondIntegral;
	public int[] getCoin;
	public int[] coinIntegral;
    /// <summary>
    /// Stays -1 unless an NPC row has place 1; every want-to-buy check indexes pvpNpcList with it.
    /// </summary>
    int winnerNpcIndex = -1; //第一名npc在pvpNpcList中的下标

    // 想要按钮动态控制
    public GameObject wantToBuyButton; 
    //为了防止连续点击的而保存的的状态
    [HideInInspector]
    public bool isButtonCanClick = true;
    //购买提示界面需要的
    public string pushTitle;
    public string pushIconSpriteName;
    
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
	void Start () 
    {
        SetItems();
	}

    void SetItems()
    {
        // Length of the [rows, 2] array counts every cell, so halving it gives the row count: 4
        // rows give Length 8 and i runs 0..3. Column 0 is -1 for the player, and column 1 holds
        // the 1-based place.
        for (int i = 0; i < UILocalData.playerRank.Length / 2; i++)
        {
            int rank = UILocalData.playerRank[i, 1] - 1;
            // The player's row: the button is hidden when the player is first (rank 0) and shown
            // otherwise, then the row is filled and the same amounts are credited to the stored
            // item counts.
            if (UILocalData.playerRank[i, 0] == -1)
            {
                // 玩家设置
                if (rank == 0)
                {
                    wantToBuyButton.SetActive(false);
                }
                else
                {
                    wantToBuyButton.gameObject.SetActive(true);
                }

                // gameType 0 pays coin and its integral; any other value pays diamond and its
                // integral.
                if (UILocalData.gameType == 0)
                {
                    this.items[rank].SetItemInfo(
                        this.coinIntegral[rank],
                        this.getCoin[rank],
                        DataItemID.coin,
                        true);
                    DataItemCenter.AddItemCount(DataItemID.coin, this.getCoin[rank]);
                    DataItemCenter.AddItemCount(DataItemID.integral, this.coinIntegral[rank]);
                }
                else
                {
                    this.items[rank].SetItemInfo(
                       this.diamondIntegral[rank],
                        this.getDiamond[rank],
                        DataItemID.diamond,
                        true);
                    // In diamond mode the diamonds are also added to the daily PvP tally that
                    // GetEveryDayPvPReward(0) reads back.
                    DataItemCenter.AddItemCount(DataItemID.diamond, this.getDiamond[rank]);
                    DataItemCenter.AddItemCount(DataItemID.integral, this.diamondIntegral[rank]);
					
					//支线任务统计-PVP获得钻石的数量
					DataItemCenter.SetEveryDayPvPReward(DataItemCenter.GetEveryDayPvPReward(0) + this.getDiamond[rank]);
				}
                // The player's row needs no NPC data, so the NPC branch below is skipped.
                continue;
            }

            // 不是玩家则设置npc
            if (rank == 0)
            {
                // NPC rows map to pvpNpcList at i - 1, so row 1 reads pvpNpcList[0]; the NPC in
                // place 1 becomes the target of the want-to-buy checks.
                winnerNpcIndex = i - 1;
            }
            if (UILocalData.gameType == 0)
            {
                // NPC rows show the reward amounts for their place, but nothing is credited for
                // them.
                this.items[rank].SetItemInfo(
                    this.coinIntegral[rank],
                    this.getCoin[rank],
                    DataItemID.coin,
                    false,
                    UILocalData.pvpNpcList[i - 1]);
            }
            else
            {
                this.items[rank].SetItemInfo(
                    this.diamondIntegral[rank],
                    this.getDiamond[rank],
                    DataItemID.diamond,
                    false,
                    UILocalData.pvpNpcList[i - 1]);
            }
        }
        // 如果按钮开启着则进行检测
        if (wantToBuyButton.gameObject.activeSelf)
        {
            // Needs winnerNpcIndex from the loop, so it runs after it, and relies on an NPC row
            // holding place 1 whenever the button is visible. Any missing item or any level below
            // the NPC's returns early and leaves the button visible.
            PvPNpcAttVO winnerNpc = UILocalData.pvpNpcList[winnerNpcIndex];
            if (!(DataItemCenter.GetItemCount(winnerNpc.roleId) > 0))
            {
                return;
            }
            if (!(DataItemCenter.GetItemCount(winnerNpc.snowboardId) > 0))
            {
                return;
            }
            if (!(DataItemCenter.GetItemCount(winnerNpc.weaponId) > 0))
            {
                return;
            }
            if (!(DataItemCenter.GetItemLevel(winnerNpc.roleId) >= winnerNpc.roleLevel))
            {
                return;
            }
            if (!(DataItemCenter.GetItemLevel(winnerNpc.snowboardId) >= winnerNpc.snowboardLevel))
            {
                return;
            }
            if (!(DataItemCenter.GetItemLevel(winnerNpc.weaponId) >= winnerNpc.weaponLevel))
            {
                return;
            }
            // 通过多重检测后让按钮隐藏
            wantToBuyButton.SetActive(false);
        }
    }
    // 继续按钮点击方法，返回主菜单
    public void OnClickContinue()
    {
        // The flag is never set back here, since the view is left for the menu.
        if (!isButtonCanClick)
        {
            return;
        }
        isButtonCanClick = false;
        Loader.GotoMenu();
    }

    //============= 点击我要买事件
    public void OnClickBuyWantToBuy()
    {
        if (!isButtonCanClick)
        {
            return;
        }
        // CheckWantToBuy sets the flag back only when every check passes; when it opens a buy or
        // upgrade view, the flag stays false.
        isButtonCanClick = false;
        CheckWantToBuy();
    }

    /// <summary>
    /// Runs the same checks as SetItems in the same order (role, snowboard, weapon, with ownership
    /// before level) and acts on the first failure. A missing item opens the special buy offer with
    /// that item's default UI animation name. A level below the NPC's opens OneKeyView for that
    /// item over a background. Only when nothing fails is the button hidden and clicking
    /// re-enabled.
    /// </summary>
    private void CheckWantToBuy()
    {
        
        PvPNpcAttVO winnerNpc = UILocalData.pvpNpcList[winnerNpcIndex];
        if (!(DataItemCenter.GetItemCount(winnerNpc.roleId) > 0))
        {
            // Role, snowboard and weapon data are all cast to DataEquipVO to read UIAniDefault.
            PushSystem.instance.OpenItemBuyViewSpecial(this.pushIconSpriteName, this.pushTitle, ((DataEquipVO)DataCenter.GetDataRole(winnerNpc.roleId)).UIAniDefault, winnerNpc.roleId);
            return;
        }
        if (!(DataItemCenter.GetItemCount(winnerNpc.snowboardId) > 0))
        {
            PushSystem.instance.OpenItemBuyViewSpecial(this.pushIconSpriteName, this.pushTitle, ((DataEquipVO)DataCenter.GetDataSnowboard(winnerNpc.snowboardId)).UIAniDefault, winnerNpc.snowboardId);
            return;
        }
        if (!(DataItemCenter.GetItemCount(winnerNpc.weaponId) > 0))
        {
            PushSystem.instance.OpenItemBuyViewSpecial(this.pushIconSpriteName, this.pushTitle, ((DataEquipVO)DataCenter.GetDataWeapon(winnerNpc.weaponId)).UIAniDefault, winnerNpc.weaponId);
            return;
        }
        // An equal level counts as enough, here as in SetItems and CheckWantToBuyBtn.
        if (DataItemCenter.GetItemLevel(winnerNpc.roleId) < winnerNpc.roleLevel)
        {
            UIManager.OpenView("OneKeyView", "PvPEndView");
            // OneKeyView.instance is read straight after OpenView, so the view opened there must
            // have set it before this call.
            OneKeyView.instance.initView(winnerNpc.roleId, false);
            OneKeyView.instance.ShowBlackGround();
            return;
        }
        if (DataItemCenter.GetItemLevel(winnerNpc.snowboardId) < winnerNpc.snowboardLevel)
        {
            UIManager.OpenView("OneKeyView", "PvPEndView");
            OneKeyView.instance.initView(winnerNpc.snowboardId, false);
            OneKeyView.instance.ShowBlackGround();
            return;
        }
        if (DataItemCenter.GetItemLevel(winnerNpc.weaponId) < winnerNpc.weaponLevel)
        {
            UIManager.OpenView("OneKeyView", "PvPEndView");
            OneKeyView.instance.initView(winnerNpc.weaponId, false);
            OneKeyView.instance.ShowBlackGround();
            return;
        }
        // 通过多重检测后让按钮隐藏
        wantToBuyButton.gameObject.SetActive(false);
        isButtonCanClick = true;
    }

    //=========== 检测我要买按钮是否隐藏
    private void CheckWantToBuyBtn()
    {
        // Same checks as CheckWantToBuy but without opening any view; CloseOneKeyView uses it to
        // hide the button once an upgrade has brought every item up to the NPC's level.
        PvPNpcAttVO winnerNpc = UILocalData.pvpNpcList[winnerNpcIndex];
        if (!(DataItemCenter.GetItemCount(winnerNpc.roleId) > 0))
        {
            return;
        }
        if (!(DataItemCenter.GetItemCount(winnerNpc.snowboardId) > 0))
        {
            return;
        }
        if (!(DataItemCenter.GetItemCount(winnerNpc.weaponId) > 0))
        {
            return;
        }
        if (DataItemCenter.GetItemLevel(winnerNpc.roleId) < winnerNpc.roleLevel)
        {
            return;
        }
        if (DataItemCenter.GetItemLevel(winnerNpc.snowboardId) < winnerNpc.snowboardLevel)
        {
            return;
        }
        if (DataItemCenter.GetItemLevel(winnerNpc.weaponId) < winnerNpc.weaponLevel)
        {
            return;
        }
        // 通过多重检测后让按钮隐藏
        wantToBuyButton.gameObject.SetActive(false);
        isButtonCanClick = true;
    }

    /// <summary>
    /// Re-enables clicks whatever the outcome, then hides the button if the winner's set is now
    /// matched.
    /// </summary>
    public void CloseOneKeyView()
    {
        isButtonCanClick = true;
        CheckWantToBuyBtn();
    }
}
 
/// <summary>
/// One result row; SetItemInfo fills it either from the player's equipped items or from a
/// PvPNpcAttVO.
/// </summary>
public class PvPEndViewItem : MonoBehaviour
{
    public UISprite headIcon;
    public UILabel nameLable;
    public UILabel integralLable;
    public UILabel rewardLable;
    public UISprite rewardSprite;
    public UISprite backGroundSprite;

    public UISprite[] itemSpriteList;
    public UISprite[] itemLevelList;

    /// <summary>
    /// For the player, _npc is ignored and the role, snowboard and weapon come from
    /// GameDataManager; for an NPC, _npc must be non-null and its three id/level pairs fill the
    /// slots. Level sprites use level - 1, so a level 3 board uses itemLevelSpriteNameList[2].
    /// </summary>
    public void SetItemInfo(int _integral, int _count, int _rewardItemId, bool _isPlayer, PvPNpcAttVO _npc = null)
    {
        // 玩家信息设置
        if (_isPlayer)
        {
            this.headIcon.spriteName = DataItemCenter.GetPvPHeadSprite("");
            this.nameLable.text = DataItemCenter.GetPvPName("None");

            // The player's slots are filled as character, board, weapon, as the NPC slots are.
            int roleId = GameDataManager.getVali(G_DataType.ROLE_ID, false);
            int roleLevel = DataItemCenter.GetItemLevel(roleId);
            int boardId = GameDataManager.getVali(G_DataType.SNOWBOARD_ID, false);
            int boardLevel = DataItemCenter.GetItemLevel(boardId);

            this.itemSpriteList[0].spriteName = DataItemCenter.GetItem(roleId).spriteName;
            this.itemLevelList[0].spriteName = PvPEndView.instance.itemLevelSpriteNameList[roleLevel - 1];

            this.itemSpriteList[1].spriteName = DataItemCenter.GetItem(boardId).spriteName;
            this.itemLevelList[1].spriteName = PvPEndView.instance.itemLevelSpriteNameList[boardLevel - 1];

            int weaponId = GameDataManager.getVali(G_DataType.WEAPON_ID, false);
            // A weapon id of 0 means no weapon is equipped, so the third slot is hidden instead of
            // being filled.
            if (weaponId == 0)
            {
                this.itemSpriteList[2].gameObject.SetActive(false);
                this.itemLevelList[2].gameObject.SetActive(false);
            }
            else
            {
                int weaponLevel = DataItemCenter.GetItemLevel(weaponId);
                this.itemSpriteList[2].spriteName = DataItemCenter.GetItem(weaponId).spriteName;
                this.itemLevelList[2].spriteName = PvPEndView.instance.itemLevelSpriteNameList[weaponLevel - 1]; 
            }
        }
        else
        {
            // NPC rows always fill all three slots, weapon included, with no zero-id check.
            this.headIcon.spriteName = _npc.headIconSpriteName;
            this.nameLable.text = _npc.name;
            this.itemSpriteList[0].spriteName = DataItemCenter.GetItem(_npc.roleId).spriteName;
            this.itemLevelList[0].spriteName = PvPEndView.instance.itemLevelSpriteNameList[_npc.roleLevel - 1];

            this.itemSpriteList[1].spriteName = DataItemCenter.GetItem(_npc.snowboardId).spriteName;
            this.itemLevelList[1].spriteName = PvPEndView.instance.itemLevelSpriteNameList[_npc.snowboardLevel - 1]; 

            this.itemSpriteList[2].spriteName = DataItemCenter.GetItem(_npc.weaponId).spriteName;
            this.itemLevelList[2].spriteName = PvPEndView.instance.itemLevelSpriteNameList[_npc.weaponLevel - 1];


        }

        // Count and integral go through the view's format strings; the reward icon is the sprite
        // of the reward item id, either coin or diamond.
        this.rewardLable.text = string.Format(PvPEndView.instance.rewardCountStr, _count);
        this.integralLable.text = string.Format(PvPEndView.instance.rewardIntegralStr, _integral);
        this.rewardSprite.spriteName = DataItemCenter.GetItem(_rewardItemId).spriteName;

        if (_isPlayer)
        {
            this.backGroundSprite.spriteName = PvPEndView.instance.playerBgSpriteName;
        }
        else
        {
            this.backGroundSprite.spriteName = PvPEndView.instance.npcBgSpriteName;
        }
    }
}

/// <summary>
/// Data for one PvP opponent. This view reads the head sprite, the name and the three id/level
/// pairs; the ids are item ids looked up through DataItemCenter, and the levels are 1-based.
/// </summary>
public class PvPNpcAttVO
{
    public string headIconSpriteName;
    public string name;
    public int roleId;
    public int roleLevel;
    public int snowboardId;
    public int snowboardLevel;
    public int weaponId;
    public int weaponLevel;
  
    public DataPvpNpcAttributeItem[] speedList;
    public int speedMax;
    public int acceleration;
    public int maxLife;
    public int attackValue;
    public int attackWidth;
    public int attackLength;

    public PvPNpcAttVO()
    {
    }
}
