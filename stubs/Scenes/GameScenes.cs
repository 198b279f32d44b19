// Stand-in for the Unity scenes and Resources prefabs, which are not written: each scene and prefab is built by
// name with the fewest objects that the scripts look up. Art (meshes, sounds, particles) is a blank placeholder.
using RENLAVO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Registers every scene and prefab builder with the stand-in engine.
/// </summary>
public static partial class GameScenes
{
    private static bool sIsRegistered = false;

    /// <summary>
    /// Registers the builders once; the host calls it before it starts playing.
    /// </summary>
    public static void Register()
    {
        if (sIsRegistered == true)
            return;

        sIsRegistered = true;
        SceneManager.RegisterSceneBuilder("Stove", BuildStove);
        RegisterPrefabs();
        RegisterRegions();
        RegisterGameScenes();
    }

    /// <summary>
    /// The loading screen: GameStoveAI with its progress bar, empty at the start.
    /// </summary>
    private static void BuildStove()
    {
        var tempStove = new GameObject("GameStove");
        var tempBar = new GameObject("ProgressBar");
        tempBar.transform.parent = tempStove.transform;
        tempBar.AddComponent<Image>().fillAmount = 0;

        var tempAI = tempStove.AddComponent<GameStoveAI>();
        tempAI.mGameStove = tempStove.transform;
        tempAI.mProgressBar = tempBar.transform;
    }
}
