using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes that Unity would load from the project, built the way the game's scripts expect
/// them: the first scene (loading bar, DataController), the loading scene and the menu.
/// </summary>
public static class Scenes
{
    public const string First = "First";

    /// <summary>Views opened by a name that has no class of its own.</summary>
    static readonly string[][] namedViews =
    {
        new[] { "HelpView", "MenuChildView" },
        new[] { "ExchangeView", "MenuChildView" },
        new[] { "FirstGiftView", "MenuChildView" },
        new[] { "GameBuyWeapon", "GameBuyWeaponView" },
    };

    /// <summary>Components that the scene's objects hold beside the script's own references.</summary>
    static void Dress(GameObject prefab)
    {
        switch (prefab.name)
        {
            case "MenuView":
                prefab.GetComponent<MenuView>().showSettingPanel.AddComponent<TweenPosition>();
                break;
            case "GameView":
                DressGameView(prefab.GetComponent<GameView>());
                break;
            case "VersusStartView":
                Many<UINum>(prefab.GetComponent<VersusStartView>(), "m_conditionsList", 7, (n, i) => n.gameObject.SetActive(false));
                prefab.GetComponent<VersusStartView>().blackObj.AddComponent<TweenAlpha>();
                break;
        }
        // A number is drawn from its first child sprite, which names the font ("num_0").
        foreach (UINum num in prefab.GetComponentsInChildren<UINum>(true))
            if (num.transform.childCount == 0) Add<UISprite>(num.transform, "num").spriteName = "num_0";
    }

    /// <summary>The race screen: digit sprites, one slot per racer, the star marks, the tips' texts.</summary>
    static void DressGameView(GameView view)
    {
        const int racers = 4;
        Many<UISprite>(view, "speedSprArr", 3, (s, i) => s.spriteName = "speed_0");
        view.roundCurr.spriteName = "round_1";
        view.roundTotal.spriteName = "round_1";
        Many<UISprite>(view, "timeSprArr", 6, (s, i) => s.spriteName = "time-white-num-0");
        Many<UISprite>(view, "ColonLable", 2, null);
        Many<UISprite>(view, "m_rankHeroList", racers, null);
        Many<UISprite>(view, "m_rankBackground", racers, (s, i) => { Add<UISprite>(s.transform, "Name"); s.gameObject.SetActive(false); });
        Many<UISprite>(view, "pvpRankBackground", racers, null);
        Many<Transform>(view, "m_stars", 3, null);
        Many<UINum>(view, "m_starsNum", 3, null);
        Many<ParticleSystem>(view, "m_starsExplorsion", 3, (p, i) => p.gameObject.SetActive(false));
        Many<UISprite>(view, "roadMapAvatarList", racers, (s, i) => s.gameObject.SetActive(false));
        Many<UISprite>(view, "pvpNpcHeadIcon", racers - 1, null);
        Many<UILabel>(view, "pvpNpcName", racers - 1, null);
        view.skill_heroTexture = Enumerable.Range(0, 5).Select(i => new Texture2D(1, 1)).ToList();
        view.collectItemPrefab.AddComponent<GameViewCollectItem>();
        EngineHost.FillPlaceholders(view.collectItemPrefab.GetComponent<GameViewCollectItem>());
        Many<UILabel>(view.comboTween, "textList", 3, null);
        Many<TweenScale>(view.comboTween, "styleTweenList", 3, null);
        Many<UILabel>(view.scoreTween, "textList", 2, null);
        Many<TweenScale>(view.scoreTween, "styleTweenList", 1, null);
        view.scoreStartInd = new[] { 0, 4, 8, 9, 12, 15 };
        view.scoreTag = new[] { "金币x10", "金币x20", "金币x30", "金币x50", "水果x10", "水果x20", "水果x30", "水果x50", "飞跃",
            "击倒x1", "击倒x3", "击倒x5", "企鹅x1", "企鹅x5", "企鹅x10", "雪车x1", "雪车x5", "雪车x10" };
        view.killIconNameList = Enumerable.Range(0, 5).Select(i => "hero" + i).ToArray(); // one per role, 100 to 104
        view.repeatSprintList = Enum.GetValues(typeof(ItemRepeatType)).Cast<int>().Distinct().Skip(1).Select(v => "repeat" + v).ToArray();
        view.repeatEndPointList = new[] { Vector3.zero };
        view.repeatSizeList = new[] { Vector2.one };
        view.huaFeiTxt = "话费：{0}元";
        view.killTipTag = "击倒";
        view.killTitleSprite.gameObject.AddComponent<TweenAlpha>();
        view.killItemSprite.gameObject.SetActive(false);
        view.spriteFlyDelayTime = 1f;
        // The panels that ShowScoreThing switches on for the level's type, with what they hold.
        Under(view.m_time, view.timeSprArr.Concat(view.ColonLable));
        Under(view.m_timeglass, new Component[] { view.m_timeglassUI });
        Under(view.m_road, view.roadMapAvatarList);
        Under(view.rankObj, new Component[] { view.rankLab, view.rankLabPlayer });
        Under(view.m_rankName, view.m_rankBackground);
        Under(view.pvpRankName, view.pvpRankBackground.Concat<Component>(view.pvpNpcHeadIcon).Concat(view.pvpNpcName).Concat(new Component[] { view.pvpPlayerHeadIcon, view.pvpPlayerNameLable }));
        Under(view.m_starsProgress, view.m_stars.Select(g => g.transform).Concat<Component>(view.m_starsNum).Concat(view.m_starsExplorsion.Select(g => g.transform)).Concat(new Component[] { view.m_progressBar, view.m_light.transform }));
        Under(view.m_meterGroup, new Component[] { view.m_meterNum });
        Under(view.gainThing, new Component[] { view.collectItemPrefab.transform, view.m_collectItem });
        Under(view.energy, new Component[] { view.energySprite, view.m_slideSprite.transform });
        Under(view.HuaFeiObj, new Component[] { view.HuaFeiLable });
        Under(view.tryPanelObj, new Component[] { view.tryTimeLable });
        foreach (GameObject panel in new[] { view.m_time, view.m_timeglass, view.m_road, view.rank, view.m_rankName, view.pvpRankName, view.m_starsProgress,
            view.energy, view.gainThing, view.m_meterGroup, view.HuaFeiObj, view.lastRoundObj, view.tryPanelObj, view.tryAdvanceObj, view.vLableObj, view.pvpSpeedUpTimesLable.gameObject, view.weaponUpgradeButton })
            panel.SetActive(false);
        Under(view.rank, new Component[] { view.rankObj.transform });
    }

    static void Under(GameObject parent, System.Collections.Generic.IEnumerable<Component> children)
    {
        foreach (Component c in children) c.transform.SetParent(parent.transform, false);
    }

    /// <summary>Fills an array or list field of owner with count new children holding a T each.</summary>
    static void Many<T>(Component owner, string field, int count, Action<T, int> init) where T : Component
    {
        System.Reflection.FieldInfo f = owner.GetType().GetField(field);
        Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
        Array items = Array.CreateInstance(element, count);
        for (int i = 0; i < count; i++)
        {
            T c = Add<T>(owner.transform, field + i);
            init?.Invoke(c, i);
            items.SetValue(element == typeof(GameObject) ? (object)c.gameObject : c.GetComponent(element), i);
        }
        f.SetValue(owner, f.FieldType.IsArray ? (object)items : Activator.CreateInstance(f.FieldType, items));
    }

    static readonly string[] loadingTips =
    {
        "小提示：收集金币可以升级角色、滑板和武器",
        "小提示：按住加速按钮可以冲刺",
        "小提示：每5分钟恢复1点体力",
    };

    public static void Register()
    {
        EngineHost.RegisterScene(First, () => BuildLoading(true));
        EngineHost.RegisterScene(Loader.LoadingScene, () => BuildLoading(false));
        EngineHost.RegisterScene(Loader.MenuScene, BuildMenu);
        EngineHost.RegisterScene(Loader.GameScene, BuildGame);
    }

    /// <summary>A scene is built inactive and switched on at the end, as Unity wakes a loaded scene.</summary>
    static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        T c = go.AddComponent<T>();
        EngineHost.FillPlaceholders(c);
        return c;
    }

    static void BuildLoading(bool first)
    {
        GameObject root = Root("UI Root");
        MainLoadingView loading = Add<MainLoadingView>(root.transform, "MainLoadingView");
        loading.tipList = loadingTips;
        loading.barTo = 800;
        loading.bar.width = 0;
        loading.effectTo = 800;
        Add<Loader>(root.transform, "Loader");
        if (first)
        {
            GameObject dataObj = Root("DataController");
            dataObj.AddComponent<DataController>().mSensitiveWords = Resources.Load<TextAsset>("SensitiveWords");
            dataObj.AddComponent<LevelMgr>();
            dataObj.SetActive(true);
        }
        root.SetActive(true);
    }

    static void BuildMenu()
    {
        GameObject root = Root("UI Root");
        UIManager mgr = root.AddComponent<UIManager>();
        mgr.enabled = false;
        mgr.initView = "MenuView";
        mgr.viewList = ViewPrefabs();
        GameObject alert = EngineHost.CreatePrefab("AlertTip", typeof(AlertTip));
        mgr.alertObj = alert;
        mgr.alertPanel = Add<UIPanel>(root.transform, "AlertPanel");
        UIStartup startup = root.AddComponent<UIStartup>();
        startup.mgr = mgr;
        Add<PortSound>(root.transform, "PortSound");
        Add<PortGame>(root.transform, "PortGame");
        Add<PortUI>(root.transform, "PortUI");
        Add<PhysicalSystem>(root.transform, "PhysicalSystem");
        root.SetActive(true);
    }

    /// <summary>
    /// The race: the level's road and track, the managers, the player (built by CharHelper), the
    /// rivals, the cameras, the ports and the race screens with GameView first.
    /// </summary>
    static void BuildGame()
    {
        GameObject root = Root("UI Root");
        GameObject level = Root("Level");
        Road(Add<LevelRoad>(level.transform, "LevelRoad"));
        Add<TrackManager>(level.transform, "TrackManager");
        Add<PauseManager>(level.transform, "PauseManager");
        Add<VersusMgr>(level.transform, "VersusMgr");
        Add<LevelPropsDate>(level.transform, "LevelPropsDate");
        Add<PlebsManager>(level.transform, "PlebsManager").prefabList = new[] { new PlebsPrefabVO { name = "Plebs0", id = 0,
            prefab = CharBuilder.Prefab<PlebsAvatar>("Plebs0", typeof(PlebsStateMachine), typeof(NpcAvatarInput), typeof(PlebsAvatarAnimation)) } };
        Add<NpcManager>(level.transform, "NpcManager");
        Add<NpcPool>(level.transform, "NpcPool");
        Add<NpcOnCamera>(level.transform, "NpcOnCamera");
        Add<ParticleSystemManager>(level.transform, "ParticleSystemManager");
        Add<PlayerBombPool>(level.transform, "PlayerBombPool").prefabObj = EngineHost.CreatePrefab("PlayerItemBomb", typeof(PlayerItemBomb));
        Add<BorderEffect>(level.transform, "BorderEffect");
        Add<CameraFollowPlayer>(level.transform, "Main Camera");
        Add<CameraVersusStartMovie>(level.transform, "CameraVersusStartMovie");
        Add<CharHelper>(level.transform, "CharHelper");
        Add<GhostManager>(level.transform, "GhostManager");
        Add<PortGame>(level.transform, "PortGame");
        Add<PortSound>(level.transform, "PortSound");
        Add<GameLogic>(level.transform, "GameLogic");
        RegisterItems();

        UIManager mgr = root.AddComponent<UIManager>();
        mgr.initView = "GameView";
        mgr.viewList = ViewPrefabs();
        mgr.alertObj = EngineHost.CreatePrefab("AlertTip", typeof(AlertTip));
        mgr.alertPanel = Add<UIPanel>(root.transform, "AlertPanel");
        Add<PortUI>(root.transform, "PortUI");
        level.SetActive(true);
        root.SetActive(true);
        // The NPCs by the track, from 400 m on: penguins and eskimos with spears in turn, beside the middle.
        for (int i = 0; i < 8; i++)
        {
            NpcAvatar npc = CharBuilder.Instance.BuildNpc(i % 2 == 1);
            npc.trans.position = new Vector3(i % 4 < 2 ? 4 : -4, 0, 400 + 200 * i);
        }
    }

    /// <summary>
    /// The level's road data. Three rivals (role, else the second role when it is the player's;
    /// board, weapon, start place beside and behind the player) race the player. The first speed
    /// table speeds a rival up when it is 20 m behind the player and eases it off 20 m ahead; the
    /// second is a spurt. The first rival keeps to its schedule (table 0 for 8 s, then table 1 for
    /// 4 s, then table 0), the second picks a table at random every 3 to 6 s, the third keeps table 0.
    /// Plebs ride at half the player's speed. The rank icon over a rival shows its rank.
    /// </summary>
    static void Road(LevelRoad road)
    {
        int[,] rivals = { { 101, 104, 965, 1109 }, { 102, 104, 967, 1112 }, { 103, 104, 966, 1106 } };
        string[] schedules = { "0,8,1,4,0,-2", "0,1", "0" };
        road.ghostBuildData = new RoadGhostBuildVO[rivals.GetLength(0)];
        for (int i = 0; i < road.ghostBuildData.Length; i++)
        {
            RoadGhostBuildVO ghost = road.ghostBuildData[i] = new RoadGhostBuildVO { avatarId1 = rivals[i, 0], avatarId2 = rivals[i, 1], snowboardId = rivals[i, 2], weaponId = rivals[i, 3], speedItemStr = schedules[i] };
            ghost.attributes.initSite = new Vector3(i == 2 ? 0 : 6 * i - 3, 0, i == 2 ? -8 : -4);
        }
        road.ghostSpeed = new[] { new RoadGhostSpeedItem(), new RoadGhostSpeedItem() };
        road.ghostSpeed[0].ghostSpeedItem = new[] { new RoadGhostSpeedVO { distance = -20, speedMul = 1.2f }, new RoadGhostSpeedVO { distance = 20, speedMul = 1f }, new RoadGhostSpeedVO { distance = 1000, speedMul = 0.9f } };
        road.ghostSpeed[1].ghostSpeedItem = new[] { new RoadGhostSpeedVO { speedMul = 1.3f } };
        road.plebsBuildData[0].attributes.engineList[0].speedMax = 20;
        road.rankGhostIcon.rankSpiteList = Enumerable.Range(1, rivals.GetLength(0) + 1).Select(i => new Sprite { name = "rank" + i }).ToArray();
    }

    /// <summary>
    /// The item prefabs a level places by id: one per item class under its own name, and the
    /// pickups and obstacles of the levels under theirs.
    /// </summary>
    static void RegisterItems()
    {
        foreach (Type t in typeof(BaseItem).Assembly.GetTypes().Where(t => typeof(BaseItem).IsAssignableFrom(t) && !t.IsAbstract))
            ItemPrefab(t.Name, t, null);
        ItemPrefab("coin", typeof(ItemSkully), null);
        ItemPrefab("banana", typeof(ItemPoints), i => ((ItemPoints)i).pointType = ItemRepeatType.banana);
        ItemPrefab("pineapple", typeof(ItemPoints), i => ((ItemPoints)i).pointType = ItemRepeatType.pineapple);
        ItemPrefab("strawberry", typeof(ItemPoints), i => ((ItemPoints)i).pointType = ItemRepeatType.strawberry);
        ItemPrefab("life", typeof(ItemLife), i => i.hurtLife = 1);
        ItemPrefab("plebs", typeof(ItemTrapPlebsPoint), PlebsPoint);
        ItemPrefab("trapPlebs", typeof(ItemTrapPlebsJump), TrapPlebs);
    }

    /// <summary>Where a pleb rides out: the player passing 20 m before the point shows it there.</summary>
    static void PlebsPoint(BaseItem item)
    {
        ((ItemTrapPlebsPoint)item).plebsIds = "0";
        BoxCollider box = (BoxCollider)item.colliders[0];
        box.center = new Vector3(0, 0, -20);
        box.size = new Vector3(12, 2, 2);
    }

    /// <summary>
    /// A pleb standing by the track (hurts the player who runs into it): the player passing its
    /// MoveBox, 15 m before it, sets it walking 8 m across at a tenth of the player's speed; its
    /// body is the hit box.
    /// </summary>
    static void TrapPlebs(BaseItem item)
    {
        ItemTrapPlebsJump trap = (ItemTrapPlebsJump)item;
        trap.plebsIds = "0";
        trap.hurtLife = -1;
        trap.moveSpeedCurve = AnimationCurve.Linear(0f, 0f, 1f, 0.1f);
        trap.endPoint.localPosition = new Vector3(8, 0, 0);
        trap.colliders[0].enabled = false;
        trap.colliders = new Collider[] { trap.model.gameObject.AddComponent<BoxCollider>() };
        trap.colliders[0].isTrigger = true;
        BoxCollider moveBox = Add<BoxCollider>(trap.transform, "MoveBox");
        moveBox.isTrigger = true;
        moveBox.center = new Vector3(0, 0, -15);
        moveBox.size = new Vector3(12, 2, 2);
    }

    /// <summary>An item's prefab: the item with its collider, solid for what the player runs into.</summary>
    static void ItemPrefab(string id, Type type, Action<BaseItem> init)
    {
        GameObject prefab = EngineHost.CreatePrefab(id, type, typeof(BoxCollider));
        BaseItem item = (BaseItem)prefab.GetComponent(type);
        item.colliders = new Collider[] { prefab.GetComponent<BoxCollider>() };
        item.colliders[0].isTrigger = !solidItems.Contains(type.Name);
        init?.Invoke(item);
        ItemFactory.Instance.RegisterPrefab(id, item);
    }

    static readonly string[] solidItems = { "ItemObstacle", "ItemBreakable", "ItemBreakableMove" };

    /// <summary>One prefab per screen: every view class, and the views opened by name only.</summary>
    static GameObject[] ViewPrefabs()
    {
        Type[] types = typeof(BaseUIView).Assembly.GetTypes();
        var prefabs = types.Where(t => typeof(BaseUIView).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(BaseTweenView) && t != typeof(MenuChildView) && t.Name != "GameBuyWeaponView")
            .Select(t => EngineHost.CreatePrefab(t.Name, t, typeof(UIPanel))).ToList();
        foreach (string[] view in namedViews)
            prefabs.Add(EngineHost.CreatePrefab(view[0], types.First(t => t.Name == view[1]), typeof(UIPanel)));
        prefabs.ForEach(Dress);
        return prefabs.ToArray();
    }
}
