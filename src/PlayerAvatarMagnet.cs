/*
 * Tracks a timed magnet power-up for the player. SetMagnetHit starts a countdown and plays the
 * effect, UpdateMagnet runs the timer down by frame time and stops the effect, and MagentRadius
 * gives the radius the collision broadcaster uses for the Pickup layer.
 */
using UnityEngine;


public class PlayerAvatarMagnet : MonoBehaviour
{
    #region Inspector
    // Distance to default before entering the attractor radius
    public float defDistance = 2f;
    public float magnetDistance = 20f;
    #endregion

    // Reference to character component
    [HideInInspector]
    public PlayerAvatar player;
    [HideInInspector]
    public AvatarPhysics physics;
    [HideInInspector]
    public AvatarAttributes attributes;
    [HideInInspector]
    public AvatarFlags flags;

    private float magnetTime = 0;

    public float timeTotal = 4;

    MagnetParticleEffect magnetFx;

    #region Code_Encapsulation

    public float MagentRadius
    {
        get
        {
            // Base radius, widened to magnetDistance while the timer runs, then scaled by the
            // vehicle: defaults 2 and 20 with a 1.5 multiplier give 3 or 30.
            var result = defDistance;
            if (magnetTime > 0)
            {
                result = magnetDistance;
            }
            if (player && player.ActiveVehicle != null) result *= player.ActiveVehicle.magnetRadiusMultiplier;
            return result;
        }
    }

    #endregion

    #region Code_LifeCircle

    public void Initialize()
    {
        if (player.fxContainer)
        {
            magnetFx = player.fxContainer.magnetFX;
        }
    }

    #endregion

    #region Code_Event_Action

    public void SetMagnetHit()
    {
        // A new hit restarts the full duration rather than adding to what remains.
        magnetTime = timeTotal;

        if (magnetFx)
        {
            magnetFx.PlayEffect();
        }
    }

    public void UpdateMagnet()
    {
        if (player.Alive)
        {
            if (magnetTime > 0)
            {
                // The effect stops on the frame the timer crosses zero; while the player is dead,
                // the timer is not decremented.
                magnetTime -= Time.deltaTime;
                if (magnetTime <= 0)
                {
                    if (magnetFx)
                    {
                        magnetFx.StopEffect();
                    }
                }
            }
        }
        else
        {
            if (magnetFx)
            {
                magnetFx.StopEffect();
            }
        }

    }

    public void ItemPickedUp(BaseItem item, Collider collider)
    {
        item.HitByAvatar(player, collider);
    }

    public void Reset()
    {
    }

    #endregion

    #region Code_UnityAciton
    //Just for debug drawing
    public void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(gameObject.transform.position, MagentRadius);
    }

    #endregion
}
