/*
 * Drives the level map and its child screens through the shared Screens helpers, then checks
 * on-screen labels, item counts and the open-view stack after each click. Each test seeds stars
 * and item counts in DataItemCenter first, because the map, the info screen and the cup screen
 * read them when they open. Several checks depend on order: a screen must be closed, or the map's
 * ClickType set back to None, before the next click is accepted. The stamina test also changes
 * EngineHost.FrameTime, so that frames count as whole seconds, and restores it afterwards.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Screens;

/// <summary>The level map, level info, stamina, cups, steering mode and the push guide.</summary>
public class LevelMapTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this constructor calls Screens.Reset before
    /// each test and none inherits another's screens.
    /// </summary>
    public LevelMapTests()
    {
        Screens.Reset();
    }

    [Fact]
    public void LevelMapShowsStarsLocksCurrenciesAndItsButtonsOpenTheirScreens()
    {
        // Levels 1 to 3 get 3, 1 and 0 stars; level 4 gets no entry, which is the level the map
        // must show as locked.
        DataItemCenter.SetLevelStar(1, 3);
        DataItemCenter.SetLevelStar(2, 1);
        DataItemCenter.SetLevelStar(3, 0);
        // The map's labels show these counts as they are set, so the Digits checks below compare
        // against these same numbers.
        DataItemCenter.SetItemCount(DataItemID.coin, 4500);
        DataItemCenter.SetItemCount(DataItemID.diamond, 75);
        DataItemCenter.SetItemCount(804, 4);
        DataItemCenter.SetItemCount(240, 80);
        DataItemCenter.SetItemLevel(240, 1);
        DataItemCenter.SetItemCount(803, 1);
        DataItemCenter.SetVipFreeTime("");
        // A map that accepts input reports ClickType None; any other value would block the clicks
        // below.
        LevelView map = OpenLevelMap(2);
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        LevelViewItem[] items = map.scrollView.GetComponentsInChildren<LevelViewItem>();
        // First throws if no item on the map has that level index, so a missing level fails the
        // test here.
        System.Func<int, LevelViewItem> level = id => items.First(i => i.levelInd == id);
        Assert.Equal(3, level(1).starList.Count(o => o.activeSelf));
        Assert.Equal(1, level(2).starList.Count(o => o.activeSelf));
        Assert.Equal(0, level(3).starList.Count(o => o.activeSelf));
        // Level 3 has no stars but still gets the unlocked base material, because level 2 before
        // it was cleared; level 4 gets the locked one.
        Assert.Same(level(3).diZuoUnLockMat, level(3).modelList[0].modelList.GetComponent<Renderer>().material);
        Assert.Same(level(4).diZuoLockMat, level(4).modelList[0].modelList.GetComponent<Renderer>().material);
        Assert.Equal("4500", Program.Digits(map.money));
        Assert.Equal("75", Program.Digits(map.diamond));
        Assert.Equal("4", Program.Digits(map.star));
        // The tili label shows item 240's count, which is 80 from the setup.
        Assert.Equal("80", Program.Digits(map.tili));
        Assert.True(map.timeObj.activeSelf);
        Assert.Equal("2", map.vipNum.text);
        Assert.Equal("2", map.numLable.text);
        Assert.True(map.numObj.activeSelf);

        // Clicking the locked level 4 only raises an alert; ClickType stays None, so the map still
        // takes clicks.
        map.OnClickLevel(4);
        Assert.Equal("第4关还未开启，请不要着急哟！", Alert());
        Assert.Equal(LevelViewClickType.None, map.ClickType);

        // Each pair is a LevelView method name and the view it should open. The methods are called
        // by reflection, so a renamed method makes GetMethod return null and the Invoke throws.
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
            // Without closing the view and resetting ClickType, the next button in the table would
            // be blocked by this click's state.
            UIManager.CloseView(button[1]);
            map.ClickType = LevelViewClickType.None;
        }
        // The first-gift and VIP screens close back to the map, which takes clicks again.
        map.OnClickFirstGiftView();
        View<MenuChildView>("FirstGiftView").OnClickBack();
        Assert.Equal("LevelView", UIManager.GetFirstView().name);
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        map.OnClickVipButton();
        View<VipView>("VipView").OnClickClose();
        // The VIP close is checked only after 40 frames, so the map is expected to be on top only
        // once those frames have run.
        EngineHost.Frames(40);
        Assert.Equal("LevelView", UIManager.GetFirstView().name);

        // Back from the map returns to SelectView and takes LevelView off the open list.
        map.OnClickBack();
        EngineHost.Frames(40);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("LevelView"));
    }

    [Fact]
    public void LevelInfoShowsTheMissionAndStartSpendsStaminaOnTheRace()
    {
        DataItemCenter.SetLevelStar(2, 2);
        // Stamina starts at 12, enough for one start; the spend below is 12 - 7 = 5.
        DataItemCenter.SetItemCount(240, 12);
        DataItemCenter.SetItemLevel(240, 1);
        LevelView map = OpenLevelMap(2);
        map.OnClickLevel(2);
        // The info view is looked up only after 70 frames, so it is expected to be open once they
        // have run.
        EngineHost.Frames(70);
        LevelInfoView info = View<LevelInfoView>("LevelInfoView");
        Assert.Equal("松林小道", info.levelName.text);
        Assert.Equal("滑行510/1010/1510米", info.missionLabel.text);
        // One distance per star, matching the three numbers in the mission text.
        Assert.Equal(new[] { "510", "1010", "1510" }, info.starValueLabels.Select(l => l.text));
        Assert.Equal(2, info.stars.Count(o => o.activeSelf));
        // Opening level 2's info records it in UILocalData.preGuanQia.
        Assert.Equal(2, UILocalData.preGuanQia);
        Assert.Empty(EngineHost.Errors);

        // Start takes 5 stamina, passes level 2 to both BackBomUIInterface and GameDataManager,
        // and switches the loader to the game scene.
        info.OnClickStart();
        Assert.Equal(7, DataItemCenter.GetItemCount(240));
        Assert.Equal(2, BackBomUIInterface.instance.LevelId);
        Assert.Equal(2, GameDataManager.getVali(G_DataType.Game_Level));
        Assert.Equal(Loader.GameScene, Loader.GetLevel());

        // With too little stamina the stamina screen opens instead and nothing is spent.
        DataItemCenter.SetItemCount(240, 3);
        // The previous start left the game scene loaded, so the menu is loaded again before the
        // map is reopened.
        TheGame.Menu();
        map = OpenLevelMap(2);
        map.OnClickLevel(1);
        EngineHost.Frames(70);
        View<LevelInfoView>("LevelInfoView").OnClickStart();
        Assert.Equal("PhysicPackageView", UIManager.GetFirstView().name);
        Assert.True(View<PhysicPackageView>("PhysicPackageView").physicButton.activeSelf);
        // Stamina stays 3 and the info view remains open beneath the stamina screen.
        Assert.Equal(3, DataItemCenter.GetItemCount(240));
        Assert.True(UIManager.CheckOpenView("LevelInfoView"));
    }

    [Fact]
    public void StaminaGrowsOnePointEveryFiveMinutesUpToAHundredAcrossReloads()
    {
        DataItemCenter.SetItemLevel(240, 1);
        DataItemCenter.SetItemCount(240, 100);
        // One frame runs at the cap of 100 first; dropping to 98 then leaves two points to regain.
        EngineHost.Frame();
        DataItemCenter.SetItemCount(240, 98);
        // With FrameTime 1 each frame is one second, so 300 frames are the five minutes per point.
        // The old value is restored in finally so that later tests keep their frame time.
        float frameTime = EngineHost.FrameTime;
        EngineHost.FrameTime = 1f;
        try
        {
            // After 299 s it is still 98 with 1 s left; the 300th frame adds the point, giving 99.
            EngineHost.Frames(299);
            Assert.Equal(98, PhysicalSystem.instance.GetPhysicalValue());
            Assert.Equal(1, PhysicalSystem.instance.GetPhysicalTimeForOne());
            EngineHost.Frame();
            Assert.Equal(99, DataItemCenter.GetItemCount(240));
            // Half way to the next point the menu is loaded again (as after a race): the time counts on.
            EngineHost.Frames(150);
            TheGame.Menu();
            // The timer is not reset to 300 by the reload. Allowing for time the reload itself
            // runs, about 150 s remain, so 150 more frames reach 100.
            Assert.InRange(PhysicalSystem.instance.GetPhysicalTimeForOne(), 140, 150);
            EngineHost.Frames(150);
            Assert.Equal(100, DataItemCenter.GetItemCount(240));
            // A further 600 s, enough for two more points, leaves 100: the cap holds.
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
        // Both refill offers are confirmed, but billing refuses, so stamina stays 10 and the
        // forever flag stays false.
        physic.OnClickFull();
        Answer(true);
        physic.OnClickForever();
        Answer(true);
        Assert.Equal(10, DataItemCenter.GetItemCount(240));
        Assert.False(PhysicalSystem.instance.GetPhysicalEverFull());
        Assert.Equal("PhysicPackageView", UIManager.GetFirstView().name);
        physic.OnClickClose();
        Assert.False(UIManager.CheckOpenView("PhysicPackageView"));
        Assert.Equal(LevelViewClickType.None, map.ClickType);

        // After a race the screen offers a trial of the item; the trial starts on the selection screen.
        DataItemCenter.SetItemCount(103, 0);
        // PushAtEnd(2, 103) opens the screen as after a race on level 2, offering item 103, which
        // the player does not own (count 0); that is why the trial button shows.
        UIManager.OpenView("PhysicPackageView", "None").GetComponent<PhysicPackageView>().PushAtEnd(2, 103);
        physic = View<PhysicPackageView>("PhysicPackageView");
        Assert.True(physic.testButton.activeSelf);
        physic.OnClickTest();
        EngineHost.Frames(40);
        Assert.Equal("Menu", Application.loadedLevelName);
        // Item 103 is equipped, and the selection screen's start then records it as the trial
        // item.
        Equip(103, 960, 0);
        OpenSelect(1).OnClickStart();
        Assert.Equal(103, TrySystem.instance.GetTryItem());
        Assert.True(UIManager.CheckOpenView("LevelView"));
    }

    [Fact]
    public void CupGiftsAreClaimedOnceWhenTheStarsReachTheirCount()
    {
        // Level 1 has 2 stars, levels 2 to 5 have 1 each and the rest 0, for 2 + 4 = 6 stars, the
        // count the cup screen shows.
        for (int level = 1; level <= 10; level++) DataItemCenter.SetLevelStar(level, level == 1 ? 2 : level <= 5 ? 1 : 0);
        // Both cups' saved states are set to 0 so that no gift starts out as claimed.
        for (int cupLevel = 1; cupLevel <= 2; cupLevel++) HowinEncryptPlayerPrefs.Save("CupLevelState" + cupLevel, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 0);
        DataItemCenter.SetItemCount(DataItemID.diamond, 0);
        LevelView map = OpenLevelMap(4);
        // The cup after level 5 is on the map around level 4.
        LevelViewCupItem cupItem = map.scrollView.GetComponentsInChildren<LevelViewCupItem>().Single(c => c.GetLevelId() == 5);
        cupItem.OnClickCup();
        CupView cup = View<CupView>("CupView");
        Assert.Equal("铜杯", cup.cupName.text);
        Assert.Equal("6", Program.Digits(cup.curStarNum));
        Assert.Equal("1000", cup.cupItems[0].items[0].itemCountLable.text);

        // The first gift pays 1000 coins and is marked claimed; a second click pays nothing more.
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

        // After close and one frame, reopening reads the saved claim state: gift 0 claimed, gift 1
        // not.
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
        // Opening with the push flag shows the steering picker over the map and sets ClickType to
        // Push until a mode is chosen.
        LevelView map = OpenLevelMap(1, true);
        Assert.Equal(LevelViewClickType.Push, map.ClickType);
        ControlDifficultyView steering = View<ControlDifficultyView>("ControlDifficultyView");
        steering.SetRoadRotationAuto();
        EngineHost.Frame();
        Assert.False(UIManager.CheckOpenView("ControlDifficultyView"));
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        Assert.Equal("DuiZhangXiong", map.rivalIcon.spriteName);
        // A new AvatarFlags reads the stored mode on ResetRoadRotation, showing that the choice is
        // saved and not kept only on the view.
        AvatarFlags flags = new GameObject("flags").AddComponent<AvatarFlags>();
        flags.ResetRoadRotation();
        Assert.True(flags.isAutoRoadRot);

        // Choosing free steering turns auto off; the speed index stays 0 as set at the start.
        UIManager.OpenView("ControlDifficultyView", "None").GetComponent<ControlDifficultyView>().SetRoadRotationFree();
        flags.ResetRoadRotation();
        Assert.False(flags.isAutoRoadRot);
        Assert.Equal(0, DataItemCenter.GetRoadRotationSpeedIndex());
    }

    [Fact]
    public void PushGuideShowsOnceOnTheMapAndEachTimeOnSelection()
    {
        // Level 0 with the push flag brings up the guide's talk panel.
        LevelView map = OpenLevelMap(0, true);
        TalkPanel talk = View<TalkPanel>("TalkPanel");
        Assert.Equal("欢迎来到雪山，点击第一关开始比赛吧！", talk.talkLabel.text);
        Assert.Equal("队长", talk.nameLabel.text);
        // While the talk panel is up, clicking level 1 opens no info screen.
        map.OnClickLevel(1);
        EngineHost.Frames(70);
        Assert.False(UIManager.CheckOpenView("LevelInfoView"));
        // Next frees the map, shows the pointing hand and clears the first-visit flag for level 0,
        // so the talk is not shown again.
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

        // Unlike the map's talk, the selection guide comes back on every visit, twice here, with
        // the hand on the start button.
        for (int i = 0; i < 2; i++)
        {
            TheGame.Menu();
            OpenSelect(1);
            Assert.True(SelectPush.instance.hand.activeSelf);
            Assert.Equal(SelectView.instance.startGameButton.transform.position, SelectPush.instance.hand.transform.position);
        }
        // Pointed at another target, the hand follows that one.
        GameObject other = new GameObject("other");
        other.transform.position = new Vector3(3, 2, 0);
        // StartTouch retargets the hand, which sits on the new object after one frame.
        SelectPush.instance.StartTouch(other);
        EngineHost.Frame();
        Assert.Equal(other.transform.position, SelectPush.instance.hand.transform.position);
        // Once item 1150 is owned, the selection screen shows no hand.
        DataItemCenter.SetItemCount(1150, 1);
        TheGame.Menu();
        OpenSelect(1);
        Assert.False(SelectPush.instance.hand.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}
