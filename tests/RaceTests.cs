/*
 * Drives whole races through the game's own code and checks what the player sees and what is
 * stored. Each test first sets saved data through DataItemCenter. It then opens a race with
 * TheGame.Race(level) and, except in the countdown test, skips the start with TheGame.Go. It steps
 * the engine with EngineHost.Frame or Frames and asserts on the avatar's flags, the open views,
 * PauseManager.Pause and stored counts. Program.Place puts a named item in front of the player.
 * The tests share static singletons and stored values, so some put back what they changed. Frame
 * counts assume 30 frames a second.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Screens;

/// <summary>The race: countdown, driving, HUD, pickups, obstacles, triggers, end.</summary>
public class RaceTests
{
    /// <summary>
    /// Fetched on every use, so that after TheGame.Race or a restart the assertions see the current
    /// avatar rather than one held from before.
    /// </summary>
    static PlayerAvatar Player { get { return CharHelper.GetAvatar(); } }

    [Fact]
    public void TheCountdownShowsTheGoalThenStartsTheRace()
    {
        // Without TheGame.Go the race stays in its opening camera view, with the game paused.
        TheGame.Race(1);
        Assert.True(UIManager.CheckOpenView("CameraVersusStartView"));
        Assert.True(PauseManager.Pause);
        // Skipping the camera shot makes the next frame open VersusStartView.
        PortMgr.portGame.CameraVersusStartSetSkip();
        EngineHost.Frame();
        VersusStartView start = UIManager.FindOpenView("VersusStartView").GetComponent<VersusStartView>();
        // Entry 3 of the conditions list is the goal row this level shows; its number sprite and
        // the fruit sprite are checked while it is visible.
        GameObject goal = start.m_conditionsList[3];
        Assert.True(goal.activeSelf);
        Assert.Equal("num_1", goal.GetComponentInChildren<UISprite>().spriteName);
        Assert.Equal("JinBi", start.m_fruit.spriteName);
        // After 95 frames, a little over three seconds, the goal row has gone and the countdown
        // shows its first digit, still paused.
        EngineHost.Frames(95);
        Assert.False(goal.activeSelf);
        Assert.Equal("n_3", start.timeSpr.spriteName);
        Assert.True(PauseManager.Pause);
        // 110 more frames end the countdown: the versus state starts and the pause lifts, and 40
        // frames later the start view has closed.
        EngineHost.Frames(110);
        Assert.Equal(VersusState.versus, VersusMgr.instance.GetState());
        Assert.False(PauseManager.Pause);
        EngineHost.Frames(40);
        Assert.False(UIManager.CheckOpenView("VersusStartView"));
        // Errors gathers the errors the engine logged, so an empty list means the whole start ran
        // without one.
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void KeysSteerAndJumpWhileTheBoardSpeedsUpToItsMaximum()
    {
        // Index 0 selects manual steering, which the assertion on isAutoRoadRot confirms once the
        // race is running.
        DataItemCenter.SetRoadRotationSpeedIndex(0);
        TheGame.Race(2);
        TheGame.Go();
        Assert.False(Player.flags.isAutoRoadRot);
        EngineHost.Frames(150);
        // After 150 frames (five seconds) the engine speed must match its maximum to two decimal
        // places.
        Assert.Equal(Player.physics.GetEngineSpeedMax(), Player.physics.GetEngineSpeed(), 2);
        Assert.Equal(ActionCode.Running, Player.avatarStateMachine.GetCurrentState());
        // A press followed by a 10-frame hold must carry the board more than one unit to the left.
        EngineHost.PressKey(KeyCode.A);
        EngineHost.HoldKey(KeyCode.A, true);
        EngineHost.Frames(10);
        EngineHost.HoldKey(KeyCode.A, false);
        Assert.True(Player.trans.position.x < -1);
        // W starts a jump within 3 frames, and 60 frames later the board is running again.
        EngineHost.PressKey(KeyCode.W);
        EngineHost.Frames(3);
        Assert.Equal(ActionCode.Jumping, Player.avatarStateMachine.GetCurrentState());
        Assert.True(Player.trans.position.y > 0);
        EngineHost.Frames(60);
        Assert.Equal(ActionCode.Running, Player.avatarStateMachine.GetCurrentState());
        Assert.True(Player.flags.travelledDistance > 100);
        // Space is no key of the race outside the editor.
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Frames(3);
        // Pressing Space must leave the life full and the player alive.
        Assert.Equal(Player.attributes.lifeMax, Player.flags.life);
        Assert.True(Player.Alive);
        // Puts back the stored steering selection that the first line changed to 0.
        DataItemCenter.SetRoadRotationSpeedIndex(1);
    }

    [Fact]
    public void AutomaticSteeringFromTheSelectionTurnsTheKeysDown()
    {
        // Holds D for 6 frames under each steering selection and records the sideways drift. The
        // loop leaves index 1 stored.
        float[] drift = new float[2];
        for (int mode = 0; mode < 2; mode++)
        {
            DataItemCenter.SetRoadRotationSpeedIndex(mode);
            TheGame.Race(2);
            TheGame.Go();
            EngineHost.HoldKey(KeyCode.D, true);
            EngineHost.Frames(6);
            EngineHost.HoldKey(KeyCode.D, false);
            drift[mode] = Player.trans.position.x;
        }
        Assert.True(drift[0] > 0);
        // In the automatic mode the same hold drifts ShiftSpeedControlMul times as far: with drift
        // 0.5 and a multiplier of 0.4, drift[1] must be 0.2 to three decimals.
        Assert.Equal(drift[0] * Player.attributes.ShiftSpeedControlMul, drift[1], 3);
    }

    /// <summary>
    /// Joins the last character of each sprite name, so digit sprites named like "n_3" read as "3",
    /// and three zero sprites as "000".
    /// </summary>
    static string Sprites(System.Collections.Generic.IEnumerable<UISprite> digits)
    {
        return string.Concat(digits.Select(d => d.spriteName.Last()));
    }

    [Fact]
    public void TheHudFollowsTheRace()
    {
        TheGame.Race(1);
        TheGame.Go();
        GameView view = GameView.instance;
        EngineHost.Frames(150);
        // After five seconds of riding, the speed readout is no longer all zeros.
        Assert.NotEqual("000", Sprites(view.speedSprArr));
        int seconds = Mathf.FloorToInt(LevelMgr.instance.levelFlags.gameTimeCurr);
        // Elements 2 and 3 of the time digits hold the whole seconds: a gameTimeCurr of 5.7 floors
        // to 5 and must read "05".
        Assert.Equal(seconds.ToString("D2"), Sprites(view.timeSprArr.Skip(2).Take(2)));
        Assert.Equal("round_1", view.roundCurr.spriteName);
        // The life label shows current over maximum lives.
        Assert.Equal("6/6", view.lifeLab.text);
        int gold = LevelMgr.instance.starFlags.goldCount;
        Assert.True(gold >= 10);
        // The count shown is the one the race logic saw at the start of this frame.
        Assert.InRange(int.Parse(Program.Digits(view.collectItemPrefab.GetComponent<GameViewCollectItem>().countLab)), gold - 2, gold);
        Assert.Equal("金币x10", view.scoreTween.textList[0].text);
        // A crater 8 ahead costs one life within 15 frames. The progress bar has moved and the
        // kill icon stays empty, with no kills yet.
        Program.Place("crater", 8, 0);
        EngineHost.Frames(15);
        Assert.Equal("5/6", view.lifeLab.text);
        Assert.True(view.m_progressBar.fillAmount > 0);
        Assert.Equal(0f, view.killIocn.fillAmount);
        // The state string must not contain "buyTry".
        Assert.DoesNotContain("buyTry", Program.State());
    }

    [Fact]
    public void PickupsAddToWhatTheyName()
    {
        TheGame.Race(2);
        // The rivals would pick up what is placed for the player.
        GhostManager.Instance.SetGhostActive(false);
        TheGame.Go();
        EngineHost.Frames(60);
        AvatarFlags flags = Player.flags;
        // Both coins sit at a sideways offset: 2.5 is within the magnet's reach and 4 is not.
        BaseItem near = Program.Place("coin", 10, 2.5f), far = Program.Place("coin", 14, 4f);
        Program.Place("banana", 20, 0);
        Program.Place("ItemNitro", 30, 0);
        Program.Place("ItemShield", 40, 0);
        EngineHost.Frames(60);
        // The first coin is within the magnet's reach beside the board, the second is not.
        Assert.False(near.gameObject.activeSelf);
        Assert.True(far.gameObject.activeSelf);
        // The banana, nitro and shield pickups each add to their own counter: one banana, 25 fuel,
        // one shield.
        Assert.Equal(1, LevelMgr.instance.starFlags.bananaCount);
        Assert.Equal(25, flags.nitroFuel);
        Assert.Equal(1, flags.collectedShields);
        int coins = flags.collectedCoins;
        Program.Place("ItemTreasure", 10, 0);
        EngineHost.Frames(15);
        // At least 10 coins are needed rather than exactly 10, because track coins may be picked
        // up during the same frames.
        Assert.True(flags.collectedCoins >= coins + 10);

        // A crater takes one life and a life pickup gives it back, up to 6.
        Program.Place("crater", 8, 0);
        EngineHost.Frames(15);
        Assert.Equal(5, flags.life);
        Program.Place("life", 10, 0);
        EngineHost.Frames(15);
        Assert.Equal(6, flags.life);

        coins = flags.collectedCoins;
        // The skull spawner must scatter more than five coins that reach the player within three
        // seconds.
        Program.Place("ItemSpawnerSkully", 8, 0);
        EngineHost.Frames(90);
        Assert.True(flags.collectedCoins > coins + 5);

        Program.Place("phonecost", 8, 0);
        EngineHost.Frames(15);
        // The phonecost pickup sets phoneCost to 4.
        Assert.Equal(4, flags.phoneCost);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ObstaclesHurtOrStopThePlayerUntilItsLivesRunOut()
    {
        TheGame.Race(2);
        TheGame.Go();
        EngineHost.Frames(60);
        AvatarFlags flags = Player.flags;
        // An obstacle 6 ahead stops the board in HitWall within 10 frames. Over the next 5 frames
        // its z must not change at one decimal.
        Program.Place("ItemObstacle", 6, 0);
        EngineHost.Frames(10);
        Assert.Equal(ActionCode.HitWall, Player.avatarStateMachine.GetCurrentState());
        float stopped = Player.trans.position.z;
        EngineHost.Frames(5);
        Assert.Equal(stopped, Player.trans.position.z, 1);
        // Steering away from the wall lets the run go on.
        EngineHost.PressKey(KeyCode.A);
        EngineHost.HoldKey(KeyCode.A, true);
        EngineHost.Frames(20);
        EngineHost.HoldKey(KeyCode.A, false);
        EngineHost.Frames(30);
        Assert.Equal(ActionCode.Running, Player.avatarStateMachine.GetCurrentState());
        // After steering clear and 30 more frames of running, the board is more than 5 units past
        // where it stopped, and the wall cost no life.
        Assert.True(Player.trans.position.z > stopped + 5);
        Assert.Equal(6, flags.life);
        // A breakable costs one life, and once broken it is detached from its chunk.
        BaseItem breakable = Program.Place("breakable", 8, 0);
        EngineHost.Frames(15);
        Assert.Equal(5, flags.life);
        Assert.Null(breakable.attachedChunk);

        // One second of invulnerability makes the next crater harmless, so life stays 5.
        flags.SetDamageInvulnerabilityTime(1f);
        Program.Place("crater", 6, 0);
        EngineHost.Frames(10);
        Assert.Equal(5, flags.life);

        // The 30 frames let the invulnerability run out. The loops then lay ten hazards,
        // alternating every 4 units from 6 to 42, more than the five lives left.
        EngineHost.Frames(30);
        for (int i = 0; i < 5; i++) Program.Place("movingtrap", 6 + 8 * i, 0);
        for (int i = 0; i < 5; i++) Program.Place("crater", 10 + 8 * i, 0);
        EngineHost.Frames(60);
        Assert.Equal(0, flags.life);
        Assert.False(Player.Alive);
        // With no life left the player respawns instead of running, and 70 frames later the revive
        // offer opens and pauses the game.
        Assert.Equal(ActionCode.Respawning, Player.avatarStateMachine.GetCurrentState());
        EngineHost.Frames(70);
        Assert.True(UIManager.CheckOpenView("ReviveView"));
        Assert.True(PauseManager.Pause);
    }

    [Fact]
    public void TrackTriggersSpeedUpWarpCarryThroughPortalsAndCountTheLaps()
    {
        TheGame.Race(2);
        TheGame.Go();
        EngineHost.Frames(60);
        AvatarFlags flags = Player.flags;
        Program.Place("ItemAccelerator", 6, 0);
        EngineHost.Frames(8);
        // The accelerator doubles the velocity multiplier and lifts the top speed above 60. 160
        // frames later the multiplier is back to 1.
        Assert.Equal(2f, flags.acceleratorVelocityMultiplier);
        Assert.True(Player.physics.GetEngineSpeedMax() > 60);
        EngineHost.Frames(160);
        Assert.Equal(1f, flags.acceleratorVelocityMultiplier);

        Program.Place("ItemWarp", 6, 0);
        EngineHost.Frames(6);
        // A warp sets the warp flag and starts a speed-up.
        Assert.True(flags.isWarp);
        Assert.True(flags.speedUpTime > 0);

        // The portal entrance marks the track as inside the portal. The exit clears that and
        // grants invulnerability.
        Program.Place("ItemPortalIntro", 6, 0);
        EngineHost.Frames(6);
        Assert.True(TrackManager.Instance.InsidePortal);
        Program.Place("ItemPortalExit", 6, 0);
        EngineHost.Frames(6);
        Assert.False(TrackManager.Instance.InsidePortal);
        Assert.True(flags.damageInvulnerabilityTime > 0);

        // With the teach flag and one hit push set, touching the push-change item brings up a
        // TalkPanel, which is then advanced.
        PortMgr.portGame.PlayerCallPushSetTeach(true);
        PortMgr.portGame.PlayerCallPushSetHitPush(1);
        BaseItem push = Program.Place("ItemPushChange", 6, 0);
        EngineHost.Frames(6);
        View<TalkPanel>("TalkPanel").OnClickNext();
        // Touched again, it pushes no more.
        push.transform.position = Player.trans.position + new Vector3(0, 0, 6);
        EngineHost.Frames(6);
        Assert.False(UIManager.CheckOpenView("TalkPanel"));

        // The first road end counts a lap, shows the last-round marker and switches the round
        // sprite to round_2. The second ends the level.
        Program.Place("ItemRoadEnd", 6, 0);
        EngineHost.Frames(6);
        Assert.Equal(1, flags.levelRoundCount);
        Assert.True(GameView.instance.lastRoundObj.activeSelf);
        Assert.Equal("round_2", GameView.instance.roundCurr.spriteName);
        Program.Place("ItemRoadEnd", 6, 0);
        EngineHost.Frames(6);
        Assert.True(LevelMgr.instance.levelFlags.isLevelRoadEnd);
        Assert.Equal(VersusState.end, flags.versusState);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheSpeedUpButtonUsesItsItemWithACooldownElseOffersTheGift()
    {
        TheGame.Race(2);
        TheGame.Go();
        EngineHost.Frames(60);
        GameView view = GameView.instance;
        // With one item 811 stored, ShowSpeedupItem refreshes the count label before the click
        // uses it.
        DataItemCenter.SetItemCount(811, 1);
        view.ShowSpeedupItem();
        Assert.Equal("×1", view.speedupItemLab.text);
        // The click spends the item, starts a speed-up and updates the label to zero.
        view.OnSpeedupClick();
        Assert.Equal(0, DataItemCenter.GetItemCount(811));
        Assert.True(Player.flags.speedUpTime > 0);
        Assert.Equal("×0", view.speedupItemLab.text);
        // During the cooldown the button does nothing.
        view.OnSpeedupClick();
        Assert.False(UIManager.CheckOpenView("GiftView"));
        // After 100 frames the cooldown is over, and with no item left the click opens GiftView
        // and pauses.
        EngineHost.Frames(100);
        view.OnSpeedupClick();
        GiftView gift = View<GiftView>("GiftView");
        Assert.True(PauseManager.Pause);
        gift.OnClickSure();
        // Refusing what OnClickSure asked leaves the gift view open and the item count at 0.
        // Return then closes it and lifts the pause.
        Answer(false);
        Assert.True(UIManager.CheckOpenView("GiftView"));
        Assert.Equal(0, DataItemCenter.GetItemCount(811));
        gift.OnClickReturn();
        Assert.False(UIManager.CheckOpenView("GiftView"));
        Assert.False(PauseManager.Pause);
    }

    [Fact]
    public void PauseRestartAndSteeringInTheRace()
    {
        TheGame.Race(2);
        TheGame.Go();
        EngineHost.Frames(60);
        GameView.instance.OnClickPause();
        Assert.True(PauseManager.Pause);
        // While paused the position must not move at all over 10 frames. After Continue it must
        // move forward again.
        float z = Player.trans.position.z;
        EngineHost.Frames(10);
        Assert.Equal(z, Player.trans.position.z);
        View<PauseView>("PauseView").OnClickContinue();
        Assert.False(PauseManager.Pause);
        EngineHost.Frames(10);
        Assert.True(Player.trans.position.z > z);

        // The steering toggle switches to the other mode, stores it and the race takes it at once.
        bool auto = Player.flags.isAutoRoadRot;
        for (int i = 1; i <= 2; i++)
        {
            UIManager.OpenView("ControlDifficultyInGameView", "GameView");
            View<ControlDifficultyInGameView>("ControlDifficultyInGameView").OnSetRotationClick();
            Assert.False(UIManager.CheckOpenView("ControlDifficultyInGameView"));
            // The first toggle flips the mode and the second flips it back: starting manual, click
            // 1 gives automatic with index 1, and click 2 manual with index 0.
            bool nowAuto = auto ^ (i == 1);
            Assert.Equal(nowAuto, Player.flags.isAutoRoadRot);
            Assert.Equal(nowAuto ? 1 : 0, DataItemCenter.GetRoadRotationSpeedIndex());
        }

        GameView.instance.OnClickPause();
        // Restart reloads the game scene within 70 frames and opens the start camera again, with a
        // fresh avatar that has travelled nothing.
        View<PauseView>("PauseView").OnClickRestart();
        EngineHost.Frames(70);
        Assert.Equal(Loader.GameScene, Application.loadedLevelName);
        Assert.True(UIManager.CheckOpenView("CameraVersusStartView"));
        Assert.Equal(0, Player.flags.travelledDistance);
    }

    [Fact]
    public void WhenTheTimeRunsOutTimeItemsAreUsedInTurnThenTheGiftThenTheLevelEnds()
    {
        // One of each kind of time item except DataItemID.time, so the tests can see which kind is
        // spent at each timeout.
        DataItemCenter.SetItemCount(DataItemID.time2, 1);
        DataItemCenter.SetItemCount(DataItemID.time, 0);
        DataItemCenter.SetItemCount(DataItemID.time1, 1);
        TheGame.Race(7);
        TheGame.Go();
        LevelFlags level = LevelMgr.instance.levelFlags;
        // Element 0 of StarValue is the level's time limit in seconds.
        int limit = LevelMgr.instance.currLevelVO.StarValue()[0];
        // Riding on, the player meets the time limit before the road's end.
        for (int i = 0; i < 30 * limit + 30 && !UIManager.CheckOpenView("TimeView"); i++)
            EngineHost.Frame();
        EngineHost.Frame();
        TimeView time = View<TimeView>("TimeView");
        Assert.True(PauseManager.Pause);
        Assert.Equal("当前拥有1个", time.countLable.text);
        // Going on spends the time2 item and lifts the pause. The clock drops back by about 30 s:
        // a limit of 90 must leave it between 59 and 61.
        time.OnClickGoOn();
        Assert.Equal(0, DataItemCenter.GetItemCount(DataItemID.time2));
        Assert.False(PauseManager.Pause);
        Assert.InRange(level.gameTimeCurr, limit - 31f, limit - 29f);

        // The accumulated time winds the clock back a minute.
        level.gameTimeCurr = limit - 0.1f;
        EngineHost.Frames(5);
        View<TimeView>("TimeView").OnClickGoOn();
        Assert.Equal(0, DataItemCenter.GetItemCount(DataItemID.time1));
        Assert.InRange(level.gameTimeCurr, 0f, 1f);

        // With no time items left, going on leads to the gift offer. Refusing it and returning
        // leaves TimeView open, which closes itself within 90 frames and ends the level.
        level.gameTimeCurr = limit - 0.1f;
        EngineHost.Frames(5);
        View<TimeView>("TimeView").OnClickGoOn();
        GiftView gift = View<GiftView>("GiftView");
        gift.OnClickSure();
        Answer(false);
        gift.OnClickReturn();
        Assert.True(UIManager.CheckOpenView("TimeView"));
        EngineHost.Frames(90);
        Assert.False(UIManager.CheckOpenView("TimeView"));
        Assert.True(LevelMgr.instance.isGameEnd);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WhenTheFuelRunsOutFuelItemsAreUsedInTheirOrderThenTheGiftThenTheLevelEnds()
    {
        // Items 820 and 821 are stored and 822 is not, so the assertions can show which item each
        // refuel spends.
        DataItemCenter.SetItemCount(820, 1);
        DataItemCenter.SetItemCount(821, 1);
        DataItemCenter.SetItemCount(822, 0);
        TheGame.Race(8);
        TheGame.Go();
        // Energy this low runs out within 5 frames, opening OilView paused.
        Player.flags.energy = 0.01f;
        EngineHost.Frames(5);
        OilView oil = View<OilView>("OilView");
        Assert.True(PauseManager.Pause);
        oil.OnClickGoOn();
        // Blue goes first.
        Assert.Equal(0, DataItemCenter.GetItemCount(821));
        Assert.Equal(1, DataItemCenter.GetItemCount(820));
        // The refuel restores about 20 energy and lifts the pause.
        Assert.InRange(Player.flags.energy, 19f, 21f);
        Assert.False(PauseManager.Pause);

        Player.flags.energy = 0.01f;
        EngineHost.Frames(5);
        // The second refuel spends item 820.
        View<OilView>("OilView").OnClickGoOn();
        Assert.Equal(0, DataItemCenter.GetItemCount(820));

        Player.flags.energy = 0.01f;
        EngineHost.Frames(5);
        View<OilView>("OilView").OnClickGoOn();
        GiftView gift = View<GiftView>("GiftView");
        gift.OnClickSure();
        Answer(false);
        // The time spent in the gift popup does not count against the fuel screen's countdown.
        EngineHost.Frames(90);
        gift.OnClickReturn();
        // After the gift is closed, OilView is still up and the level has not ended. Only its
        // Return ends the level.
        EngineHost.Frame();
        Assert.True(UIManager.CheckOpenView("OilView"));
        Assert.False(LevelMgr.instance.isGameEnd);
        View<OilView>("OilView").OnClickReturn();
        EngineHost.Frames(5);
        Assert.True(LevelMgr.instance.isGameEnd);
    }

    [Fact]
    public void ReviveIsRefusedByBillingAndReturnEndsTheLevelWithoutStars()
    {
        TheGame.Race(1);
        TheGame.Go();
        EngineHost.Frames(30);
        // Removing every life opens the revive offer within 80 frames.
        Player.flags.AddLife(-Player.flags.life, LifeAddType.Remove_Item);
        EngineHost.Frames(80);
        ReviveView revive = View<ReviveView>("ReviveView");
        // Going on must leave the offer open and the player dead.
        revive.OnClickGoOn();
        Assert.True(UIManager.CheckOpenView("ReviveView"));
        Assert.False(Player.Alive);
        // Return ends the level within 120 frames with no stars, yet the end screen is still
        // EndVictoryView.
        revive.OnClickReturn();
        EngineHost.Frames(120);
        Assert.True(LevelMgr.instance.isGameEnd);
        Assert.Equal(0, LevelMgr.instance.levelFlags.starCount);
        Assert.True(UIManager.CheckOpenView("EndVictoryView"));
    }

    [Fact]
    public void TheEndGivesStarsByTheLevelsRuleAndTheRewardsThenTheMapShowsThem()
    {
        // Clears level 1's stars, the highest level won, the star total, coins and vip, so each
        // count after the win comes only from this race.
        DataItemCenter.SetLevelStar(1, 0);
        DataItemCenter.SetItemCount(DataItemID.level_Max, 0);
        DataItemCenter.SetItemCount(DataItemID.level_Star, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 0);
        DataItemCenter.SetItemCount(DataItemID.vip, 0);
        DataItemCenter.SetFirstPlayGetWeapon();
        TheGame.Race(1);
        // What the map's visit and level click set: the map last saw no level won, level 1 had no stars.
        UILocalData.levelViewStarId = 0;
        UILocalData.preStars = 0;
        UILocalData.preGuanQia = 1;
        GhostManager.Instance.SetGhostActive(false);
        TheGame.Go();
        // Rides up to 3000 frames, 100 seconds, until the end screen opens.
        for (int i = 0; i < 3000 && !UIManager.CheckOpenView("EndVictoryView"); i++)
            EngineHost.Frame();
        int gold = LevelMgr.instance.starFlags.goldCount;
        // The level's star rule by gold collected: 250 gold gives 2 stars, and 99 gives none.
        int stars = gold >= 300 ? 3 : gold >= 200 ? 2 : gold >= 100 ? 1 : 0;
        Assert.Equal(stars, LevelMgr.instance.levelFlags.starCount);
        Assert.True(stars > 0);
        Assert.Equal(stars, DataItemCenter.GetLevelStar(1));
        Assert.Equal(stars, DataItemCenter.GetItemCount(DataItemID.level_Star));
        // Winning level 1 makes it the highest level won.
        Assert.Equal(1, DataItemCenter.GetItemCount(DataItemID.level_Max));
        EngineHost.Frames(150);
        EndVictoryView end = View<EndVictoryView>("EndVictoryView");
        // The end screen shows the gold collected, one lit star per star earned and an open chest.
        Assert.Equal(gold.ToString(), Program.Digits(end.shouJiCount));
        Assert.Equal(stars, end.stars.Count(s => s.activeSelf));
        Assert.Equal("chest_open", end.chestItem.chestSprite.spriteName);
        // Level 1's after-win push offers a gift pack.
        Assert.True(UIManager.CheckOpenView("LittleGiftView"));
        // Two clicks on the coin box are counted, and the box closes itself within 200 frames.
        CoinClickView box = UIManager.OpenView("CoinClickView", "None").GetComponent<CoinClickView>();
        box.BoxClick();
        box.BoxClick();
        EngineHost.Frames(200);
        Assert.False(UIManager.CheckOpenView("CoinClickView"));
        Assert.Equal(2, BackBomUIInterface.instance.ClickCount);
        UILabel reward = end.normolLableTrans.GetComponentInChildren<UILabel>();
        // The reward label's text, without its first character, is read as the number of coins
        // dropped.
        int dropped = int.Parse(reward.text.Substring(1));
        int coins = DataItemCenter.GetItemCount(DataItemID.coin); // the gift pack's first gold award
        end.OnGoOnClick();
        // Going on adds both the race's gold and the drop to the stored coins.
        Assert.Equal(coins + gold + dropped, DataItemCenter.GetItemCount(DataItemID.coin));
        EngineHost.Frames(80);
        Assert.Equal(Loader.MenuScene, Application.loadedLevelName);
        // Opens the map at the highest level won, then lets it settle for 60 frames before
        // checking level 1's stars and the star total.
        LevelView map = OpenLevelMap(DataItemCenter.GetItemCount(DataItemID.level_Max));
        LevelViewItem first = map.scrollView.GetComponentsInChildren<LevelViewItem>().First(i => i.levelInd == 1);
        EngineHost.Frames(60);
        Assert.Equal(stars, first.starList.Count(o => o.activeSelf));
        Assert.Equal(stars.ToString(), Program.Digits(map.star));
    }
}
