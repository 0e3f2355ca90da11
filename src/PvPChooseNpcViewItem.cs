/*
 * Fills one versus slot in two stages, both driven by PvPChooseNpcView. GameConnected runs
 * RefreshInfoMation, which records whether the slot is the player and shows a head icon, name and
 * VIP badge. GameStart later reveals the equipment icons and fight value. For an npc slot, the
 * view's tier for viewItemId and its shared playerSpeedIntervalId pick the data entry and the
 * fight-value band, and the generated record is appended to UILocalData.pvpNpcList for the race
 * setup. GameCancel returns the slot to its waiting state, and every setting is read through the
 * view's static instance, so that view must have rolled tiers and computed the interval and fight
 * value before GameStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One slot on the versus screen, showing either the player or a generated npc.
/// </summary>
public class PvPChooseNpcViewItem : MonoBehaviour
{
    public UISprite headIconSprite;
    public UILabel playerNameLable;
    public string noItemEquipSpriteName;
    public UISprite[] itemsSprite;
    public UISprite[] itemsLevelSprite;
    /// <summary>
    /// Parallel arrays indexed 0 role, 1 snowboard, 2 weapon, rebuilt on every ShowEquip.
    /// ShowItemSprite walks them with itemsSprite's indices, so the sprite arrays should hold at
    /// most three entries.
    /// </summary>
    int[] itemEquipId;
    int[] itemEquipLevel;

    /// <summary>
    /// Needs at least five names, one for each level from 1 to 5.
    /// </summary>
    public string[] levelSpriteName;

    public GameObject vipObj;
    public UISprite vipWordSprite;

    public UINum fightValueNum;
    public int fightValue;

    public GameObject getInfoObj;
    public GameObject notInfoObj;
    public GameObject findingInfoObj;
    public GameObject findingWord;
    public UILabel notObjLable;

    /// <summary>
    /// Indexes PvPChooseNpcView.npcLevelOrder, so each npc slot needs a value from 0 to 2. The
    /// default -1 is only read by npc code paths, never for the player slot.
    /// </summary>
    public int viewItemId = -1;

    /// <summary>
    /// Set by RefreshInfoMation and read by ShowEquip, SetFightValue and GameCancel, so
    /// RefreshInfoMation must run before any of them.
    /// </summary>
    bool isPlayer;

    public void ShowEquip()
    {
        if (isPlayer)
        {
            GetPlayerEquipData();
        }
        else
        {
            GetNpcEquipData();
        }
        ShowItemSprite();
    }
    /// <summary>
    /// Each random-selection flag is consumed once, so the random pick happens only on the next
    /// showing.
    /// </summary>
    void GetPlayerEquipData()
    {
        if (UILocalData.randomRole)
        {
            UILocalData.randomRole = false;
            PortMgr.portGame.SelectPlayer(isRandom: true);
        }
        if (UILocalData.randomSnowboard)
        {
            UILocalData.randomSnowboard = false;
            PortMgr.portGame.SelectSnowboard(isRandom: true);
        }
        if (UILocalData.randomWeapon)
        {
            UILocalData.randomWeapon = false;
            PortMgr.portGame.SelectWeapon(isRandom: true);
        }
        // The ids are read after the random selections above, so they reflect any gear just
        // picked.
        itemEquipId = new int[3];
        itemEquipId[0] = GameDataManager.getVali(G_DataType.自动使用角色);
        itemEquipId[1] = GameDataManager.getVali(G_DataType.自动使用雪板选择);
        itemEquipId[2] = GameDataManager.getVali(G_DataType.自动使用武器);
        itemEquipLevel = new int[3];
        itemEquipLevel[0] = DataItemCenter.GetItemLevel(itemEquipId[0]);
        itemEquipLevel[1] = DataItemCenter.GetItemLevel(itemEquipId[1]);
        // A weapon id of 0 means no weapon, and its level stays 0.
        if (itemEquipId[2] != 0)
            itemEquipLevel[2] = DataItemCenter.GetItemLevel(itemEquipId[2]);
    }
    /// <summary>
    /// Tier 0 takes the speed entry one below the player's, and tier 2 takes the one above, clamped
    /// at the list ends. Each call appends to pvpNpcList.
    /// </summary>
    void GetNpcEquipData()
    {
        int id = PvPChooseNpcView.instance.playerSpeedIntervalId;
        PvPNpcAttVO npcAtt = null;
        // RollNpcLevelOrder fills npcLevelOrder with 0, 1 and 2, the only tiers handled here.
        switch (PvPChooseNpcView.instance.npcLevelOrder[viewItemId])
        {
            case 0:
                // Example: with id 0, a tier-0 npc falls back to entry 0, the same entry a tier-1
                // npc uses.
                if (id - 1 < 0)
                {
                    npcAtt = GetNpc(id);
                }
                else
                {
                    npcAtt = GetNpc(id - 1);
                }
                break;
            case 1:
                npcAtt = GetNpc(id);
                break;
            case 2:
                // Example: with five entries and id 4, a tier-2 npc stays on entry 4.
                if (id + 1 >= DataCenter.dataPvpNpcInfoList.Count)
                {
                    npcAtt = GetNpc(id);
                }
                else
                {
                    npcAtt = GetNpc(id + 1);
                }
                break;
        }
        // SucceedToFindNpc calls GameStart on npc[0], npc[1] and npc[2] in turn, so list positions
        // follow the npc array. The player slot adds nothing.
        UILocalData.pvpNpcList.Add(npcAtt);

        itemEquipId = new int[3];
        itemEquipId[0] = npcAtt.roleId;
        itemEquipId[1] = npcAtt.snowboardId;
        itemEquipId[2] = npcAtt.weaponId;
        itemEquipLevel = new int[3];
        itemEquipLevel[0] = npcAtt.roleLevel;
        itemEquipLevel[1] = npcAtt.snowboardLevel;
        itemEquipLevel[2] = npcAtt.weaponLevel;
    }
    /// <summary>
    /// Picks a random equip/attribute pair from the entry. It reuses the head and name already
    /// shown, so RefreshInfoMation must have run first.
    /// </summary>
    PvPNpcAttVO GetNpc(int _id)
    {
        DataPvpNpcInfo npcInfo = DataCenter.GetPvpNpcInfoItem(_id);
        // The int overload excludes its maximum, so any pair can be chosen. An entry with no pairs
        // makes the index 0 and the lookup throws.
        int npcItemIndex = UnityEngine.Random.Range(0, npcInfo.GetNpcItem().Length);
        return GenNpc(
            DataCenter.GetPvpNpcEquipItem(npcInfo.GetNpcItem()[npcItemIndex].euqipId),
            DataCenter.GetPvpNpcAttributeItem(npcInfo.GetNpcItem()[npcItemIndex].attributeId),
            this.headIconSprite.spriteName,
            this.playerNameLable.text);
    }
    PvPNpcAttVO GenNpc(DataPvpNpcEquip _npcEqu, DataPvpNpcAttribute _npcAtt, string _headIconSpriteName, string _name)
    {
        return new PvPNpcAttVO()
        {
            headIconSpriteName = _headIconSpriteName,
            name = _name,
            roleId = _npcEqu.role,
            roleLevel = _npcEqu.roleLevel,
            snowboardId = _npcEqu.snowboard,
            snowboardLevel = _npcEqu.snowboardLevel,
            weaponId = _npcEqu.weapon,
            weaponLevel = _npcEqu.weaponLevel,
            speedList = _npcAtt.GetSpeedList(),
            speedMax = _npcAtt.speedMax,
            acceleration = _npcAtt.acceleration,
            maxLife = _npcAtt.maxLife,
            attackValue = _npcAtt.attackValue,
            attackWidth = _npcAtt.attackWidth,
            attackLength = _npcAtt.attackLength
        };
    }
    /// <summary>
    /// Levels 1 to 5 map to levelSpriteName[0..4]. Any other level hides the badge.
    /// </summary>
    void ShowItemSprite()
    {
        for (int i = 0; i < itemsSprite.Length; i++)
        {
            // An id of 0 shows the placeholder sprite and hides the level badge, which covers a
            // player without a weapon.
            if (itemEquipId[i] == 0)
            {
                itemsSprite[i].spriteName = noItemEquipSpriteName;
                itemsLevelSprite[i].gameObject.SetActive(false);
            }
            else
            {
                // Example: level 3 shows levelSpriteName[2], while level 0 or 6 hides the badge.
                itemsSprite[i].spriteName = DataItemCenter.GetItem(itemEquipId[i]).spriteName;
                itemsLevelSprite[i].gameObject.SetActive(true);
                switch (itemEquipLevel[i])
                {
                    case 1:
                        itemsLevelSprite[i].spriteName = levelSpriteName[0];
                        break;
                    case 2:
                        itemsLevelSprite[i].spriteName = levelSpriteName[1];
                        break;
                    case 3:
                        itemsLevelSprite[i].spriteName = levelSpriteName[2];
                        break;
                    case 4:
                        itemsLevelSprite[i].spriteName = levelSpriteName[3];
                        break;
                    case 5:
                        itemsLevelSprite[i].spriteName = levelSpriteName[4];
                        break;
                    default:
                        itemsLevelSprite[i].gameObject.SetActive(false);
                        break;
                }
            }
        }
    }
    void ShowVipObj(bool _isPlayer)
    {
        int vipId = 0;
        if (_isPlayer)
        {
            // The player's badge follows item 803's count, the same count that adds the advance
            // bonus in the fight value. A count of 0 or above 3 hides the badge.
            vipId = DataItemCenter.GetItemCount(803);
        }
        else
        {
            // The int Range excludes its maximum, so npcs always get a badge from 1 to 3.
            vipId = UnityEngine.Random.Range(1, 4);
        }
        switch (vipId)
        {
            case 1:
                vipObj.SetActive(true);
                vipWordSprite.spriteName = "vip-huang-jin";
                break;
            case 2:
                vipObj.SetActive(true);
                vipWordSprite.spriteName = "baijin";
                break;
            case 3:
                vipObj.SetActive(true);
                vipWordSprite.spriteName = "vip-zuan-shi";
                break;
            default:
                vipObj.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Example with a player value of 3000: tier 0 gives 1950 to 2500, tier 1 gives 2450 to 3550,
    /// and tier 2 gives 3500 to 4050.
    /// </summary>
    void SetFightValue()
    {
        if (isPlayer)
        {
            fightValue = PvPChooseNpcView.instance.playerFightValue;
        }
        else
        {
            switch (PvPChooseNpcView.instance.npcLevelOrder[viewItemId])
            {
                case 0:
                    // The float Range includes both ends, and the int cast drops any fraction, so
                    // the random part runs from 0 to 550.
                    fightValue = PvPChooseNpcView.instance.playerFightValue - 500 - (int)(500f * UnityEngine.Random.Range(0f, 1.1f));
                    break;
                case 1:
                    // Here the random part runs from -550 to 550. The cast truncates toward zero,
                    // so a draw of -0.9 adds nothing.
                    fightValue = PvPChooseNpcView.instance.playerFightValue + (int)(500f * UnityEngine.Random.Range(-1.1f, 1.1f));
                    break;
                case 2:
                    fightValue = PvPChooseNpcView.instance.playerFightValue + 500 + (int)(500f * UnityEngine.Random.Range(0f, 1.1f));
                    break;
                // Any other tier keeps the fightValue left from an earlier round.
                default:
                    break;
            }
        }
        fightValueNum.SetValue(fightValue);
    }
    public void RefreshInfoMation(bool _isPlayer)
    {
        isPlayer = _isPlayer;
        // Shows the searching placeholder. GameStart later reveals getInfoObj with the equipment
        // and fight value.
        notInfoObj.SetActive(false);
        findingInfoObj.SetActive(true);
        if (_isPlayer)
        {
            FindPlayerInfo();
        }
        else
        {
            FindNpcInfo();
        }
        ShowVipObj(_isPlayer);
    }
    void FindPlayerInfo()
    {
        string headIconSprite = DataItemCenter.GetPvPHeadSprite("");
        string name = DataItemCenter.GetPvPName("None");
        this.headIconSprite.spriteName = headIconSprite;
        this.playerNameLable.text = name;
    }
    void FindNpcInfo()
    {
        string headIconSprite = FindNpcHeadIcon();
        string name = FindNpcName();
        this.headIconSprite.spriteName = headIconSprite;
        this.playerNameLable.text = name;
    }
    string FindNpcHeadIcon()
    {
        string headIconSprite = DataItemCenter.GetAllHeadSprite("");
        // The head sprite list arrives as one string joined by '_'.
        string[] spritesName = headIconSprite.Split('_');
        return spritesName[UnityEngine.Random.Range(0, spritesName.Length)];
    }
    string FindNpcName()
    {
        List<DataNameVO> list = DataCenter.dataNameList;
        // First and second names are drawn from independent rows, so they can combine freely.
        return list[UnityEngine.Random.Range(0, list.Count)].firstName + list[UnityEngine.Random.Range(0, list.Count)].secondName;
    }
    /// <summary>
    /// Returns distinct values from the range. If more are asked for than the range holds, it logs
    /// and leaves the rest as 0.
    /// </summary>
    int[] GetRandomInt(int _needCount, int _maxInt, int _minInt = 0)
    {
        int[] result = new int[_needCount];
        int tmpLenth = _maxInt - _minInt + 1;
        List<int> list = new List<int>();
        for (int i = _minInt; i <= _maxInt; i++)
        {
            list.Add(i);
        }
        int drawn = 0;
        int extractTimes = 0;
        while (drawn < _needCount)
        {
            // When the list is empty, Range(0, 0) returns 0 and list[0] throws inside the try.
            // Example: asking for 5 values from 0 to 2 returns three distinct values, then 0, 0.
            int pick = UnityEngine.Random.Range(0, list.Count);
            try
            {
                result[extractTimes] = list[pick];
                drawn++;
            }
            catch
            {
                Debug.LogError("输入的数据过少");
                break;
            }
            // Removing the drawn value keeps every result distinct. extractTimes and drawn advance
            // together, so each value lands in the next slot.
            list.RemoveAt(pick);
            extractTimes++;
        }
        return result;
    }
    public void GameConnected(bool _isPlayer)
    {
        RefreshInfoMation(_isPlayer);
    }
    /// <summary>
    /// Each call uses one ticket item (816 or 817 by gameType). SucceedToFindNpc calls this for the
    /// player and every npc.
    /// </summary>
    public void GameStart()
    {
        findingWord.SetActive(false);
        getInfoObj.SetActive(true);
        ShowEquip();
        SetFightValue();
        // gameType 0 consumes a coin ticket, and any other value consumes a diamond ticket.
        if (UILocalData.gameType == 0)
        {
            DataItemCenter.UseItem(DataItemID.coinGameTicket, 1);
        }
        else
        {
            DataItemCenter.UseItem(DataItemID.diamondGameTicket, 1);
        }
    }
    /// <summary>
    /// Only npc slots get their label reset to the waiting text.
    /// </summary>
    public void GameCancel()
    {
        findingInfoObj.SetActive(false);
        findingWord.SetActive(true);
        notInfoObj.SetActive(true);
        getInfoObj.SetActive(false);
        // Hides the badge that ShowVipObj turned on during RefreshInfoMation.
        vipObj.gameObject.SetActive(false);
        if (isPlayer == false)
        {
            notObjLable.text = PvPChooseNpcView.instance.notGameWord;
        }
    }
}
