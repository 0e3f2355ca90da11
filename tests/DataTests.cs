/*
 * Exercises the game's data layer after a full start-up. DataCenter answers queries against the
 * config tables loaded at start. DataItemCenter keeps inventory, level progress and player
 * settings, and these survive a reload of PlayerPrefs. A server settings text overrides a set of
 * switches that otherwise fall back to defaults. Tests that change process-wide state, the current
 * culture or the server settings, put it back in a finally block so that other tests see the
 * defaults.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The data layer: config tables, push lookup, inventory, saved progress, server switches.</summary>
public class DataTests
{
    /// <summary>
    /// xUnit builds one instance per test, so TheGame.Start runs before every test, and the table
    /// queries below rely on the tables it loads.
    /// </summary>
    public DataTests()
    {
        TheGame.Start();
    }

    [Fact]
    public void TablesLoadAtStartAndAnswerQueries()
    {
        Assert.Equal("小伊", DataCenter.GetDataRole(100).name);
        // The level number selects among the role's per-level row ids, so for role 100, level 3
        // resolves to row id 13.
        Assert.Equal(13, DataCenter.GetDataRoleLevel(100, 3).id);
        Assert.Equal(DataCenter.GetDataSnowboard(960).level5Id, DataCenter.GetDataSnowboardLevel(960, 5).id);
        Assert.Equal(DataCenter.GetDataWeapon(1100).level2Id, DataCenter.GetDataWeaponLevel(1100, 2).id);
        Assert.Equal(1, DataCenter.GetDataLevel(1).levelId);
        // Passing a game type looks the level id up among the levels of that type, here 活动.
        Assert.Equal(LevelGameType.活动, DataCenter.GetDataLevel(1001, LevelGameType.活动).gameType);
        // A cup is found through the level that ends it, so level 5 is the endLevel of its cup.
        Assert.Equal(5, DataCenter.GetDataCupOfLevel(5).endLevel);
        Assert.Equal(2, DataCenter.GetDataCupLevel(2).id);
        Assert.NotEmpty(DataCenter.GetDataDropProp(1).normal);
        Assert.All(DataCenter.GetPropBuyLevelList(803), row => Assert.Equal(803, row.itemId));
        Assert.NotEmpty(DataCenter.GetGiftList(DataItemID.oilGift).getGiftItem);
        Assert.NotNull(DataCenter.GetItemWord(DataCenter.dataItemWordList[0].itemId));
        Assert.True(DataCenter.GetFragmentLevel(1000) > 0);
        DataPvpNpcInfoItem npc = DataCenter.GetPvpNpcInfoItem(0).GetNpcItem()[0];
        Assert.NotNull(DataCenter.GetPvpNpcEquipItem(npc.euqipId));
        Assert.NotNull(DataCenter.GetPvpNpcAttributeItem(npc.attributeId));
        // GetDataItemInt parses the data text of the row with that id, so it must equal int.Parse
        // of the first row's text.
        Assert.Equal(int.Parse(DataCenter.dataItemDataList[0].data), DataCenter.GetDataItemInt(DataCenter.dataItemDataList[0].id));
    }

    [Fact]
    public void OpponentSpeedsReadTheTablesDecimalPointOnADeviceWithADecimalComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German formatting uses a comma as its decimal separator, so a culture-sensitive
        // float.Parse would misread "1.2".
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // Row 2: "0_1.2,50_1,100_0.9"; a fresh row, as the speed list is read once per row.
            DataPvpNpcAttribute row = new DataPvpNpcAttribute { speedList = DataCenter.GetPvpNpcAttributeItem(2).speedList };
            // Entries are split on commas and fields on underscores. The first entry gives
            // speedTimes 1.2 and the third gives distanceFromPlayer 100.
            Assert.Equal(1.2f, row.GetSpeedList()[0].speedTimes);
            Assert.Equal(100f, row.GetSpeedList()[2].distanceFromPlayer);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void LookupsMissRatherThanGuess()
    {
        // A level outside 1 to 5 falls back to the first level row; an unknown equipment has none.
        Assert.Equal(DataCenter.GetDataRole(100).level1Id, DataCenter.GetDataRoleLevel(100, 9).id);
        // An unknown role yields null rather than a default row.
        Assert.Null(DataCenter.GetDataRoleLevel(99999, 1));
        // Only a level that ends a cup finds it.
        Assert.Null(DataCenter.GetDataCupOfLevel(3));
        // Unknown item ids give 0 and an empty list, not null.
        Assert.Equal(0, DataCenter.GetDataItemInt(99999));
        Assert.Empty(DataCenter.GetPropBuyLevelList(99999));
    }

    [Fact]
    public void PushRowsAreFoundBySiteAndTimesOrById()
    {
        // The 不检测 row of a level and site wins over its 首次 row.
        Assert.Equal(10, DataCenter.GetPush(0, DataPushGameSite.选人界面中, DataPushPlayTimesType.首次).id);
        // Level 2 has no 不检测 row at this site, so the times type chooses between row 20 and row
        // 30, and asking for 不检测 finds nothing.
        Assert.Equal(20, DataCenter.GetPush(2, DataPushGameSite.结算界面后胜利, DataPushPlayTimesType.首次).id);
        Assert.Equal(30, DataCenter.GetPush(2, DataPushGameSite.结算界面后胜利, DataPushPlayTimesType.再次).id);
        Assert.Null(DataCenter.GetPush(2, DataPushGameSite.结算界面后胜利, DataPushPlayTimesType.不检测));
        // Blank ids are numbered after the row before them.
        Assert.Equal(DataPushActionType.对话框显示小手, DataCenter.GetPush(2).actionType);
        Assert.Equal(DataPushActionType.结束, DataCenter.GetPush(3).actionType);
        // A row of site 空的 is found by its id only.
        Assert.Equal(DataPushActionType.新手教学, DataCenter.GetPush(100).actionType);
        Assert.Null(DataCenter.GetPush(1, DataPushGameSite.空的, DataPushPlayTimesType.不检测));
    }

    [Fact]
    public void InventoryAddsSetsUsesAndLevels()
    {
        // SetItemCount overwrites the count and AddItemCount adds to it: 50 + 30 = 80.
        DataItemCenter.SetItemCount(DataItemID.coin, 50);
        DataItemCenter.AddItemCount(DataItemID.coin, 30);
        Assert.Equal(80, DataItemCenter.GetItemCount(DataItemID.coin));
        // UseItem refuses to spend more than the stock, returns false and leaves 80. Spending
        // exactly the stock succeeds and leaves 0.
        Assert.False(DataItemCenter.UseItem(DataItemID.coin, 81));
        Assert.Equal(80, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.True(DataItemCenter.UseItem(DataItemID.coin, 80));
        Assert.Equal(0, DataItemCenter.GetItemCount(DataItemID.coin));

        // Levels follow the same set-then-add rule: 2 + 2 = 4.
        DataItemCenter.SetItemLevel(DataItemID.weapon_ChuiZi_1, 2);
        DataItemCenter.AddItemLevel(DataItemID.weapon_ChuiZi_1, 2);
        Assert.Equal(4, DataItemCenter.GetItemLevel(DataItemID.weapon_ChuiZi_1));
        Assert.True(DataItemCenter.CheckItemTag(DataItemID.weapon_ChuiZi_1, DataItemTag.weapon));
        Assert.False(DataItemCenter.CheckItemTag(DataItemID.weapon_ChuiZi_1, DataItemTag.avatar));
        Assert.Equal(0, DataItemCenter.GetItemCount(99999));
    }

    [Fact]
    public void ProgressIsReadBackFromTheSavedFile()
    {
        // Each setter writes to PlayerPrefs. PlayerPrefs.Load then rereads the saved file, so the
        // getters below show what was written out.
        DataItemCenter.SetLevelStar(3, 2);
        DataItemCenter.SetCupLevelState(4);
        DataItemCenter.SetFirstLevelView(6);
        DataItemCenter.SetRivalName("阿飞");
        DataItemCenter.SetRivalLevel(7);
        DataItemCenter.SetLastSystemTime("2026-12-14 10:00:00");
        DataItemCenter.SetPvPName("雪神");
        DataItemCenter.SetPvPHeadSprite("head3");
        DataItemCenter.SetGameVolume(0);
        PlayerPrefs.Load();
        Assert.Equal(2, DataItemCenter.GetLevelStar(3));
        Assert.True(DataItemCenter.GetCupLevelState(4));
        // Marking level 6 turns its first-view flag to false, while level 5, left untouched, keeps
        // true.
        Assert.False(DataItemCenter.GetFirstLevelView(6));
        Assert.True(DataItemCenter.GetFirstLevelView(5));
        // The saved values are returned over the arguments passed to these getters.
        Assert.Equal("阿飞", DataItemCenter.GetRivalName(""));
        Assert.Equal(7, DataItemCenter.GetRivalLevel(1));
        Assert.Equal("2026-12-14 10:00:00", DataItemCenter.GetLastSystemTime());
        Assert.Equal("雪神", DataItemCenter.GetPvPName());
        Assert.Equal("head3", DataItemCenter.GetPvPHeadSprite());
        Assert.Equal(0, DataItemCenter.GetGameVolume());
        // Volume is set back to 1 because the value stays in PlayerPrefs after this test.
        DataItemCenter.SetGameVolume(1);
    }

    [Fact]
    public void ServerSwitchesReadTheSettingsElseTheDefaults()
    {
        // An empty settings text gives the defaults: discount 1, trial weapon 1100, tab 70, and
        // the 结算界面后失败 push on.
        TheGame.Server("");
        Assert.Equal(1, DataItemCenter.GetSelectViewDiscount());
        Assert.Equal(1100, DataItemCenter.GetTrialWeaponId());
        Assert.Equal(70, DataItemCenter.GetAutoSelectTab());
        Assert.True(DataItemCenter.GetPushOpend(DataPushGameSite.结算界面后失败));
        // The text holds one key=value per line. The finally block resets it to empty.
        TheGame.Server("selectViewDiscount=0\npriceShow=0\ntrialWeaponId=1103\nautoSelectTab=2\nautoSelectPlayer=3\npushEndLose=0\n");
        try
        {
            Assert.Equal(0, DataItemCenter.GetSelectViewDiscount());
            Assert.Equal(0, DataItemCenter.GetPriceShow());
            Assert.Equal(1103, DataItemCenter.GetTrialWeaponId());
            // trialWeaponTime is absent from the text, so it keeps its default of 12.
            Assert.Equal(12, DataItemCenter.GetTrialWeaponTime());
            Assert.Equal(2, DataItemCenter.GetAutoSelectTab());
            Assert.Equal(3, DataItemCenter.GetAutoSelectPlayer());
            // pushEndLose=0 turns off the 结算界面后失败 push, while the 结算界面后胜利 push stays on.
            Assert.False(DataItemCenter.GetPushOpend(DataPushGameSite.结算界面后失败));
            Assert.True(DataItemCenter.GetPushOpend(DataPushGameSite.结算界面后胜利));
        }
        finally { TheGame.Server(""); }
    }

    [Fact]
    public void SensitiveWordsMatchWholeEntries()
    {
        // Words match only whole entries: "admin" matches, but "admin2", which merely contains it,
        // does not.
        Assert.True(DataController.instance.IsSensitiveWord("admin"));
        Assert.False(DataController.instance.IsSensitiveWord("admin2"));
        Assert.False(DataController.instance.IsSensitiveWord("雪神"));
    }
}
