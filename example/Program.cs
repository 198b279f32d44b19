// The start: plays the game on the stand-in engine. Each line of stdin is one step, "FRAMES [KEY...]": those
// KeyCode names are held for that many frames (pressed on the first). The game's log lines are printed as they
// come, and one status line after each step.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENLAVO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] aArgs)
    {
        string tempFirstScene = aArgs.Length > 0 ? aArgs[0] : "Stove";
        GameScenes.Register();
        PlayerLoopHost.Start(tempFirstScene);
        PrintStatus();

        string tempLine;
        while ((tempLine = Console.ReadLine()) != null)
        {
            var tempWords = tempLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (tempWords.Length == 0)
                continue;

            if (!int.TryParse(tempWords[0], out int tempFrames) || tempFrames < 0)
            {
                Console.WriteLine("? a step is: FRAMES [KEY...], e.g. \"10 UpArrow\"");
                continue;
            }

            var tempKeys = new List<KeyCode>();
            foreach (var tempWord in tempWords.Skip(1))
            {
                if (Enum.TryParse(tempWord, true, out KeyCode tempKey))
                    tempKeys.Add(tempKey);
                else
                    Console.WriteLine("? no such KeyCode: " + tempWord);
            }

            PlayerLoopHost.SetHeldKeys(tempKeys);
            string tempScenes = LoadedScenes();
            for (int i = 1; i <= tempFrames; i++)
            {
                PlayerLoopHost.Step();
                // Within a long step, a change of scenes and the loading bar every 25 frames get a line too.
                if (i < tempFrames && (LoadedScenes() != tempScenes || (i % 25 == 0 && UnityEngine.Object.FindObjectOfType<GameStoveAI>() != null)))
                {
                    tempScenes = LoadedScenes();
                    PrintStatus();
                }
            }

            PlayerLoopHost.SetHeldKeys(new KeyCode[0]);
            PrintStatus();
        }

        // Unity writes the saved data when the player quits.
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>
    /// One line: frame, loaded scenes, game state, the runner's position, body count, coins, oil, score, timeScale,
    /// and the loading bar while the loading screen is up.
    /// </summary>
    private static void PrintStatus()
    {
        var tempPref = GamePref.sInstance;
        string tempLine = string.Format(CultureInfo.InvariantCulture,
            "[frame {0}] scenes={1} state={2} pos={3} body={4} coins={5} oil={6} score={7} timeScale={8}",
            Time.frameCount, LoadedScenes(), tempPref.mGameState, RunnerPosition(),
            tempPref.mSnakeBodyCount, tempPref.mCoinCount, tempPref.mOilMassNumber, tempPref.mNowScore, Time.timeScale);

        var tempStove = UnityEngine.Object.FindObjectOfType<GameStoveAI>();
        if (tempStove != null)
            tempLine += string.Format(CultureInfo.InvariantCulture, " loading={0:0.00}",
                tempStove.mProgressBar.GetComponent<Image>().fillAmount);

        Console.WriteLine(tempLine);
    }

    /// <summary>
    /// The names of the loaded scenes, in load order.
    /// </summary>
    private static string LoadedScenes()
    {
        var tempScenes = new List<string>();
        for (int i = 0; i < SceneManager.sceneCount; i++)
            tempScenes.Add(SceneManager.GetSceneAt(i).name);

        return string.Join(",", tempScenes);
    }

    /// <summary>
    /// The position of the snake's head or of the keyboard runner, whichever the scene holds.
    /// </summary>
    private static string RunnerPosition()
    {
        foreach (var tempBehaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            string tempName = tempBehaviour.GetType().Name;
            if (tempName == "SnakeController" || tempName == "PlayerController")
                return tempBehaviour.transform.position.ToString();
        }

        return "-";
    }
}
