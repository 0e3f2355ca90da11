/*
 * Holds a vehicle's docking, collision and control settings and tracks two counters while it is
 * attached to an avatar. Fuel burns one unit per second of game time, and damage resistance drops
 * by one per hit. The vehicle counts as active only while attached with both counters above zero.
 * Attaching refills both counters, and unequipping destroys the object.
 */
using UnityEngine;

/// <summary>
/// 角色可以装备的载具：停靠位置、碰撞体大小、燃料和耐久
/// </summary>
public class Vehicle : MonoBehaviour
{
    public VehicleType vehicleType = VehicleType.Board;
    public Vector3 dockBoneOffset;
    public Vector3 dockBoneRotation;
    public Vector3 shadowSize = Vector3.one;
    public float controlHeight = 2f;
    public float controlRadius = 0.5f;
    public Vector3 controlCenter;
    public float collisionRadius = 1f;
    public Vector3 collisionOffset;
    public float MaxFuel = 10f;
    public float fuel = 10f;
    public float MaxDamageResistance = 1f;
    public float damageResistance = 1f;
    public float magnetRadiusMultiplier = 1f;
    public bool resistsHitWall;
    public bool allowJumping = true;
    public bool CanBeEquipped = true;

    protected Avatar avatar;

    public bool HasFuel
    {
        get { return fuel > 0; }
    }

    public bool IsActive()
    {
        // With the default MaxDamageResistance of 1, a single hit makes the vehicle inactive.
        return avatar != null && HasFuel && damageResistance > 0;
    }

    public virtual void AddedToAvatar(Avatar avatarVal)
    {
        avatar = avatarVal;
        Refuel();
    }

    public void Refuel()
    {
        fuel = MaxFuel;
        // Refuel restores damage resistance as well as fuel.
        damageResistance = MaxDamageResistance;
    }

    /// <summary>
    /// 被撞一次损失一点耐久
    /// </summary>
    public void VehicleDamaged()
    {
        damageResistance = Mathf.Max(0, damageResistance - 1);
    }

    public virtual void VehicleDeactivated()
    {
    }

    public void Unequip()
    {
        avatar = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// 角色位置重置后，载具重新跟随角色的高度
    /// </summary>
    public void UnlockPositionY()
    {
        transform.localPosition = dockBoneOffset;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    protected virtual void Update()
    {
        if (avatar != null && fuel > 0)
        {
            // Time.deltaTime follows the time scale, so no fuel burns at a scale of 0; with a
            // MaxFuel of 10, a full tank lasts 10 seconds.
            fuel = Mathf.Max(0, fuel - Time.deltaTime);
        }
    }
}

/// <summary>
/// 喷气背包，单独占一个载具位
/// </summary>
public class VehicleJetpack : Vehicle
{
    public VehicleJetpack()
    {
        vehicleType = VehicleType.Jetpack;
    }
}

/// <summary>
/// 鸟
/// </summary>
public class VehicleBird : Vehicle
{
}
