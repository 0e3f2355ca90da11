/*
 * Drives the menu, selection, upgrade, trial and level-map screens through the static helpers in
 * Screens. Each test starts from the reset state. Tests seed item counts and levels through
 * DataItemCenter and the equipped ids through GameDataManager. They then open a screen and call
 * its click handlers directly. A fixed number of engine frames lets tweens and deferred opens
 * finish before the asserts. The asserts check the open-view stack, the labels, and the stored
 * keys that the race reads. Each test sets the counts and levels its asserts depend on instead of
 * relying on earlier values.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Screens;

/// <summary>
/// The screens between the menu and a race, as the player reaches them: each test starts on the menu
/// with billing refusing, no trial running and the selection tabs free.
/// </summary>
static class Screens
{
    /// <summary>
    /// Called from the SelectionTests constructor, so it runs before every test. The menu is loaded
    /// first and the flags are set after it. StopTry and isTryFree false mean no trial from an
    /// earlier test is still running when selection opens.
    /// </summary>
    public static void Reset()
    {
        TheGame.Menu();
        PaymentManager.instance.PaySucceeds = false;
        SelectView.isChangeClickable = true;
        UILocalData.isTryFree = false;
        TrySystem.instance.StopTry();
    }

    /// <summary>
    /// Finds an open view by name and returns its T component. When no view of that name is open it
    /// returns null, so callers can Assert.NotNull or use the result directly.
    /// </summary>
    public static T View<T>(string name) where T : Component
    {
        GameObject obj = UIManager.FindOpenView(name);
        return obj == null ? null : obj.GetComponent<T>();
    }

    /// <summary>Answers the charge confirmation that a real-money price opens.</summary>
    public static void Answer(bool ok)
    {
        // Fails the test when no confirmation is open. After either button, the panel must have
        // closed, which lets the next purchase open a fresh one.
        SecondSurePanel panel = View<SecondSurePanel>("SecondSurePanel");
        Assert.NotNull(panel);
        if (ok) panel.OnOKButton();
        else panel.OnCancelButton();
        Assert.False(UIManager.CheckOpenView("SecondSurePanel"));
    }

    public static string Alert()
    {
        // Takes the last AlertTip under the UI manager as the newest alert. Last throws when there
        // is none, so this must only be called after an action that raises an alert.
        return UIManager.instance.GetComponentsInChildren<AlertTip>().Last().tipLab.text;
    }

    /// <summary>
    /// The tab is stored before the view opens, so selection starts on it. MenuView is passed as
    /// the screen SelectView was opened from, and Back later returns to it. Two frames let the view
    /// fill the tab before it is returned.
    /// </summary>
    public static SelectView OpenSelect(int tab)
    {
        UILocalData.lastSelectPanel = tab;
        UIManager.CloseView("MenuView");
        UIManager.OpenView("SelectView", "MenuView");
        EngineHost.Frames(2);
        return View<SelectView>("SelectView");
    }

    /// <summary>
    /// Writes the three P_ ids that the selection screen reads. Call it before OpenSelect, or call
    /// EquipItem afterwards so an open screen picks the new ids up.
    /// </summary>
    public static void Equip(int role, int board, int weapon)
    {
        GameDataManager.setVal(G_DataType.P_PLAYER_ID, role);
        GameDataManager.setVal(G_DataType.P_BOARD_ID, board);
        GameDataManager.setVal(G_DataType.P_WEAPON_ID, weapon);
    }

    /// <summary>Opens the level map with the given progress and runs it until its camera has arrived.</summary>
    public static LevelView OpenLevelMap(int levelMax, bool firstVisit = false)
    {
        // Item 1150's count is set to levelMax. The saved flag's key includes levelMax, so it
        // belongs to that progress value: 0 marks a first visit and 1 a seen one. Forty frames
        // give the map time to settle before it is returned.
        DataItemCenter.SetItemCount(1150, levelMax);
        HowinEncryptPlayerPrefs.Save("FirstLevelView" + levelMax, firstVisit ? 0 : 1);
        UIManager.CloseView("MenuView");
        UIManager.OpenView("LevelView", "SelectView");
        EngineHost.Frames(40);
        return View<LevelView>("LevelView");
    }

    public static void Back()
    {
        // Escape is the back key. Two frames let the top screen's back handler run; callers add
        // more frames when a hide tween must end first.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frames(2);
    }
}

/// <summary>Menu start, selection, buying and upgrading, trials, the start check, the equipment keys and Back.</summary>
public class SelectionTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so Reset runs before every [Fact].
    /// </summary>
    public SelectionTests()
    {
        Screens.Reset();
    }

    [Fact]
    public void MenuStartOpensSelectionOrGoesStraightToLevelOneOnAFirstQuickGame()
    {
        // With LEVEL_GUIDE at 0 and quickGame off, Start goes to selection and the menu closes.
        DataItemCenter.SetItemCount((int)ItemID.LEVEL_GUIDE, 0);
        View<MenuView>("MenuView").OnStartClick();
        EngineHost.Frames(40);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("MenuView"));

        // On a fresh menu with quickGame set, Start skips selection: the game scene loads on level
        // 1, and LEVEL_NUM stores 1.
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
        // Role 101 is owned, role 102 is not, and board 961 is owned. Equipped role 100 shows
        // first. Tab 1 highlights selectTabSelectList[0], so list index = tab - 1.
        DataItemCenter.SetItemCount(101, 1);
        DataItemCenter.SetItemCount(102, 0);
        DataItemCenter.SetItemCount(961, 1);
        Equip(100, 960, 1100);
        SelectView select = OpenSelect(1);
        Assert.Equal("小伊", select.selectShowItem.name.text);
        Assert.True(select.selectTabSelectList[0].activeSelf);

        // The right arrow moves to role 101. Because 101 is owned, it is equipped at once: the
        // menu character and all three role keys take 101.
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
        Assert.Equal("5000", Program.Digits(select.m_CoinAndDiamondNum));
        Assert.Equal("coin", select.m_CoinAndDiamond.spriteName);

        // Tab 2 starts on the equipped board 960. A touch that moves 50 pixels left across two
        // frames counts as a swipe to board 961. Board 961 is owned, so it is stored and put on
        // the menu character.
        select.OnClickSelectTab(2);
        Assert.True(select.selectTabSelectList[1].activeSelf);
        Assert.Equal("新手滑板", select.selectShowItem.name.text);
        EngineHost.Touch(new Vector2(300, 100), TouchPhase.Began);
        EngineHost.Frame();
        EngineHost.Touch(new Vector2(250, 100), TouchPhase.Moved);
        EngineHost.Frame();
        Assert.Equal(961, GameDataManager.getVali(G_DataType.FT_DATA_SNOWBOARD));
        Assert.Equal(961, MainMenuPlayer.instance.snowboardId);

        // Tab 3 starts on equipped weapon 1100. The left arrow equips whichever weapon comes
        // before it, so the asserts only require a new id and agreement between the key, the menu
        // character and Game_SelectWeapon.
        select.OnClickSelectTab(3);
        Assert.Equal("棒球棍1", select.selectShowItem.name.text);
        select.OnClickLeftButton();
        int weapon = GameDataManager.getVali(G_DataType.FT_DATA_WEAPON);
        Assert.NotEqual(1100, weapon);
        Assert.Equal(weapon, MainMenuPlayer.instance.weaponIndex);
        Assert.Equal(weapon, GameDataManager.getVali(G_DataType.Game_SelectWeapon));
    }

    [Fact]
    public void EquipItemPutsTheStoredChoiceOfEachTabOnTheMenuCharacter()
    {
        // EquipItem(0) applies only the stored id of the tab shown. Each step rewrites all three
        // ids after the screen opened and checks just the current tab's slot on the menu
        // character.
        Equip(100, 960, 1100);
        SelectView select = OpenSelect(1);
        Equip(101, 961, 1101);
        select.EquipItem(0);
        Assert.Equal(101, MainMenuPlayer.instance.playerId);
        select.OnClickSelectTab(2);
        Equip(101, 960, 1101);
        select.EquipItem(0);
        Assert.Equal(960, MainMenuPlayer.instance.snowboardId);
        select.OnClickSelectTab(3);
        Equip(101, 960, 1102);
        select.EquipItem(0);
        Assert.Equal(1102, MainMenuPlayer.instance.weaponIndex);
    }

    [Fact]
    public void SelectionBuysWithCoinsThenOpensTheUpgradeScreen()
    {
        // Role 101 is unowned at level 1 with 6500 coins. Its 5000-coin price leaves 6500 - 5000 =
        // 1500. clickType goes back to None once the purchase finishes, which frees the screen for
        // the next click.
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
        Assert.Equal("1000", Program.Digits(upgrade.priceNum));
        // Paying the 1000-coin price raises the level to 2 and leaves 1500 - 1000 = 500.
        upgrade.OnClickUpgrade();
        Assert.Equal(2, DataItemCenter.GetItemLevel(101));
        Assert.Equal(500, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal("Lv.2", upgrade.curLevelLabel.text);
        // Level 3 costs 2000 coins: not enough, nothing changes.
        upgrade.OnClickUpgrade();
        Assert.Equal(2, DataItemCenter.GetItemLevel(101));
        Assert.Equal(500, DataItemCenter.GetItemCount(DataItemID.coin));
        // Closing the upgrade view and running two frames puts selection back on top.
        upgrade.OnClickClose();
        EngineHost.Frames(2);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
    }

    [Fact]
    public void SuitGoesToBillingWhichRefusesAndOneKeyUpgradesPayDiamonds()
    {
        // Role 101 is owned but board 965 and weapon 1109 are not, so the one-key button shows.
        // Its purchase goes through the charge confirmation. With payment refused, it grants
        // neither item and the button stays.
        DataItemCenter.SetItemCount(101, 1);
        DataItemCenter.SetItemCount(965, 0);
        DataItemCenter.SetItemCount(1109, 0);
        Equip(101, 960, 1100);
        SelectView select = OpenSelect(1);
        EngineHost.Frame();
        Assert.True(select.oneKeyActiveButton.activeSelf);
        select.BuyOneKeyBuy();
        Answer(true);
        Assert.Equal(SelectViewClickType.None, select.clickType);
        Assert.Equal(0, DataItemCenter.GetItemCount(965));
        Assert.Equal(0, DataItemCenter.GetItemCount(1109));
        Assert.True(select.oneKeyActiveButton.activeSelf);

        // With 120 diamonds, item 1103 at level 1 is priced at 100 diamonds. Buying raises it to
        // level 5, leaves 120 - 100 = 20, and closes the view.
        DataItemCenter.SetItemCount(DataItemID.diamond, 120);
        DataItemCenter.SetItemLevel(1103, 1);
        UIManager.OpenView("OneKeyView", "PvPEndView").GetComponent<OneKeyView>().initView(1103, false);
        OneKeyView oneKey = View<OneKeyView>("OneKeyView");
        Assert.Equal("100", Program.Digits(oneKey.priceNum));
        oneKey.OnClickBuy();
        Assert.Equal(5, DataItemCenter.GetItemLevel(1103));
        Assert.Equal(20, DataItemCenter.GetItemCount(DataItemID.diamond));
        Assert.False(UIManager.CheckOpenView("OneKeyView"));

        // With the 20 diamonds left, buying through OneKeyOverView changes neither the level of
        // 1106 nor the diamonds, and the view stays open.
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
        // Role 102 is unowned and equipped, so Start opens the buy view with its 5000-coin price
        // instead of the map. Closing that view frees selection and opens no map.
        DataItemCenter.SetItemCount(102, 0);
        DataItemCenter.SetItemCount(961, 1);
        Equip(102, 961, 0);
        SelectView select = OpenSelect(1);
        select.OnClickStart();
        GetToBuyView buy = View<GetToBuyView>("GetToBuyView");
        Assert.Equal("队长", buy.itemName.text);
        Assert.Equal("5000", Program.Digits(buy.priceNum));
        buy.OnClickClose();
        Assert.Equal(SelectViewClickType.None, select.clickType);
        Assert.False(UIManager.CheckOpenView("LevelView"));

        // The stamina screen's trial button leaves a trial to start; the selection screen starts it.
        UILocalData.isTryFree = true;
        UILocalData.TryItemId = 102;
        TheGame.Menu();
        select = OpenSelect(1);
        // With a trial pending, opening selection shows TryAdvanceView and starts the trial on
        // 102. One frame later the countdown reads 11 or 12 hours; the pattern accepts both
        // because the first second may already have passed.
        TryAdvanceView trial = View<TryAdvanceView>("TryAdvanceView");
        Assert.Equal("队长", trial.itemName.text);
        EngineHost.Frame();
        Assert.Matches("^1[12]:[0-5][0-9]:[0-5][0-9]$", trial.timeLabel.text);
        Assert.Equal(102, TrySystem.instance.GetTryItem());
        // While the trial runs, Start goes straight to the map even though 102 is unowned.
        select.OnClickStart();
        Assert.True(UIManager.CheckOpenView("LevelView"));
        Assert.False(UIManager.CheckOpenView("GetToBuyView"));

        // Stopped, the trial no longer counts and cannot start again for the same item.
        TrySystem.instance.StopTry();
        Assert.False(TrySystem.instance.ContinueTry());
        Assert.False(TrySystem.instance.CheckCanStartTry(102));
        TheGame.Menu();
        select = OpenSelect(1);
        // Once stopped, the pending trial no longer opens TryAdvanceView.
        Assert.False(UIManager.CheckOpenView("TryAdvanceView"));
        // Started from the board tab, the role bought goes into its own slot and the screen closes.
        DataItemCenter.SetItemCount(DataItemID.coin, 5000);
        // Start on tab 2 still finds unowned role 102 and opens the buy view. Exactly 5000 coins
        // pay for it. The board key keeps 961 rather than taking the role's id.
        select.OnClickSelectTab(2);
        select.OnClickStart();
        View<GetToBuyView>("GetToBuyView").OnClickBuy();
        Assert.Equal(961, GameDataManager.getVali(G_DataType.P_BOARD_ID));
        Assert.False(UIManager.CheckOpenView("GetToBuyView"));
    }

    [Fact]
    public void AdvancePromptShowsTheTextsOfEachCallAndHidesTheLastOnes()
    {
        // The component is built bare, with two text sprites and two button sprites all hidden, so
        // only ShowTxtLab can turn any on. The cast enum values pick the sprite index. A second
        // call with text type 1 shows index 1 and hides index 0, while button 0 stays shown.
        AdvanceSystem prompt = new GameObject("AdvanceSystem").AddComponent<AdvanceSystem>();
        prompt.advanceLableTextSprite = Enumerable.Range(0, 2).Select(i => new GameObject("text" + i).AddComponent<UISprite>()).ToArray();
        prompt.advanceButtonTxtSprite = Enumerable.Range(0, 2).Select(i => new GameObject("button" + i).AddComponent<UISprite>()).ToArray();
        foreach (UISprite sprite in prompt.advanceLableTextSprite.Concat(prompt.advanceButtonTxtSprite)) sprite.gameObject.SetActive(false);
        prompt.ShowTxtLab((AdvanceTxtType)0, (AdvanceButtonType)0, null);
        Assert.True(prompt.advanceLableTextSprite[0].gameObject.activeSelf);
        Assert.True(prompt.advanceButtonTxtSprite[0].gameObject.activeSelf);
        prompt.ShowTxtLab((AdvanceTxtType)1, (AdvanceButtonType)0, null);
        Assert.Equal(new[] { false, true }, prompt.advanceLableTextSprite.Select(s => s.gameObject.activeSelf));
        Assert.True(prompt.advanceButtonTxtSprite[0].gameObject.activeSelf);
    }

    [Fact]
    public void BackOnEachScreenGoesWhereItsOnBackSays()
    {
        // Owned role 101 makes the selection button open UpgradeView, which is on top after five
        // frames.
        DataItemCenter.SetItemCount(101, 1);
        DataItemCenter.SetItemCount(104, 0);
        Equip(101, 960, 0);
        OpenSelect(1).onClickupdate();
        EngineHost.Frames(5);
        Assert.Equal("UpgradeView", UIManager.GetFirstView().name);
        // Back before the selection screen's hide tween has ended still returns to it.
        Back();
        EngineHost.Frames(40);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
        Assert.False(UIManager.CheckOpenView("UpgradeView"));

        // Role 104 is unowned, so Start opens the buy view. The first Back closes only that view
        // and sets clickType back to None. The second Back leaves selection for the menu after its
        // tween.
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

        // With progress 3, level 2 is clicked and 70 frames let its info open. Back returns to the
        // map with ClickType back to None. Back after OnClickPhysic also lands on the map.
        LevelView map = OpenLevelMap(3);
        map.OnClickLevel(2);
        EngineHost.Frames(70);
        Back();
        Assert.Equal("LevelView", UIManager.GetFirstView().name);
        Assert.Equal(LevelViewClickType.None, map.ClickType);
        map.OnClickPhysic();
        Back();
        Assert.Equal("LevelView", UIManager.GetFirstView().name);
        // Level 3 opens LevelInfoView. The first Back closes it, and the second leaves the map for
        // selection.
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
        // The role, board, pet and avatar keys get distinct values, so a write through the wrong
        // key would show up in the asserts below.
        Equip(100, 960, 1100);
        GameDataManager.setVal(G_DataType.PET_ID, 7);
        GameDataManager.setVal(G_DataType.AVATARTOUSE, 8);
        // The race upgrades its weapon under its own name; the selection screen reads it back.
        GameDataManager.setVal(G_DataType.FT_DATA_WEAPON, 1101);
        DataItemCenter.SetItemCount(1101, 1);
        // GetCurId(3) returns the weapon the race wrote, and selection shows its name. The
        // equipped role and board are read back under 自动使用角色 and SNOWBOARD_ID. The pet and avatar
        // keys keep their values, and SNOWBOARDTOUSE stays 0.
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
        // 5200 coins buy role 104 for 5000, leaving 200. An alert names the item. The next Start
        // goes to the map because the role is now owned.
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
        // Role 100 is at level 4 with 7 of item 1000, so the level-5 price reads 5. Paying leaves
        // 7 - 5 = 2 and hides the upgrade button. A second click changes nothing.
        DataItemCenter.SetItemLevel(100, 4);
        DataItemCenter.SetItemCount(1000, 7);
        UIManager.OpenView("UpgradeView", "SelectView").GetComponent<UpgradeView>().initPanel(1, 100);
        UpgradeView upgrade = View<UpgradeView>("UpgradeView");
        Assert.Equal("5", Program.Digits(upgrade.priceNum));
        upgrade.OnClickUpgrade();
        Assert.Equal(5, DataItemCenter.GetItemLevel(100));
        Assert.Equal(2, DataItemCenter.GetItemCount(1000));
        Assert.False(upgrade.upgradeButton.activeSelf);
        upgrade.OnClickUpgrade();
        Assert.Equal(5, DataItemCenter.GetItemLevel(100));
        Assert.Equal(2, DataItemCenter.GetItemCount(1000));
        // Puts role 100 back to level 1 at the end of the test.
        DataItemCenter.SetItemLevel(100, 1);
    }
}
