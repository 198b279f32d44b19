// Tests of the snake's run in "main": walking the groups, leaning, growing, the pick-ups and the obstacles.
using System.Linq;
using System.Reflection;
using RENLAVO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the "main" run, drives it frame by frame with GameWorld.Step and held keys,
/// then reads the result from the head, its parents, the map regions and the GamePref singleton.
/// </summary>
public class SnakeRunTests
{
    private static SnakeController Head => Object.FindObjectOfType<SnakeController>();
    /// <summary>
    /// The snake is reached up the hierarchy: the head's parent is the mover that travels the
    /// track, and the mover's parent carries the SnakeParent.
    /// </summary>
    private static SnakeParent Root => Head.transform.parent.parent.GetComponent<SnakeParent>();
    private static Transform Mover => Head.transform.parent;
    private static GamePref Pref => GamePref.sInstance;
    /// <summary>
    /// RunTo checks this on every frame, so a loop stops stepping as soon as the run is over
    /// instead of running out its 2000 frames.
    /// </summary>
    private static bool IsPlaying => Pref.mGameState == GamePref.GameState.PlayGame;
    /// <summary>
    /// This counts every scene named "Failed" rather than testing for one, so the tests can check
    /// that the scene is pushed once and not stacked.
    /// </summary>
    private static int Failed => GameWorld.Scenes().Count(n => n == "Failed");
    private static MapRegion Region(int aIndex) => MapController.Instance.regionList[aIndex].GetComponent<MapRegion>();
    /// <summary>
    /// Find only searches region 0, so a null result means the pick-up under that name was removed
    /// from the map once it was used.
    /// </summary>
    private static Transform Find(string aName) => Region(0).transform.Find(aName);
    private static string Shown => Head.transform.Find("SnakeBodyCount").GetComponent<TextMesh>().text;

    /// <summary>Steps frames with aKeys held until the mover passes aZ or the run stops.</summary>
    private static void RunTo(float aZ, params KeyCode[] aKeys)
    {
        // The 2000-frame cap stops the loop if the mover never gets to aZ. The IsPlaying check
        // lets a test run "to" a point past a crash and then check the game over.
        for (int i = 0; i < 2000 && Mover.position.z < aZ && IsPlaying; i++)
        {
            GameWorld.Step(1, aKeys);
        }
    }

    /// <summary>W once, with two more fixed steps in the same frame (as Unity runs them when a frame is slow).</summary>
    private static void PressW()
    {
        GameWorld.Step(1, KeyCode.W);
        // FixedUpdate is private, so it is found by reflection and run twice more on the head
        // after the W frame. The growth tests expect one segment a press, so these extra fixed
        // steps must not add more.
        var tempFixed = typeof(SnakeController).GetMethod("FixedUpdate", BindingFlags.Instance | BindingFlags.NonPublic);
        tempFixed.Invoke(Head, null);
        tempFixed.Invoke(Head, null);
        GameWorld.Step(1);
    }

    /// <summary>The run is over: body cut to the head, UI hidden, and "Failed" on top, once.</summary>
    private static void AssertRunOver()
    {
        // The state is checked right away. Sixty frames later "Failed" must still be counted once,
        // so a late second push would fail the test.
        Assert.Equal(GamePref.GameState.GameOver, Pref.mGameState);
        Assert.Single(Root.GetSnake());
        Assert.False(Root.GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().activeSelf);
        GameWorld.Step(60);
        Assert.Equal(1, Failed);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void OnASpecialGroupTheHeadWalksThePointsWithTheCameraParentLevelAndANewRegionExtendsTheMap()
    {
        GameWorld.StartRun("main");
        var tempCameraParent = Root.GetCamerParentGameObject().transform;
        int tempFrames = 0;
        // Right held over the main group's last point, where the mover goes straight on.
        while (Mover.position.z < 81)
        {
            // The frame count is taken here and checked after the loop.
            GameWorld.Step(1, Mover.position.z > 74 ? new[] { KeyCode.RightArrow } : new KeyCode[0]);
            tempFrames++;
            // Both are checked on every frame, so a single frame where the camera parent lags or
            // the mover leaves x 0, y 0 fails the test.
            Assert.True(tempCameraParent.position == Mover.position, tempCameraParent.position + " != " + Mover.position);
            Assert.True(Mover.position.x == 0 && Mover.position.y == 0, Mover.position.ToString());
        }

        // 77 units at 7 a second (one frame lost to the moving obstacle's hit).
        Assert.InRange(tempFrames, 550, 555);
        Assert.True(IsPlaying);
        // Three regions means one was added during the run. The next lines check that it is linked
        // after region 1, both through the group chain and through the start positions.
        Assert.Equal(3, MapController.Instance.regionList.Count);
        Assert.Same(Region(2).startGroup, Region(1).endGroup.forward);
        Assert.True(Region(1).start + Region(1).mLength == Region(2).start);
        Assert.Same(Region(1).startGroup.gameObject, Head.GetTrack());
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void AnArrowLeansTheHeadAndRollsTheSnakeCamera()
    {
        GameWorld.StartRun("main");
        var tempCamera = Root.GetSnakeCamera().transform;
        // Euler angles come back in [0, 360), so this moves them into [-180, 180). For example 350
        // gives (530 % 360) - 180 = -10, a roll to the left.
        float Roll() => (tempCamera.localEulerAngles.z + 180) % 360 - 180;

        GameWorld.Step(30, KeyCode.LeftArrow);
        Assert.Equal(-1.3f, Head.transform.localPosition.x, 4);
        Assert.InRange(Roll(), -15f, -5f);
        // Sixty frames of Right are long enough to cross from -1.3 to the full +1.3 lean.
        GameWorld.Step(60, KeyCode.RightArrow);
        Assert.Equal(1.3f, Head.transform.localPosition.x, 4);
        Assert.InRange(Roll(), 5f, 15f);
        GameWorld.Step(30);
        Assert.Equal(0, Head.transform.localPosition.x, 4);
        Assert.True(Roll() < 5f);
    }

    [Fact]
    public void OnACommonGroupTheHeadGoesStraightIntoTheForwardGroupAndPastADeadEndTheRunEnds()
    {
        GameWorld.StartRun("main");
        var tempRight = Region(0).startGroup.rightList[0];
        // After 115 frames the head is at the point where the L leap finds the right group. The
        // loop that follows waits up to 60 frames for the landing.
        GameWorld.Step(115);
        GameWorld.Step(1, KeyCode.L);
        for (int i = 0; i < 60 && Head.GetTrack() != tempRight.gameObject; i++)
        {
            GameWorld.Step(1);
        }

        Assert.Same(tempRight.gameObject, Head.GetTrack());
        Assert.Equal(TrackType.Common, tempRight.GetTrackType());
        var tempStart = Mover.position;
        // On a common group a lean is set at once, with no tween.
        GameWorld.Step(1, KeyCode.LeftArrow);
        Assert.Equal(new Vector3(-1.3f, 0, 0), Head.transform.localPosition);
        // Ten frames in all, at 0.02 s each and 7 a second, is 0.14 a frame, which gives the 1.4
        // checked below. The lean has reset to zero by then.
        GameWorld.Step(9);
        Assert.Equal(Vector3.zero, Head.transform.localPosition);
        Assert.True(Vector3.Distance(tempStart + new Vector3(0, 0, 1.4f), Mover.position) < 0.001f, Mover.position.ToString());

        RunTo(40.2f);
        Assert.Same(tempRight.forward.gameObject, Head.GetTrack());
        // The forward group has no group after it, so running past its end at z 49 must end the
        // run.
        Assert.Null(tempRight.forward.forward);
        RunTo(60);
        Assert.Equal(GamePref.GameState.GameOver, Pref.mGameState);
        Assert.InRange(Mover.position.z, 49f, 49.2f);
        Assert.Equal(1, Failed);
        // Gravity is switched on in the head's Rigidbody when it runs off the end.
        Assert.True(Head.GetComponent<Rigidbody>().useGravity);
        GameWorld.Step(60);
        Assert.Equal(1, Failed);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void WAddsOneSegmentAFrameAndSoDoesFoodShownOnTheHeadWithTheBodyTrailing()
    {
        GameWorld.StartRun("main");
        Assert.Equal("1", Shown);
        PressW();
        PressW();
        // Two presses take the body from 1 to 3 segments. Each press adds one even with the extra
        // fixed steps.
        Assert.Equal(3, Pref.mSnakeBodyCount);
        Assert.Equal(3, Root.GetSnake().Count);
        Assert.Equal("3", Shown);

        // The food lies between z 20.5 and 24. Up to 20.5 the length stays at 3, and after 24 it
        // is 4.
        RunTo(20.5f);
        Assert.Equal(3, Pref.mSnakeBodyCount);
        RunTo(24);
        Assert.Equal(4, Pref.mSnakeBodyCount);
        Assert.Equal(4, Root.GetSnake().Count);
        Assert.Equal("4", Shown);
        Assert.Null(Find("Food"));

        // Each segment is on the path, about five steps (0.7) behind the one before.
        var tempBody = Root.GetSnake();
        for (int i = 1; i < tempBody.Count; i++)
        {
            var tempAhead = tempBody[i - 1].transform.position;
            var tempPosition = tempBody[i].transform.position;
            Assert.True(tempPosition.x == 0 && tempPosition.y == 0, tempPosition.ToString());
            // The test allows 0.5 to 0.9 between neighbouring segments around the expected 0.7, so
            // small per-frame drift passes.
            Assert.InRange(tempAhead.z - tempPosition.z, 0.5f, 0.9f);
        }
    }

    [Fact]
    public void ACoinAndTheDrumsFillTheirCountsAndTheGaugeWithTheOilTipOnTheFirstDrumOnly()
    {
        GameWorld.StartRun("main");
        var tempAI = Root.GetGameSceneAI().GetComponent<GameSceneAI>();
        int tempEvents = 0;
        // The listener only counts change-coin events. It is removed right after the run, so later
        // events don't change the count of one.
        System.Action<object> tempListener = aValue => tempEvents++;
        DDEvent.AddListener(GameEventType.ChangeCoin_修改金币的个数, tempListener);
        var tempCoin = Find("Gold").gameObject;
        RunTo(11);
        DDEvent.RemoveListener(GameEventType.ChangeCoin_修改金币的个数, tempListener);
        Assert.Equal(1, Pref.mCoinCount);
        Assert.Equal(1, PlayerPrefs.GetInt("mCoinCount"));
        Assert.Equal(1, tempEvents);
        Assert.False(tempCoin.activeSelf);
        // A used coin is deactivated and moved under a parent named "DDPool" rather than
        // destroyed.
        Assert.Equal("DDPool", tempCoin.transform.parent.name);

        Pref.mOilMassNumber = 50;
        RunTo(15);
        Assert.Equal(60, Pref.mOilMassNumber);
        // The gauge is the amount over 100: 60 gives 0.6.
        Assert.Equal(0.6f, tempAI.mOilDrumFrontGround.fillAmount, 4);
        Assert.True(tempAI.mOilTipe.activeSelf);
        Assert.Null(Find("GreenBaterry"));

        // The tip is hidden first, so its staying hidden after the next drum shows the tip is set
        // on the first drum only.
        tempAI.mOilTipe.SetActive(false);
        Pref.mOilMassNumber = 85;
        RunTo(19);
        Assert.Equal(100, Pref.mOilMassNumber);
        Assert.Equal(1f, tempAI.mOilDrumFrontGround.fillAmount);
        Assert.False(tempAI.mOilTipe.activeSelf);
        Assert.Null(Find("RedBaterry"));
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    /// <summary>Against the cubes (three, or five stacked): a longer snake breaks them all for a reward each, an
    /// equal one breaks them for none, a shorter one breaks one cube a segment for a reward each; each loses a
    /// segment a cube it broke. A jump that hits the lowest cube counts all of them.</summary>
    [Theory]
    [InlineData(5, 3, 3, 0, false)]
    [InlineData(3, 3, 0, 0, false)]
    [InlineData(2, 3, 2, 1, false)]
    [InlineData(4, 5, 4, 1, false)]
    [InlineData(4, 3, 3, 0, true)]
    public void ABreakableObstacleAgainstALongerAnEqualAndAShorterSnake(int aLength, int aCubes, int aRewards, int aCubesLeft, bool aIsJumping)
    {
        GameWorld.StartRun("main");
        var tempObstacle = Object.FindObjectOfType<Map_el_StaticObstacle>();
        for (int i = tempObstacle.cubeList.Count; i < aCubes; i++)
        {
            // Clones of the first cube go one unit higher per index until there are aCubes, so 5
            // gives a stack of five.
            var tempCube = Object.Instantiate(tempObstacle.cubeList[0], tempObstacle.transform);
            tempCube.transform.position += Vector3.up * i;
            tempObstacle.cubeList.Add(tempCube);
        }

        RunTo(28);
        // Growing happens after z 28, past the food, so the length is exactly aLength when the
        // snake meets the cubes.
        while (Pref.mSnakeBodyCount < aLength)
        {
            PressW();
        }

        // Oil is reset to 50 so that rewards can be counted as coins gained plus oil gained
        // divided by 10.
        Pref.mOilMassNumber = 50;
        int tempCoins = Pref.mCoinCount;
        if (aIsJumping)
        {
            RunTo(32.6f, KeyCode.RightArrow);
            GameWorld.Step(1, KeyCode.UpArrow, KeyCode.RightArrow);
        }

        // The loop steps until the first segment is lost or the run stops. That is the moment the
        // obstacle has been resolved.
        while (Root.GetSnake().Count == aLength && IsPlaying)
        {
            GameWorld.Step(1, KeyCode.RightArrow);
        }

        // For example, with length 2 against 3 cubes, two cubes break for one reward each, giving
        // 2, and one cube is left.
        Assert.Equal(aRewards, Pref.mCoinCount - tempCoins + (int)(Pref.mOilMassNumber - 50) / 10);
        // A jump breaks the cubes but leaves the obstacle.
        Assert.Equal(aCubesLeft == 0 && !aIsJumping, tempObstacle == null);
        if (tempObstacle != null)
        {
            Assert.Equal(aCubesLeft, tempObstacle.GetComponentsInChildren<Map_el_StaticObstacleCube>().Length);
        }

        if (aLength > aCubes)
        {
            // A longer snake keeps its length minus the cubes broken: 5 against 3 leaves 2.
            Assert.Equal(aLength - aCubes, Pref.mSnakeBodyCount);
            Assert.Equal(aLength - aCubes, Root.GetSnake().Count);
            Assert.True(Head.GetComponent<SphereCollider>().enabled);
            RunTo(40);
            Assert.True(IsPlaying);
            Assert.Empty(PlayerLoopHost.Exceptions);
            return;
        }

        // The last segment lost: SnakeDeath ends the run and pushes "Failed" a second later, once.
        Assert.Equal(0, Pref.mSnakeBodyCount);
        // "Failed" must not be there after 49 frames and must be there on the 50th.
        GameWorld.Step(49);
        Assert.Equal(0, Failed);
        GameWorld.Step(1);
        Assert.Equal(1, Failed);
        AssertRunOver();
    }

    [Fact]
    public void AnUnbreakableObstacleEndsTheRun()
    {
        GameWorld.StartRun("main");
        RunTo(30);
        // From z 30 the head leans left into the wall, which is hit between 36.5 and 38. It stops
        // there with its collider off.
        RunTo(40, KeyCode.LeftArrow);
        Assert.InRange(Mover.position.z, 36.5f, 38f);
        Assert.False(Head.GetComponent<SphereCollider>().enabled);
        Assert.Equal(1, Failed);
        AssertRunOver();
    }

    [Fact]
    public void AMovingObstacleCostsOneSegmentAndTheDropTriggerDropsOnce()
    {
        GameWorld.StartRun("main");
        var tempMoveTrigger = Object.FindObjectOfType<Map_el_MoveObstacleTrigger>();
        var tempMover = tempMoveTrigger.mMoveObstacle.transform;
        var tempDropTrigger = Object.FindObjectOfType<Map_el_DropObstacleTrigger>();
        RunTo(42.5f);
        Assert.True(tempMoveTrigger.GetIsUser());
        RunTo(45);
        Assert.InRange(tempMover.position.x, 0f, 2.5f);
        // The length is 2 after the food. The moving obstacle then costs one segment.
        Assert.Equal(2, Pref.mSnakeBodyCount);
        RunTo(49);
        Assert.Equal(1, Pref.mSnakeBodyCount);
        Assert.Equal("1", Shown);
        Assert.Single(Root.GetSnake());
        // The moving obstacle is destroyed after the hit.
        Assert.True(tempMover == null);

        RunTo(60);
        Assert.True(IsPlaying);
        // The drop trigger turns its collider off, so the obstacle drops once and stays at the
        // drop point.
        Assert.False(tempDropTrigger.GetComponent<BoxCollider>().enabled);
        Assert.True(tempDropTrigger.mDropObstacle.transform.position == tempDropTrigger.mDropPoint.position);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void TheDeathTagAtTheEndOfALeftGroupEndsTheRun()
    {
        GameWorld.StartRun("main");
        // One W gives two segments. After 114 frames J leaps onto the left group, whose death tag
        // near z 59 to 60 ends the run.
        PressW();
        GameWorld.Step(113);
        GameWorld.Step(1, KeyCode.J);
        RunTo(70);
        Assert.Same(Region(0).startGroup.leftList[0].gameObject, Head.GetTrack());
        Assert.InRange(Mover.position.z, 59f, 60f);
        Assert.Equal(1, Failed);
        Assert.True(Head.GetComponent<Rigidbody>().useGravity);
        AssertRunOver();
    }
}
