using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>From the menu to the start of a race: selection, buying, trials, level map, level info, stamina, cups, push guide.</summary>
public class SelectionTests
{
    public SelectionTests()
    {
        TheGame.Menu();
        PaymentManager.instance.PaySucceeds = false;
        SelectView.isChangeClickable = true;
        UILocalData.preGuanQia = -999;
        UILocalData.isTryFree = false;
        TrySystem.instance.StopTry();
    }

    static T View<T>(string name) where T : Component
    {
        GameObject obj = UIManager.FindOpenView(name);
        return obj == null ? null : obj.GetComponent<T>();
    }

    /// <summary>The number a UINum draws, read from its digit sprites.</summary>
    static string Digits(UINum num)
    {
        return string.Concat(num.GetComponentsInChildren<UISprite>().Select(s => s.spriteName.Substring(s.spriteName.Length - 1)));
    }

    static string Alert()
    {
        return UIManager.instance.GetComponentsInChildren<AlertTip>().Last().tipLab.text;
    }

    static SelectView OpenSelect(int tab)
    {
        UILocalData.lastSelectPanel = tab;
        UIManager.CloseView("MenuView");
        UIManager.OpenView("SelectView", "MenuView");
        EngineHost.Frames(2);
        return View<SelectView>("SelectView");
    }

    static void Equip(int role, int board, int weapon)
    {
        GameDataManager.setVal(G_DataType.P_PLAYER_ID, role);
        GameDataManager.setVal(G_DataType.P_BOARD_ID, board);
        GameDataManager.setVal(G_DataType.P_WEAPON_ID, weapon);
    }

    /// <summary>Opens the level map with the given progress and runs it until its camera has arrived.</summary>
    static LevelView OpenLevelMap(int levelMax, bool firstVisit = false)
    {
        DataItemCenter.SetItemCount(1150, levelMax);
        HowinEncryptPlayerPrefs.Save("FirstLevelView" + levelMax, firstVisit ? 0 : 1);
        UIManager.CloseView("MenuView");
        UIManager.OpenView("LevelView", "SelectView");
        EngineHost.Frames(40);
        return View<LevelView>("LevelView");
    }

    [Fact]
    public void MenuStartOpensSelectionOrGoesStraightToLevelOneOnAFirstQuickGame()
    {
        DataItemCenter.SetItemCount((int)ItemID.LEVEL_GUIDE, 0);
        View<MenuView>("MenuView").OnStartClick();
        EngineHost.Frames(40);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("MenuView"));

        TheGame.Menu();
        MenuView menu = View<MenuView>("MenuView");
        menu.quickGame = true;
        menu.OnStartClick();
        EngineHost.Frames(40);
        Assert.Equal(Loader.GameScene, Loader.GetLevel());
        Assert.Equal(1, BackBomUIInterface.instance.LevelId);
        Assert.Equal(1, GameDataManager.getVali(G_DataType.LEVEL_NUM));
    }

    [Fact]
    public void SelectionTabsArrowsAndSwipeEquipAndTheRaceReadsTheChoice()
    {
        DataItemCenter.SetItemCount(101, 1);
        DataItemCenter.SetItemCount(102, 0);
        DataItemCenter.SetItemCount(961, 1);
        Equip(100, 960, 1100);
        SelectView select = OpenSelect(1);
        Assert.Equal("小伊", select.selectShowItem.name.text);
        Assert.True(select.selectTabSelectList[0].activeSelf);

        select.OnClickRightButton();
        Assert.Equal("夏维依", select.selectShowItem.name.text);
        Assert.Equal(101, MainMenuPlayer.instance.playerId);
        Assert.Equal(101, GameDataManager.getVali(G_DataType.FT_DATA_ROLE));
        Assert.Equal(101, GameDataManager.getVali(G_DataType.UseRole));
        Assert.Equal(101, GameDataManager.getVali(G_DataType.Game_SelectAvatar));
        // Stats of the role's first level row (id 21): 1 life star, 2 start stars, the shield skill.
        Assert.Equal(1, select.selectShowItem.starList.Count(o => o.activeSelf));
        Assert.Equal(2, select.selectShowItem.speedUpList.Count(o => o.activeSelf));
        Assert.Equal("护盾", select.selectShowItem.skillName.text);

        // An unowned role shows its price from the price table: level row 31, price 101, 5000 coins.
        select.OnClickRightButton();
        Assert.Equal("5000", Digits(select.m_CoinAndDiamondNum));
        Assert.Equal("coin", select.m_CoinAndDiamond.spriteName);

        select.OnClickSelectTab(2);
        Assert.True(select.selectTabSelectList[1].activeSelf);
        Assert.Equal("新手滑板", select.selectShowItem.name.text);
        EngineHost.Touch(new Vector2(300, 100), TouchPhase.Began);
        EngineHost.Frame();
        EngineHost.Touch(new Vector2(250, 100), TouchPhase.Moved);
        EngineHost.Frame();
        Assert.Equal(961, GameDataManager.getVali(G_DataType.FT_DATA_SNOWBOARD));
        Assert.Equal(961, MainMenuPlayer.instance.snowboardId);

        select.OnClickSelectTab(3);
        Assert.Equal("棒球棍1", select.selectShowItem.name.text);
        select.OnClickLeftButton();
        int weapon = GameDataManager.getVali(G_DataType.FT_DATA_WEAPON);
        Assert.NotEqual(1100, weapon);
        Assert.Equal(weapon, MainMenuPlayer.instance.weaponIndex);
        Assert.Equal(weapon, GameDataManager.getVali(G_DataType.Game_SelectWeapon));
    }

    [Fact]
    public void SelectionBuysWithCoinsThenOpensTheUpgradeScreen()
    {
        DataItemCenter.SetItemCount(101, 0);
        DataItemCenter.SetItemLevel(101, 1);
        DataItemCenter.SetItemCount(DataItemID.coin, 6500);
        Equip(100, 960, 1100);
        SelectView select = OpenSelect(1);
        select.OnClickRightButton();
        select.onClickupdate();
        Assert.Equal(1500, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal(1, DataItemCenter.GetItemCount(101));
        Assert.Equal(101, GameDataManager.getVali(G_DataType.P_PLAYER_ID));
        Assert.Equal(SelectViewClickType.None, select.clickType);

        // Owned now: the same button opens the upgrade screen; level 2 (row 22, price 102) costs 1000 coins.
        select.onClickupdate();
        UpgradeView upgrade = View<UpgradeView>("UpgradeView");
        Assert.Equal("夏维依", upgrade.itemName.text);
        Assert.Equal("1000", Digits(upgrade.priceNum));
        upgrade.OnClickUpgrade();
        Assert.Equal(2, DataItemCenter.GetItemLevel(101));
        Assert.Equal(500, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal("Lv.2", upgrade.curLevelLabel.text);
        // Level 3 costs 2000 coins: not enough, nothing changes.
        upgrade.OnClickUpgrade();
        Assert.Equal(2, DataItemCenter.GetItemLevel(101));
        Assert.Equal(500, DataItemCenter.GetItemCount(DataItemID.coin));
        upgrade.OnClickClose();
        EngineHost.Frames(2);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
    }

    [Fact]
    public void SuitGoesToBillingWhichRefusesAndOneKeyUpgradesPayDiamonds()
    {
        DataItemCenter.SetItemCount(101, 1);
        DataItemCenter.SetItemCount(965, 0);
        DataItemCenter.SetItemCount(1109, 0);
        Equip(101, 960, 1100);
        SelectView select = OpenSelect(1);
        EngineHost.Frame();
        Assert.True(select.oneKeyActiveButton.activeSelf);
        select.BuyOneKeyBuy();
        Assert.Equal(SelectViewClickType.None, select.clickType);
        Assert.Equal(0, DataItemCenter.GetItemCount(965));
        Assert.Equal(0, DataItemCenter.GetItemCount(1109));
        Assert.True(select.oneKeyActiveButton.activeSelf);

        DataItemCenter.SetItemCount(DataItemID.diamond, 120);
        DataItemCenter.SetItemLevel(1103, 1);
        UIManager.OpenView("OneKeyView", "PvPEndView").GetComponent<OneKeyView>().initView(1103, false);
        OneKeyView oneKey = View<OneKeyView>("OneKeyView");
        Assert.Equal("100", Digits(oneKey.priceNum));
        oneKey.OnClickBuy();
        Assert.Equal(5, DataItemCenter.GetItemLevel(1103));
        Assert.Equal(20, DataItemCenter.GetItemCount(DataItemID.diamond));
        Assert.False(UIManager.CheckOpenView("OneKeyView"));

        DataItemCenter.SetItemLevel(1106, 1);
        UIManager.OpenView("OneKeyOverView", "None").GetComponent<OneKeyOverView>().initView(1106, 0);
        View<OneKeyOverView>("OneKeyOverView").OnClickBuy();
        Assert.Equal(1, DataItemCenter.GetItemLevel(1106));
        Assert.Equal(20, DataItemCenter.GetItemCount(DataItemID.diamond));
        Assert.True(UIManager.CheckOpenView("OneKeyOverView"));
    }

    [Fact]
    public void StartFromSelectionAsksToBuyAnUnownedItemLetsATrialRaceAndOpensTheLevelMap()
    {
        DataItemCenter.SetItemCount(102, 0);
        DataItemCenter.SetItemCount(961, 1);
        Equip(102, 961, 0);
        SelectView select = OpenSelect(1);
        select.OnClickStart();
        GetToBuyView buy = View<GetToBuyView>("GetToBuyView");
        Assert.Equal("队长", buy.itemName.text);
        Assert.Equal("5000", Digits(buy.priceNum));
        buy.OnClickClose();
        Assert.Equal(SelectViewClickType.None, select.clickType);
        Assert.False(UIManager.CheckOpenView("LevelView"));

        // The stamina screen's trial button leaves a trial to start; the selection screen starts it.
        UILocalData.isTryFree = true;
        UILocalData.TryItemId = 102;
        TheGame.Menu();
        select = OpenSelect(1);
        TryAdvanceView trial = View<TryAdvanceView>("TryAdvanceView");
        Assert.Equal("队长", trial.itemName.text);
        EngineHost.Frame();
        Assert.Matches("^1[12]:[0-5][0-9]:[0-5][0-9]$", trial.timeLabel.text);
        Assert.Equal(102, TrySystem.instance.GetTryItem());
        select.OnClickStart();
        Assert.True(UIManager.CheckOpenView("LevelView"));
        Assert.False(UIManager.CheckOpenView("GetToBuyView"));

        // Stopped, the trial no longer counts and cannot start again for the same item.
        TrySystem.instance.StopTry();
        Assert.False(TrySystem.instance.ContinueTry());
        Assert.False(TrySystem.instance.CheckCanStartTry(102));
        TheGame.Menu();
        select = OpenSelect(1);
        Assert.False(UIManager.CheckOpenView("TryAdvanceView"));
        select.OnClickStart();
        Assert.True(UIManager.CheckOpenView("GetToBuyView"));
    }

    [Fact]
    public void LevelMapShowsStarsLocksCurrenciesAndItsButtonsOpenTheirScreens()
    {
        DataItemCenter.SetLevelStar(1, 3);
        DataItemCenter.SetLevelStar(2, 1);
        DataItemCenter.SetLevelStar(3, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 4500);
        DataItemCenter.SetItemCount(DataItemID.diamond, 75);
        DataItemCenter.SetItemCount(804, 4);
        DataItemCenter.SetItemCount(240, 80);
        DataItemCenter.SetItemLevel(240, 1);
        DataItemCenter.SetItemCount(803, 1);
        LevelView map = OpenLevelMap(2);
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        LevelViewItem[] items = map.scrollView.GetComponentsInChildren<LevelViewItem>();
        System.Func<int, LevelViewItem> level = id => items.First(i => i.levelInd == id);
        Assert.Equal(3, level(1).starList.Count(o => o.activeSelf));
        Assert.Equal(1, level(2).starList.Count(o => o.activeSelf));
        Assert.Equal(0, level(3).starList.Count(o => o.activeSelf));
        Assert.Same(level(3).diZuoUnLockMat, level(3).modelList[0].modelList.GetComponent<Renderer>().material);
        Assert.Same(level(4).diZuoLockMat, level(4).modelList[0].modelList.GetComponent<Renderer>().material);
        Assert.Equal("4500", Digits(map.money));
        Assert.Equal("75", Digits(map.diamond));
        Assert.Equal("4", Digits(map.star));
        Assert.Equal("80", Digits(map.tili));
        Assert.True(map.timeObj.activeSelf);
        Assert.Equal("2", map.vipNum.text);
        Assert.Equal("2", map.numLable.text);
        Assert.True(map.numObj.activeSelf);

        map.OnClickLevel(4);
        Assert.Equal("第4关还未开启，请不要着急哟！", Alert());
        Assert.Equal(LevelViewClickType.None, map.ClickType);

        string[][] buttons =
        {
            new[] { "OpenShop", "ShopView" },
            new[] { "OnClickPhysic", "PhysicPackageView" },
            new[] { "OnClickVipButton", "VipView" },
            new[] { "OnClickLottoryButton", "LotteryView" },
            new[] { "OnClickFirstGiftView", "FirstGiftView" },
            new[] { "OnClickFirstSynthesisMachineView", "SynthesisMachineView" },
        };
        foreach (string[] button in buttons)
        {
            typeof(LevelView).GetMethod(button[0]).Invoke(map, null);
            Assert.True(UIManager.CheckOpenView(button[1]), button[1]);
            UIManager.CloseView(button[1]);
            map.ClickType = LevelViewClickType.None;
        }

        map.OnClickBack();
        EngineHost.Frames(40);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("LevelView"));
    }

    [Fact]
    public void LevelInfoShowsTheMissionAndStartSpendsStaminaOnTheRace()
    {
        DataItemCenter.SetLevelStar(2, 2);
        DataItemCenter.SetItemCount(240, 12);
        DataItemCenter.SetItemLevel(240, 1);
        LevelView map = OpenLevelMap(2);
        map.OnClickLevel(2);
        EngineHost.Frames(70);
        LevelInfoView info = View<LevelInfoView>("LevelInfoView");
        Assert.Equal("松林小道", info.levelName.text);
        Assert.Equal("滑行510/1010/1510米", info.missionLabel.text);
        Assert.Equal(new[] { "510", "1010", "1510" }, info.starValueLabels.Select(l => l.text));
        Assert.Equal(2, info.stars.Count(o => o.activeSelf));
        Assert.Equal(2, UILocalData.preGuanQia);
        Assert.Empty(EngineHost.Errors);

        info.OnClickStart();
        Assert.Equal(7, DataItemCenter.GetItemCount(240));
        Assert.Equal(2, BackBomUIInterface.instance.LevelId);
        Assert.Equal(2, GameDataManager.getVali(G_DataType.Game_Level));
        Assert.Equal(Loader.GameScene, Loader.GetLevel());

        // With too little stamina the stamina screen opens instead and nothing is spent.
        DataItemCenter.SetItemCount(240, 3);
        TheGame.Menu();
        map = OpenLevelMap(2);
        map.OnClickLevel(1);
        EngineHost.Frames(70);
        View<LevelInfoView>("LevelInfoView").OnClickStart();
        Assert.Equal("PhysicPackageView", UIManager.GetFirstView().name);
        Assert.True(View<PhysicPackageView>("PhysicPackageView").physicButton.activeSelf);
        Assert.Equal(3, DataItemCenter.GetItemCount(240));
        Assert.True(UIManager.CheckOpenView("LevelInfoView"));
    }

    [Fact]
    public void StaminaGrowsOnePointEveryFiveMinutesUpToAHundredAcrossReloads()
    {
        DataItemCenter.SetItemLevel(240, 1);
        DataItemCenter.SetItemCount(240, 100);
        EngineHost.Frame();
        DataItemCenter.SetItemCount(240, 98);
        float frameTime = EngineHost.FrameTime;
        EngineHost.FrameTime = 1f;
        try
        {
            EngineHost.Frames(299);
            Assert.Equal(98, PhysicalSystem.instance.GetPhysicalValue());
            Assert.Equal(1, PhysicalSystem.instance.GetPhysicalTimeForOne());
            EngineHost.Frame();
            Assert.Equal(99, DataItemCenter.GetItemCount(240));
            // Half way to the next point the menu is loaded again (as after a race): the time counts on.
            EngineHost.Frames(150);
            TheGame.Menu();
            Assert.InRange(PhysicalSystem.instance.GetPhysicalTimeForOne(), 140, 150);
            EngineHost.Frames(150);
            Assert.Equal(100, DataItemCenter.GetItemCount(240));
            EngineHost.Frames(600);
            Assert.Equal(100, DataItemCenter.GetItemCount(240));
        }
        finally { EngineHost.FrameTime = frameTime; }
    }

    [Fact]
    public void StaminaRefillsGoToBillingWhichRefusesAndCloseReturnsToTheMap()
    {
        DataItemCenter.SetItemCount(240, 10);
        DataItemCenter.SetItemLevel(240, 1);
        LevelView map = OpenLevelMap(2);
        map.OnClickPhysic();
        PhysicPackageView physic = View<PhysicPackageView>("PhysicPackageView");
        physic.OnClickFull();
        physic.OnClickForever();
        Assert.Equal(10, DataItemCenter.GetItemCount(240));
        Assert.False(PhysicalSystem.instance.GetPhysicalEverFull());
        Assert.Equal("PhysicPackageView", UIManager.GetFirstView().name);
        physic.OnClickClose();
        Assert.False(UIManager.CheckOpenView("PhysicPackageView"));
        Assert.Equal(LevelViewClickType.None, map.ClickType);

        // After a race the screen offers a trial of the item; the trial starts on the selection screen.
        DataItemCenter.SetItemCount(103, 0);
        UIManager.OpenView("PhysicPackageView", "None").GetComponent<PhysicPackageView>().PushAtEnd(2, 103);
        physic = View<PhysicPackageView>("PhysicPackageView");
        Assert.True(physic.testButton.activeSelf);
        physic.OnClickTest();
        EngineHost.Frames(40);
        Assert.Equal("Menu", Application.loadedLevelName);
        Equip(103, 960, 0);
        OpenSelect(1).OnClickStart();
        Assert.Equal(103, TrySystem.instance.GetTryItem());
        Assert.True(UIManager.CheckOpenView("LevelView"));
    }

    [Fact]
    public void CupGiftsAreClaimedOnceWhenTheStarsReachTheirCount()
    {
        for (int level = 1; level <= 5; level++) DataItemCenter.SetLevelStar(level, level == 1 ? 2 : 1);
        for (int cupLevel = 1; cupLevel <= 2; cupLevel++) HowinEncryptPlayerPrefs.Save("CupLevelState" + cupLevel, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 0);
        DataItemCenter.SetItemCount(DataItemID.diamond, 0);
        LevelView map = OpenLevelMap(4);
        LevelViewCupItem cupItem = map.scrollView.GetComponentsInChildren<LevelViewCupItem>().Single();
        Assert.Equal(5, cupItem.GetLevelId());
        cupItem.OnClickCup();
        CupView cup = View<CupView>("CupView");
        Assert.Equal("铜杯", cup.cupName.text);
        Assert.Equal("6", Digits(cup.curStarNum));
        Assert.Equal("1000", cup.cupItems[0].items[0].itemCountLable.text);

        cup.OnClickGetItem(0);
        Assert.Equal(1000, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.True(cup.cupItems[0].getItemSprite.gameObject.activeSelf);
        cup.OnClickGetItem(0);
        Assert.Equal(1000, DataItemCenter.GetItemCount(DataItemID.coin));
        // The second gift needs 10 stars.
        cup.OnClickGetItem(1);
        Assert.Equal(1000, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal(0, DataItemCenter.GetItemCount(DataItemID.diamond));
        Assert.Equal("您当前的星星数不够，请继续收集哟！", Alert());

        cup.OnClickClose();
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        EngineHost.Frame();
        cupItem.OnClickCup();
        cup = View<CupView>("CupView");
        Assert.True(cup.cupItems[0].getItemSprite.gameObject.activeSelf);
        Assert.False(cup.cupItems[1].getItemSprite.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SteeringModeChosenOnTheMapIsStoredForTheRace()
    {
        DataItemCenter.SetRoadRotationSpeedIndex(0);
        LevelView map = OpenLevelMap(1, true);
        Assert.Equal(LevelViewClickType.Push, map.ClickType);
        ControlDifficultyView steering = View<ControlDifficultyView>("ControlDifficultyView");
        steering.SetRoadRotationAuto();
        EngineHost.Frame();
        Assert.False(UIManager.CheckOpenView("ControlDifficultyView"));
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        Assert.Equal("DuiZhangXiong", map.rivalIcon.spriteName);
        AvatarFlags flags = new GameObject("flags").AddComponent<AvatarFlags>();
        flags.ResetRoadRotation();
        Assert.True(flags.isAutoRoadRot);

        UIManager.OpenView("ControlDifficultyView", "None").GetComponent<ControlDifficultyView>().SetRoadRotationFree();
        flags.ResetRoadRotation();
        Assert.False(flags.isAutoRoadRot);
        Assert.Equal(0, DataItemCenter.GetRoadRotationSpeedIndex());
    }

    [Fact]
    public void PushGuideShowsOnceOnTheMapAndEachTimeOnSelection()
    {
        LevelView map = OpenLevelMap(0, true);
        TalkPanel talk = View<TalkPanel>("TalkPanel");
        Assert.Equal("欢迎来到雪山，点击第一关开始比赛吧！", talk.talkLabel.text);
        Assert.Equal("队长", talk.nameLabel.text);
        map.OnClickLevel(1);
        EngineHost.Frames(70);
        Assert.False(UIManager.CheckOpenView("LevelInfoView"));
        talk.OnClickNext();
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        Assert.True(map.handSprite.transform.parent.gameObject.activeSelf);
        Assert.False(DataItemCenter.GetFirstLevelView(0));

        TheGame.Menu();
        UIManager.CloseView("MenuView");
        map = UIManager.OpenView("LevelView", "SelectView").GetComponent<LevelView>();
        EngineHost.Frames(40);
        Assert.False(UIManager.CheckOpenView("TalkPanel"));
        Assert.Equal(LevelViewClickType.None, map.ClickType);

        for (int i = 0; i < 2; i++)
        {
            TheGame.Menu();
            OpenSelect(1);
            Assert.True(SelectPush.instance.hand.activeSelf);
            Assert.Equal(SelectView.instance.startGameButton.transform.position, SelectPush.instance.hand.transform.position);
        }
        DataItemCenter.SetItemCount(1150, 1);
        TheGame.Menu();
        OpenSelect(1);
        Assert.False(SelectPush.instance.hand.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    static void Back()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frames(2);
    }

    [Fact]
    public void BackOnEachScreenGoesWhereItsOnBackSays()
    {
        DataItemCenter.SetItemCount(101, 1);
        DataItemCenter.SetItemCount(104, 0);
        Equip(101, 960, 0);
        OpenSelect(1).onClickupdate();
        EngineHost.Frames(40);
        Assert.Equal("UpgradeView", UIManager.GetFirstView().name);
        Back();
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("UpgradeView"));

        Equip(104, 960, 0);
        SelectView select = OpenSelect(1);
        select.OnClickStart();
        Back();
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.Equal(SelectViewClickType.None, select.clickType);
        Back();
        EngineHost.Frames(40);
        Assert.Equal("MenuView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("SelectView"));

        LevelView map = OpenLevelMap(3);
        map.OnClickLevel(2);
        EngineHost.Frames(70);
        Back();
        Assert.Equal("LevelView", UIManager.GetFirstView().name);
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        map.OnClickPhysic();
        Back();
        Assert.Equal("LevelView", UIManager.GetFirstView().name);
        map.OnClickLevel(3);
        EngineHost.Frames(70);
        Assert.Equal("LevelInfoView", UIManager.GetFirstView().name);
        Back();
        Back();
        EngineHost.Frames(40);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("LevelView"));
    }

    [Fact]
    public void EquipmentWrittenByTheRaceIsReadBySelectionAndOtherKeysStayApart()
    {
        Equip(100, 960, 1100);
        GameDataManager.setVal(G_DataType.PET_ID, 7);
        GameDataManager.setVal(G_DataType.AVATARTOUSE, 8);
        // The race upgrades its weapon under its own name; the selection screen reads it back.
        GameDataManager.setVal(G_DataType.FT_DATA_WEAPON, 1101);
        DataItemCenter.SetItemCount(1101, 1);
        Assert.Equal(1101, OpenSelect(3).GetCurId(3));
        Assert.Equal("棒球棍2", SelectView.instance.selectShowItem.name.text);
        Assert.Equal(100, GameDataManager.getVali(G_DataType.自动使用角色));
        Assert.Equal(960, GameDataManager.getVali(G_DataType.SNOWBOARD_ID));
        Assert.Equal(7, GameDataManager.getVali(G_DataType.PET_ID));
        Assert.Equal(8, GameDataManager.getVali(G_DataType.AVATARTOUSE));
        Assert.Equal(0, GameDataManager.getVali(G_DataType.SNOWBOARDTOUSE));
    }

    [Fact]
    public void BuyScreenAndUpgradesTakeCoinsOrFragmentsFromTheItems()
    {
        DataItemCenter.SetItemCount(104, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 5200);
        Equip(104, 960, 0);
        SelectView select = OpenSelect(1);
        select.OnClickStart();
        View<GetToBuyView>("GetToBuyView").OnClickBuy();
        Assert.Equal(1, DataItemCenter.GetItemCount(104));
        Assert.Equal(200, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal("恭喜你获得小头×1", Alert());
        Assert.Equal(SelectViewClickType.None, select.clickType);
        select.OnClickStart();
        Assert.True(UIManager.CheckOpenView("LevelView"));

        // Level 5 of a role is paid with 5 of its fragments.
        DataItemCenter.SetItemCount(100, 1);
        DataItemCenter.SetItemLevel(100, 4);
        DataItemCenter.SetItemCount(1000, 7);
        UIManager.OpenView("UpgradeView", "SelectView").GetComponent<UpgradeView>().initPanel(1, 100);
        UpgradeView upgrade = View<UpgradeView>("UpgradeView");
        Assert.Equal("5", Digits(upgrade.priceNum));
        upgrade.OnClickUpgrade();
        Assert.Equal(5, DataItemCenter.GetItemLevel(100));
        Assert.Equal(2, DataItemCenter.GetItemCount(1000));
        Assert.False(upgrade.upgradeButton.activeSelf);
        upgrade.OnClickUpgrade();
        Assert.Equal(5, DataItemCenter.GetItemLevel(100));
        Assert.Equal(2, DataItemCenter.GetItemCount(1000));
        DataItemCenter.SetItemLevel(100, 1);
    }
}
