/*
 * Exercises the paying screens from their click handlers: shop packs, VIP, the two lottery draws,
 * gift packs, the fragment crafting machine, new-fragment marks and upsell pushes. Every
 * real-money price opens SecondSurePanel and is decided by Answer. The constructor makes
 * PaymentManager refuse, so a confirmed charge grants nothing unless Paid turns success on for
 * that one purchase. Coin, diamond and fragment prices are checked by seeding counts, clicking,
 * and comparing counts and open views afterwards. Engine frames run wherever a view needs them to
 * open, spin or close.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Screens;

/// <summary>Shop, VIP, lottery, gifts, fragments, crafting, upsell pushes and the charge confirmation.</summary>
public class ShopTests
{
    /// <summary>
    /// Runs before each test. It returns to the menu and makes payment refuse, but unlike
    /// Screens.Reset it leaves the selection and trial flags alone.
    /// </summary>
    public ShopTests()
    {
        TheGame.Menu();
        PaymentManager.instance.PaySucceeds = false;
    }


    static int Count(int itemId)
    {
        return DataItemCenter.GetItemCount(itemId);
    }

    /// <summary>Pays with billing answering success, as only a test may.</summary>
    static void Paid(Action buy)
    {
        // The finally restores refusal even when buy or the answer throws, so a failed assert
        // cannot leave later purchases succeeding. buy must open a confirmation, because Answer
        // fails without one.
        PaymentManager.instance.PaySucceeds = true;
        try
        {
            buy();
            Answer(true);
        }
        finally { PaymentManager.instance.PaySucceeds = false; }
    }

    static SynthesisMachineView OpenMachine(params int[] fragmentCounts)
    {
        // Fragment counts are given in this order, and any not given is set to 0. For example,
        // OpenMachine(1, 1, 1) leaves 1031 and 1032 at 0. The machine opens over a LevelView and
        // runs one frame before its instance is used.
        int[] recipe = { 1028, 1029, 1030, 1031, 1032 };
        for (int i = 0; i < recipe.Length; i++) DataItemCenter.SetItemCount(recipe[i], i < fragmentCounts.Length ? fragmentCounts[i] : 0);
        UIManager.OpenView("LevelView", "None");
        UIManager.OpenView("SynthesisMachineView", "LevelView");
        EngineHost.Frame();
        return SynthesisMachineView.instance;
    }

    [Fact]
    public void ShopPacksAreRefusedAndReturnFreesTheScreenThatOpenedIt()
    {
        DataItemCenter.SetItemCount(2, 0);
        // The SDK's charge items 13 to 18, whose money the shop's pack labels show.
        TheGame.Server("chargeMoney13=4\nchargeMoney14=10\nchargeMoney15=2\nchargeMoney16=6\nchargeMoney17=15\nchargeMoney18=30\n");
        // Opening the shop from PvPStartView locks that screen's buttons until the shop returns.
        // The server answer is cleared after the shop's first frame.
        UIManager.OpenView("PvPStartView", "None");
        PvPStartView.instance.OnClickOpenShop();
        EngineHost.Frame();
        TheGame.Server("");
        Assert.False(PvPStartView.instance.isButtonCanClick);
        ShopView shop = View<ShopView>("ShopView");
        // A pack with no price row is refused and leaves the shop free for the next one.
        shop.BuyCoin(2000);
        // Each pack is paired with its label. The confirmation text must embed that label's money
        // exactly. With payment refused, none of the six adds to item 2.
        UILabel[] labels = { shop.buyCoin5000Lable, shop.buyCoin20000Lable, shop.diamond20Lable, shop.diamond70Lable, shop.diamond180Lable, shop.diamond600Lable };
        int[] packs = { 5000, 20000, 20, 70, 180, 600 };
        for (int i = 0; i < packs.Length; i++)
        {
            if (i < 2) shop.BuyCoin(packs[i]); else shop.BuyDiamond(packs[i]);
            Assert.Equal("本次购买需要支付" + labels[i].text + "，是否确认？", View<SecondSurePanel>("SecondSurePanel").informationLab.text);
            Answer(true);
        }
        Assert.Equal(0, Count(2));

        // Return unlocks the PvPStartView buttons once the close frames have run.
        shop.OnClickReturn();
        EngineHost.Frames(40);
        Assert.False(UIManager.CheckOpenView("ShopView"));
        Assert.True(PvPStartView.instance.isButtonCanClick);

        // Reopened, the shop leads to the physical pack view with its buy button shown.
        PvPStartView.instance.OnClickOpenShop();
        EngineHost.Frame();
        View<ShopView>("ShopView").OnClickPhysical();
        Assert.True(View<PhysicPackageView>(PhysicPackageView.PhysicalView).physicButton.activeSelf);

        // From the selection screen's shop, with no level map open, Close gives the selection back.
        TheGame.Menu();
        View<MenuView>("MenuView").OnStartClick();
        EngineHost.Frames(40);
        // The shop is opened from selection this time, then the physical pack view, then its
        // Close. After the tweens, selection is on top again.
        View<SelectView>("SelectView").OnClickOpenShop();
        EngineHost.Frame();
        View<ShopView>("ShopView").OnClickPhysical();
        EngineHost.Frames(40);
        View<PhysicPackageView>(PhysicPackageView.PhysicalView).OnClickClose();
        EngineHost.Frames(40);
        Assert.Equal("SelectView", UIManager.GetFirstView().name);
    }

    [Fact]
    public void ChargeAsksOkOrCancelAndPassesTheAnswerOn()
    {
        // PaySucceeds stays on for the whole test, so the answer alone decides the grant. Cancel
        // grants nothing, and OK adds the 5000 coins to item 2. Only the first pair of buttons may
        // show.
        DataItemCenter.SetItemCount(2, 0);
        ShopView shop = UIManager.OpenView("ShopView", "MenuView").GetComponent<ShopView>();
        PaymentManager.instance.PaySucceeds = true;
        try
        {
            shop.BuyCoin(5000);
            SecondSurePanel panel = View<SecondSurePanel>("SecondSurePanel");
            Assert.Equal("提  示", panel.titleLab.text);
            Assert.Contains("4元", panel.informationLab.text);
            Assert.True(panel.sure1Button.activeSelf && panel.cancel1Button.activeSelf);
            Assert.False(panel.sure2Button.activeSelf || panel.sure3Button.activeSelf);
            Answer(false);
            Assert.Equal(0, Count(2));

            shop.BuyCoin(5000);
            Answer(true);
            Assert.Equal(5000, Count(2));
        }
        finally { PaymentManager.instance.PaySucceeds = false; }
    }

    [Fact]
    public void VipShowsTheNextLevelWithTodaysGiftsAndItsPurchaseIsRefused()
    {
        // Item 803 at 0 shows the non-VIP state. The test reads today's gifts by DateTime.Now.Day,
        // the same way the view does, so the labels can be compared one to one.
        DataItemCenter.SetItemCount(803, 0);
        View<MenuView>("MenuView").VipButton();
        EngineHost.Frame();
        VipView vip = View<VipView>("VipView");
        DataDailyGiftItem[] gifts = DataCenter.GetDailyGiftList(DateTime.Now.Day).everyDayGetItemV1;
        Assert.Equal("vip-huang-jin", vip.m_VIP.spriteName);
        Assert.Equal(vip.v1Text[1], vip.viewItemObj.vipLables[1].text);
        Assert.Equal("×" + gifts[1].count, vip.viewItemObj.vipGainLable[1].text);

        // The refused charge leaves 803 at 0. Close returns to the menu after the tween.
        vip.chargeForVIP();
        Answer(true);
        Assert.Equal(0, Count(803));

        vip.OnClickClose();
        EngineHost.Frames(40);
        Assert.False(UIManager.CheckOpenView("VipView"));
        Assert.True(UIManager.CheckOpenView("MenuView"));
    }

    [Fact]
    public void ABoughtVipLevelGrantsTodaysGiftsOfThatLevelAndItsRewardItemOnce()
    {
        DataItemCenter.SetItemCount(803, 0);
        DataItemCenter.SetItemCount(1109, 0);
        VipView vip = UIManager.OpenView("VipView", "MenuView").GetComponent<VipView>();
        EngineHost.Frame();
        DataDailyGiftItem[] gifts = DataCenter.GetDailyGiftList(DateTime.Now.Day).everyDayGetItemV1;
        // Each gift item's count is taken before the purchase, so the grant is checked as an
        // increase whatever the item already held.
        int[] before = gifts.Select(g => Count(g.itemId)).ToArray();

        // The paid purchase sets 803 to 1, adds each of today's gifts once and item 1109 once, and
        // changes the VIP sprite.
        Paid(vip.chargeForVIP);
        Assert.Equal(1, Count(803));
        for (int i = 0; i < gifts.Length; i++)
            Assert.Equal(before[i] + gifts[i].count, Count(gifts[i].itemId));
        Assert.Equal(1, Count(1109));
        Assert.Equal("baijin", vip.m_VIP.spriteName);

        // Resetting 803 and setting it again directly does not grant 1109 a second time; the
        // reward comes with the purchase, not with the count.
        DataItemCenter.SetItemCount(803, 0);
        DataItemCenter.SetItemCount(803, 1);
        Assert.Equal(1, Count(1109));
    }

    [Fact]
    public void LotteryDrawsArePaidFromItemsAndGrantRewardsFromTheConfiguredRanges()
    {
        DataItemCenter.SetItemCount(803, 0);
        DataItemCenter.SetItemCount(2, 2000);
        DataItemCenter.SetItemCount(1, 0);
        // The normal draw takes all 2000 of item 2 here. It yields a single reward of item 1,
        // between 5 and 20 inclusive, which is added to the count.
        PlayerPrefs.SetInt("NormalLotteryIndex", 1);
        View<MenuView>("MenuView").OnLotteryClick();
        EngineHost.Frame();
        LotteryView lottery = LotteryView.instance;

        lottery.OnNormalClick();
        Assert.Equal(0, Count(2));
        LotteryRewardView reward = View<LotteryRewardView>("LotteryRewardView");
        ItemUI drawn = Assert.Single(reward.rewardItems);
        Assert.Equal(1, drawn.itemId);
        Assert.InRange(drawn.count, 5, 20);
        Assert.Equal(drawn.count, Count(1));
        // The icon is the item's sprite in an atlas the lottery item knows.
        LotteryItem shown = reward.GetComponentInChildren<LotteryItem>();
        Assert.Equal(DataItemCenter.GetItem(1).spriteName, shown.itemSprite.spriteName);
        Assert.Same(shown.menuCommonAtlas, shown.itemSprite.atlas);

        // After 20 frames, Retry closes the reward view without granting again.
        EngineHost.Frames(20);
        reward.Retry();
        Assert.False(UIManager.CheckOpenView("LotteryRewardView"));
        Assert.Equal(drawn.count, Count(1));

        // 140 of item 1 pay for the super draw of ten rewards, each carrying its item's sprite.
        // Each config entry is read as id_min_max with max excluded. For example, an entry written
        // 2_10_51 would allow counts 10 to 50.
        DataItemCenter.SetItemCount(1, 140);
        lottery.OnSuperClick();
        reward = View<LotteryRewardView>("LotteryRewardView");
        Assert.Equal(10, reward.rewardItems.Count);
        Assert.All(reward.rewardItems, r => Assert.Equal(DataItemCenter.GetItem(r.itemId).spriteName, r.spriteName));
        string[] ranges = BackBomUIInterface.instance.lotterySuperConfig[0].Content.Split(',');
        foreach (ItemUI item in reward.rewardItems)
        {
            string[] range = ranges.Select(r => r.Split('_')).First(r => int.Parse(r[0]) == item.itemId);
            Assert.InRange(item.count, int.Parse(range[1]), int.Parse(range[2]) - 1);
        }
        // Item 1 was spent down to 0, so its count ends at the sum of the item-1 rewards.
        Assert.Equal(reward.rewardItems.Where(r => r.itemId == 1).Sum(r => r.count), Count(1));

        // Closing the reward view and then the lottery leaves the menu open.
        reward.OnClose();
        lottery.OnClose();
        Assert.True(UIManager.CheckOpenView("MenuView"));
        Assert.False(UIManager.CheckOpenView("LotteryView"));
    }

    [Fact]
    public void SuperDrawIsFreeForAVipOnlyOnceItsTimerHasRunOut()
    {
        DataItemCenter.SetItemCount(803, 1);
        DataItemCenter.SetItemCount(1, 0);
        // A VIP whose free time is two days old sees the free sprite. The free draw grants ten
        // rewards, restarts the timer and switches to the normal sprite. The pattern accepts the
        // countdown just below or at one full day.
        DataItemCenter.SetVipFreeTime(DateTime.Now.AddDays(-2).ToString());
        LotteryView lottery = UIManager.OpenView("LotteryView", "MenuView").GetComponent<LotteryView>();
        lottery.SetFromPanel("None");
        EngineHost.Frame();
        Assert.Equal(lottery.superFreeSpriteName, lottery.superButtonSprite.spriteName);

        lottery.OnSuperClick();
        Assert.Equal(10, View<LotteryRewardView>("LotteryRewardView").rewardItems.Count);
        EngineHost.Frame();
        Assert.Equal(lottery.superNormalSpriteName, lottery.superButtonSprite.spriteName);
        Assert.Matches("^剩余:(0天23小时59分|1天0小时0分0秒)", lottery.timeLable.text);

        // With the timer running and no item 1 to pay with, the super draw opens no reward view.
        View<LotteryRewardView>("LotteryRewardView").OnClose();
        DataItemCenter.SetItemCount(1, 0);
        lottery.OnSuperClick();
        Assert.False(UIManager.CheckOpenView("LotteryRewardView"));
    }

    [Fact]
    public void SuperDrawIsNotShownFreeToAVipWithNoFreeTimeRecorded()
    {
        DataItemCenter.SetItemCount(803, 1);
        DataItemCenter.SetVipFreeTime("");
        LotteryView lottery = UIManager.OpenView("LotteryView", "MenuView").GetComponent<LotteryView>();
        // Two frames let the lottery set its button and label before the check.
        EngineHost.Frames(2);
        Assert.Equal(lottery.superNormalSpriteName, lottery.superButtonSprite.spriteName);
        Assert.False(lottery.timeLable.gameObject.activeSelf);
    }

    [Fact]
    public void GiftViewOffersTheFreePackUntilOneIsTakenThenThePaidOneAndBillingRefusesBoth()
    {
        // With the freeGift flag at 0, the 1-yuan pack shows with a count of 1. Confirming with
        // payment refused keeps the flag at 0, grants no 820, and leaves the view open.
        DataItemCenter.SetFirstBuy("freeGift", 0);
        DataItemCenter.SetItemCount(820, 0);
        UIManager.OpenView("GiftView", "OilView");
        GiftView.instance.InitDataSprite(BigGift.OIL_GIFT_FREE, GiftType.OIL);
        GiftView gift = GiftView.instance;
        Assert.Equal("仅需1元", gift.priceLable.text);
        Assert.True(gift.littleGiftBg.activeSelf && gift.freePriceObjOnButton.gameObject.activeSelf);
        Assert.Equal("×1", gift.giftTrans[0].GetComponentInChildren<GiftViewItem>().giftCountLable.text);
        gift.OnClickSure();
        Assert.Contains("支付1元", View<SecondSurePanel>("SecondSurePanel").informationLab.text);
        Answer(true);
        Assert.Equal(0, DataItemCenter.GetFirstBuy("freeGift", 0));
        Assert.Equal(0, Count(820));
        Assert.True(UIManager.CheckOpenView("GiftView"));
        UIManager.CloseView("GiftView");

        // With the flag at 1, the paid pack shows instead without the little background.
        // Cancelling its charge grants nothing.
        DataItemCenter.SetFirstBuy("freeGift", 1);
        UIManager.OpenView("GiftView", "OilView");
        GiftView.instance.InitDataSprite(BigGift.OIL_GIFT, GiftType.OIL);
        gift = GiftView.instance;
        Assert.Equal("价值30元", gift.priceLable.text);
        Assert.False(gift.littleGiftBg.activeSelf);
        gift.OnClickSure();
        Assert.Contains("30元", View<SecondSurePanel>("SecondSurePanel").informationLab.text);
        Answer(false);
        Assert.Equal(0, Count(820));
    }

    [Fact]
    public void LittleGiftGivesItsGoldOnceAndABoughtPackGrantsItsItemsAndTellsThePush()
    {
        // The fragment mark for 1090 is cleared before the view opens. Showing the list grants
        // gold once, in the range awardGoldMin to awardGoldMax - 1.
        DataItemCenter.SetItemCount(1150, 71);
        DataItemCenter.SetItemCount(2, 0);
        DataItemCenter.SetItemCount(1, 0);
        DataItemCenter.SetItemCount(1090, 0);
        UILocalData.ClearFragment(1090);
        LittleGiftView little = UIManager.OpenView("LittleGiftView", "None").GetComponent<LittleGiftView>();
        little.ShowGift(DataCenter.GetGiftList(BigGift.BIG_GIFT), false);
        EngineHost.Frame();
        int gold = Count(2);
        Assert.InRange(gold, little.awardGoldMin, little.awardGoldMax - 1);
        Assert.Equal("价值30元", little.priceLable.text);

        // The refused charge keeps the view open and grants no item 1.
        little.OnClickToBuy();
        Answer(true);
        Assert.True(UIManager.CheckOpenView("LittleGiftView"));
        Assert.Equal(0, Count(1));

        // The paid purchase closes the view and grants 100 of item 1 and 10000 more of item 2. It
        // also marks two new 1090 fragments.
        Paid(little.OnClickToBuy);
        Assert.False(UIManager.CheckOpenView("LittleGiftView"));
        Assert.Equal(100, Count(1));
        Assert.Equal(gold + 10000, Count(2));
        Assert.Equal(2, UILocalData.GetNewFragment(1090));

        // A push opens the little pack; its gold came once already, and buying it lets the push end.
        PushManager.StartPush(20);
        EngineHost.Frame();
        Assert.Equal(gold + 10000, Count(2));
        Paid(View<LittleGiftView>("LittleGiftView").OnClickToBuy);
        Assert.False(UIManager.CheckOpenView("LittleGiftView"));
    }

    [Fact]
    public void APushOpensTheLittleGiftAndReturnClosesIt()
    {
        // A push of 20 opens the little gift view at once. Re-initialised with the little list,
        // the view closes on Return.
        PushManager.StartPush(20);
        Assert.True(UIManager.CheckOpenView("LittleGiftView"));
        LittleGiftView little = UIManager.OpenView("LittleGiftView", "None").GetComponent<LittleGiftView>();
        little.ShowGift(DataCenter.GetGiftList(BigGift.LITTLE_GIFT), true);
        little.OnClickReturn();
        Assert.False(UIManager.CheckOpenView("LittleGiftView"));
    }

    [Fact]
    public void UniversalFragmentPacksAreBilledAndABoughtPackFillsTheMissingSlots()
    {
        // Three of the five fragments are held. The refused little pack adds no 1090 and leaves
        // the view up.
        DataItemCenter.SetItemCount(1090, 0);
        SynthesisMachineView machine = OpenMachine(1, 1, 1);
        machine.OnClickSpecialFragmentView();
        GetSpecialFragmentView packs = View<GetSpecialFragmentView>("GetSpecialFragmentView");
        packs.OnClickBuyLittleGift();
        Answer(true);
        Assert.Equal(0, Count(1090));
        Assert.True(UIManager.CheckOpenView("GetSpecialFragmentView"));

        // The paid big pack adds bigGiftCount of 1090, closes, and re-enables the machine. Exactly
        // two slot labels then read the green 50/1 text, matching the two fragments that were at
        // 0.
        Paid(packs.OnClickBuyBigGift);
        Assert.Equal(packs.bigGiftCount, Count(1090));
        Assert.False(UIManager.CheckOpenView("GetSpecialFragmentView"));
        Assert.True(machine.IsButtonCanClick);
        Assert.Equal(2, machine.synthesisItemList.Count(go => go.GetComponent<SynthesisMachineViewItem>().itemCountLable.text == "[00FF00]50[-]/1"));
    }

    [Fact]
    public void CraftingSpendsFragmentsWithUniversalOnesFillingGapsSpinsAndGrantsTheReward()
    {
        // Fragments are 1, 1, 2 with three universal ones. Crafting takes one of each held
        // fragment and fills 1031 and 1032 from universal ones. That leaves 1030 at 2 - 1 = 1 and
        // 1090 at 3 - 2 = 1. The machine then locks, and no reward shows until the spin ends.
        DataItemCenter.SetItemCount(1090, 3);
        SynthesisMachineView machine = OpenMachine(1, 1, 2);
        machine.OnClickSynthesis();
        Assert.Equal(new[] { 0, 0, 1, 0, 0 }, new[] { 1028, 1029, 1030, 1031, 1032 }.Select(Count).ToArray());
        Assert.Equal(1, Count(1090));
        int[] before = DataCenter.GetSynthesisList().GetFinishItems().Select(f => Count(f.itemId)).ToArray();
        Assert.False(machine.IsButtonCanClick);
        Assert.False(UIManager.CheckOpenView("SynthesisRewardView"));

        // After 100 frames the spin has ended. The reward is found by synthesisLastItem in the
        // finish list, granted once, and appended to the history as id_count.
        EngineHost.Frames(100);
        SynthesisRewardView reward = View<SynthesisRewardView>("SynthesisRewardView");
        DataSynthesisItemsFinish[] finish = DataCenter.GetSynthesisList().GetFinishItems();
        int won = Array.FindIndex(finish, f => f.itemId == UILocalData.synthesisLastItem);
        Assert.Equal("×" + finish[won].count, reward.rewardCountLable.text);
        Assert.Equal(before[won] + finish[won].count, Count(finish[won].itemId));
        Assert.EndsWith(finish[won].itemId + "_" + finish[won].count, UILocalData.synthesisItemList);

        // Confirming the reward unlocks the machine. Return closes it after the tween.
        reward.OnClickSure();
        Assert.True(machine.IsButtonCanClick);
        machine.OnClickReturn();
        EngineHost.Frames(40);
        Assert.False(UIManager.CheckOpenView("SynthesisMachineView"));
    }

    [Fact]
    public void CraftingRewardsNeverRepeatThePreviousOneAndEachIsScoredByItsOwnOdds()
    {
        SynthesisMachineView machine = OpenMachine();
        int coinsAfterDiamonds = 0;
        // Seeds Unity's random generator so the 1000 EndFunc calls draw the same sequence on every
        // run.
        UnityEngine.Random.InitState(23);
        for (int n = 0; n < 1000; n++)
        {
            // Coins (entry 1, odds 40) after coins: never again. After diamonds (entry 0, skipped)
            // coins are the first one scored and, at 40 against stamina's 30, win more than half.
            UILocalData.synthesisLastItem = n % 2 == 0 ? 2 : 1;
            machine.EndFunc();
            if (n % 2 == 0) Assert.NotEqual(2, UILocalData.synthesisLastItem);
            else if (UILocalData.synthesisLastItem == 2) coinsAfterDiamonds++;
        }
        Assert.True(coinsAfterDiamonds > 250, coinsAfterDiamonds + " of 500");
        // EndFunc leaves a reward view open, which is closed here.
        View<SynthesisRewardView>("SynthesisRewardView").OnClickSure();
    }

    [Fact]
    public void MissingFragmentsAreListedWithTheirLevelAndLeadToTheUniversalPacks()
    {
        // One fragment and no universal ones, so crafting spends nothing and lists the missing
        // fragments with the universal one last. Checking the first one selects its level, 10.
        DataItemCenter.SetItemCount(1090, 0);
        SynthesisMachineView machine = OpenMachine(1);
        machine.OnClickSynthesis();
        Assert.Equal(1, Count(1028));
        FindFragmentView find = View<FindFragmentView>("FindFragmentView");
        FindFragmentButton[] buttons = find.buttonParent.GetComponentsInChildren<FindFragmentButton>();
        Assert.Equal(new[] { "最高足球赛碎块", "奇迹碎块", "坎贝尔山碎块", "灿烂阳光碎块", "万能碎块" }, buttons.Select(b => b.itemNameLable.text).ToArray());
        buttons[0].OnClickCheck();
        Assert.Equal(10, find.levelId);

        // Checking the universal entry and then OnClickLevel closes the list and opens the
        // universal packs; closing those re-enables the machine.
        buttons[4].OnClickCheck();
        find.OnClickLevel();
        Assert.False(UIManager.CheckOpenView("FindFragmentView"));
        View<GetSpecialFragmentView>("GetSpecialFragmentView").OnClickClose();
        Assert.True(machine.IsButtonCanClick);
    }

    [Fact]
    public void NewFragmentMarksCountTheNewFragmentsOfATabAndClear()
    {
        // The tab prefab is instantiated with both marks hidden. OpenFragment(0) sums the new
        // counts of the five ids cleared here, giving 2 + 1 = 3. OpenTip swaps to the red point.
        // After clearing, CloseTip and OpenFragment hide both marks.
        IndexData tab = UnityEngine.Object.Instantiate(EngineHost.CreatePrefab("chooseButton", typeof(IndexData))).GetComponent<IndexData>();
        tab.redPointObj.SetActive(false);
        tab.fragmentObj.SetActive(false);
        foreach (int id in new[] { 1000, 1001, 1002, 1003, 1004 }) UILocalData.ClearFragment(id);
        tab.OpenFragment(0);
        Assert.False(tab.fragmentObj.activeSelf);

        UILocalData.SetNewFragment(1001, 2);
        UILocalData.SetNewFragment(1003, 1);
        tab.OpenFragment(0);
        Assert.True(tab.fragmentObj.activeSelf);
        Assert.False(tab.redPointObj.activeSelf);
        Assert.Equal("3", tab.fragmentNum.text);

        tab.OpenTip();
        Assert.True(tab.redPointObj.activeSelf);
        Assert.False(tab.fragmentObj.activeSelf);
        UILocalData.ClearFragment(1001);
        UILocalData.ClearFragment(1003);
        tab.CloseTip();
        tab.OpenFragment(0);
        Assert.False(tab.fragmentObj.activeSelf || tab.redPointObj.activeSelf);
    }

    [Fact]
    public void PushedItemShowsItsStatsAndPriceAndIsBoughtThroughThePurchaseFront()
    {
        DataItemCenter.SetItemCount(101, 0);
        DataItemCenter.SetItemCount(2, 0);
        UIManager.OpenView("PvPEndView", "None");
        PvPEndView.instance.isButtonCanClick = false;
        // Pushed role 101 shows its title, 1 bar of the first stat, 2 of the second, a grade
        // sprite, and the 5000-coin price.
        PushSystem.instance.OpenItemBuyViewSpecial("push", "我要买", "idle", 101);
        PushPanel push = View<PushPanel>("PushPanel");
        Assert.Equal("我要买", push.titleLable[0].text);
        Assert.Equal("生命", push.ablityName1Lable.text);
        Assert.Equal(1, push.ablityBar1Sprite.Count(b => b.activeSelf));
        Assert.Equal(2, push.ablityBar2Sprite.Count(b => b.activeSelf));
        Assert.Equal("sj-B", push.levelWordSprite.spriteName);
        Assert.Equal("购买需要5000金币", push.pushBuyLable.text);

        // With 0 of item 2 nothing is bought and the panel stays. With 5000 it is spent, 101 is
        // granted, the panel closes, and PvPEndView's buttons are freed.
        push.OnClickBuyItem();
        Assert.Equal(0, Count(101));
        Assert.True(UIManager.CheckOpenView("PushPanel"));

        DataItemCenter.SetItemCount(2, 5000);
        push.OnClickBuyItem();
        Assert.Equal(0, Count(2));
        Assert.Equal(1, Count(101));
        Assert.False(UIManager.CheckOpenView("PushPanel"));
        Assert.True(PvPEndView.instance.isButtonCanClick);
    }

    [Fact]
    public void EndOfRacePushBuysTheBoardWithCoinsOnlyWhenTheyAreThere()
    {
        DataItemCenter.SetItemCount(965, 0);
        DataItemCenter.SetItemCount(2, 0);
        UIManager.OpenView(PhysicPackageView.PhysicalView, "None");
        // The end-of-race push for board 965 shows the buy button and the other content. With no
        // coins, buying does nothing and the view stays.
        PhysicPackageView.instance.PushAtEnd(1, 965);
        Assert.True(PhysicPackageView.instance.buyButton.activeSelf && PhysicPackageView.instance.otherContent.activeSelf);
        PhysicPackageView.instance.OnclickBuy();
        Assert.Equal(0, Count(965));
        Assert.True(UIManager.CheckOpenView(PhysicPackageView.PhysicalView));

        // 6000 of item 2 are all spent on the board.
        DataItemCenter.SetItemCount(2, 6000);
        PhysicPackageView.instance.OnclickBuy();
        Assert.Equal(0, Count(2));
        // A coin price is paid by the purchase front and the board given once, by the screen.
        Assert.Equal(1, Count(965));
        Assert.Equal(965, GameDataManager.getVali(G_DataType.自动使用雪板选择));
        // Sixty frames later the Menu scene is loaded.
        EngineHost.Frames(60);
        Assert.Equal("Menu", Application.loadedLevelName);
    }
}
