/*
 * Traffic NPCs join NpcManager's active list whenever they are enabled. NpcPool removes and
 * deactivates them when they are knocked away, counting a penguin or NPC kill in the level's combo
 * flags. NpcAvatarInput steers opponents and plebs toward a lateral target. NpcOnCamera grants the
 * player one coin per call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 赛道上的交通NPC：出场时登记到NpcManager
/// </summary>
public class NpcAvatar : Avatar
{
    public NpcType npcType = NpcType.NORMAL;

    void OnEnable()
    {
        // Runs on every enable, so a pooled NPC registers again each time it is reused.
        NpcManager.Instance.activeNpcs.Add(this);
    }

    /// <summary>
    /// 是否在玩家身后超过distance
    /// </summary>
    public bool IsNpcBehindPlayer(float distance)
    {
        // Uses world z only. For example, an NPC at z 100 with the player at 120 and distance 10
        // gives true.
        return trans.position.z + distance < CharHelper.GetAvatarPosition().z;
    }
}

/// <summary>
/// 对手和平民的输入：roadSite为目标在赛道上的横向位置（-1到1）
/// </summary>
public class NpcAvatarInput : AvatarInput
{
    public float roadSite;

    protected override void OnUpdateInput()
    {
        TrackChunkHitInfo hitInfo = avatar.physics.lastChunkBelowHitInfo;
        // Falls back to a half width of 6 when no waypoint is under the avatar.
        float halfWidth = hitInfo.waypoint != null ? hitInfo.waypoint.halfWidth : 6f;
        float target = roadSite * halfWidth - avatar.trans.position.x;
        // The steering is the signed gap to the target x, clamped to -1..1. For example, roadSite
        // 0.5, half width 6 and x 1 give a gap of 2, which clamps to a full right turn of 1.
        HorizontalRotation = Mathf.Clamp(target, -1f, 1f);
    }

    protected override void OnReset()
    {
        roadSite = 0;
    }
}

/// <summary>
/// 场上的交通NPC
/// </summary>
public class NpcManager : MonoBehaviour
{
    public static NpcManager Instance;

    public List<NpcAvatar> activeNpcs = new List<NpcAvatar>();

    void Awake()
    {
        Instance = this;
    }
}

/// <summary>
/// 交通NPC的池：撞开的NPC收回池中，记一次撞开企鹅（别的NPC记一次击倒）
/// </summary>
public class NpcPool : MonoBehaviour
{
    public static NpcPool Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ReturnNpc(NpcAvatar npc)
    {
        // An NPC counts as a penguin when a PenguinAnimation is anywhere under it.
        if (npc.GetComponentInChildren<PenguinAnimation>() != null)
        {
            LevelMgr.instance.comboFlags.AddKillPenguin();
        }
        else
        {
            LevelMgr.instance.comboFlags.AddKillNPC();
        }
        NpcManager.Instance.activeNpcs.Remove(npc);
        npc.gameObject.SetActive(false);
    }
}

/// <summary>
/// 撞开普通NPC时得到一个金币
/// </summary>
public class NpcOnCamera : MonoBehaviour
{
    public static NpcOnCamera instance;

    void Awake()
    {
        instance = this;
    }

    public void GetItem(Vector3 position)
    {
        // position is not used; the coin is credited as a track pickup.
        CharHelper.GetAvatar().AddSkullies(1, PickupLocationType.Track);
    }
}
