// Stand-in for the game's character and vehicle building (models, skins, bones; not the game's
// code): an avatar is an object with the game's avatar components and blank placeholders for its
// model, shadow and bones; a weapon (with the animator its attack plays), board or vehicle is an
// empty object of the right kind, named by its id.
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
        // The equipped weapon in the hand and its attack.
        player.InitWeapon();
        player.InitAttackAction();
        return player;
    }

    /// <summary>A rival: its role's model, board and weapon, its road data and speed tables, and the rank icon over its head.</summary>
    public GhostAvatar BuildGhost(RoadGhostBuildVO vo, RoadGhostSpeedItem[] speedGroup, int roleId, int snowboardId, int weaponId)
    {
        GameObject prefab = Prefab<GhostAvatar>("Ghost", typeof(GhostStateMachine), typeof(NpcAvatarInput), typeof(GhostAvatarAnimation));
        EngineHost.CreatePrefab("GhostIcon", typeof(GhostIcon)).transform.SetParent(prefab.transform, false);
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        GhostAvatar ghost = go.GetComponent<GhostAvatar>();
        ghost.avatarGameObject.name = "Role" + roleId;
        ghost.avatarSnowboardTransform.name = "Board" + snowboardId;
        ghost.weapon = BuildWeapon(weaponId, ghost.weaponRightParent);
        ghost.InitRoadGhostBuildVO(vo);
        ghost.InitSpeedGroup(speedGroup);
        ghost.Initialize();
        return ghost;
    }

    /// <summary>
    /// An NPC standing by the track, one life, bumped away by the player: a penguin, or an eskimo
    /// who throws his spear (a trigger body with its trail) at the player.
    /// </summary>
    public NpcAvatar BuildNpc(bool eskimo)
    {
        GameObject prefab = Prefab<NpcAvatar>(eskimo ? "Eskimo" : "Penguin", typeof(AvatarStateMachine), typeof(AvatarInput), eskimo ? typeof(EskimoAvatarAnimation) : typeof(AvatarAnimation), typeof(PlayerCollisionReceiver));
        prefab.GetComponent<PlayerCollisionReceiver>().collisionLayer = PlayerCollisionLayer.NPC;
        AvatarAttributes attributes = prefab.GetComponent<AvatarAttributes>();
        attributes.engineList = new[] { new RoadEngineVO { speedMax = 0 } };
        attributes.lifeMax = 1;
        NpcAvatar npc = prefab.GetComponent<NpcAvatar>();
        if (eskimo)
        {
            EskimoDoubleWithSpear thrower = Child<EskimoDoubleWithSpear>(prefab.transform, "EskimoDoubleWithSpear");
            thrower.npc = npc;
            thrower.spearController = Child<SpearController>(thrower.transform, "SpearController");
            Spear spear = thrower.spearController.spear = Child<Spear>(thrower.spearController.transform, "Spear");
            spear.transform.localPosition = new Vector3(0, 1.5f, 0);
            spear.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            spear.rb = thrower.spearController.spearRigidBody = spear.gameObject.AddComponent<Rigidbody>();
            EngineHost.FillPlaceholders(spear);
            EngineHost.FillPlaceholders(thrower);
        }
        else
        {
            npc.avatarGameObject.AddComponent<PenguinAnimation>();
        }
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        // On the rivals' layer, which a flying spear passes through.
        LayerUtils.SetLayerRecursively(go.transform, 16);
        npc = go.GetComponent<NpcAvatar>();
        npc.Initialize();
        npc.Reset(true, true);
        return npc;
    }

    static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    public Transform BuildWeapon(int weaponId, Transform parent)
    {
        GameObject weapon = new GameObject("Weapon_" + weaponId);
        weapon.transform.SetParent(parent, false);
        WeaponAttack attack = weapon.AddComponent<WeaponAttack>();
        attack.animStart = "Start";
        attack.animHit = "Hit";
        attack.animStop = "Stop";
        EngineHost.FillPlaceholders(attack);
        return weapon.transform;
    }

    /// <summary>A prefab of an avatar of type T with the common avatar components, then its instance.</summary>
    public static T Build<T>(string name, params Type[] components) where T : Avatar
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Prefab<T>(name, components));
        go.name = name;
        T built = go.GetComponent<T>();
        // The avatar controller's one timed exit that the race waits for: the wall hit slides off.
        if (built.GetComponent<AvatarAnimation>() != null)
            EngineHost.AnimatorExit(built.GetComponent<AvatarAnimation>().avatarAnimator, "HitWallStart", 0.5f, "HitWallSliding");
        return built;
    }

    /// <summary>A prefab of an avatar of type T with the common avatar components and blank placeholders for its model.</summary>
    public static GameObject Prefab<T>(string name, params Type[] components) where T : Avatar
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
        Animator animator = avatar.avatarGameObject.AddComponent<Animator>();
        if (animation != null) animation.avatarAnimator = animator;
        return prefab;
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
