// Tests of the map pieces: GamePool's spawners, the track elements' rules and MapController.
using System.Collections.Generic;
using System.Linq;
using RENLAVO;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>An empty scene with one object to call the pool from.</summary>
    private static Transform Host()
    {
        GameWorld.Start("MapTests");
        return new GameObject("Host").transform;
    }

    /// <summary>A track parent whose first region is built as a scene builds it (not pooled), starting at z 100.</summary>
    private static MapController Track(params string[] aNames)
    {
        var tempMap = Host().gameObject.AddComponent<MapController>();
        tempMap.mRegionNames.AddRange(aNames);
        // The first region is built straight from BuildRegion1 and listed by hand, so ExtandMap
        // has a last region to measure from. Its start is set along with its position because the
        // new region is placed at start plus mLength.
        var tempFirst = GameScenes.BuildRegion1(new GameObject("Region1"));
        tempFirst.start = tempFirst.transform.position = new Vector3(0, 0, 100);
        tempFirst.transform.parent = tempMap.transform;
        tempMap.regionList.Add(tempFirst.gameObject);
        return tempMap;
    }

    /// <summary>
    /// Compares with Vector3's == and puts both vectors in the failure message.
    /// </summary>
    private static void Near(Vector3 aExpected, Vector3 aActual) => Assert.True(aExpected == aActual, aExpected + " != " + aActual);

    private static Color Tint(Renderer aRenderer)
    {
        // Reads the tint from the renderer's property block, not from its material.
        var tempBlock = new MaterialPropertyBlock();
        aRenderer.GetPropertyBlock(tempBlock);
        return tempBlock.GetColor("_Color");
    }

    [Fact]
    public void A_sound_plays_the_clip_of_its_name()
    {
        // The spawned source carries a clip named after the spawner itself.
        Assert.Equal("PlayAudio_吃到金币的声音", GamePool.SpawnPlayAudio_吃到金币的声音(Host()).clip.name);
    }

    [Fact]
    public void The_explosion_is_tinted_on_its_own_renderer_only()
    {
        var tempHost = Host();
        // Each explosion is coloured through its own renderer's property block. Two spawns
        // therefore keep red and blue apart while the shared material stays white.
        var tempRed = GamePool.Spawn_碎块粒子(tempHost, Color.red).GetComponent<Renderer>();
        var tempBlue = GamePool.Spawn_碎块粒子(tempHost, Color.blue).GetComponent<Renderer>();
        Assert.Equal(Color.red, Tint(tempRed));
        Assert.Equal(Color.blue, Tint(tempBlue));
        Assert.Equal(Color.white, tempRed.sharedMaterial.color);
    }

    [Fact]
    public void A_despawned_element_is_handed_out_again()
    {
        var tempHost = Host();
        var tempFood = GamePool.SpawnFood_食物(tempHost);
        // Despawning through the element deactivates it. The next spawn returns that same food,
        // reactivated, and a spawn with none despawned makes another.
        tempFood.Despawn();
        Assert.False(tempFood.gameObject.activeSelf);
        Assert.Same(tempFood, GamePool.SpawnFood_食物(tempHost));
        Assert.True(tempFood.gameObject.activeSelf);
        Assert.NotSame(tempFood, GamePool.SpawnFood_食物(tempHost));
    }

    [Fact]
    public void Trees_come_from_Tree1_to_Tree19_and_grass_from_grass1_and_grass2()
    {
        var tempHost = Host();
        // Names strips the clone suffix and keeps each distinct name in string order on both
        // sides, so Tree10 sorts before Tree2 in each. The 300 and 40 spawns must between them
        // show every name.
        IEnumerable<string> Names(System.Func<Component, BGTree> aSpawn, int aCount) =>
            Enumerable.Range(0, aCount).Select(i => aSpawn(tempHost).name.Replace("(Clone)", "")).Distinct().OrderBy(n => n);
        Assert.Equal(Enumerable.Range(1, 19).Select(i => "Tree" + i).OrderBy(n => n), Names(GamePool.SpawnBGTree_背景树, 300));
        Assert.Equal(new[] { "grass1", "grass2" }, Names(GamePool.SpawnBGTree_背景草, 40));
    }

    [Fact]
    public void A_region_spawns_with_its_MapRegion()
    {
        var tempRegion = GamePool.SpawnMapRegion_地图区域(Host(), "Region2");
        // The region comes out as a clone of the "Region2" prefab, and its start group hangs
        // directly under the region root.
        Assert.Equal("Region2(Clone)", tempRegion.name);
        Assert.Same(tempRegion.transform, tempRegion.startGroup.transform.parent);
    }

    [Fact]
    public void The_obstacle_triggers_move_their_obstacle_once()
    {
        var tempRegion = GamePool.SpawnMapRegion_地图区域(Host(), "Region1");
        tempRegion.transform.position = new Vector3(0, 0, 100);
        var tempMover = tempRegion.GetComponentInChildren<Map_el_MoveObstacleTrigger>();
        var tempDropper = tempRegion.GetComponentInChildren<Map_el_DropObstacleTrigger>();
        // The move trigger reports itself unused until its first Move.
        Assert.False(tempMover.GetIsUser());
        AssertOnce(tempMover.Move, tempMover.mMoveObstacle.transform, tempMover.mEndPoint);
        Assert.True(tempMover.GetIsUser());
        AssertOnce(tempDropper.Drop, tempDropper.mDropObstacle.transform, tempDropper.mDropPoint);
    }

    /// <summary>The first aAction takes aObstacle to aTarget; a second one leaves it where it was put back.</summary>
    private static void AssertOnce(System.Action aAction, Transform aObstacle, Transform aTarget)
    {
        // Each obstacle gets 30 frames to reach its target. After it is put back by hand, a second
        // call must leave it at its start, so each trigger acts only once.
        var tempStart = aObstacle.position;
        aAction();
        GameWorld.Step(30);
        Near(aTarget.position, aObstacle.position);
        aObstacle.position = tempStart;
        aAction();
        GameWorld.Step(30);
        Near(tempStart, aObstacle.position);
    }

    [Fact]
    public void A_cubes_reward_is_a_coin_or_ten_oil_up_to_100()
    {
        var tempCube = GamePool.SpawnCube_静态障碍Cube(Host());
        var tempPref = GamePref.sInstance;
        int tempEvents = 0;
        System.Action<object> tempListener = aValue => tempEvents++;
        DDEvent.AddListener(GameEventType.ChangeCoin_修改金币的个数, tempListener);
        var tempSeen = new HashSet<string>();
        // Oil alternates between 50 and 95 over 24 tries. An oil reward adds 10 capped at 100, so
        // 95 becomes 100, not 105. A coin reward adds one coin, sends one ChangeCoin event and
        // leaves oil alone. tempEvents can match mCoinCount only because the count starts at 0.
        for (int i = 0; i < 24; i++)
        {
            int tempCoins = tempPref.mCoinCount;
            float tempOil = tempPref.mOilMassNumber = i % 2 == 0 ? 50 : 95;
            tempCube.Func_获得一个金币或者一个能量();
            bool tempIsCoin = tempPref.mCoinCount == tempCoins + 1;
            tempSeen.Add(tempIsCoin ? "coin" : "oil" + tempOil);
            Assert.Equal(tempIsCoin ? tempCoins + 1 : tempCoins, tempPref.mCoinCount);
            Assert.Equal(tempIsCoin ? tempOil : Mathf.Min(tempOil + 10, 100), tempPref.mOilMassNumber);
            Assert.Equal(tempPref.mCoinCount, tempEvents);
        }

        DDEvent.RemoveListener(GameEventType.ChangeCoin_修改金币的个数, tempListener);
        // Both kinds of reward must appear, with oil seen at each level, and one wUIGold is
        // spawned per coin event.
        Assert.Equal(new[] { "coin", "oil50", "oil95" }, tempSeen.OrderBy(n => n));
        Assert.Equal(tempEvents, Object.FindObjectsOfType<wUIGold>().Length);
    }

    [Fact]
    public void A_drums_effect_follows_its_colour()
    {
        var tempHost = Host();
        var tempGreen = GamePool.SpawnGreenBaterry_绿电池(tempHost);
        var tempRed = GamePool.SpawnRedBaterry_红电池(tempHost);
        // The two Map_el_Baterry are placed apart. Green's PlayPS must put the M_2D_Recovery_01
        // clone at its position, and red's the trail_effect clone.
        tempGreen.transform.position = new Vector3(1, 0, 5);
        tempRed.transform.position = new Vector3(-1, 0, 9);
        tempGreen.PlayPS();
        tempRed.PlayPS();
        Near(tempGreen.transform.position, GameObject.Find("M_2D_Recovery_01(Clone)").transform.position);
        Near(tempRed.transform.position, GameObject.Find("trail_effect(Clone)").transform.position);
    }

    [Fact]
    public void ExtandMap_places_the_next_region_at_the_end_of_the_last_and_lists_it()
    {
        var tempMap = Track("Region1", "Region2");
        // Three extensions each check the new region. Its start is the last start plus mLength,
        // e.g. z 100 + 80 = 180 after Region1. Its transform sits at that start, and it is
        // parented to the map.
        for (int i = 1; i <= 3; i++)
        {
            tempMap.ExtandMap();
            Assert.Equal(i + 1, tempMap.regionList.Count);
            var tempLast = tempMap.regionList[i - 1].GetComponent<MapRegion>();
            var tempNew = tempMap.regionList[i].GetComponent<MapRegion>();
            Near(tempLast.start + tempLast.mLength, tempNew.start);
            Near(tempNew.start, tempNew.transform.position);
            Assert.Same(tempMap.transform, tempNew.transform.parent);
        }
    }

    [Fact]
    public void The_path_list_adds_without_repeats_and_cuts_the_given_points()
    {
        var tempMap = Host().gameObject.AddComponent<MapController>();
        var tempPoints = Enumerable.Range(0, 5).Select(i => new GameObject("P" + i).transform).ToArray();
        // Adding P0..P2 and then P1..P4 gives P0..P4 once each, since listed points are skipped.
        // Cutting P3 and P0 removes just those, leaving P1, P2, P4.
        tempMap.AddSpecialTrackPath(tempPoints.Take(3).ToArray());
        tempMap.AddSpecialTrackPath(tempPoints.Skip(1).ToArray());
        Assert.Equal(tempPoints, tempMap.mSpecialTrackPath);
        tempMap.CutSpecialTrackPath(new[] { tempPoints[3], tempPoints[0] });
        Assert.Equal(new[] { tempPoints[1], tempPoints[2], tempPoints[4] }, tempMap.mSpecialTrackPath);
    }

    [Fact]
    public void Before_a_reload_the_spawned_regions_go_back_to_the_pool_and_come_out_as_new()
    {
        var tempMap = Track("Region2");
        var tempFirst = tempMap.regionList[0];
        tempMap.ExtandMap();
        var tempSpawned = tempMap.regionList[1].GetComponent<MapRegion>();
        // As a run leaves it: joined to a next region, its death trigger passed.
        tempSpawned.endGroup.forward = tempFirst.GetComponent<MapRegion>().startGroup;
        tempSpawned.endGroup.GetPositionEndTrigger().SetActive(false);
        tempMap.AddSpecialTrackPath(tempSpawned.startGroup.pointArr);
        // Func_加载場景之前调用 empties the region list and the path and despawns the spawned region, but
        // leaves the directly built first region active.
        tempMap.Func_加载场景之前调用();
        Assert.Empty(tempMap.regionList);
        Assert.Empty(tempMap.mSpecialTrackPath);
        Assert.False(tempSpawned.gameObject.activeSelf);
        Assert.True(tempFirst.activeSelf);
        tempMap.regionList.Add(tempFirst);
        // With the first region listed again, the next extension hands back the pooled region with
        // its forward link cleared and its end trigger on again.
        tempMap.ExtandMap();
        Assert.Same(tempSpawned.gameObject, tempMap.regionList[1]);
        Assert.Null(tempSpawned.endGroup.forward);
        Assert.True(tempSpawned.endGroup.GetPositionEndTrigger().activeSelf);
    }
}
