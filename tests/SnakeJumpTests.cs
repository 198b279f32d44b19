// Tests of the snake's jumps, the first-play guide, the game over and the section tip, played through the scenes.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SnakeJumpTests
{
    private static SnakeController Snake => Object.FindObjectOfType<SnakeController>();

    private static Vector3 Head => Snake.transform.position;

    /// <summary>Steps until the head reaches aZ (at most 2000 frames), holding aKeys.</summary>
    private static void RunTo(float aZ, params KeyCode[] aKeys)
    {
        var tempHead = Snake.transform;
        for (int i = 0; i < 2000 && tempHead.position.z < aZ; i++)
        {
            GameWorld.Step(1, aKeys);
        }
    }

    /// <summary>Presses aKey, lets the jump play out, and checks the run went on on aGroup.</summary>
    private static void AssertLands(KeyCode aKey, string aGroup, float aX)
    {
        float tempFrom = Head.z;
        GameWorld.Step(1, aKey);
        GameWorld.Step(40);
        Assert.Equal(aGroup, Snake.GetTrack().name);
        Assert.True(Snake.mIsMove);
        Assert.Equal(GamePref.SlideType.None, GamePref.sInstance.mSlideType);
        Assert.Equal(new Vector3(aX, 0, Head.z), Head);
        Assert.InRange(Head.z, tempFrom + 3, tempFrom + 9);
        float tempLanded = Head.z;
        GameWorld.Step(20);
        Assert.True(Head.z > tempLanded + 2);
        Assert.Equal(GamePref.GameState.PlayGame, GamePref.sInstance.mGameState);
    }

    /// <summary>The run is over as every end shows it: "Failed" on top, the UI hidden, the camera grey, the trees still.</summary>
    private static void AssertRunEnded()
    {
        GameWorld.Step(30);
        var tempParent = Object.FindObjectOfType<SnakeParent>();
        var tempTrees = Object.FindObjectOfType<GameSceneBgTreeEnvironment>().mCamera;
        var tempTreesAt = tempTrees.position;
        GameWorld.Step(30);
        Assert.Equal(GamePref.GameState.GameOver, GamePref.sInstance.mGameState);
        Assert.Equal(new List<string> { "main", "Failed" }, GameWorld.Scenes());
        Assert.False(tempParent.GetGameSceneAI().GetComponent<GameSceneAI>().GetUIParent().activeSelf);
        Assert.Equal(0, tempParent.GetSnakeCamera().GetComponent<ColorAdjustEffect>().saturation);
        Assert.Equal(tempTreesAt, tempTrees.position);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void UpLandsAheadAndTheRunGoesOnAtTheScoresSpeed()
    {
        GameWorld.StartRun("main");
        RunTo(5.5f);
        // 45 points: 7 + 0.1 for each whole 20.
        GamePref.sInstance.mNowScore = 45;
        AssertLands(KeyCode.UpArrow, "MainGroup", 0);
        Assert.Equal(7.2f, GamePref.sInstance.mSnakeMoveSpeed, 4);
        Assert.Equal(1 / 7.2f, GamePref.sInstance.mSnakeMoveTime, 4);
        float tempZ = Head.z;
        GameWorld.Step(50);
        Assert.Equal(tempZ + 7.2f, Head.z, 2);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void AJumpAfterAJointTurnsTheLandingGroupsEndTriggerBackOn()
    {
        GameWorld.StartRun("main");
        GamePref.sInstance.mSnakeBodyCount = 3;
        RunTo(81);
        GameWorld.Step(1, KeyCode.UpArrow);
        GameWorld.Step(40);
        Assert.Equal("FlatGroup", Snake.GetTrack().name);
        Assert.True(Snake.GetTrack().GetComponent<MapGroup>().GetPositionEndTrigger().activeSelf);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void JAndLLandOnTheSideGroups()
    {
        GameWorld.StartRun("main");
        RunTo(25);
        AssertLands(KeyCode.J, "LeftGroup", -5);
        GameWorld.StartRun("main");
        RunTo(25);
        AssertLands(KeyCode.L, "RightGroup", 5);
        RunTo(41);
        Assert.Equal("RightEndGroup", Snake.GetTrack().name);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void ALeapWithNoSideGroupEndsTheRun()
    {
        // The main group lists the left group, but before z 20 the arc finds none of its points.
        GameWorld.StartRun("main");
        RunTo(5.5f);
        GameWorld.Step(1, KeyCode.J);
        AssertRunEnded();

        // The side groups list no group further out.
        GameWorld.StartRun("main");
        RunTo(25);
        AssertLands(KeyCode.J, "LeftGroup", -5);
        GameWorld.Step(1, KeyCode.J);
        AssertRunEnded();

        GameWorld.StartRun("main");
        RunTo(25);
        AssertLands(KeyCode.L, "RightGroup", 5);
        GameWorld.Step(1, KeyCode.L);
        AssertRunEnded();
    }

    /// <summary>Runs on from region 1 (centre lane, enough segments for the moving obstacle) onto Region2's 55° slope.</summary>
    private static void RunOntoTheSlope()
    {
        GameWorld.StartRun("main");
        GamePref.sInstance.mSnakeBodyCount = 3;
        RunTo(91.5f);
        Assert.Equal("SlopeGroup", Snake.GetTrack().name);
    }

    [Fact]
    public void OnTheSteepSlopeALeapEndsTheRunAndUpHopsInPlace()
    {
        foreach (var tempKey in new[] { KeyCode.J, KeyCode.L })
        {
            RunOntoTheSlope();
            GameWorld.Step(1, tempKey);
            AssertRunEnded();
            // Thrown off sideways from where it was, not along an arc.
            Assert.Equal(new Vector3(tempKey == KeyCode.J ? -5 : 5, 0, 5), Snake.transform.localPosition);
        }

        RunOntoTheSlope();
        GameWorld.Step(1, KeyCode.UpArrow);
        GameWorld.Step(12);
        Assert.True(Snake.mIsMove);
        Assert.True(Snake.transform.localPosition.y > 1);
        GameWorld.Step(40);
        Assert.Equal("TopGroup", Snake.GetTrack().name);
        Assert.Equal(Vector3.zero, Snake.transform.localPosition);
        Assert.Equal(GamePref.SlideType.None, GamePref.sInstance.mSlideType);
        Assert.Equal(GamePref.GameState.PlayGame, GamePref.sInstance.mGameState);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void ATurnTagRefusesTheLeapToThatSideUntilTheTurnIsDone()
    {
        GameWorld.StartRun("main");
        GamePref.sInstance.mSnakeBodyCount = 3;
        RunTo(62.5f);
        GameWorld.Step(1, KeyCode.L);
        Assert.Equal(GamePref.SlideType.None, GamePref.sInstance.mSlideType);
        Assert.True(Snake.mIsMove);
        GameWorld.Step(20);
        Assert.Equal(0, Head.x);
        Assert.Equal(GamePref.GameState.PlayGame, GamePref.sInstance.mGameState);

        // Past the turn-done tag the leap is taken (and, with no right group there, ends the run).
        RunTo(68.5f);
        GameWorld.Step(1, KeyCode.L);
        Assert.False(Snake.mIsMove);
        AssertRunEnded();
    }

    [Fact]
    public void AnUpJumpThatFindsNoTrackEndsTheRun()
    {
        GameWorld.StartRun("main");
        RunTo(25);
        AssertLands(KeyCode.L, "RightGroup", 5);
        // The right forward group ends at z 49: the arc from 45.5 comes down past it.
        RunTo(45.5f);
        GameWorld.Step(1, KeyCode.UpArrow);
        AssertRunEnded();
        Assert.True(Head.z < 49);
    }

    [Fact]
    public void TheGuideFreezesAtEachStepTakesOnlyTheMoveAskedAndEndsTheFirstPlayForGood()
    {
        GameWorld.StartRun("Game 1", true);
        var tempAI = Object.FindObjectOfType<GameSceneAI>();
        // Frozen with the finger up; aWrong (held for 10 frames) neither moves the snake nor wakes the game.
        void AssertFrozen(KeyCode aWrong)
        {
            var tempAt = Head;
            Assert.Equal(0, Time.timeScale);
            Assert.True(tempAI.GetFingerGuide().activeSelf);
            GameWorld.Step(10, aWrong);
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(GamePref.SlideType.None, GamePref.sInstance.mSlideType);
            Assert.Equal(tempAt, Head);
        }

        GameWorld.Step(50);
        AssertFrozen(KeyCode.J);
        GameWorld.Step(1, KeyCode.UpArrow);
        Assert.Equal(1, Time.timeScale);
        GameWorld.Step(99);
        AssertFrozen(KeyCode.UpArrow);
        GameWorld.Step(1, KeyCode.J);
        GameWorld.Step(59);
        // Landed on the left group: the lean step.
        Assert.Equal(-5, Head.x);
        AssertFrozen(KeyCode.RightArrow);
        GameWorld.Step(125, KeyCode.LeftArrow);
        // The left-lean tag: the lean held on no longer counts.
        AssertFrozen(KeyCode.LeftArrow);
        GameWorld.Step(65, KeyCode.RightArrow);
        Assert.False(tempAI.GetFingerGuide().activeSelf);
        GameWorld.Step(30);
        AssertFrozen(KeyCode.J);
        GameWorld.Step(1, KeyCode.L);
        GameWorld.Step(120);
        Assert.Equal("MainGroup", Snake.GetTrack().name);
        Assert.True(Head.z > 62);
        Assert.False(GamePref.sInstance.mIsFirstPlay);
        Assert.False(tempAI.GetFingerGuide().activeSelf);
        Assert.Equal(1, Time.timeScale);
        GameWorld.Step(60);
        Assert.Contains("\"mIsFirstPlay\": -1", File.ReadAllText(PlayerPrefs.FilePath));
        Assert.Equal(new List<string> { "Game 1" }, GameWorld.Scenes());
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void ACrashInTheFirstPlayReloadsGame1()
    {
        GameWorld.StartRun("main", true);
        RunTo(37, KeyCode.LeftArrow);
        GameWorld.Step(10, KeyCode.LeftArrow);
        Assert.Equal(new List<string> { "Game 1" }, GameWorld.Scenes());
        Assert.Equal(GamePref.GameState.StartGame, GamePref.sInstance.mGameState);
        Assert.True(GamePref.sInstance.mIsFirstPlay);
        Assert.Equal(new Vector3(0, 0, 4), Head);
        // The guide plays again from the start.
        GameWorld.Step(1, KeyCode.Return);
        GameWorld.Step(50);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Object.FindObjectOfType<GameSceneAI>().GetFingerGuide().activeSelf);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }

    [Fact]
    public void GameOverHidesTheUIGreysTheCameraAfterTheFadeAndStopsTheTrees()
    {
        GameWorld.StartRun("main");
        var tempTrees = Object.FindObjectOfType<GameSceneBgTreeEnvironment>().mCamera;
        float tempTreesFrom = tempTrees.position.z;
        var tempSaturation = Object.FindObjectOfType<SnakeParent>().GetSnakeCamera().GetComponent<ColorAdjustEffect>();
        // Leaning left into the wall at z 38.
        for (int i = 0; i < 400 && GamePref.sInstance.mGameState == GamePref.GameState.PlayGame; i++)
        {
            GameWorld.Step(1, KeyCode.LeftArrow);
        }

        Assert.True(tempTrees.position.z > tempTreesFrom + 20);
        Assert.InRange(tempSaturation.saturation, 0.5f, 1);
        AssertRunEnded();
        // Stopped for good, not only while the run is over.
        var tempTreesAt = tempTrees.position;
        GamePref.sInstance.mGameState = GamePref.GameState.PlayGame;
        GameWorld.Step(10);
        Assert.Equal(tempTreesAt, tempTrees.position);
    }

    [Fact]
    public void TheSectionTipBlinksWhileShownAndHidesOpaque()
    {
        GameWorld.StartRun("main");
        var tempTip = GameWorld.Field<GameObject>(Snake, "mGameSceneDuanTipe");
        var tempMaterial = tempTip.GetComponent<Renderer>().material;
        Snake.ShowGameSceneDuanTipe();
        Assert.True(tempTip.activeSelf);
        Assert.Equal(1, tempMaterial.color.a);
        GameWorld.Step(20);
        Assert.InRange(tempMaterial.color.a, 0.05f, 0.95f);
        GameWorld.Step(30);
        Assert.InRange(tempMaterial.color.a, 0, 0.05f);
        // And back up.
        GameWorld.Step(20);
        float tempAlpha = tempMaterial.color.a;
        GameWorld.Step(10);
        Assert.InRange(tempMaterial.color.a, tempAlpha + 0.05f, 0.95f);
        Snake.HideGameSceneDuanTipe();
        Assert.False(tempTip.activeSelf);
        Assert.Equal(1, tempMaterial.color.a);
        Assert.Empty(PlayerLoopHost.Exceptions);
    }
}
