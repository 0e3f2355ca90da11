using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level's content on the track: the shipped level files, placed when a race starts, with their chances and level and round conditions.</summary>
public class LevelContentTests
{
    static PlayerAvatar Player { get { return CharHelper.GetAvatar(); } }

    static List<BaseItem> Items(TrackPath path)
    {
        return path.chunks.SelectMany(c => path.GetChunkBehavior(c).items).ToList();
    }

    static TrackPath Track(float length)
    {
        return new TrackPath(length, 100, new GameObject("Track").transform);
    }

    [Fact]
    public void ARaceLoadsItsLevelsItemsAlongTheTrackAndRunsItsLapsOnThem()
    {
        TheGame.Race(2);
        TrackPath path = TrackManager.Instance.CurrentPath;
        List<BaseItem> items = Items(path);
        // Level 2 has two laps of 1000 m: each gets the level's set, closed by its lap end.
        Assert.Equal(new[] { 1000f, 2000f }, items.Where(i => i.itemId == "ItemRoadEnd").Select(i => i.transform.position.z));
        Assert.Equal(new[] { new Vector3(-2, 1, 200), new Vector3(-2, 1, 1200) }, items.Where(i => i.itemId == "banana").Select(i => i.transform.position));
        Assert.IsType<ItemPoints>(items.First(i => i.itemId == "banana"));
        // The obstacle listed for round 2 only.
        Assert.Contains(items, i => i.itemId == "ItemObstacle" && i.transform.position == new Vector3(-3, 0, 1500));
        Assert.DoesNotContain(items, i => i.transform.position == new Vector3(-3, 0, 500));
        // The coin generator fills each 100 m chunk with 5 coins; every item is on the chunk below it.
        Assert.Equal(100, items.Count(i => i.itemId == "coin"));
        Assert.All(items, i => Assert.InRange(i.transform.position.z, i.trackCount * 100, i.trackCount * 100 + 100));

        // Without the rivals, who would pick up coins too.
        GhostManager.Instance.SetGhostActive(false);
        TheGame.Go();
        GameView view = UIManager.FindOpenView("GameView").GetComponent<GameView>();
        Assert.False(view.lastRoundObj.activeSelf);
        for (int i = 0; i < 2000 && Player.trans.position.z < 1010; i++)
            EngineHost.Frame();
        Assert.Equal(1, Player.flags.levelRoundCount);
        Assert.True(view.lastRoundObj.activeSelf);
        Assert.EndsWith("2", view.roundCurr.spriteName);
        // The coins along the middle were picked up on the way.
        List<BaseItem> coins = items.Where(i => i.itemId == "coin").ToList();
        Assert.All(coins.Where(c => c.transform.position.z < 1000), c => Assert.False(c.gameObject.activeSelf));
        Assert.Equal(coins.Count(c => !c.gameObject.activeSelf), LevelMgr.instance.starFlags.goldCount);
        Assert.False(LevelMgr.instance.isGameEnd);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ItemsArePlacedByTheirChanceAndOnlyInTheLevelsAndRoundsTheyList()
    {
        TheGame.Race(3);
        TrackPath path = Track(1200);
        LevelItemsData level = new LevelItemsData
        {
            sets = new[]
            {
                new ItemsSet { items = new[]
                {
                    new ItemReference { itemId = "banana", trackDistance = 0.5f, levelProb = "1,3" },
                    new ItemReference { itemId = "pineapple", trackDistance = 0.5f, levelProb = "1,2" },
                    new ItemReference { itemId = "strawberry", trackDistance = 0.25f, roundProb = "1,3" },
                    new ItemReference { itemId = "life", probability = 0 },
                    new ItemReference { itemId = "no such item" },
                } },
                new ItemsSet { probability = 0, items = new[] { new ItemReference { itemId = "ItemObstacle" } } },
            },
            generators = new[] { new ItemGeneratorSimple { itemId = "coin", amount = 2 }, new ItemGenerator(ItemGeneratorType.None) },
        };
        level.PlaceItems(path, 3, 3);
        List<BaseItem> items = Items(path);
        // Three laps of 400 m: the banana of levels 1 and 3 in each, the strawberry in rounds 1 and 3.
        Assert.Equal(new[] { 200f, 600f, 1000f }, items.Where(i => i.itemId == "banana").Select(i => i.transform.position.z));
        Assert.Equal(new[] { 100f, 900f }, items.Where(i => i.itemId == "strawberry").Select(i => i.transform.position.z));
        // Generators fill every chunk of the track once, whatever the laps.
        Assert.All(path.chunks, c => Assert.Equal(2, path.GetChunkBehavior(c).items.Count(i => i.itemId == "coin")));
        Assert.Equal(5 + 24, items.Count);

        // A set is placed whole or not at all, by its chance, and each item by its own.
        path = Track(1200);
        new LevelItemsData { sets = new[]
        {
            new ItemsSet { probability = 0.5f, items = new[] { new ItemReference { itemId = "banana" }, new ItemReference { itemId = "pineapple" } } },
            new ItemsSet { items = new[] { new ItemReference { itemId = "coin", probability = 0.5f } } },
        } }.PlaceItems(path, 3, 200);
        items = Items(path);
        int bananas = items.Count(i => i.itemId == "banana");
        Assert.InRange(bananas, 60, 140);
        Assert.Equal(bananas, items.Count(i => i.itemId == "pineapple"));
        Assert.InRange(items.Count(i => i.itemId == "coin"), 60, 140);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void APlacedItemTakesItsReferencesParametersAndColliderSwitch()
    {
        TheGame.Race(1);
        TheGame.Go();
        TrackPath path = TrackManager.Instance.CurrentPath;
        float z = Player.trans.position.z + 30;
        float ahead = z / path.length;
        int life = Player.flags.life;
        new LevelItemsData { sets = new[] { new ItemsSet { items = new[]
        {
            new ItemReference { itemId = "life", trackDistance = ahead, parameters = "<parameters hurtLifeAddScene='-3' />" },
            new ItemReference { itemId = "ItemObstacle", trackDistance = ahead, positionOffset = new Vector3(4, 0, 0), disableColliders = true },
            new ItemReference { itemId = "trapPlebs", trackDistance = ahead, positionOffset = new Vector3(-20, 0, 0), parameters = "<parameters attributeSceneInd='2' />" },
        } } } }.PlaceItems(path, 1, 1);
        BaseItem obstacle = Items(path).Single(i => i.itemId == "ItemObstacle" && Mathf.Abs(i.transform.position.z - z) < 0.01f);
        // The level's attribute for the civilian, over its prefab's.
        Assert.Equal(2, ((ItemTrapPlebsBase)Items(path).Single(i => i.itemId == "trapPlebs" && Mathf.Abs(i.transform.position.z - z) < 0.01f)).GetAttributeInd());
        Assert.False(obstacle.CollidersEnabled);
        Assert.False(obstacle.colliders[0].enabled);
        EngineHost.Frames(120);
        // The life pickup's +1 with the level's -3 on top.
        Assert.Equal(life - 2, Player.flags.life);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EveryLevelOfTheTablesHasItsItemsAndCoinsEnoughForItsGoldStars()
    {
        TheGame.Race(1);
        foreach (DataLevelVO vo in DataCenter.dataLevelList.Concat(DataCenter.dataLevelActivityList))
        {
            TrackPath path = Track(2000);
            LevelItemsData.Load(vo.prefab).PlaceItems(path, vo.levelId, vo.levelRoundTotal);
            List<BaseItem> items = Items(path);
            Assert.Equal(vo.levelRoundTotal, items.Count(i => i is ItemRoadEnd));
            if (vo.starType == LevelStarType.Gold)
                Assert.True(items.Count(i => i is ItemSkully) >= vo.StarValue().Max(), vo.prefab);
        }
    }
}
