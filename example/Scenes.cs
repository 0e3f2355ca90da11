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
            case "SelectView":
            {
                SelectView v = prefab.GetComponent<SelectView>();
                v.selectTabSelectList = Objects(prefab, "tabSelected", 3);
                v.selectTabBtnList = Objects(prefab, "tabButton", 3);
                v.chooseButton = Many<IndexData>(prefab, "tab", 3);
                v.m_choosePointBackgoundList = Objects(prefab, "point", 1).ToList();
                v.oneKeyActiveSprite = Objects(v.oneKeyActiveButton, "suitIcon", 2).Select(o => Add<UISprite>(o.transform, "icon")).ToArray();
                v.allKeySpriteEndPosition = new Vector3[3];
                v.oneKeyActiveButton.AddComponent<TweenPosition>();
                SelectShowItem show = v.selectShowItem;
                foreach (GameObject tweened in new[] { show.gradeMark.gameObject, show.name.gameObject })
                {
                    tweened.AddComponent<TweenPosition>();
                    tweened.AddComponent<TweenAlpha>();
                }
                show.starList = Objects(show.gameObject, "star", 5).ToList();
                show.starGreenList = Objects(show.gameObject, "starGreen", 5).ToList();
                show.speedUpList = Objects(show.gameObject, "speedUp", 5).ToList();
                show.speedUpGreenList = Objects(show.gameObject, "speedUpGreen", 5).ToList();
                Dress(v.selectItemHeroPrefab = EngineHost.CreatePrefab("SelectItemHero", typeof(SelectViewItemHero)));
                Dress(v.selectItemBoardPrefab = EngineHost.CreatePrefab("SelectItemBoard", typeof(SelectViewItemBoard)));
                Dress(v.selectItemWeaponPrefab = EngineHost.CreatePrefab("SelectItemWeapon", typeof(SelectViewItemWeapon)));
                foreach (SelectViewItemEquip cell in new[] { v.selectItemHeroPrefab, v.selectItemBoardPrefab }.Select(p => p.GetComponent<SelectViewItemEquip>()))
                {
                    cell.redPoint.SetActive(false);
                    cell.fragmentObj.SetActive(false);
                }
                SelectViewItemWeapon weaponCell = v.selectItemWeaponPrefab.GetComponent<SelectViewItemWeapon>();
                weaponCell.redPoint.SetActive(false);
                weaponCell.fragmentObj.SetActive(false);
                weaponCell.greenEvoParticle.SetActive(false);
                foreach (IndexData tab in v.chooseButton) { tab.redPointObj.SetActive(false); tab.fragmentObj.SetActive(false); }
                // the selection screen's push script points its hand at the start button
                SelectPush push = new GameObject("SelectPush").AddComponent<SelectPush>();
                push.transform.SetParent(prefab.transform, false);
                push.startGameButton = v.startGameButton;
                EngineHost.FillPlaceholders(push);
                push.handSprite.transform.SetParent(push.hand.transform, false);
                push.hand.SetActive(false);
                break;
            }
            case "LevelView":
            {
                LevelView v = prefab.GetComponent<LevelView>();
                v.levelList = v.scrollView.transform;
                v.scrollView.gameObject.AddComponent<SpringPanel>();
                v.addPersent = 1f;
                v.showSpeakerLevel = new[] { 1, 3, 5 };
                v.speaker.SetActive(false);
                v.handSprite.transform.SetParent(Objects(prefab, "hand", 1)[0].transform, false);
                v.handSprite.transform.parent.gameObject.SetActive(false);
                v.pointPrefab = EngineHost.CreatePrefab("LevelPoint", typeof(UISprite));
                GameObject item = EngineHost.CreatePrefab("LevelViewItem", typeof(LevelViewItem));
                LevelViewItem levelItem = item.GetComponent<LevelViewItem>();
                levelItem.modelList = Objects(item, "sky", 2).Select(o => new LevelViewItemModel { modelList = o, childModelList = new GameObject[0] }).ToArray();
                levelItem.rotIconList = Objects(item, "rotIcon", 2);
                levelItem.starList = Many<TweenScale>(item, "star", 3).Select(t => t.gameObject).ToArray();
                levelItem.starBackList = Objects(item, "starBack", 3);
                levelItem.starParticle = Objects(item, "starParticle", 3);
                foreach (GameObject particle in levelItem.starParticle) particle.SetActive(false);
                levelItem.levelObj.AddComponent<UINum>();
                Dress(v.itemPrefab = item);
                GameObject cup = EngineHost.CreatePrefab("LevelViewCupItem", typeof(LevelViewCupItem));
                CupModel cupModel = cup.GetComponent<LevelViewCupItem>().ani.gameObject.AddComponent<CupModel>();
                EngineHost.FillPlaceholders(cupModel);
                cupModel.nameBarModel.AddComponent<UISprite>();
                v.cupItemPrefab = cup;
                break;
            }
            case "LevelInfoView":
            {
                LevelInfoView v = prefab.GetComponent<LevelInfoView>();
                v.starValueLabels = Many<UILabel>(prefab, "starValue", 3);
                v.stars = Objects(prefab, "star", 3);
                break;
            }
            case "CupView":
                foreach (CupItem cupItem in prefab.GetComponent<CupView>().cupItems = Many<CupItem>(prefab, "cupItem", 3))
                {
                    cupItem.items = Many<CupItemVO>(cupItem.gameObject, "gift", 3);
                    foreach (CupItemVO gift in cupItem.items) gift.self = gift.gameObject;
                    cupItem.getItemSprite.gameObject.SetActive(false);
                }
                break;
            case "MenuView":
                prefab.GetComponent<MenuView>().showSettingPanel.AddComponent<TweenPosition>();
                break;
        }
        // UINum draws its digits by cloning its first child sprite
        foreach (UINum num in prefab.GetComponentsInChildren<UINum>(true))
            if (num.transform.childCount == 0) Add<UISprite>(num.transform, "digit").spriteName = "num_0";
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

    static T[] Many<T>(GameObject parent, string name, int count) where T : Component
    {
        return Enumerable.Range(0, count).Select(i => Add<T>(parent.transform, name + i)).ToArray();
    }

    static GameObject[] Objects(GameObject parent, string name, int count)
    {
        return Enumerable.Range(0, count).Select(i =>
        {
            GameObject go = new GameObject(name + i);
            go.transform.SetParent(parent.transform, false);
            return go;
        }).ToArray();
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
        Add<PhysicalSystem>(root.transform, "PhysicalSystem");
        Add<PortUI>(root.transform, "PortUI");
        Add<PortGame>(root.transform, "PortGame");
        Add<MainPlayerSelect>(Add<MainMenuPlayer>(root.transform, "MainMenuPlayer").transform, "MainPlayerSelect");
        root.SetActive(true);
    }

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
