// Tests of PlayerController, the keyboard runner of the "Player" scene: lanes, the jump, side leaps, their failure and the joints.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    private static PlayerController Player => Object.FindObjectOfType<PlayerController>();

    /// <summary>The mover, which the runner's path steers (the player's grandparent).</summary>
    private static Transform Mover => Player.transform.parent.parent;

    private static string Track => GameWorld.Field<GameObject>(Player, "mTrack").name;

    private static MapGroup Group(string aName) => Object.FindObjectsOfType<MapGroup>().First(g => g.name == aName);

    /// <summary>Starts the run and lets it go on aFrames (0.14 a frame from z 0); after 204 it is near z 29, where leaps reach the side groups.</summary>
    private static void Run(int aFrames)
    {
        GameWorld.StartRun("Player");
        GameWorld.Step(aFrames);
    }

    [Fact]
    public void Arrows_move_the_lane_offset_to_each_side_and_back()
    {
        Run(0);
        var tempLane = Player.transform.parent;
        foreach (var (tempKey, tempX) in new[] { (KeyCode.LeftArrow, -1.3f), (KeyCode.RightArrow, 1.3f) })
        {
            GameWorld.Step(15, tempKey);
            Assert.Equal(tempX, tempLane.localPosition.x, 0.01);
            GameWorld.Step(15);
            Assert.Equal(0, tempLane.localPosition.x, 0.01);
        }

        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void Up_plays_the_jump_and_blocks_leaps_for_a_second()
    {
        Run(139);
        var tempTriggers = Player.GetComponent<Animator>().recordedTriggers;
        GameWorld.Step(1, KeyCode.UpArrow);
        Assert.Equal(new[] { "IsJump" }, tempTriggers);
        // J at a spot where it would land: within the second nothing happens, after it the leap starts.
        GameWorld.Step(46);
        GameWorld.Step(1, KeyCode.J);
        Assert.True(Player.mIsMove);
        GameWorld.Step(17);
        GameWorld.Step(1, KeyCode.J);
        Assert.False(Player.mIsMove);
        Assert.Equal(new[] { "IsJump", "IsJump" }, tempTriggers);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Theory]
    [InlineData(KeyCode.J, "LeftGroup")]
    [InlineData(KeyCode.L, "RightGroup")]
    public void A_leap_lands_on_a_side_groups_point_and_runs_on_along_it(KeyCode aKey, string aGroup)
    {
        Run(204);
        var tempGroup = Group(aGroup);
        var tempFrom = Mover.position;
        GameWorld.Step(1, aKey);
        GameWorld.Step(42);
        var tempLanding = Mover.position;
        Assert.Contains(tempGroup.pointArr, p => p.position == tempLanding);
        Assert.InRange(Vector3.Distance(tempFrom, tempLanding), 3, 7);
        Assert.Subset(new HashSet<Transform>(MapController.Instance.mSpecialTrackPath), new HashSet<Transform>(tempGroup.pointArr));

        // It turns to the next point, then runs on along the group.
        GameWorld.Step(58);
        Assert.True(Player.mIsMove);
        Assert.Equal(aGroup, Track);
        Assert.InRange(Mover.position.x, tempLanding.x - 1.3f, tempLanding.x + 1.3f);
        Assert.True(Mover.position.z > tempLanding.z + 2, "ran on to " + Mover.position);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void A_leap_onto_the_last_listed_point_runs_on()
    {
        // Near z 54 a left leap lands on the left group's last point, the last in the path list.
        Run(386);
        GameWorld.Step(1, KeyCode.J);
        GameWorld.Step(42);
        Assert.Same(MapController.Instance.mSpecialTrackPath.Last(), Group("LeftGroup").pointArr.Last());
        Assert.True(Mover.position == Group("LeftGroup").pointArr.Last().position, Mover.position.ToString());
        GameWorld.Step(20);
        Assert.True(Player.mIsMove);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void A_leap_after_a_joint_turns_the_landing_groups_end_trigger_back_on()
    {
        // Onto the right group, over the joint into its forward group, then back onto the main group.
        Run(204);
        GameWorld.Step(1, KeyCode.L);
        GameWorld.Step(96);
        Assert.False(Group("RightEndGroup").GetPositionStartTrigger().activeSelf);
        GameWorld.Step(1, KeyCode.J);
        GameWorld.Step(60);
        Assert.Equal("MainGroup", Track);
        Assert.True(Group("MainGroup").GetPositionEndTrigger().activeSelf);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Theory]
    [InlineData(false)] // from the start the arc finds no point: the side groups begin at z 20
    [InlineData(true)] // from the left group, whose leftList is empty
    public void A_leap_with_nowhere_to_land_fails_the_run(bool aFromLeftGroup)
    {
        Run(aFromLeftGroup ? 204 : 0);
        if (aFromLeftGroup)
        {
            GameWorld.Step(1, KeyCode.J);
            GameWorld.Step(60);
            Assert.Equal("LeftGroup", Track);
        }

        var tempUI = Object.FindObjectOfType<GameSceneAI>().GetUIParent();
        var tempTrees = Object.FindObjectOfType<SnakePlayerParent>().mTreeCamera.mCamera;
        GameWorld.Step(1, KeyCode.J);
        // The fall takes a second.
        GameWorld.Step(45);
        Assert.Equal(GamePref.GameState.PlayGame, GamePref.sInstance.mGameState);
        GameWorld.Step(10);
        Assert.Equal(GamePref.GameState.GameOver, GamePref.sInstance.mGameState);
        Assert.False(tempUI.activeSelf);
        Assert.Equal(new List<string> { "Player", "Failed" }, GameWorld.Scenes());

        // Even back in play the tree camera stays stopped; "Failed" is there once.
        GamePref.sInstance.mGameState = GamePref.GameState.PlayGame;
        var tempAt = tempTrees.position;
        GameWorld.Step(5);
        Assert.Equal(tempAt, tempTrees.position);
        Assert.Equal(new List<string> { "Player", "Failed" }, GameWorld.Scenes());
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void The_landing_point_is_the_hit_one_in_range_else_the_last_in_range_else_the_hit_one()
    {
        GameWorld.Start("Player");
        var tempPoints = Enumerable.Range(0, 10).Select(i => new GameObject("P" + i).transform).ToArray();
        for (int i = 0; i < tempPoints.Length; i++)
        {
            tempPoints[i].position = new Vector3(0, 0, i);
        }

        // The hit point 4 away wins; one 9 away is out, so the last point in the 3 to 7 band; with none in it, the hit one.
        Assert.Same(tempPoints[4], Player.GetTargetTransform(Vector3.zero, tempPoints, tempPoints[4]));
        Assert.Same(tempPoints[7], Player.GetTargetTransform(Vector3.zero, tempPoints, tempPoints[9]));
        Assert.Same(tempPoints[9], Player.GetTargetTransform(new Vector3(0, 0, -20), tempPoints, tempPoints[9]));
    }

    [Fact]
    public void Joints_add_the_next_groups_points_and_one_into_a_new_region_extends_the_map()
    {
        Run(0);
        var tempMap = MapController.Instance;
        var tempSecond = tempMap.regionList[1].GetComponent<MapRegion>();
        // The start seeds the path with the special main group's points.
        Assert.Equal(Group("MainGroup").pointArr, tempMap.mSpecialTrackPath);
        GameWorld.Step(600);
        Assert.Equal("FlatGroup", Track);
        Assert.True(Mover.position.z > 80, "ran to " + Mover.position);
        Assert.Equal(tempSecond.startGroup.pointArr, tempMap.mSpecialTrackPath.Skip(80));
        Assert.Equal(3, tempMap.regionList.Count);
        Assert.Same(tempMap.regionList[2].GetComponent<MapRegion>().startGroup, tempSecond.endGroup.forward);

        // The slope's joint is in the same region: its points come, the map stays.
        GameWorld.Step(60);
        Assert.Equal("SlopeGroup", Track);
        Assert.Equal(98, tempMap.mSpecialTrackPath.Count);
        Assert.Equal(3, tempMap.regionList.Count);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }
}
