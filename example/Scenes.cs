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
        }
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
