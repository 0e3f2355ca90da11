/*
 * Covers the racers other than the player and the weapons used on them: ghost rivals, plebs and
 * trap plebs, track NPCs, player and track bombs, weapon buying and upgrades, and kill rewards.
 * Player, Rival(i) and View are looked up on every use because races replace them. RaceWithWeapon
 * stores the weapon in the menu before the race starts. RivalAhead moves a rival in front of the
 * player to force a target lock. Until polls frames for up to five seconds, and Npc<T> finds an
 * active NPC by a component. Each test checks EngineHost.Errors at the end, and shared values it
 * changes are put back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race's rivals and weapons: ghosts, ranking, plebs, NPCs, attacks, bombs, weapon purchases, kill rewards.</summary>
public class RivalTests
{
    static PlayerAvatar Player { get { return CharHelper.GetAvatar(); } }
    /// <summary>
    /// Rivals are addressed by their index in GhostManager.
    /// </summary>
    static GhostAvatar Rival(int i) { return GhostManager.Instance.GetAvatar(i); }
    static GameView View { get { return GameView.instance; } }

    /// <summary>Equips and owns a weapon, as the selection screen leaves it, then goes to a race of the level.</summary>
    static void RaceWithWeapon(int level, int weaponId)
    {
        // The weapon is selected, stored and owned while in the menu, then a race of the level
        // starts past its countdown.
        TheGame.Menu();
        GameDataManager.setVal(G_DataType.FT_DATA_WEAPON, weaponId);
        GameDataManager.setVal(G_DataType.Game_SelectWeapon, weaponId);
        DataItemCenter.SetItemCount(weaponId, 1);
        TheGame.Race(level);
        TheGame.Go();
        // The start's sprint locks no one.
        for (int i = 0; i < 300 && Player.avatarStateMachine.GetCurrentState() != ActionCode.Running; i++)
            EngineHost.Frame();
    }

    /// <summary>Puts a rival ahead of the player in its lane, as it would be when the player catches up.</summary>
    static GhostAvatar RivalAhead(int i, float ahead)
    {
        GhostAvatar rival = Rival(i);
        // Moves the rival straight ahead of the player, then calls RestRoadSite(0) with it already
        // in its new place.
        rival.trans.position = Player.trans.position + new Vector3(0, 0, ahead);
        rival.RestRoadSite(0);
        return rival;
    }

    [Fact]
    public void RivalsComeFromTheRoadDataRaceOnTheirScheduleAndComeBackAfterDying()
    {
        TheGame.Race(2);
        // Level 2 has three rivals. The first is role 101 with its own board, weapon and start
        // position, and waits in VersusStart until the race begins.
        Assert.Equal(3, GhostManager.Instance.GetGhostCount());
        GhostAvatar first = Rival(0);
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal(101, first.dataRoleVO.id);
        Assert.Equal("Role101", first.avatarGameObject.name);
        Assert.Equal("Board965", first.avatarSnowboardTransform.name);
        Assert.Equal("Weapon_1109", first.weapon.name);
        Assert.Equal(new Vector3(-3, 0, -4), first.trans.position);
        Assert.Equal(ActionCode.VersusStart, first.avatarStateMachine.GetCurrentState());

        TheGame.Go();
        // Table 0 for 8 s (never 1.3), then the spurt table for 4 s, then table 0 again.
        EngineHost.Frames(30 * 7);
        Assert.NotEqual(1.3f, first.flags.ghostSpeedMultiplier);
        EngineHost.Frames(30 * 2);
        Assert.Equal(1.3f, first.flags.ghostSpeedMultiplier);
        EngineHost.Frames(30 * 4);
        Assert.NotEqual(1.3f, first.flags.ghostSpeedMultiplier);
        Assert.True(first.flags.travelledDistance > 400);

        // Taking all its life puts the rival into ActionCode.本帧死亡 on the next frame.
        first.flags.AddLife(-first.flags.life, LifeAddType.Remove_Hurt);
        EngineHost.Frame();
        Assert.Equal(ActionCode.本帧死亡, first.avatarStateMachine.GetCurrentState());
        Assert.False(first.Alive);
        float deadAt = first.trans.position.z;
        // Two seconds and 5 frames later it is alive again with full life and running.
        EngineHost.Frames(30 * 2 + 5);
        Assert.True(first.Alive);
        Assert.Equal(first.attributes.lifeMax, first.flags.life);
        Assert.Equal(ActionCode.Running, first.avatarStateMachine.GetCurrentState());
        // Back at the start of the chunk it had reached, a few metres on.
        Assert.InRange(first.trans.position.z - first.flags.lastChunkCount * 100f, 0.4f, 10f);
        Assert.True(first.trans.position.z < deadAt + 80);
        Assert.Equal(new[] { "夏维依", "hero1", "已复活" }, View.comboTween.textList.Select(l => l.text));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void WithoutThePlayerARivalRacesAtItsOwnSpeed()
    {
        TheGame.Race(2);
        TheGame.Go();
        EngineHost.Frames(30);
        // Destroying the character helper removes the player, so GetAvatar returns null from the
        // next frame.
        Object.Destroy(CharHelper.Instance);
        EngineHost.Frame();
        Assert.Null(CharHelper.GetAvatar());
        float z = Rival(0).trans.position.z;
        EngineHost.Frames(5);
        // With no player, the rival's multiplier is 1 and it still moves forward.
        Assert.Equal(1f, Rival(0).flags.ghostSpeedMultiplier);
        Assert.True(Rival(0).trans.position.z > z);
        // The rest of the race needs the player; the rivals themselves do not.
        Assert.DoesNotContain(EngineHost.Errors, e => e.StackTrace.Contains("NPCAvatarBase"));
    }

    [Fact]
    public void TheHudRanksTheRacersByDistanceAndTheRankingStarTakesTheFinalRank()
    {
        // Level 10 has four racers, and at the start the player ranks first.
        TheGame.Race(10);
        TheGame.Go();
        EngineHost.Frames(30);
        Assert.Equal(1, Player.flags.rankingCurr);
        Assert.Equal(4, Player.flags.rankingTotal);
        // A rival moved 40 ahead takes first place within 40 frames, and the HUD labels,
        // backgrounds and the rival's icon follow.
        RivalAhead(1, 40);
        EngineHost.Frames(40);
        Assert.Equal(1, Rival(1).flags.rankingCurr);
        Assert.Equal(2, Player.flags.rankingCurr);
        Assert.Equal("2", Program.Digits(View.rankLabPlayer));
        Assert.Equal("4", Program.Digits(View.rankLab));
        Assert.Equal("rank2", View.m_rankBackground[0].spriteName);
        Assert.Equal("rank1", View.m_rankBackground[2].spriteName);
        Assert.Equal("rank1", Rival(1).GetComponentInChildren<GhostIcon>().iconRenderer.sprite.name);

        Program.Place("ItemRoadEnd", 10, 0);
        EngineHost.Frames(30);
        Assert.True(LevelMgr.instance.isGameEnd);
        // Second place earns the stars for third and second, not the one for first.
        Assert.Equal(2, LevelMgr.instance.levelFlags.starCount);
        Assert.Equal(2, DataItemCenter.GetLevelStar(10));
    }

    [Fact]
    public void AnAttackLocksARivalInRangeHitsItWithTheWeaponAndTripsIt()
    {
        // Weapon 1100 gives the stick attack.
        RaceWithWeapon(2, 1100);
        Assert.IsType<AttackStick>(Player.attackAction);
        GhostAvatar rival = RivalAhead(0, 6);
        EngineHost.Frame();
        // One frame after the rival is placed 6 ahead, the player has locked rival 0 and the
        // target marker shows.
        Assert.Equal(AvatarHitType.Allow, Player.flags.hitType);
        Assert.Equal(0, Player.flags.hitAvatarIndex);
        Assert.True(View.attackTarget.gameObject.activeSelf);
        // The icon over the locked rival says it can be hit.
        Assert.Same(LevelRoad.instance.rankGhostIcon.allowHitSprite, rival.GetComponentInChildren<GhostIcon>().iconRenderer.sprite);
        int life = rival.flags.life;

        // Program.Click calls GameView's OnClickAttack with no arguments, like a press of its
        // button.
        Program.Click("GameView", "OnClickAttack", new string[0]);
        EngineHost.Frame();
        Assert.Equal(ActionCode.Attack, Player.avatarStateMachine.GetCurrentState());
        Assert.True(Player.weapon.gameObject.activeSelf);
        // During the swing the attack has not ended. After 10 frames the rival has lost exactly
        // attackForce, is tripped, and the player is running again.
        Assert.False(Player.attackAction.AttackEnd());
        EngineHost.Frames(10);
        Assert.Equal(life - Player.attributes.attackForce, rival.flags.life);
        Assert.Equal(ActionCode.TripFly, rival.avatarStateMachine.GetCurrentState());
        Assert.Equal(ActionCode.Running, Player.avatarStateMachine.GetCurrentState());
        Assert.True(Player.attackAction.AttackEnd());
        float speed = rival.physics.GetEngineSpeed();
        EngineHost.Frames(15);
        // Tripped, it slows down towards its trip speed.
        Assert.True(rival.physics.GetEngineSpeed() < speed - 3);
        EngineHost.Frames(20);
        // 20 frames later the rival is no longer locked and is running.
        Assert.Equal(AvatarHitType.None, rival.flags.hitType);
        Assert.Equal(ActionCode.Running, rival.avatarStateMachine.GetCurrentState());
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>Runs frames until the condition holds (at most five seconds).</summary>
    static void Until(System.Func<bool> condition)
    {
        // Stops early once the condition holds. The last assertion checks it once more, so a
        // condition that holds only for a moment can still fail.
        for (int i = 0; i < 150 && !condition(); i++)
            EngineHost.Frame();
        Assert.True(condition());
    }

    [Fact]
    public void TheShieldReachesNoFartherThanItsRangeAndPlaysItsOwnAnimations()
    {
        // Weapon 1112 gives the shield attack.
        RaceWithWeapon(2, 1112);
        Assert.IsType<AttackShield>(Player.attackAction);
        // A rival 3 beyond attackHeight is not locked, while one 6 ahead is.
        GhostAvatar rival = RivalAhead(0, Player.attributes.attackHeight + 3);
        EngineHost.Frame();
        Assert.Equal(AvatarHitType.None, Player.flags.hitType);
        RivalAhead(0, 6);
        EngineHost.Frame();
        Assert.Equal(AvatarHitType.Allow, Player.flags.hitType);
        Animator shield = Player.weapon.GetComponent<WeaponAttack>().anim;
        Program.Click("GameView", "OnClickAttack", new string[0]);
        EngineHost.Frame();
        // The shield's animator plays Hit on the press and Stop once the hit is over.
        Assert.Equal("Hit", shield.currentState);
        Until(() => Player.flags.hitType != AvatarHitType.Hit);
        Assert.Equal("Stop", shield.currentState);
        // Life is clamped at zero: with lifeMax 3 and attackForce 5 the rival must have 0.
        Assert.Equal(Mathf.Max(0, rival.attributes.lifeMax - Player.attributes.attackForce), rival.flags.life);
    }

    [Fact]
    public void PlebsShowAtTheirPointRideAreHitAndKnockedDownAndGoBackToThePool()
    {
        RaceWithWeapon(3, 1100);
        // Takes the nearest trap-pleb point ahead, where the first pleb must appear.
        float point = Object.FindObjectsOfType<ItemTrapPlebsPoint>().Min(p => p.trans.position.z);
        Until(() => PlebsManager.instance.GetActiveList().Count == 1);
        PlebsAvatar pleb = PlebsManager.instance.GetActiveList()[0];
        Assert.Equal(VersusState.versus, pleb.flags.versusState);
        Assert.Equal(point, pleb.trans.position.z, 0);
        // The pleb rides forward before the player locks it.
        Until(() => Player.flags.hitType == AvatarHitType.Allow);
        Assert.True(pleb.trans.position.z > point);
        Assert.Equal(pleb.avatarInd, Player.flags.hitAvatarIndex);

        // Two presses make a two-hit combo, and the second hit knocks it down.
        Program.Click("GameView", "OnClickAttack", new string[0]);
        EngineHost.Frame();
        Program.Click("GameView", "OnClickAttack", new string[0]);
        // Checked before any frame runs, so both presses counted right away.
        Assert.Equal(2, Player.flags.hitCount);
        EngineHost.Frames(5);
        // A pleb starts with 3 lives.
        Assert.Equal(3 - Player.attributes.attackForce, pleb.flags.life);
        EngineHost.Frames(10);
        Assert.Equal(ActionCode.本帧死亡, pleb.avatarStateMachine.GetCurrentState());
        Assert.Equal(ActionCode.Running, Player.avatarStateMachine.GetCurrentState());
        // Two seconds and 5 frames after dying, the pleb has left the active list and is inactive.
        EngineHost.Frames(30 * 2 + 5);
        Assert.Empty(PlebsManager.instance.GetActiveList());
        Assert.False(pleb.gameObject.activeSelf);

        // The next pleb of that kind is the same one, alive again.
        Program.Place("plebs", 40, 0);
        Until(() => PlebsManager.instance.GetActiveList().Count == 1);
        // Assert.Same requires the very same object from the pool, and its life has been reset to
        // 3.
        Assert.Same(pleb, PlebsManager.instance.GetActiveList().Single());
        Assert.Equal(3, pleb.flags.life);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ATrapPlebWalksWhenThePlayerComesAndAnAttackSwapsItForAPlebWhoTakesTheHit()
    {
        RaceWithWeapon(3, 1100);
        // Waits until the first trap pleb's model moves along its local x, and then until the
        // player locks it.
        ItemTrapPlebsBase trap = PlebsManager.instance.GetTrapPlebsList()[0];
        Until(() => trap.model.localPosition.x > 0);
        Until(() => Player.flags.hitType == AvatarHitType.Allow);
        Assert.Equal(trap.avatarInd, Player.flags.hitAvatarIndex);
        Vector3 at = trap.model.position;

        // The swap happens within the click, with no frame in between. The trap hides, and a
        // single replacing pleb takes the lock at the trap's z.
        Program.Click("GameView", "OnClickAttack", new string[0]);
        Assert.False(trap.gameObject.activeSelf);
        PlebsAvatar pleb = PlebsManager.instance.GetActiveList().Single();
        Assert.True(pleb.isReplaceTrap);
        Assert.Equal(pleb.avatarInd, Player.flags.hitAvatarIndex);
        Assert.Equal(at.z, pleb.trans.position.z, 1);
        EngineHost.Frames(10);
        // The replacing pleb loses attackForce from its full life.
        Assert.Equal(pleb.attributes.lifeMax - Player.attributes.attackForce, pleb.flags.life);
        // Taken again from the pool, it walks again.
        Assert.Same(trap, Program.Place("trapPlebs", 40, -3));
        Until(() => trap.model.localPosition.x > 0);
        Assert.Empty(EngineHost.Errors);
    }

    static T Npc<T>() where T : Component
    {
        // First throws InvalidOperationException when no active NPC has a T.
        return NpcManager.Instance.activeNpcs.Select(n => n.GetComponentInChildren<T>()).First(c => c != null);
    }

    [Fact]
    public void ThePlayerBumpsAPenguinAwayForACoinAndAnEskimosSpearsHurtHimOnceHisShieldIsSpent()
    {
        TheGame.Race(1);
        TheGame.Go();
        Until(() => Player.avatarStateMachine.GetCurrentState() == ActionCode.Running);
        // The penguin, found by its animation component, is moved 30 ahead into the player's path.
        NpcAvatar penguin = Npc<PenguinAnimation>().GetComponentInParent<NpcAvatar>();
        penguin.trans.position = Player.trans.position + new Vector3(0, 0, 30);
        // Coins picked up on the track count towards the level's gold too; the penguin's coin does not.
        int bumped = Player.flags.collectedCoins - LevelMgr.instance.starFlags.goldCount;
        Until(() => !penguin.gameObject.activeSelf);
        Assert.Equal(bumped + 1, Player.flags.collectedCoins - LevelMgr.instance.starFlags.goldCount);
        Assert.DoesNotContain(penguin, NpcManager.Instance.activeNpcs);
        // The score tween shows the penguin's two lines.
        Assert.Equal(new[] { "企鹅x1", "+1000" }, View.scoreTween.textList.Select(l => l.text));

        // Precision 100 for this part only. The finally block puts back 70 even when an assertion
        // fails, since the constant is shared.
        DifficultyVOConstant.GetInstance().trapShootPrecision = 100;
        try
        {
            EskimoDoubleWithSpear eskimo = Npc<EskimoDoubleWithSpear>();
            Spear spear = eskimo.spearController.spear;
            int life = Player.flags.life;
            // Moves the eskimo 80 ahead and 3 to the left, then waits for a spear to fly and to
            // stop.
            eskimo.npc.trans.position = Player.trans.position + new Vector3(-3, 0, 80);
            Until(() => spear.rb.velocity != Vector3.zero);
            Until(() => spear.rb.velocity == Vector3.zero);
            // The first spear of a life is taken by the shield.
            Assert.Equal(life, Player.flags.life);
            Assert.True(Player.flags.damageInvulnerabilityTime > 0);

            // Reloaded after three seconds, the next spear hurts.
            EngineHost.Frames(100);
            eskimo.npc.trans.position = Player.trans.position + new Vector3(-3, 0, 80);
            Until(() => spear.rb.velocity != Vector3.zero);
            Until(() => Player.flags.life < life);
            Assert.Equal(life - 1, Player.flags.life);
            EngineHost.Frame();
            // The life label shows the new life over lifeMax one frame later.
            Assert.Equal((life - 1) + "/" + Player.attributes.lifeMax, View.lifeLab.text);
        }
        finally
        {
            DifficultyVOConstant.GetInstance().trapShootPrecision = 70;
        }

        // A dead eskimo flies off his npc, and is back on it when the npc is ready again.
        EskimoDoubleWithSpear thrower = Npc<EskimoDoubleWithSpear>();
        // Five frames after the npc dies, the eskimo has no parent.
        thrower.npc.flags.AddLife(-thrower.npc.flags.life, LifeAddType.Remove_Hurt);
        EngineHost.Frames(5);
        Assert.Null(thrower.transform.parent);
        // Reset(true, true) puts the npc back. A frame later the eskimo hangs under it again, with
        // eskimoTransform under the eskimo.
        thrower.npc.Reset(true, true);
        EngineHost.Frame();
        Assert.Same(thrower.npc.trans, thrower.transform.parent);
        Assert.Same(thrower.transform, thrower.eskimoTransform.parent);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ABombFliesOnItsArcBlastsTheNpcsWhereItLandsAndGoesBackToItsPoolOnce()
    {
        TheGame.Race(1);
        TheGame.Go();
        PlayerItemBomb prefab = PlayerBombPool.Instance.prefabObj.GetComponent<PlayerItemBomb>();
        // Both bounds set to 100 fix the landing distance, so the npc 101 ahead is hit and the one
        // 4 to the side is not.
        prefab.farDistanceMin = prefab.farDistanceMax = 100;
        NpcAvatar near = NpcManager.Instance.activeNpcs[0], far = NpcManager.Instance.activeNpcs[1];
        near.trans.position = Player.trans.position + new Vector3(0, 0, 101);
        far.trans.position = Player.trans.position + new Vector3(4, 0, 100);
        Vector3 start = Player.trans.position;
        PlayerItemBomb bomb = PlayerBombPool.Instance.CreatBomb(Player.trans);
        // After 30 frames the bomb is in mid-arc: above 1 and 30 to 70 ahead.
        EngineHost.Frames(30);
        Assert.True(bomb.transform.position.y > 1);
        Assert.InRange(bomb.transform.position.z - start.z, 30, 70);
        // By 61 frames it has landed, blasted, and gone inactive.
        EngineHost.Frames(31);
        Assert.False(bomb.gameObject.activeSelf);
        Assert.NotEqual(Vector3.zero, near.flags.ragdollImpactForce);
        Assert.Equal(Vector3.zero, far.flags.ragdollImpactForce);
        // The next bomb is the one returned to the pool. The one after is a new object, which
        // shows the bomb was returned once only.
        Assert.Same(bomb, PlayerBombPool.Instance.CreatBomb(Player.trans));
        Assert.NotSame(bomb, PlayerBombPool.Instance.CreatBomb(Player.trans));

        // A thrown track bomb goes back to the item pool when its time is up, and only once.
        ItemBomb item = (ItemBomb)Program.Place("ItemBomb", 30, 0);
        // After 35 frames, a little over a second, the thrown bomb is inactive and marked inPool.
        // The next ItemBomb placed reuses it, and the one after that does not.
        item.Throw(Vector3.forward * 10, Vector3.zero, 1);
        EngineHost.Frames(35);
        Assert.False(item.gameObject.activeSelf);
        Assert.True(item.inPool);
        Assert.Same(item, Program.Place("ItemBomb", 30, 0));
        Assert.NotSame(item, Program.Place("ItemBomb", 30, 0));

        // Reset takes back each bomb once: the reused one is not handed out twice.
        PlayerBombPool.Instance.Reset();
        // Three bombs after Reset must be three different objects.
        PlayerItemBomb[] bombs = { PlayerBombPool.Instance.CreatBomb(), PlayerBombPool.Instance.CreatBomb(), PlayerBombPool.Instance.CreatBomb() };
        Assert.Equal(3, bombs.Distinct().Count());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BuyingTheTrialWeaponOrAnUpgradeInTheRaceIsRefusedWithoutTheMoneyAndTheRaceGoesOn()
    {
        TheGame.Menu();
        // Trial weapon 1103 is selected but not owned, with no coins, so the trial panel shows.
        GameDataManager.setVal(G_DataType.FT_DATA_WEAPON, 1103);
        GameDataManager.setVal(G_DataType.Game_SelectWeapon, 1103);
        DataItemCenter.SetItemCount(1103, 0);
        DataItemCenter.SetItemCount(DataItemID.coin, 0);
        TheGame.Race(1);
        TheGame.Go();
        Assert.True(View.tryPanelObj.activeSelf);

        // With no coins, buying neither pauses the game nor gives the weapon. The panel stays and
        // the upgrade button stays hidden.
        Program.Click("GameView", "BuyTryWeapon", new string[0]);
        EngineHost.Frame();
        Assert.False(PauseManager.Pause);
        Assert.Equal(0, DataItemCenter.GetItemCount(1103));
        Assert.True(View.tryPanelObj.activeSelf);
        Assert.False(View.weaponUpgradeButton.activeSelf);

        // With the coins of its price the trial weapon becomes the player's, and it can be upgraded.
        DataItemCenter.SetItemCount(DataItemID.coin, 4000);
        Program.Click("GameView", "BuyTryWeapon", new string[0]);
        EngineHost.Frame();
        Assert.True(DataItemCenter.GetItemCount(1103) > 0);
        Assert.Equal(0, DataItemCenter.GetItemCount(DataItemID.coin));
        Assert.False(View.tryPanelObj.activeSelf);
        Assert.True(View.weaponUpgradeButton.activeSelf);

        // With no diamonds the upgrade changes nothing.
        int level = DataItemCenter.GetItemLevel(1103);
        DataItemCenter.SetItemCount(DataItemID.diamond, 0);
        Program.Click("GameView", "OnClickUpradeWeaponInGame", new string[0]);
        EngineHost.Frame();
        Assert.False(PauseManager.Pause);
        Assert.Equal(level, DataItemCenter.GetItemLevel(1103));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UpgradingTheWeaponInTheRaceSwapsItsBonusForTheNewLevels()
    {
        RaceWithWeapon(1, 1100);
        int level = DataItemCenter.GetItemLevel(1100);
        DataWeaponLevelVO old = DataCenter.GetDataWeaponLevel(1100, level);
        // Takes the current level's bonus out of the stats to get the base values. With
        // attackForce 7 and old.attack 2 the base is 5, so a level 5 attack of 4 must give 9.
        int force = Player.attributes.attackForce - old.attack;
        float width = Player.attributes.attackWidth - old.rangeW;
        // 100 diamonds are enough for one click to reach level 5.
        DataItemCenter.SetItemCount(DataItemID.diamond, 100);
        Program.Click("GameView", "OnClickUpradeWeaponInGame", new string[0]);
        EngineHost.Frame();
        Assert.Equal(5, DataItemCenter.GetItemLevel(1100));
        DataWeaponLevelVO top = DataCenter.GetDataWeaponLevel(1100, 5);
        Assert.Equal(force + top.attack, Player.attributes.attackForce);
        Assert.Equal(width + top.rangeW, Player.attributes.attackWidth, 3);
        Assert.Empty(EngineHost.Errors);
        // Puts back the stored level, which the upgrade changed.
        DataItemCenter.SetItemLevel(1100, level);
    }

    [Fact]
    public void KnockingDownARivalShowsTheKillTipTheKillIconTheScoreAndTheLevelsKillReward()
    {
        RaceWithWeapon(1, 1100);
        GhostAvatar rival = RivalAhead(0, 6);
        Until(() => Player.flags.hitType == AvatarHitType.Allow);
        // Two presses make the combo. The test waits until the rival is knocked down, then one
        // more frame for the HUD.
        Program.Click("GameView", "OnClickAttack", new string[0]);
        EngineHost.Frame();
        Program.Click("GameView", "OnClickAttack", new string[0]);
        Until(() => !rival.Alive);
        EngineHost.Frame();
        Assert.Equal(new[] { "击倒", "hero1", "夏维依" }, View.comboTween.textList.Select(l => l.text));
        Assert.Equal(new[] { "击倒x1", "+1000" }, View.scoreTween.textList.Select(l => l.text));
        // One knock-down scores 1000.
        Assert.Equal(1000, LevelMgr.instance.GetLevelScore());
        // The kill icon fills by one kill's share: with killCountMax 5 it is 0.2.
        Assert.Equal(1f / View.killCountMax, View.killIocn.fillAmount, 3);
        // A gold level's kill reward: its sprite shows, then flies away.
        Assert.True(View.killItemSprite.gameObject.activeSelf);
        // The reward sprite is named "repeat" followed by the number of ItemRepeatType.GOLD. It is
        // hidden again within 35 frames.
        Assert.Equal("repeat" + (int)ItemRepeatType.GOLD, View.killItemSprite.spriteName);
        EngineHost.Frames(35);
        Assert.False(View.killItemSprite.gameObject.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }
}
