/*
 * Makes a track pickup collectable once. The first avatar hit marks it collected, runs the
 * OnPickedUp hook that subclasses override, and by default deactivates the object. Init and reset
 * both clear the collected flag, so a reused pickup can be taken again. spawnedOnAir is cleared
 * only on init, and while set it makes GetSpawnLocation report SpawnerSkully instead of the stored
 * location.
 */
using UnityEngine;

/// <summary>
/// 拾取物：角色第一次碰到时被拾取，默认拾取后隐藏
/// </summary>
public class ItemPickup : BaseItem
{
    [HideInInspector]
    public bool disableAfterCollected = true;

    private bool collected;
    private bool spawnedOnAir;
    private PickupLocationType spawnLocation = PickupLocationType.Track;

    public override void Awake()
    {
        base.Awake();
    }

    protected override void OnInit()
    {
        collected = false;
        spawnedOnAir = false;
    }

    protected override void OnReset()
    {
        collected = false;
    }

    public virtual void Update()
    {
    }

    public override void Serialize(DataSerializer dataSerializer)
    {
        base.Serialize(dataSerializer);
    }

    protected override void OnHitByAvatar(Avatar avatar, Collider collider)
    {
        // Further hits before a reset do nothing.
        if (collected)
        {
            return;
        }
        // The flag is set before the hook runs, so a hit raised during OnPickedUp is also ignored.
        collected = true;
        OnPickedUp(avatar);
        if (disableAfterCollected)
        {
            gameObject.SetActive(false);
        }
    }

    protected virtual void OnPickedUp(Avatar avatar)
    {
    }

    public PickupLocationType GetSpawnLocation()
    {
        return spawnedOnAir ? PickupLocationType.SpawnerSkully : spawnLocation;
    }

    /// <summary>
    /// 由刷新器在空中放出
    /// </summary>
    public void SetSpawnedOnAir()
    {
        spawnedOnAir = true;
    }

    /// <summary>
    /// 出现时从小变大
    /// </summary>
    public void PlaySpawnAnimation()
    {
        TweenScale.Begin(gameObject, 0.2f, Vector3.one).from = Vector3.zero;
    }
}
