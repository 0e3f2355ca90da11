// Stand-in for the game's character and vehicle building (models, skins, bones; not the game's
// code): an avatar is an object with the game's avatar components and blank placeholders for its
// model, shadow and bones; a weapon or vehicle is an empty object of the right kind.
using System;
using UnityEngine;

public class CharBuilder
{
    public static readonly CharBuilder Instance = new CharBuilder();

    /// <summary>The player; rebuilding keeps the same avatar, as there is no model to change.</summary>
    public PlayerAvatar BuildPlayer(PlayerAvatar existing)
    {
        if (existing != null) return existing;
        PlayerAvatar player = Build<PlayerAvatar>("Player", typeof(PlayerStateMachine), typeof(PlayerAvatarInput), typeof(PlayerAvatarAnimation), typeof(PlayerCollisionBroadcaster), typeof(PlayerAvatarMagnet));
        player.Initialize();
        return player;
    }

    public GhostAvatar BuildGhost(RoadGhostBuildVO vo, RoadGhostSpeedItem[] speedGroup, int roleId, int snowboardId, int weaponId)
    {
        GhostAvatar ghost = Build<GhostAvatar>("Ghost", typeof(PlayerStateMachine), typeof(NpcAvatarInput), typeof(GhostAvatarAnimation));
        ghost.InitRoadGhostBuildVO(vo);
        ghost.InitSpeedGroup(speedGroup);
        ghost.Initialize();
        return ghost;
    }

    public Transform BuildWeapon(int weaponId, Transform parent)
    {
        GameObject weapon = new GameObject("Weapon_" + weaponId);
        weapon.transform.SetParent(parent, false);
        return weapon.transform;
    }

    /// <summary>A prefab of an avatar of type T with the common avatar components, then its instance.</summary>
    public static T Build<T>(string name, params Type[] components) where T : Avatar
    {
        Type[] all = new Type[components.Length + 5];
        all[0] = typeof(T);
        all[1] = typeof(AvatarFlags);
        all[2] = typeof(AvatarAttributes);
        all[3] = typeof(AvatarPhysics);
        all[4] = typeof(CharacterController);
        Array.Copy(components, 0, all, 5, components.Length);
        GameObject prefab = EngineHost.CreatePrefab(name, all);
        T avatar = prefab.GetComponent<T>();
        avatar.shadow.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        AvatarAnimation animation = prefab.GetComponent<AvatarAnimation>();
        if (animation != null) animation.avatarAnimator = avatar.avatarGameObject.AddComponent<Animator>();
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = name;
        T built = go.GetComponent<T>();
        // The avatar controller's one timed exit that the race waits for: the wall hit slides off.
        if (built.GetComponent<AvatarAnimation>() != null)
            EngineHost.AnimatorExit(built.GetComponent<AvatarAnimation>().avatarAnimator, "HitWallStart", 0.5f, "HitWallSliding");
        return built;
    }
}

public class VehicleFactory
{
    public static readonly VehicleFactory Instance = new VehicleFactory();

    public Vehicle CreateVehicle(VehicleType type)
    {
        GameObject go = new GameObject("Vehicle_" + type);
        Vehicle vehicle = type == VehicleType.Jetpack ? go.AddComponent<VehicleJetpack>() : go.AddComponent<Vehicle>();
        vehicle.vehicleType = type;
        return vehicle;
    }
}
