/*
 * Writes a role, snowboard or weapon id into an auto-use setting. The id is either a random entry
 * from the matching DataCenter list or the id the player has equipped in the paired slot.
 */
using System.Collections.Generic;

/// <summary>
/// 活动和PVP使用的装备：随机时从所有角色、滑板、武器中随机一个，否则用玩家当前装备的
/// </summary>
public class AutoSelectEquipUtil
{
    public static readonly AutoSelectEquipUtil instance = new AutoSelectEquipUtil();

    public void SelectPlayer(bool isRandom)
    {
        Select(G_DataType.自动使用角色, G_DataType.P_PLAYER_ID, isRandom, DataCenter.dataRoleList);
    }

    public void SelectSnowboard(bool isRandom)
    {
        Select(G_DataType.自动使用雪板选择, G_DataType.P_BOARD_ID, isRandom, DataCenter.dataSnowboardList);
    }

    public void SelectWeapon(bool isRandom)
    {
        Select(G_DataType.自动使用武器, G_DataType.P_WEAPON_ID, isRandom, DataCenter.dataWeaponList);
    }

    private void Select<T>(G_DataType autoType, G_DataType equipType, bool isRandom, List<T> list) where T : DataEquipVO
    {
        // With int arguments Random.Range excludes the upper bound, so a list of 3 gives index 0,
        // 1 or 2. With an empty list the index access fails.
        int id = isRandom ? list[UnityEngine.Random.Range(0, list.Count)].id : GameDataManager.getVali(equipType, false);
        GameDataManager.setVal(autoType, id);
    }
}
