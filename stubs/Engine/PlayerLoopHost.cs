// Stand-in for the Unity engine (UnityEngine): the player loop that plays the part of Unity's player (start, frames, input, end-of-frame work), driven by the host. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game as Unity's player would. The host (example, tests) calls Start once, then
    /// Step for frames, telling it which keys are held. Each frame is 0.02 s of unscaled time:
    /// Start messages, one fixed step (FixedUpdate, physics, triggers) when timeScale &gt; 0,
    /// Update, LateUpdate, then the end of the frame (destroys, scene loads).
    /// </summary>
    public static class PlayerLoopHost
    {
        /// <summary>Unscaled seconds per frame.</summary>
        public const float FrameSeconds = 0.02f;

        private sealed class PendingDestroy
        {
            public Object mObject;
            public double mDueTime;
        }

        private static readonly List<Exception> sExceptions = new List<Exception>();
        private static readonly List<PendingDestroy> sPendingDestroys = new List<PendingDestroy>();

        /// <summary>Exceptions thrown by scripts (messages, builders) since Start; the loop went on after each.</summary>
        public static List<Exception> Exceptions => sExceptions;

        /// <summary>
        /// Starts playing: isPlaying, a fixed random seed, time at 0, the [RuntimeInitializeOnLoadMethod]
        /// methods, then the first scene is built (Awake/OnEnable sent; Start comes with the first Step).
        /// </summary>
        public static void Start(string aFirstScene)
        {
            Application.isPlaying = true;
            Random.InitState(12345);
            Time.ResetState();
            // The initialize methods run once the first scene exists (empty, active) and before it
            // is built, so objects they make belong to it, as in Unity.
            SceneManager.LoadNow(aFirstScene, LoadSceneMode.Single, RunInitializeMethods);
        }

        /// <summary>Runs aFrames frames.</summary>
        public static void Step(int aFrames = 1)
        {
            for (int i = 0; i < aFrames; i++)
            {
                RunFrame();
            }
        }

        /// <summary>The keys (and mouse buttons, KeyCode.Mouse0..2) held from the next frame on, until changed.</summary>
        public static void SetHeldKeys(IEnumerable<KeyCode> aKeys)
        {
            Input.SetRequested(aKeys);
        }

        public static void SetMousePosition(Vector3 aPosition)
        {
            Input.SetMousePosition(aPosition);
        }

        /// <summary>
        /// Stops playing: every object in every scene (DontDestroyOnLoad too) is destroyed at once;
        /// scenes, pending loads, time, input, exceptions and trigger pairs are cleared. PlayerPrefs,
        /// registered scene builders and prefabs stay.
        /// </summary>
        public static void Reset()
        {
            sPendingDestroys.Clear();
            SceneManager.ResetState();
            sPendingDestroys.Clear();
            Physics.ResetState();
            Time.ResetState();
            Input.ResetState();
            Handheld.VibrateCount = 0;
            sExceptions.Clear();
            Application.isPlaying = false;
        }

        /// <summary>Logs an exception from game code and keeps it in Exceptions.</summary>
        internal static void Report(Exception aException)
        {
            Debug.LogException(aException);
            sExceptions.Add(aException);
        }

        internal static void QueueDestroy(Object aObject, float aDelay)
        {
            foreach (PendingDestroy tempPending in sPendingDestroys)
            {
                if (ReferenceEquals(tempPending.mObject, aObject))
                {
                    tempPending.mDueTime = Math.Min(tempPending.mDueTime, Time.sTime + aDelay);
                    return;
                }
            }

            sPendingDestroys.Add(new PendingDestroy { mObject = aObject, mDueTime = Time.sTime + Math.Max(0f, aDelay) });
        }

        private static void RunFrame()
        {
            Time.BeginFrame(FrameSeconds);
            Input.BeginFrame();

            foreach (MonoBehaviour tempBehaviour in Lifecycle.sBehaviours.ToArray())
            {
                if (!tempBehaviour.mStartCalled && tempBehaviour.mAwakeCalled && IsRunning(tempBehaviour))
                {
                    tempBehaviour.mStartCalled = true;
                    Lifecycle.Call(tempBehaviour, "Start");
                }
            }

            if (Time.timeScale > 0)
            {
                Time.sInFixedStep = true;
                try
                {
                    SendToStarted("FixedUpdate");
                    try
                    {
                        Physics.FixedStep();
                    }
                    catch (Exception tempException)
                    {
                        Report(tempException);
                    }
                }
                finally
                {
                    Time.sInFixedStep = false;
                }
            }

            SendToStarted("Update");
            SendToStarted("LateUpdate");
            EndOfFrame();
        }

        /// <summary>The script is enabled, on an active object in a scene, and not destroyed.</summary>
        private static bool IsRunning(MonoBehaviour aBehaviour)
        {
            return !aBehaviour.mIsDestroyed && aBehaviour.mEnabled && aBehaviour.mGameObject.IsLiveActive();
        }

        private static void SendToStarted(string aMessage)
        {
            foreach (MonoBehaviour tempBehaviour in Lifecycle.sBehaviours.ToArray())
            {
                if (tempBehaviour.mStartCalled && IsRunning(tempBehaviour))
                {
                    MethodInfo tempMethod = Lifecycle.FindMessage(tempBehaviour.GetType(), aMessage);
                    if (tempMethod != null)
                    {
                        Lifecycle.Invoke(tempBehaviour, tempMethod, null);
                    }
                }
            }
        }

        /// <summary>Due destroys (OnDisable, OnDestroy, then gone), load operations, queued scene loads.</summary>
        private static void EndOfFrame()
        {
            for (int tempRound = 0; tempRound < 100; tempRound++)
            {
                List<PendingDestroy> tempDue = sPendingDestroys.Where(aPending => aPending.mDueTime <= Time.sTime + 1e-9).ToList();
                if (tempDue.Count == 0)
                {
                    break;
                }

                sPendingDestroys.RemoveAll(aPending => tempDue.Contains(aPending));
                foreach (PendingDestroy tempPending in tempDue)
                {
                    Lifecycle.DestroyNow(tempPending.mObject);
                }
            }

            sPendingDestroys.RemoveAll(aPending => !Object.IsAlive(aPending.mObject));
            Lifecycle.CompactRegistry();
            SceneManager.EndOfFrame();
        }

        /// <summary>Calls the static [RuntimeInitializeOnLoadMethod] methods of the game's assemblies, in a fixed order.</summary>
        private static void RunInitializeMethods()
        {
            List<MethodInfo> tempMethods = new List<MethodInfo>();
            foreach (Assembly tempAssembly in GetGameAssemblies())
            {
                Type[] tempTypes;
                try
                {
                    tempTypes = tempAssembly.GetTypes();
                }
                catch (ReflectionTypeLoadException tempException)
                {
                    tempTypes = tempException.Types.Where(aType => aType != null).ToArray();
                }

                foreach (Type tempType in tempTypes.OrderBy(aType => aType.FullName, StringComparer.Ordinal))
                {
                    if (tempType.ContainsGenericParameters)
                    {
                        continue;
                    }

                    foreach (MethodInfo tempMethod in tempType.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .OrderBy(aMethod => aMethod.Name, StringComparer.Ordinal))
                    {
                        if (tempMethod.GetParameters().Length == 0 && tempMethod.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false))
                        {
                            tempMethods.Add(tempMethod);
                        }
                    }
                }
            }

            foreach (MethodInfo tempMethod in tempMethods)
            {
                try
                {
                    tempMethod.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
                catch (Exception tempException)
                {
                    Report(tempException);
                }
            }
        }

        /// <summary>The loaded assemblies and those they reference (loaded now), framework and test runners left out.</summary>
        private static List<Assembly> GetGameAssemblies()
        {
            Dictionary<string, Assembly> tempFound = new Dictionary<string, Assembly>();
            Queue<Assembly> tempQueue = new Queue<Assembly>();
            foreach (Assembly tempAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                string tempName = tempAssembly.GetName().Name;
                if (!IsFrameworkName(tempName) && !tempAssembly.IsDynamic && tempFound.TryAdd(tempName, tempAssembly))
                {
                    tempQueue.Enqueue(tempAssembly);
                }
            }

            while (tempQueue.Count > 0)
            {
                foreach (AssemblyName tempReference in tempQueue.Dequeue().GetReferencedAssemblies())
                {
                    if (IsFrameworkName(tempReference.Name) || tempFound.ContainsKey(tempReference.Name))
                    {
                        continue;
                    }

                    try
                    {
                        Assembly tempAssembly = Assembly.Load(tempReference);
                        tempFound.Add(tempReference.Name, tempAssembly);
                        tempQueue.Enqueue(tempAssembly);
                    }
                    catch (Exception tempException) when (tempException is System.IO.IOException || tempException is BadImageFormatException)
                    {
                        // An assembly that cannot be loaded has no methods to run.
                    }
                }
            }

            return tempFound.OrderBy(aPair => aPair.Key, StringComparer.Ordinal).Select(aPair => aPair.Value).ToList();
        }

        private static bool IsFrameworkName(string aName)
        {
            return aName == null || aName.StartsWith("System", StringComparison.Ordinal) || aName.StartsWith("Microsoft", StringComparison.Ordinal)
                || aName.StartsWith("xunit", StringComparison.Ordinal) || aName == "netstandard" || aName == "mscorlib";
        }
    }
}
