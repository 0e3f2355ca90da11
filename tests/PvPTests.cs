/*
 * Walks the event entrance, PvP naming, lobby, matchmaking, race, result and points shop, and the
 * phone-credit event, checking views and item counts after each click. The helpers chain:
 * OpenEntrance goes through the selection screen, OpenLobby marks a name as set and goes through
 * the entrance, Match takes a coin ticket into matchmaking and starts it, and ToRace runs frames
 * until the race view is up. Many item ids are used as the code treats them: 816 and 817 are the
 * coin and diamond match tickets, 831 the points and 815 the banked credit.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Screens;

/// <summary>
/// The event entrance, PvP (name, lobby, matchmaking, race, result, points shop) and the phone-credit
/// event: each test starts on the menu with billing refusing and sets the items and prefs it needs.
/// </summary>
public class PvPTests
{
    public PvPTests()
    {
        // The player is equipped with role 100, board 960 and weapon 1100, each owned at level 1;
        // the matchmaking test relies on these for its fight value.
        Screens.Reset();
        Equip(100, 960, 1100);
        foreach (int id in new[] { 100, 960, 1100 })
        {
            DataItemCenter.SetItemCount(id, 1);
            DataItemCenter.SetItemLevel(id, 1);
        }
        // No VIP: it would add to the fight value.
        DataItemCenter.SetItemCount(803, 0);
    }

    /// <summary>The selection screen's activity button opens the event entrance.</summary>
    static ActiveEnterView OpenEntrance()
    {
        // Two frames run after the click before the entrance view is looked up.
        OpenSelect(1).OnClickLevelActivity();
        EngineHost.Frames(2);
        return View<ActiveEnterView>("ActiveEnterView");
    }

    [Fact]
    public void EntranceOpensThePhoneCreditEventOrPvPAndAFirstPvPVisitAsksForANameFirst()
    {
        // PvPIsShow 0 makes the first PvP visit go through the name screen.
        DataItemCenter.SetPvPIsShow(0);
        ActiveEnterView entrance = OpenEntrance();
        // The entrance's own panel hides while a child screen is open and shows again once that
        // screen returns.
        Assert.True(entrance.self.gameObject.activeSelf);

        entrance.OnClickShowPvPView();
        Assert.True(UIManager.CheckOpenView("SetPlayerNameAndSpriteView"));
        Assert.False(UIManager.CheckOpenView("PvPStartView"));
        Assert.False(entrance.self.gameObject.activeSelf);
        View<SetPlayerNameAndSpriteView>("SetPlayerNameAndSpriteView").OnClickReturn();
        EngineHost.Frame();
        Assert.True(entrance.self.gameObject.activeSelf);

        entrance.OnClickLevelInCupGame();
        EngineHost.Frame();
        Assert.True(UIManager.CheckOpenView("GetPhoneMoneyStartView"));
        Assert.False(entrance.self.gameObject.activeSelf);
        // The prize wheel closes at once and gives the screen its buttons back.
        View<GetPhoneMoneyStartView>("GetPhoneMoneyStartView").OnClick_ZhuanPan();
        View<GetPhoneMoneyStartView>("GetPhoneMoneyStartView").OnClickEnd();
        EngineHost.Frame();
        Assert.True(entrance.self.gameObject.activeSelf);

        // Once a name is set, PvP opens straight away; its back shows the entrance again.
        DataItemCenter.SetPvPIsShow(1);
        entrance.OnClickShowPvPView();
        EngineHost.Frame();
        Assert.True(UIManager.CheckOpenView("PvPStartView"));
        View<PvPStartView>("PvPStartView").OnClickReturn();
        EngineHost.Frame();
        Assert.True(entrance.self.gameObject.activeSelf);

        // Back closes the entrance and frees the selection screen that opened it.
        entrance.OnClickReturnBack();
        EngineHost.Frames(40);
        Assert.False(UIManager.CheckOpenView("ActiveEnterView"));
        // The selection screen's clickType goes back to None, so it takes clicks again.
        Assert.Equal(SelectViewClickType.None, View<SelectView>("SelectView").clickType);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NameScreenOffersTableNamesAndHeadsRefusesAnEmptyOrSensitiveNameAndSavesTheChoice()
    {
        DataItemCenter.SetPvPIsShow(0);
        OpenEntrance().OnClickShowPvPView();
        EngineHost.Frame();
        SetPlayerNameAndSpriteView name = View<SetPlayerNameAndSpriteView>("SetPlayerNameAndSpriteView");
        // The default name is one of the table's first-plus-second-name pairs.
        Assert.Contains(name.inputConten.value, DataCenter.dataNameList.Select(n => n.firstName + n.secondName));

        // The head picker locks the name screen until a head is chosen.
        name.OnClickChooseSprite();
        EngineHost.Frame();
        SetPlayerHeadSpriteView heads = View<SetPlayerHeadSpriteView>("SetPlayerHeadSpriteView");
        Assert.Equal(new[] { "pvphead1", "pvphead2", "pvphead3", "pvphead4" }, heads.headSpriteList.Select(h => h.headSprite.spriteName));
        Assert.False(name.inputBox.enabled);
        heads.headSpriteList[2].OnClickChooseHeadSprite();
        EngineHost.Frame();
        Assert.False(UIManager.CheckOpenView("SetPlayerHeadSpriteView"));
        Assert.Equal("pvphead3", name.headSprite.spriteName);
        Assert.True(name.inputBox.enabled);

        // An empty name and a sensitive name are both refused with alerts, and PvPIsShow stays 0.
        name.inputConten.value = "";
        name.OnClickSure();
        Assert.Equal(name.nameIsNullAd, Alert());
        name.inputConten.value = "傻瓜";
        name.OnClickSure();
        Assert.Equal("你输入的昵称不合法，请重新输入！", Alert());
        Assert.Equal(0, DataItemCenter.GetPvPIsShow(0));
        Assert.False(UIManager.CheckOpenView("PvPStartView"));

        name.inputConten.value = "雪地飞侠";
        name.OnClickSure();
        EngineHost.Frame();
        Assert.Equal("雪地飞侠", DataItemCenter.GetPvPName());
        Assert.Equal("pvphead3", DataItemCenter.GetPvPHeadSprite());
        Assert.Equal(1, DataItemCenter.GetPvPIsShow(0));
        // The heads left over are the rivals' heads.
        Assert.Equal("pvphead1_pvphead2_pvphead4", DataItemCenter.GetAllHeadSprite());
        Assert.False(UIManager.CheckOpenView("SetPlayerNameAndSpriteView"));
        Assert.True(UIManager.CheckOpenView("PvPStartView"));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>Opens the PvP lobby from the entrance as a player who has set a name.</summary>
    static PvPStartView OpenLobby()
    {
        // PvPIsShow 1 with a name and head set makes the entrance open the lobby directly.
        DataItemCenter.SetPvPIsShow(1);
        DataItemCenter.SetPvPName("雪地飞侠");
        DataItemCenter.SetPvPHeadSprite("pvphead3");
        DataItemCenter.SetAllHeadSprite("pvphead1_pvphead2_pvphead4");
        OpenEntrance().OnClickShowPvPView();
        EngineHost.Frame();
        return View<PvPStartView>("PvPStartView");
    }

    [Fact]
    public void LobbyKeepsTheDaysRankingAndACoinMatchNeedsATicketBoughtWithCoins()
    {
        DataItemCenter.SetLastPvPDate("");
        DataItemCenter.SetEveryDayPvPReward(1500);
        DataItemCenter.SetItemCount(816, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 400);
        PvPStartView lobby = OpenLobby();
        // A new day: yesterday's diamonds (1500) are the player's score among five drawn rivals.
        Assert.Equal(1500, DataItemCenter.GetLastDayPvPReward());
        Assert.Equal("今日获得0钻石", lobby.everyDayGetDiamondLable.text);
        string[] names = lobby.nameLableList.Select(l => l.text).ToArray();
        // Scores are read through Program.Digits and must already be in descending numeric order;
        // the saved ranking has five comma-separated entries.
        string[] scores = lobby.diamondLableList.Select(Program.Digits).ToArray();
        Assert.Contains("雪地飞侠", names);
        Assert.Equal("1500", scores[System.Array.IndexOf(names, "雪地飞侠")]);
        Assert.Equal(scores.OrderByDescending(int.Parse), scores);
        Assert.Equal(5, DataItemCenter.GetLastDayPvPRanking().Split(',').Length);

        // The same day shows the same ranking.
        lobby.OnClickReturn();
        View<ActiveEnterView>("ActiveEnterView").OnClickShowPvPView();
        EngineHost.Frame();
        lobby = View<PvPStartView>("PvPStartView");
        Assert.Equal(names, lobby.nameLableList.Select(l => l.text));
        Assert.Equal(scores, lobby.diamondLableList.Select(Program.Digits));

        // No ticket: the ticket (500 coins) is bought first; 400 coins are not enough.
        lobby.OnClickEnterCoinGame();
        EngineHost.Frame();
        Assert.True(UIManager.CheckOpenView("PvPStartView"));
        Assert.Equal(400, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal(0, DataItemCenter.GetItemCount(816));
        DataItemCenter.SetItemCount(DataItemID.coin, 600);
        lobby.OnClickEnterCoinGame();
        EngineHost.Frame();
        Assert.Equal(100, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal(1, DataItemCenter.GetItemCount(816));
        Assert.Equal(0, UILocalData.gameType);
        Assert.False(UIManager.CheckOpenView("PvPStartView"));
        Assert.True(UIManager.CheckOpenView("PvPChooseNpcView"));
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>From the lobby with a coin ticket into matchmaking, started.</summary>
    static PvPChooseNpcView Match()
    {
        // One coin ticket is given, so entering the coin game skips the purchase.
        DataItemCenter.SetItemCount(816, 1);
        OpenLobby().OnClickEnterCoinGame();
        EngineHost.Frame();
        PvPChooseNpcView match = View<PvPChooseNpcView>("PvPChooseNpcView");
        match.OnClickStart();
        return match;
    }

    /// <summary>Runs frames until the PvP race screen is up.</summary>
    static void ToRace()
    {
        // Frames run until the game scene is loaded and GameView is open, for at most 400 frames,
        // then one more frame.
        for (int i = 0; i < 400 && (Application.loadedLevelName != Loader.GameScene || UIManager.FindOpenView("GameView") == null); i++)
            EngineHost.Frame();
        EngineHost.Frame();
    }

    [Fact]
    public void MatchmakingPicksOpponentsByFightValueRevealsThemAndRacesThemAsGhosts()
    {
        PvPChooseNpcView match = Match();
        // Board, role and weapon at level 1: 160 + 150 + 120.
        Assert.Equal(430, match.playerFightValue);
        Assert.False(match.gameStartButton.activeSelf);
        // After 155 frames matchmaking has connected, the ticket has been used (816 is 0) and
        // three opponents are drawn.
        EngineHost.Frames(30 * 5 + 5);
        Assert.True(match.connectedSucceedObj.activeSelf);
        Assert.Equal("430", Program.Digits(match.player.fightValueNum));
        Assert.Equal("雪地飞侠", match.player.playerNameLable.text);
        Assert.Equal(0, DataItemCenter.GetItemCount(816));
        Assert.Equal(3, UILocalData.pvpNpcList.Count);
        // The board's top speed (30) is in the first speed band: weaker and like opponents come
        // from its rows (equipment 1 or 2, attributes 1), a stronger one from the next band's.
        for (int i = 0; i < 3; i++)
        {
            PvPNpcAttVO npc = UILocalData.pvpNpcList[i];
            PvPChooseNpcViewItem slot = match.npc[i];
            Assert.Equal(slot.playerNameLable.text, npc.name);
            Assert.Contains(npc.name, DataCenter.dataNameList.SelectMany(a => DataCenter.dataNameList.Select(b => a.firstName + b.secondName)));
            Assert.Contains(npc.headIconSpriteName, new[] { "pvphead1", "pvphead2", "pvphead4" });
            Assert.Equal("role" + npc.roleId, slot.itemsSprite[0].spriteName);
            // npcLevelOrder gives each slot's tier: 0 weaker, 1 like, 2 stronger. Tier 2 draws
            // roles 104 or 103 with top speed 45; the others draw 100 or 104 with 35.
            int tier = match.npcLevelOrder[i];
            Assert.Contains(npc.roleId, tier == 2 ? new[] { 104, 103 } : new[] { 100, 104 });
            Assert.Equal(tier == 2 ? 45 : 35, npc.speedMax);
            // Fight values shown: weaker 430 - 500 - up to 550, like 430 +- 550, stronger 430 + 500 + up to 550.
            Assert.InRange(slot.fightValue, new[] { -620, -120, 930 }[tier], new[] { -70, 980, 1480 }[tier]);
        }

        ToRace();
        Assert.Equal(LevelGameType.Pvp, PortMgr.portGame.LevelGetLevelGameType());
        // PvP races run on level 1002; each ghost takes its opponent's role, board and life.
        Assert.Equal(1002, LevelMgr.instance.currLevelVO.levelId);
        GameView view = GameView.instance;
        Assert.True(view.pvpRankName.activeSelf);
        Assert.Equal("雪地飞侠", view.pvpPlayerNameLable.text);
        Assert.Equal(3, GhostManager.Instance.GetGhostCount());
        for (int i = 0; i < 3; i++)
        {
            PvPNpcAttVO npc = UILocalData.pvpNpcList[i];
            GhostAvatar ghost = GhostManager.Instance.GetAvatar(i);
            Assert.Equal(npc.name, view.pvpNpcName[i].text);
            Assert.Equal(npc.roleId, ghost.dataRoleVO.id);
            Assert.Equal("Board" + npc.snowboardId, ghost.avatarSnowboardTransform.name);
            Assert.Equal(npc.maxLife, ghost.attributes.lifeMax);
        }
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AMatchRestartedAfterACancelShowsTheLevelOfANewlyEquippedWeapon()
    {
        // Matched with no weapon, the weapon slot hides its level.
        Equip(100, 960, 0);
        PvPChooseNpcView match = Match();
        EngineHost.Frames(30 * 5 + 5);
        UISprite weaponLevel = match.player.itemsLevelSprite[2];
        Assert.False(weaponLevel.gameObject.activeSelf);
        // Cancel and restart redo the match with the new equipment, so the weapon level now shows
        // as pvp_level1.
        match.OnClickCancel();
        Equip(100, 960, 1100);
        match.OnClickStart();
        EngineHost.Frames(30 * 5 + 5);
        Assert.True(weaponLevel.gameObject.activeSelf);
        Assert.Equal("pvp_level1", weaponLevel.spriteName);
    }

    [Fact]
    public void ResultPaysCoinsAndPointsByRankAndOffersTheWinnersGear()
    {
        // Racing with no weapon, as a new player does.
        Equip(100, 960, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 0);
        DataItemCenter.SetItemCount(831, 0);
        DataItemCenter.SetItemCount(104, 0);
        Match();
        ToRace();
        TheGame.Go();
        // The first opponent gets ahead and wins; the player comes second.
        GhostAvatar winner = GhostManager.Instance.GetAvatar(0);
        // The first ghost is put 40 units ahead of the player and its road position reset, so it
        // finishes first and the player second.
        winner.trans.position = CharHelper.GetAvatar().trans.position + new Vector3(0, 0, 40);
        winner.RestRoadSite(0);
        EngineHost.Frames(40);
        // Placing ItemRoadEnd ends the race; the end screen is read 130 frames later.
        Program.Place("ItemRoadEnd", 10, 0);
        EngineHost.Frames(130);
        PvPEndView end = View<PvPEndView>("PvPEndView");
        // Second place pays 600 coins and 20 points, from 0 each.
        Assert.Equal(600, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.Equal(20, DataItemCenter.GetItemCount(831));
        Assert.Equal("雪地飞侠", end.items[1].nameLable.text);
        // Only role and board sprites are active for the player, since no weapon was equipped.
        Assert.Equal(new[] { "role100", "board960" }, end.items[1].itemSpriteList.Where(i => i.gameObject.activeSelf).Select(i => i.spriteName));
        Assert.Equal(UILocalData.pvpNpcList[0].name, end.items[0].nameLable.text);
        Assert.True(end.wantToBuyButton.activeSelf);

        // The winner's role (104) is not owned: "want to buy" offers it.
        Assert.Equal(104, UILocalData.pvpNpcList[0].roleId);
        // The winner's role 104 is not owned, so want-to-buy opens a push panel priced at 5000
        // coins.
        end.OnClickBuyWantToBuy();
        PushPanel push = View<PushPanel>("PushPanel");
        Assert.Equal(end.pushTitle, push.titleLable[0].text);
        Assert.Equal("购买需要5000金币", push.pushBuyLable.text);
        push.OnClickReturn();
        EngineHost.Frames(2);

        end.OnClickContinue();
        EngineHost.Frames(60);
        Assert.Equal(Loader.MenuScene, Application.loadedLevelName);
        Assert.True(UIManager.CheckOpenView("MenuView"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ACancelledMatchKeepsItsTicketAndADiamondMatchPaysDiamondsCountedInTheDaysTotal()
    {
        DataItemCenter.SetLastPvPDate("");
        DataItemCenter.SetItemCount(817, 0);
        DataItemCenter.SetItemCount(DataItemID.diamond, 60);
        // The diamond ticket costs 50: 60 - 50 = 10; gameType 1 marks a diamond match.
        OpenLobby().OnClickEnterDiamondGame();
        EngineHost.Frame();
        Assert.Equal(10, DataItemCenter.GetItemCount(DataItemID.diamond));
        Assert.Equal(1, UILocalData.gameType);
        PvPChooseNpcView match = View<PvPChooseNpcView>("PvPChooseNpcView");
        match.OnClickStart();
        EngineHost.Frames(60);
        // Cancelling after 60 frames returns to the menu scene within 300 frames and keeps the
        // ticket (817 is 1).
        match.OnClickCancel();
        EngineHost.Frames(30 * 10);
        Assert.Equal(Loader.MenuScene, Application.loadedLevelName);
        Assert.Equal(1, DataItemCenter.GetItemCount(817));
        Assert.True(match.gameStartButton.activeSelf);
        Assert.Equal(match.notGameWord, match.npc[0].notObjLable.text);

        // The restarted match consumes the kept ticket, so no diamonds are spent again.
        match.OnClickStart();
        ToRace();
        Assert.Equal(0, DataItemCenter.GetItemCount(817));
        TheGame.Go();
        EngineHost.Frames(30);
        Program.Place("ItemRoadEnd", 10, 0);
        EngineHost.Frames(130);
        // The race pays 50 diamonds (10 + 50 = 60), which also become the day's total and appear
        // in the lobby label.
        Assert.Equal(60, DataItemCenter.GetItemCount(DataItemID.diamond));
        Assert.Equal(50, DataItemCenter.GetEveryDayPvPReward());
        View<PvPEndView>("PvPEndView").OnClickContinue();
        EngineHost.Frames(60);
        Assert.Equal("今日获得50钻石", OpenLobby().everyDayGetDiamondLable.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PointsLotteryCosts288AndGrantsItsDrawAndExchangeBuysAnItemOnce()
    {
        DataItemCenter.SetItemCount(831, 300);
        // isFirstIntegralLottery starts at -1 and after the draw holds the index of the prize
        // drawn.
        UILocalData.isFirstIntegralLottery = -1;
        OpenLobby().OnClickPvPShop();
        EngineHost.Frame();
        PvPShopView shop = View<PvPShopView>("PvPShopView");
        Assert.Equal("300", Program.Digits(shop.integralNum));

        // Counts are taken in the order of the shop's items, so before[drawn] is the count of the
        // prize's item.
        int[] before = shop.data.GetItems().Select(i => DataItemCenter.GetItemCount(i.itemId)).ToArray();
        shop.OnClickLottery();
        int drawn = UILocalData.isFirstIntegralLottery;
        DataIntegralLotteryItem prize = shop.data.GetItems()[drawn];
        Assert.Equal(before[drawn] + prize.count, DataItemCenter.GetItemCount(prize.itemId));
        // A draw costs 288 points: 300 - 288 = 12, and 12 is too few for a second draw, which
        // changes nothing.
        Assert.Equal(12, DataItemCenter.GetItemCount(831));
        PvPRewardView reward = View<PvPRewardView>("PvPRewardView");
        Assert.Equal("×" + prize.count, reward.rewardCountLable.text);
        Assert.Equal(prize.spriteName, reward.rewardSprite.spriteName);
        reward.OnClickSure();
        // Closing the reward view makes the shop's buttons clickable again.
        Assert.True(shop.isButtonCanClick);
        shop.OnClickLottery();
        Assert.Equal(shop.notEnoughIntegral, Alert());
        Assert.Equal(12, DataItemCenter.GetItemCount(831));

        // Exchange: board 966 for 2000 points, once.
        DataItemCenter.SetItemCount(966, 0);
        DataItemCenter.SetItemCount(831, 2500);
        shop.OnClickReturn();
        View<PvPStartView>("PvPStartView").OnClickPvPShop();
        EngineHost.Frame();
        shop = View<PvPShopView>("PvPShopView");
        PvPShopViewItem board = shop.items.Single(i => i.itemId == 966);
        Assert.True(board.buttonCollider.enabled);
        Assert.Equal("2000", board.integralLable.text);
        board.OnClickExchangeItem();
        Assert.Equal(1, DataItemCenter.GetItemCount(966));
        Assert.Equal(500, DataItemCenter.GetItemCount(831));
        Assert.Equal("恭喜获得" + DataItemCenter.GetItem(966).name + "×1", Alert());
        Assert.False(board.buttonCollider.enabled);
        Assert.True(board.buttonInfomationForbidden.activeSelf);
        PvPShopViewItem role = shop.items.Single(i => i.itemId == 102);
        // 500 points are not enough for role 102, so the exchange is refused and the points stay
        // 500.
        role.OnClickExchangeItem();
        Assert.Equal(role.intergralIsNotEnough, Alert());
        Assert.Equal(500, DataItemCenter.GetItemCount(831));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void PhoneCreditEventRunsItsLevelRefusesAPaidContinueBanksTheCreditAndEndsOnItsScreen()
    {
        // Entering the event sets the 7 credits set here back to 0.
        DataItemCenter.SetItemCount(815, 7);
        OpenEntrance().OnClickLevelInCupGame();
        EngineHost.Frame();
        // The event starts from no banked credit.
        Assert.Equal(0, DataItemCenter.GetItemCount(815));
        View<GetPhoneMoneyStartView>("GetPhoneMoneyStartView").OnClickLevelInPhoneMoneyGame();
        ToRace();
        Assert.Equal(LevelGameType.活动, PortMgr.portGame.LevelGetLevelGameType());
        Assert.Equal(1001, LevelMgr.instance.currLevelVO.levelId);
        // The event runs on level 1001 with activity type 1 and shows the energy bar.
        Assert.Equal(1, GameDataManager.getVali(G_DataType.ACTIVITY_TYPE));
        Assert.True(GameView.instance.energy.activeSelf);
        TheGame.Go();
        EngineHost.Frames(5);
        AvatarFlags flags = CharHelper.GetAvatarFlags();
        int credit = flags.phoneCost;
        // Picking up a phonecost item adds 4 to the credit, which the label then shows.
        Program.Place("phonecost", 5, 0);
        EngineHost.Frames(10);
        Assert.Equal(credit + 4, flags.phoneCost);
        Assert.Equal("话费：" + flags.phoneCost + "元", GameView.instance.HuaFeiLable.text);
        Assert.True(GameView.instance.HuaFeiObj.activeSelf);

        // Out of energy: continuing is a paid charge, which billing refuses.
        flags.energy = 0;
        EngineHost.Frames(2);
        GetPhoneMoneyActionAdvanceView advance = View<GetPhoneMoneyActionAdvanceView>("GetPhoneMoneyActionAdvanceView");
        Assert.Equal(flags.phoneCost.ToString(), advance.totalMoneyLable.text);
        Assert.Equal("2", advance.surplusTimesLable.text);
        Assert.True(PauseManager.Pause);
        // While billing refuses, confirming leaves the screen open and energy at 0; with
        // PaySucceeds set, energy refills to the maximum. PaySucceeds is reset right after so that
        // it does not carry over.
        advance.OnClickGoOnGame();
        Answer(true);
        EngineHost.Frames(2);
        Assert.True(UIManager.CheckOpenView("GetPhoneMoneyActionAdvanceView"));
        Assert.Equal(0f, flags.energy);
        // A paid continue refills the energy.
        PaymentManager.instance.PaySucceeds = true;
        advance.OnClickGoOnGame();
        Answer(true);
        PaymentManager.instance.PaySucceeds = false;
        Assert.Equal(CharHelper.GetAvatar().attributes.energyMax, flags.energy);

        // Ending banks the credit and shows the event's end screen.
        flags.energy = 0;
        EngineHost.Frames(2);
        // Ending the game banks the credit as item 815 and, after 180 frames, shows the end
        // screen.
        View<GetPhoneMoneyActionAdvanceView>("GetPhoneMoneyActionAdvanceView").OnClickEndGame();
        EngineHost.Frames(180);
        Assert.Equal(flags.phoneCost, DataItemCenter.GetItemCount(815));
        GetPhoneMoneyEndView end = View<GetPhoneMoneyEndView>("GetPhoneMoneyEndView");
        Assert.Equal("本次获得话费" + flags.phoneCost + "元", end.phoneMoneyLable.text);
        Assert.True(end.phoneMoneyObj.activeSelf);

        // The upgrade suggestion is the level-1 board; closing it returns to the end screen.
        end.OnClickUpLevel();
        EngineHost.Frame();
        Assert.False(end.selfTrans.gameObject.activeSelf);
        OneKeyView oneKey = View<OneKeyView>("OneKeyView");
        Assert.Equal(DataItemCenter.GetItem(960).name, oneKey.itemName.text);
        oneKey.OnClickClose();
        EngineHost.Frame();
        Assert.True(end.selfTrans.gameObject.activeSelf);
        end.OnClick_ZhuanPan();
        end.OnClickEnd();
        EngineHost.Frames(60);
        Assert.True(UIManager.CheckOpenView("MenuView"));
        Assert.Empty(EngineHost.Errors);
    }
}
