/*
 * Checks the level-data model shared by the game and its level editor. A level is a LevelItemsData
 * of item sets, segment items and generators. DataSerializer writes it as XML and reads it back,
 * rebuilding each polymorphic element through its factory from a type attribute and leaving absent
 * attributes at their class defaults. Generators turn a TrackChunk and a seed into ItemReferences,
 * and two runs are compared through their serialized text. The rest covers the editor side:
 * factories, per-type editor behaviours, editable transforms carried into references and back,
 * bundle proxies, and mesh merging.
 */
using System.IO;
using Code.GameEditor;
using UnityEngine;
using Xunit;

/// <summary>Level data: the level file, item references, generators, factories and the level editor's pieces.</summary>
public class LevelDataTests
{
    /// <summary>
    /// Runs before each test, because xUnit builds one instance per test.
    /// </summary>
    public LevelDataTests()
    {
        TheGame.Start();
    }

    /// <summary>
    /// Builds a level that covers every nesting the serializer must handle: an item with every
    /// optional field and an editable transform, a selector whose weighted set holds a rail next to
    /// a plain segment item, and a random generator wrapping two generators beside a cave
    /// decoration generator. The plain rock and the second selector set keep their defaults, so the
    /// round trip also shows how defaults come back.
    /// </summary>
    static LevelItemsData SampleLevel()
    {
        ItemReference coin = new ItemReference { itemId = "coin", trackDistance = 0.25f, positionOffset = new Vector3(-1.5f, 0.5f, 0), trackRotation = Quaternion.Euler(0, 30, 0), lowHide = true, probability = 0.5f, levelProb = "1,2", roundProb = "2", parameters = "<parameters hurtLifeAddScene=\"-2\" />" };
        coin.editableTransforms = new[] { new ItemReferenceEditableTransform { name = "Bar", position = new Vector3(0, 2, 0), scale = new Vector3(1, 3, 1), rotation = Quaternion.identity } };
        SegmentItemReferenceRail rail = new SegmentItemReferenceRail { itemId = "rail", trackDistance = 0.5f };
        rail.points = new[] { new SegmentItemReferenceRailPoint { position = new Vector3(0, 1, 0) }, new SegmentItemReferenceRailPoint { position = new Vector3(0, 1, 20) } };
        SegmentItemReferenceSelector selector = new SegmentItemReferenceSelector { trackDistance = 0.75f };
        selector.sets = new[] { new SegmentItemsSet { probability = 0.3f, items = new SegmentItemReference[] { rail } }, new SegmentItemsSet { items = new[] { new SegmentItemReference { itemId = "rock" } } } };
        ItemGeneratorRandom random = new ItemGeneratorRandom();
        random.generators = new ItemGenerator[] { new ItemGeneratorSimple { itemId = "tree", amount = 3, probability = 2 }, new ItemGeneratorCoins { coinsAmount = 4 } };
        return new LevelItemsData
        {
            sets = new[] { new ItemsSet { probability = 0.8f, items = new[] { coin, new ItemReference { itemId = "rock" } } } },
            segmentItems = new SegmentItemReference[] { selector },
            generators = new ItemGenerator[] { random, new ItemGeneratorCaveDecoration { lightsDistance = 30 } },
        };
    }

    [Fact]
    public void LevelItemsAreWrittenToAFileAndReadBackEqual()
    {
        // The level is written to disk, read back and saved again. Equal text means every field
        // survived and the output does not drift across a load.
        string path = Path.Combine(TheGame.DataDir, "Level1.xml");
        File.WriteAllText(path, DataSerializer.Save("level", SampleLevel()));

        LevelItemsData level = new LevelItemsData();
        DataSerializer.Load(File.ReadAllText(path), level);
        Assert.Equal(File.ReadAllText(path), DataSerializer.Save("level", level));

        ItemReference coin = level.sets[0].items[0];
        Assert.Equal(0.8f, level.sets[0].probability);
        Assert.Equal(new Vector3(-1.5f, 0.5f, 0), coin.positionOffset);
        Assert.Equal(Quaternion.Euler(0, 30, 0), coin.trackRotation);
        Assert.Equal("1,2", coin.levelProb);
        Assert.Equal(new Vector3(1, 3, 1), coin.editableTransforms[0].scale);
        // The rock was written with its defaults.
        Assert.Equal(1f, level.sets[0].items[1].probability);
        Assert.Equal(Vector3.one, level.sets[0].items[1].scale);
        Assert.Null(level.sets[0].items[1].editableTransforms);
        // Each element comes back as the class its factory made it from, nested ones too.
        SegmentItemReferenceSelector selector = Assert.IsType<SegmentItemReferenceSelector>(level.segmentItems[0]);
        SegmentItemReferenceRail rail = Assert.IsType<SegmentItemReferenceRail>(selector.sets[0].items[0]);
        Assert.Equal(new Vector3(0, 1, 20), rail.points[1].position);
        Assert.IsType<SegmentItemReference>(selector.sets[1].items[0]);
        ItemGeneratorRandom random = Assert.IsType<ItemGeneratorRandom>(level.generators[0]);
        Assert.Equal(3, Assert.IsType<ItemGeneratorSimple>(random.generators[0]).amount);
        Assert.Equal(4, Assert.IsType<ItemGeneratorCoins>(random.generators[1]).coinsAmount);
        Assert.Equal(30f, Assert.IsType<ItemGeneratorCaveDecoration>(level.generators[1]).lightsDistance);
    }

    [Fact]
    public void AHandWrittenLevelKeepsTheDefaultsOfWhatItLeavesOut()
    {
        LevelItemsData level = new LevelItemsData();
        // A minimal file: the set has no probability, the coin gives only trackDistance, and the
        // second generator has no type attribute at all.
        DataSerializer.Load("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<level><sets><item><items><item itemId='coin' trackDistance='0.1' /></items></item></sets>"
            + "<generators><item type='Coins' coinsAmount='5' /><item /></generators></level>", level);
        ItemReference coin = level.sets[0].items[0];
        // The missing probability comes back as 1, the class default.
        Assert.Equal(1f, level.sets[0].probability);
        Assert.Equal(0.1f, coin.trackDistance);
        Assert.Equal(Vector3.one, coin.scale);
        Assert.Equal(Quaternion.identity, coin.trackRotation);
        Assert.False(coin.lowHide);
        Assert.Null(coin.levelProb);
        // A section left out of the file yields an empty array, not null.
        Assert.Empty(level.segmentItems);
        ItemGeneratorCoins coins = Assert.IsType<ItemGeneratorCoins>(level.generators[0]);
        Assert.Equal(5, coins.coinsAmount);
        // coinsSeparation is not given, so it keeps its default of 2, while coinsAmount takes the
        // file's 5.
        Assert.Equal(2, coins.coinsSeparation);
        // No type is the factory's first: a generator that places nothing.
        Assert.Equal(ItemGeneratorType.None, level.generators[1].type);
        // GenerateItems on this generator returns null, whereas an empty random generator returns
        // an empty array.
        Assert.Null(level.generators[1].GenerateItems(new TrackChunk(0, 0, 100, 2, 1000), 1));
    }

    [Fact]
    public void AnItemTakesItsParametersFromItsReferenceOverItsDefaults()
    {
        // A fresh component holds its field defaults, so saving it gives the default parameters
        // text: probability 1, time scale 0.5, timeout 3.
        ItemCinematicCamera item = new GameObject("CinCam").AddComponent<ItemCinematicCamera>();
        // The editor writes the placed item's parameters into its reference.
        ItemReference reference = new ItemReference { itemId = "cinCam", parameters = DataSerializer.Save("parameters", item) };
        Assert.Equal("<parameters cinCamProbability=\"1\" cinCamTimeScale=\"0.5\" cinCamTimeout=\"3\" />", reference.parameters);
        // Only the timeout is overridden. The set round trip keeps the parameters as plain text
        // for loading later.
        reference.parameters = "<parameters cinCamTimeout='5' />";
        ItemsSet set = new ItemsSet();
        DataSerializer.Load(DataSerializer.Save("set", new ItemsSet { items = new[] { reference } }), set);

        // An item used before gets its defaults back first, then the reference's parameters.
        DataSerializer.Load("<p cinCamTimeScale='0.1' />", item);
        // Defaults are restored first, which replaces the leftover 0.1. The reference text then
        // sets only cinCamTimeout, giving 1, 0.5 and 5.
        item.LoadDefaultParameters();
        DataSerializer.Load(set.items[0].parameters, item);
        Assert.Equal("<parameters cinCamProbability=\"1\" cinCamTimeScale=\"0.5\" cinCamTimeout=\"5\" />", DataSerializer.Save("parameters", item));
        Object.Destroy(item.gameObject);
    }

    /// <summary>
    /// Every generator below runs on this chunk. A track distance is metres divided by the 1000
    /// metre track, so 20 m reads as 0.02.
    /// </summary>
    static TrackChunk Chunk()
    {
        // 100 metres from the start of a 1000 metre track, a waypoint every 2 metres (51 waypoints, half width 6, height 2).
        return new TrackChunk(0, 0, 100, 2, 1000);
    }

    /// <summary>
    /// Comparing this text compares every saved field of two item arrays at once.
    /// </summary>
    static string Text(ItemReference[] items)
    {
        return DataSerializer.Save("items", new ItemsSet { items = items });
    }

    [Fact]
    public void GeneratorsGiveTheSameItemsForTheSameSeedAndFollowTheirRules()
    {
        TrackChunk chunk = Chunk();
        ItemGeneratorSimple simple = new ItemGeneratorSimple { itemId = "tree", amount = 6, rangeLength = 0.2f, rangeWidth = 0.8f, minRangeWidth = 0.5f, normalizedHeight = 0.5f, heightOffset = 1, scaleFrom = Vector3.one, scaleTo = 2 * Vector3.one };
        ItemReference[] trees = simple.GenerateItems(chunk, 7);
        // The same seed gives the same text and a different seed gives different placement, so the
        // seed drives where items go.
        Assert.Equal(Text(trees), Text(simple.GenerateItems(chunk, 7)));
        Assert.NotEqual(Text(trees), Text(simple.GenerateItems(chunk, 8)));
        Assert.Equal(6, trees.Length);
        foreach (ItemReference tree in trees)
        {
            Assert.Equal("tree", tree.itemId);
            // Waypoints 10 to 40 of 51: 20 to 80 metres.
            Assert.InRange(tree.trackDistance, 0.02f, 0.08f);
            // rangeWidth and minRangeWidth scale the half width of 6, so each tree sits between 3
            // and 4.8 metres to either side.
            Assert.InRange(Mathf.Abs(tree.positionOffset.x), 0.5f * 6 - 0.001f, 0.8f * 6 + 0.001f);
            // The height is normalizedHeight times the chunk height plus heightOffset: 0.5 × 2 + 1
            // = 2.
            Assert.Equal(2 * 0.5f + 1, tree.positionOffset.y, 4);
            // Scale falls between scaleFrom and scaleTo, with x and z equal.
            Assert.InRange(tree.scale.x, 1f, 2f);
            Assert.Equal(tree.scale.x, tree.scale.z);
        }

        // Five coins three waypoints apart: 3 × 2 m = 6 m, which is 0.006 of the track between
        // neighbours.
        ItemReference[] coins = new ItemGeneratorCoins { coinsAmount = 5, coinsSeparation = 3 }.GenerateItems(chunk, 3);
        Assert.Equal(5, coins.Length);
        for (int i = 1; i < coins.Length; i++)
        {
            // Three waypoints (6 metres) apart, in one row one metre above the track.
            Assert.Equal(0.006f, coins[i].trackDistance - coins[i - 1].trackDistance, 4);
            Assert.Equal(coins[0].positionOffset, coins[i].positionOffset);
            Assert.Equal("skully", coins[i].itemId);
        }
        Assert.Equal(1f, coins[0].positionOffset.y, 4);
        // The row's side offset stays within 0.7 of the half width, that is 4.2 metres.
        Assert.InRange(Mathf.Abs(coins[0].positionOffset.x), 0, 0.7f * 6);
        // A chunk too short for the whole row gets none.
        Assert.Empty(new ItemGeneratorCoins { coinsAmount = 10, coinsSeparation = 5 }.GenerateItems(chunk, 3));
    }

    [Fact]
    public void CaveDecorationPlacesPairsOfTreesAtItsSpacing()
    {
        TrackChunk chunk = Chunk();
        // At waypoints: every 20 metres measured along the waypoints, from the 10th (20 m) on.
        ItemReference[] trees = new ItemGeneratorCaveDecoration { lightsDistance = 20 }.GenerateItems(chunk, 1);
        Assert.Equal(10, trees.Length);
        Assert.Equal(0.02f, trees[0].trackDistance, 4);
        Assert.Equal(0.1f, trees[9].trackDistance, 4);
        // Each pair sits at the full half width, right then left, one metre up, and the left tree
        // has scale (1, 0.5, 1).
        Assert.Equal(new Vector3(6, 1, 0), trees[0].positionOffset);
        Assert.Equal(new Vector3(-6, 1, 0), trees[1].positionOffset);
        Assert.Equal(new Vector3(1, 0.5f, 1), trees[1].scale);
        Assert.Equal("tree", trees[1].itemId);
        // Along the chunk: at 20, 40, 60 and 80 metres, not at either end.
        ItemReference[] along = new ItemGeneratorCaveDecoration { lightsDistance = 20, addLightsAtWaypointsOnly = false }.GenerateItems(chunk, 1);
        // Four positions in pairs give eight trees, the last at 80 m, which is 0.08 of the track.
        Assert.Equal(8, along.Length);
        Assert.Equal(0.08f, along[7].trackDistance, 4);
        // A spacing of one metre or less places none.
        Assert.Empty(new ItemGeneratorCaveDecoration { lightsDistance = 1 }.GenerateItems(chunk, 1));
    }

    [Fact]
    public void RandomGeneratorPicksOneGeneratorByWeight()
    {
        TrackChunk chunk = Chunk();
        ItemGeneratorRandom random = new ItemGeneratorRandom();
        // Across 20 seeds the generator with weight 0 is never drawn. The picked generator yields
        // exactly one item, and both the choice and the item repeat for the same seed.
        random.generators = new ItemGenerator[] { new ItemGeneratorSimple { itemId = "never", probability = 0 }, new ItemGeneratorSimple { itemId = "rock", probability = 3 } };
        for (int seed = 0; seed < 20; seed++)
        {
            ItemReference[] items = random.GenerateItems(chunk, seed);
            Assert.Equal("rock", Assert.Single(items).itemId);
            Assert.Equal(Text(items), Text(random.GenerateItems(chunk, seed)));
        }
        // Even weights: over many chunks both are picked.
        random = new ItemGeneratorRandom();
        // Both generators keep the default weight of 1. Over 100 seeds, a count for "a" between 25
        // and 75 shows both are reachable without demanding an exact split.
        random.generators = new ItemGenerator[] { new ItemGeneratorSimple { itemId = "a" }, new ItemGeneratorSimple { itemId = "b" } };
        int a = 0;
        for (int seed = 0; seed < 100; seed++) if (random.GenerateItems(chunk, seed)[0].itemId == "a") a++;
        Assert.InRange(a, 25, 75);
        // Read back from a level file, the generator places the same items.
        LevelItemsData loaded = new LevelItemsData();
        // Reloading rebuilds the nested generators, and the same seed then gives the same items as
        // the original.
        DataSerializer.Load(DataSerializer.Save("level", new LevelItemsData { generators = new ItemGenerator[] { random } }), loaded);
        Assert.Equal(Text(random.GenerateItems(chunk, 5)), Text(loaded.generators[0].GenerateItems(chunk, 5)));
        // A random generator with no generators returns an empty array.
        Assert.Empty(new ItemGeneratorRandom().GenerateItems(chunk, 1));
    }

    [Fact]
    public void FactoriesNameTheirTypesAndMakeInstancesWithTheirDefaults()
    {
        // The type keys map to these names in this order. Every key makes an instance whose type
        // name matches and whose serializable type maps back to that key, so saving and loading
        // agree, and each instance starts at probability 1.
        Assert.Equal(new[] { "Simple", "Random", "Coins", "CaveDecoration" }, ItemGeneratorFactory.Instance.GetTypes().Values);
        foreach (var type in ItemGeneratorFactory.Instance.GetTypes())
        {
            ItemGenerator generator = (ItemGenerator)ItemGeneratorFactory.Instance.GetInstance(type.Key);
            Assert.Equal(type.Value, generator.type.ToString());
            Assert.Equal(type.Key, ItemGeneratorFactory.Instance.GetSerializableType(generator));
            Assert.Equal(1f, generator.probability);
        }
        // GetGenerator builds from the enum value, here a coins generator with its default of 8
        // coins.
        Assert.Equal(8, ((ItemGeneratorCoins)ItemGeneratorFactory.GetGenerator(ItemGeneratorType.Coins)).coinsAmount);
        Assert.Equal(new[] { "Default", "Rail", "Selector" }, SegmentItemReferenceFactory.Instance.GetTypes().Values);
        foreach (var type in SegmentItemReferenceFactory.Instance.GetTypes())
            Assert.Equal(type.Key, SegmentItemReferenceFactory.Instance.GetSerializableType(SegmentItemReferenceFactory.Instance.GetInstance(type.Key)));
        Assert.IsType<SegmentItemReferenceRail>(SegmentItemReferenceFactory.Instance.GetGenerator(SegmentItemReferenceType.Rail));
        // The rail point factory has a single type, at key 0, named after the class.
        Assert.Equal("SegmentItemReferenceRailPoint", new SegmentItemReferenceRailPointFactory().GetTypes()[0]);
        Assert.IsType<SegmentItemReferenceRailPoint>(SegmentItemReferenceRailPointFactory.Instance.GetInstance(0));
        SegmentItemsSet set = Assert.IsType<SegmentItemsSet>(SegmentItemsSetFactory.Instance.GetInstance(0));
        Assert.Equal(1f, set.probability);
    }

    [Fact]
    public void AnItemsEditableTransformsTakeTheReferencesValuesOrTheirDefaults()
    {
        // A gate prefab with one editable child, Bar, at local (0, 1, 0). Registering it lets
        // ItemFactory create the gate by its id.
        GameObject prefab = EngineHost.CreatePrefab("Gate", typeof(BaseItem));
        GameObject bar = new GameObject("Bar");
        bar.transform.SetParent(prefab.transform, false);
        bar.transform.localPosition = new Vector3(0, 1, 0);
        prefab.GetComponent<BaseItem>().editableTransforms = new[] { bar.transform };
        ItemFactory.Instance.RegisterPrefab("levelDataGate", prefab.GetComponent<BaseItem>());

        // The editor reads the placed item's transforms into its reference; the level file keeps them.
        BaseItem placed = ItemFactory.Instance.CreateItem("levelDataGate", Vector3.zero, Quaternion.identity, Vector3.one, false);
        // The placed copy's Bar is moved and scaled. CopyFrom then captures its local values and
        // its name, which ToString returns.
        placed.editableTransforms[0].localPosition = new Vector3(2, 3, 0);
        placed.editableTransforms[0].localScale = new Vector3(1, 2, 1);
        ItemReferenceEditableTransform edited = new ItemReferenceEditableTransform();
        edited.CopyFrom(placed.editableTransforms[0]);
        Assert.Equal("Bar", edited.ToString());
        ItemReference reference = new ItemReference { itemId = "levelDataGate", editableTransforms = new[] { edited } };
        ItemsSet loaded = new ItemsSet();
        DataSerializer.Load(DataSerializer.Save("set", new ItemsSet { items = new[] { reference } }), loaded);

        // A new gate 50 m along z takes the saved local values, so Bar's world position is (2, 3,
        // 0) + (0, 0, 50).
        BaseItem item = ItemFactory.Instance.CreateItem("levelDataGate", new Vector3(0, 0, 50), Quaternion.identity, Vector3.one, false);
        item.LoadEditableTransforms(loaded.items[0].editableTransforms);
        Assert.Equal(new Vector3(2, 3, 0), item.editableTransforms[0].localPosition);
        Assert.Equal(new Vector3(2, 3, 50), item.editableTransforms[0].position);
        Assert.Equal(new Vector3(1, 2, 1), item.editableTransforms[0].localScale);
        // A reference without them puts back the prefab's own.
        item.LoadEditableTransforms(null);
        // Passing null restores the prefab's local position (0, 1, 0) and unit scale.
        Assert.Equal(new Vector3(0, 1, 0), item.editableTransforms[0].localPosition);
        Assert.Equal(Vector3.one, item.editableTransforms[0].localScale);
        Object.Destroy(placed.gameObject);
        Object.Destroy(item.gameObject);
    }

    [Fact]
    public void TheEditorFindsTheBehaviourOfEachDataType()
    {
        // Each data type maps to its own editor behaviour. Rail and Selector get theirs rather
        // than the one for a plain SegmentItemReference, and ItemsSet gets null.
        Assert.IsType<CustomDataSerializableWaypointBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new TrackWaypoint()));
        Assert.IsType<CustomDataSerializableSegmentItemReferenceSelectorBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new SegmentItemReferenceSelector()));
        Assert.IsType<CustomDataSerializableSegmentItemReferenceRailBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new SegmentItemReferenceRail()));
        Assert.IsType<CustomDataSerializableSegmentItemReferenceBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new SegmentItemReference()));
        Assert.IsType<CustomDataSerializableItemReferenceBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new ItemReference()));
        Assert.IsType<CustomDataSerializableTrackChunkBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new TrackChunk()));
        Assert.IsType<CustomDataSerializableTrackChunkStartPositionBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new TrackChunkStartPosition()));
        Assert.IsType<CustomDataSerializableSegmentItemReferenceRailPointBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new SegmentItemReferenceRailPoint()));
        Assert.IsType<CustomDataSerializableItemReferenceEditableTransformBehavior>(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new ItemReferenceEditableTransform()));
        Assert.Null(CustomDataSerializableBehaviorFactory.GetCustomBehavior(new ItemsSet()));
    }

    [Fact]
    public void ItemsBundleCreatesUpdatesAndRemovesItsProxies()
    {
        // Only levelDataRock is registered, so noSuchItem stands for an id the factory does not
        // know.
        ItemFactory.Instance.RegisterPrefab("levelDataRock", EngineHost.CreatePrefab("Rock", typeof(BaseItem)).GetComponent<BaseItem>());
        ItemsBundle bundle = new GameObject("Bundle").AddComponent<ItemsBundle>();
        bundle.items = new[]
        {
            new ItemBundleReferenceData { itemId = "levelDataRock", position = new Vector3(1, 0, 2), scale = Vector3.one, rotation = Quaternion.identity, optional = true },
            new ItemBundleReferenceData { itemId = "noSuchItem", scale = Vector3.one, rotation = Quaternion.identity },
        };
        bundle.checkPointsBelowFloor = new[] { new Vector3(0, -1, 0) };
        Assert.False(bundle.HasProxies());

        // The second call adds nothing: there are still two item proxies and one check point
        // proxy.
        bundle.CreateProxies();
        bundle.CreateProxies();
        ItemBundleReference[] proxies = bundle.GetComponentsInChildren<ItemBundleReference>();
        Assert.Equal(2, proxies.Length);
        Assert.Single(bundle.GetComponentsInChildren<ItemBundleCheckPointBelowFloor>());
        Assert.True(bundle.HasProxies());
        // A known item shows inside its proxy and cannot be edited; an unknown one shows nothing.
        BaseItem shown = proxies[0].GetComponentInChildren<BaseItem>();
        Assert.Equal("Rock", proxies[0].name);
        Assert.Equal(new Vector3(1, 0, 2), shown.transform.position);
        // The shown item is locked, hidden from the inspector and redirects selection, so edits
        // land on the proxy, which is what gets read back.
        Assert.Equal(HideFlags.NotEditable | HideFlags.HideInInspector, shown.gameObject.hideFlags);
        Assert.NotNull(shown.GetComponent<RedirectSelectionEditorBehavior>());
        Assert.True(proxies[0].optional);
        Assert.Null(proxies[1].GetComponentInChildren<BaseItem>());

        // Moving a proxy and removing the proxies keeps the moved place.
        proxies[0].transform.localPosition = new Vector3(3, 0, 0);
        bundle.UpdateAndRemoveProxies();
        Assert.False(bundle.HasProxies());
        Assert.Equal(2, bundle.items.Length);
        Assert.Equal(new Vector3(3, 0, 0), bundle.items[0].position);
        Assert.Equal("levelDataRock", bundle.items[0].itemId);
        Assert.Equal(new Vector3(0, -1, 0), bundle.checkPointsBelowFloor[0]);
        Assert.Equal(0, bundle.transform.childCount);
        Object.Destroy(bundle.gameObject);
    }

    static Mesh Triangle()
    {
        // A single triangle with vertices at (0, 0, 0), (1, 0, 0) and (0, 0, 1).
        Mesh mesh = new Mesh();
        mesh.vertices = new[] { Vector3.zero, Vector3.right, Vector3.forward };
        mesh.triangles = new[] { 0, 1, 2 };
        return mesh;
    }

    [Fact]
    public void MeshItemPoolCombinesTheItemMeshesOfATrackByMaterial()
    {
        MeshItemPool pool = new GameObject("MeshPool").AddComponent<MeshItemPool>();
        Material snow = new Material(Shader.Find("Diffuse")), ice = new Material(Shader.Find("Diffuse"));
        BaseItem[] items = new BaseItem[3];
        // Three items on track 4 at z = 0, 10 and 20. The first two use snow and the third uses
        // ice.
        for (int i = 0; i < 3; i++)
        {
            GameObject go = new GameObject("Item" + i);
            go.transform.position = new Vector3(0, 0, 10 * i);
            items[i] = go.AddComponent<BaseItem>();
            items[i].trackCount = 4;
            items[i].meshItemList = new[] { new MeshItemVO { mesh = Triangle(), meshRenderer = go.AddComponent<MeshRenderer>(), materialName = i < 2 ? "snow" : "ice", materialList = new[] { i < 2 ? snow : ice } } };
            pool.AddMeshItem(items[i]);
        }
        // Combining track 4 gives one merged mesh per material: snow holds 2 × 3 = 6 vertices and
        // ice holds 3. Vertex 4 is the second item's (1, 0, 0) moved to z = 10, so vertices are
        // placed in world space.
        pool.CombineMeshes(4);
        MeshItem[] merged = pool.GetComponentsInChildren<MeshItem>();
        Assert.Equal(2, merged.Length);
        Mesh snowMesh = merged[0].GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(6, snowMesh.vertexCount);
        Assert.Equal(new Vector3(1, 0, 10), snowMesh.vertices[4]);
        // The second triangle's indices are offset by the three vertices of the first.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, snowMesh.triangles);
        Assert.Same(snow, merged[0].GetComponent<MeshRenderer>().sharedMaterials[0]);
        Assert.True(merged[0].GetComponent<MeshRenderer>().enabled);
        Assert.Equal(3, merged[1].GetComponent<MeshFilter>().sharedMesh.vertexCount);

        // Clearing the track empties its meshes; the next track reuses them.
        pool.Clear(4);
        Assert.Equal(0, snowMesh.vertexCount);
        Assert.False(merged[0].GetComponent<MeshRenderer>().enabled);
        items[0].trackCount = 5;
        pool.AddMeshItem(items[0]);
        pool.CombineMeshes(5);
        Assert.Equal(2, pool.GetComponentsInChildren<MeshItem>(true).Length);
        Object.Destroy(pool.gameObject);
        foreach (BaseItem item in items) Object.Destroy(item.gameObject);
    }

    [Fact]
    public void CombineMeshesMergesItsChildrenIntoItsOwnMesh()
    {
        CombineMeshes parent = new GameObject("Combined").AddComponent<CombineMeshes>();
        // The parent sits at x = 5, with two triangle children at local y = 0 and y = 1.
        parent.transform.position = new Vector3(5, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            GameObject child = new GameObject("Part" + i);
            child.AddComponent<MeshFilter>().sharedMesh = Triangle();
            child.AddComponent<MeshRenderer>();
            child.transform.SetParent(parent.transform, false);
            child.transform.localPosition = new Vector3(0, i, 0);
        }
        // The merge is observed after one engine frame.
        EngineHost.Frame();
        Mesh mesh = parent.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(6, mesh.vertexCount);
        // The vertices are in world space and the object moves to the origin, so they show where the parts were.
        Assert.Equal(new Vector3(6, 1, 0), mesh.vertices[4]);
        Assert.Equal(Vector3.zero, parent.transform.position);
        // The children keep their world positions while the parent moves to the origin. Only one
        // MeshFilter remains below the parent, its own.
        Assert.Equal(new Vector3(5, 1, 0), parent.transform.GetChild(1).position);
        Assert.Single(parent.GetComponentsInChildren<MeshFilter>());
        Object.Destroy(parent.gameObject);
    }
}
