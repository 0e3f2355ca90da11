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
            case "ShopView":
                prefab.GetComponent<ShopView>().m_numList = Parts<UINum>(prefab, "num", 3).ToList();
                break;
            case "VipView":
            {
                VipView vip = prefab.GetComponent<VipView>();
                vip.v1Text = new[] { "每日领取黄金VIP礼包", "开启幸运夺宝免费抽取功能" };
                vip.v2Text = new[] { "每日领取白金VIP礼包", "幸运夺宝免费时间缩短" };
                vip.v3Text = new[] { "每日领取钻石VIP礼包", "无限体力", "幸运夺宝免费时间缩短" };
                Holder(vip.handSprite, "hand");
                UnityEngine.Object.DestroyImmediate(vip.viewItemPrefab.gameObject);
                vip.viewItemPrefab = EngineHost.CreatePrefab("VipViewItem", typeof(VipViewItem)).GetComponent<VipViewItem>();
                foreach (VipViewItem item in new[] { vip.viewItemObj, vip.viewItemPrefab })
                {
                    item.vipLables = Parts<GameObject>(item, "row", 4).Select(row => Parts<UILabel>(row, "vipLable", 1)[0]).ToArray();
                    item.vipGainSprite = Parts<UISprite>(item, "vipGainSprite", 3);
                    item.vipGainLable = Parts<UILabel>(item, "vipGainLable", 3);
                    item.virtualTimeCount = 3 * 24 * 3600;
                    item.viewItemTwp.AddOnFinished(new EventDelegate(item, "CanDestoryObj"));
                }
                break;
            }
            case "LotteryView":
            {
                LotteryView lottery = prefab.GetComponent<LotteryView>();
                lottery.vipForGoldFreeTime = 24 * 3600;
                lottery.vipForWhileGoldFreeTime = 12 * 3600;
                lottery.vipForDiamondFreeTime = 6 * 3600;
                lottery.superFreeSpriteName = "duobao_mianfei";
                lottery.superNormalSpriteName = "duobao_ptdb";
                Holder(lottery.handSprite, "hand");
                break;
            }
            case "LotteryRewardView":
                UnityEngine.Object.DestroyImmediate(prefab.GetComponent<LotteryRewardView>().itemPrefab);
                prefab.GetComponent<LotteryRewardView>().itemPrefab = EngineHost.CreatePrefab("LotteryItem", typeof(LotteryItem));
                DigitTemplates(prefab.GetComponent<LotteryRewardView>().itemPrefab);
                break;
            case "GiftView":
            {
                GiftView gift = prefab.GetComponent<GiftView>();
                gift.giftTrans = Parts<Transform>(prefab, "giftTrans", 4);
                gift.littlePos = new Vector3[4];
                UnityEngine.Object.DestroyImmediate(gift.giftItem.giftSelf);
                gift.giftItem.giftSelf = gift.giftItem.gameObject;
                gift.giftItem.gameObject.SetActive(false);
                gift.freeBuyButton.tweenTarget.AddComponent<UISprite>();
                gift.littleGiftBg.SetActive(false);
                gift.freePriceObjOnButton.gameObject.SetActive(false);
                break;
            }
            case "LittleGiftView":
            {
                LittleGiftView gift = prefab.GetComponent<LittleGiftView>();
                gift.itemPos = Parts<Transform>(prefab, "itemPos", 4);
                UnityEngine.Object.DestroyImmediate(gift.giftItem.itemSelf);
                gift.giftItem.itemSelf = gift.giftItem.gameObject;
                gift.giftItem.gameObject.SetActive(false);
                break;
            }
            case "GetSpecialFragmentView":
                prefab.GetComponent<GetSpecialFragmentView>().priceIdForBig = 31;
                prefab.GetComponent<GetSpecialFragmentView>().priceIdForLittle = 30;
                break;
            case "SynthesisMachineView":
            {
                SynthesisMachineView machine = prefab.GetComponent<SynthesisMachineView>();
                machine.rollTime = 2f;
                machine.rollSpeed = 360f;
                machine.halfOfCircleLine = 200f;
                machine.luckyValueLableContent = "万能碎块{0} 幸运值{1}%";
                machine.luckyValueLableZeroContent = "幸运值0%";
                machine.recordPrefab.AddComponent<UILabel>();
                EngineHost.FillPlaceholders(machine.itemSynthesisItemPrefab.AddComponent<SynthesisMachineViewItem>());
                machine.luckyLablePrefab.transform.SetParent(machine.luckyParent, false);
                Holder(machine.handSprite, "hand");
                foreach (GameObject hidden in new[] { machine.luckyLablePrefab.gameObject, machine.recordPrefab, machine.finishItemPrefab.gameObject, machine.itemSynthesisItemPrefab, machine.startRollParticle, machine.endParticle, machine.bar.gameObject })
                    hidden.SetActive(false);
                break;
            }
            case "FindFragmentView":
            {
                FindFragmentView find = prefab.GetComponent<FindFragmentView>();
                find.pos2 = Parts<Transform>(prefab, "pos2_", 2);
                find.pos3 = Parts<Transform>(prefab, "pos3_", 3);
                find.pos4 = Parts<Transform>(prefab, "pos4_", 4);
                find.pos5 = Parts<Transform>(prefab, "pos5_", 5);
                find.pos6 = Parts<Transform>(prefab, "pos6_", 6);
                find.specialFragmentAtlasName = "headIcon";
                UnityEngine.Object.DestroyImmediate(find.findButtonPrefab.gameObject);
                find.findButtonPrefab = EngineHost.CreatePrefab("findButton", typeof(FindFragmentButton), typeof(UIButton)).GetComponent<FindFragmentButton>();
                break;
            }
            case "PushPanel":
            {
                PushPanel push = prefab.GetComponent<PushPanel>();
                push.ablityBar1Sprite = Parts<GameObject>(prefab, "ablityBar1_", 5);
                push.ablityBar2Sprite = Parts<GameObject>(prefab, "ablityBar2_", 5);
                push.titleLable = Parts<UILabel>(prefab, "titleLable", 1);
                break;
            }
        }
    }

    /// <summary>Blank children of a prefab part: GameObjects, Transforms or a component each.</summary>
    static T[] Parts<T>(UnityEngine.Object owner, string name, int count) where T : UnityEngine.Object
    {
        Transform parent = owner is GameObject ? ((GameObject)owner).transform : ((Component)owner).transform;
        bool plain = typeof(T) == typeof(GameObject) || typeof(T) == typeof(Transform);
        T[] parts = new T[count];
        for (int i = 0; i < count; i++)
        {
            GameObject go = plain ? EngineHost.CreatePrefab(name + i) : EngineHost.CreatePrefab(name + i, typeof(T));
            go.transform.SetParent(parent, false);
            parts[i] = typeof(T) == typeof(GameObject) ? go as T : typeof(T) == typeof(Transform) ? go.transform as T : go.GetComponent(typeof(T)) as T;
        }
        return parts;
    }

    /// <summary>Puts a part under an object of its own, for code that shows or hides the part's parent.</summary>
    static void Holder(Component part, string name)
    {
        GameObject holder = EngineHost.CreatePrefab(name);
        holder.transform.SetParent(part.transform.parent, false);
        part.transform.SetParent(holder.transform, false);
    }

    /// <summary>The sprite that a UINum copies for each digit.</summary>
    static void DigitTemplates(GameObject prefab)
    {
        foreach (UINum num in prefab.GetComponentsInChildren<UINum>(true))
            if (num.transform.childCount == 0)
                Parts<UISprite>(num, "digit", 1)[0].spriteName = "num_0";
    }

    /// <summary>The 3D models that screens load from Resources/UI carry their animator.</summary>
    static void DressResource(string path, GameObject prefab)
    {
        if (path.StartsWith("UI/"))
        {
            prefab.AddComponent<Animator>();
            prefab.AddComponent<UIModelAnimator>();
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
        EngineHost.DressResource = DressResource;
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
        Add<SecondSure>(root.transform, "SecondSure");
        Add<RegisterCostConfirmImpl>(root.transform, "RegisterCostConfirmImpl");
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
        prefabs.ForEach(DigitTemplates);
        return prefabs.ToArray();
    }
}
