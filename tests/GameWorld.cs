// Test helper: a fresh game world for each test, played on the stand-in engine as the example plays it.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts scenes, steps frames with keys held, and reads back what the scenes hold.
/// </summary>
public static class GameWorld
{
    /// <summary>
    /// Resets the engine, the saved data and the game's per-run singleton, lets aBeforeStart save what the test
    /// needs (e.g. that the first play is over), then starts playing from aScene.
    /// </summary>
    public static void Start(string aScene, System.Action aBeforeStart = null)
    {
        PlayerLoopHost.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "snake-runner-tests.prefs.json");
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        typeof(GamePref).GetField("_pref", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SnakeController).GetField("lastFrameCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        GameScenes.Register();
        aBeforeStart?.Invoke();
        PlayerLoopHost.Start(aScene);
    }

    /// <summary>
    /// Starts aScene with the first play over (unless aIsFirstPlay) and presses a key, so the run has begun.
    /// </summary>
    public static void StartRun(string aScene, bool aIsFirstPlay = false)
    {
        Start(aScene, () => PlayerPrefs.SetInt("mIsFirstPlay", aIsFirstPlay ? 1 : -1));
        Step(1, KeyCode.Return);
    }

    /// <summary>
    /// Runs aFrames frames with aKeys held (pressed on the first), then lets them go.
    /// </summary>
    public static void Step(int aFrames, params KeyCode[] aKeys)
    {
        PlayerLoopHost.SetHeldKeys(aKeys);
        PlayerLoopHost.Step(aFrames);
        PlayerLoopHost.SetHeldKeys(new KeyCode[0]);
    }

    /// <summary>
    /// The loaded scenes' names, in load order.
    /// </summary>
    public static List<string> Scenes()
    {
        var tempNames = new List<string>();
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            tempNames.Add(SceneManager.GetSceneAt(i).name);
        }

        return tempNames;
    }

    /// <summary>
    /// A private field of the game's own code, as a test reads it.
    /// </summary>
    public static T Field<T>(object aTarget, string aName)
    {
        return (T)aTarget.GetType().GetField(aName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(aTarget);
    }
}
