/*
 * Runs a per-frame sphere overlap test between the player and registered receivers, kept in one
 * list per PlayerCollisionLayer, and forwards hits to the player or its magnet. Receivers add and
 * remove themselves through Register and Unregister. While Update is testing, those calls are
 * queued and applied after the loop, so the lists do not change mid-iteration. Initialize must run
 * before any registration, because it creates the lists.
 */
using UnityEngine;

using System.Collections.Generic;

public class PlayerCollisionBroadcaster : MonoBehaviour
{
    const int STARTING_QUEUE_SIZE = 1024;

    public float radius = 1f;
    public Vector3 offset;

    List<PlayerCollisionReceiver>[] receivers;

    Transform trans;
    bool updating;

    List<PlayerCollisionReceiver> receiversToRemove = new List<PlayerCollisionReceiver>(STARTING_QUEUE_SIZE);
    List<PlayerCollisionReceiver> receiversToAdd = new List<PlayerCollisionReceiver>(STARTING_QUEUE_SIZE);
    PlayerAvatar player;

    #region Code_LifeCircle

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="player"></param>
    public void Initialize(PlayerAvatar player)
    {
        trans = transform;
        this.player = player;
        // One list per layer, indexed by the enum value; Count is the number of layers.
        receivers = new List<PlayerCollisionReceiver>[(int)PlayerCollisionLayer.Count];
        for (int i = 0; i < (int)PlayerCollisionLayer.Count; i++)
            receivers[i] = new List<PlayerCollisionReceiver>(STARTING_QUEUE_SIZE);
    }

    #endregion

    #region Code_Event_Action

    public void Register(PlayerCollisionReceiver receiver)
    {
        if (!updating)
        {
            receivers[(int)receiver.collisionLayer].Add(receiver);
        }
        else
        {
            // Re-registering a receiver that is queued for removal just cancels the removal.
            if (receiversToRemove.Contains(receiver))
                receiversToRemove.Remove(receiver);
            else
                receiversToAdd.Add(receiver);
        }
    }


    public void Unregister(PlayerCollisionReceiver receiver)
    {
        if (!updating)
        {
            var list = receivers[(int)receiver.collisionLayer];
            int ind = list.IndexOf(receiver);
            if (ind >= 0)
            {
                // Swap-with-last removal avoids shifting the list but changes receiver order.
                list[ind] = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
        }
        else
        {
            if (receiversToAdd.Contains(receiver))
                receiversToAdd.Remove(receiver);
            else
                receiversToRemove.Add(receiver);
        }
    }


    public void Update()
    {
        // No testing while paused, without a live player, or while its character controller is
        // off.
        if (PauseManager.Pause) return;
        if (!player) return;
        if (!player.Alive) return;
        if (!player.physics.IsCharControllerEnabled()) return;

        updating = true;
        for (int i = 0; i < (int)PlayerCollisionLayer.Count; i++)
        {
            var layer = (PlayerCollisionLayer)i;
            float layerRadius = 0;
            switch (layer)
            {
                case PlayerCollisionLayer.Pickup:
                    // Pickups use the magnet radius, so they are collected from farther away while
                    // the magnet runs; other layers use radius.
                    layerRadius = player.magnet.MagentRadius;
                    break;
                default:
                    layerRadius = radius;
                    break;
            }
            TestCollision(layer, layerRadius, null);
        }
        updating = false;

        // These run after updating is false, so they change the lists directly; adds are applied
        // first, then removals.
        for (int i = 0; i < receiversToAdd.Count; i++)
            Register(receiversToAdd[i]);
        receiversToAdd.Clear();

        for (int i = 0; i < receiversToRemove.Count; i++)
            Unregister(receiversToRemove[i]);
        receiversToRemove.Clear();
    }

    public void TestCollision(PlayerCollisionLayer layer, float layerRadius, string tagFilter)
    {
        Vector3 center = trans.TransformPoint(offset);
        var recList = receivers[(int)layer];
        for (int i = recList.Count - 1; i >= 0; i--)
        {
            var rec = recList[i];
            // Destroyed or inactive receivers are skipped; a null or empty tagFilter matches every
            // tag.
            if (rec && rec.gameObject.activeInHierarchy && (string.IsNullOrEmpty(tagFilter) || rec.tag == tagFilter))
            {
                // Squared distances avoid a square root. With radii 1 and 1, a hit needs centers
                // under 2 apart, i.e. squared distance under 4; touching exactly does not count.
                if ((rec.position - center).sqrMagnitude < (layerRadius + rec.radius) * (layerRadius + rec.radius))
                {
                    BaseItem item;
                    Avatar npc;
                    // Layers without a case pass the distance test but trigger nothing.
                    switch (layer)
                    {
                        case PlayerCollisionLayer.Item:
                            item = recList[i].GetComponent<BaseItem>();
                            if (item) player.ItemHit(item, null);
                            break;
                        case PlayerCollisionLayer.Pickup:
                            item = recList[i].GetComponent<BaseItem>();
                            if (item) player.magnet.ItemPickedUp(item, null);
                            break;
                        case PlayerCollisionLayer.NPC:
                            npc = recList[i].GetComponent<Avatar>();
                            if (npc) player.AvatarHit(npc);
                            break;
                    }
                }
            }
        }
    }

    #endregion

    #region Code_UnityAciton

    public void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.TransformPoint(offset), radius);
    }

    #endregion
}
