/*
 * Marks an object as a collision target for the player's broadcaster, registering while the
 * component is enabled and unregistering when it is disabled. Its position is either live, from
 * the transform and offset, or a snapshot frozen by EnableFixedPosition.
 */
using UnityEngine;

public class PlayerCollisionReceiver : MonoBehaviour
{

    public PlayerCollisionLayer collisionLayer;
    public float radius = 1;
    public Vector3 offset;

    Transform trans;
    /// <summary>
    /// Guards against registering or unregistering twice.
    /// </summary>
    bool detectionEnabled;

    Vector3 fixedPosition;
    bool useFixedPosition;

    #region Code_Encapsulation

    public Vector3 position
    {
        get
        {
            if (useFixedPosition) return fixedPosition;
            return trans.TransformPoint(offset);
        }
    }

    #endregion

    #region Code_LifeCircle

    public void Awake()
    {
        trans = transform;
    }
    public void OnEnable()
    {
        // Enabling or disabling always drops a frozen position.
        useFixedPosition = false;
        EnableDetection();
    }

    public void OnDisable()
    {
        useFixedPosition = false;
        DisableDetection();
    }

    #endregion

    #region Code_Event_Action

    public void EnableDetection()
    {
        if (!detectionEnabled)
        {
            detectionEnabled = true;
            if (CharHelper.Instance != null && CharHelper.GetAvatar() != null) CharHelper.GetAvatar().collisionBroadcaster.Register(this);
        }
    }


    public void DisableDetection()
    {
        if (detectionEnabled)
        {
            detectionEnabled = false;
            if (CharHelper.Instance != null && CharHelper.GetAvatar() != null) CharHelper.GetAvatar().collisionBroadcaster.Unregister(this);
        }
    }

    public void Hit()
    {
        // Only objects that also carry a BaseItem react; the current player avatar is passed as
        // the hitter.
        BaseItem item = GetComponent<BaseItem>();
        if (item)
        {
            item.HitByAvatar(CharHelper.GetAvatar(), null);
        }
    }

    public void EnableFixedPosition()
    {
        // Snapshots the current world position, so later movement of the object no longer affects
        // collision tests.
        fixedPosition = trans.TransformPoint(offset);
        useFixedPosition = true;
    }

    public void DisableFixedPosition()
    {
        useFixedPosition = false;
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
