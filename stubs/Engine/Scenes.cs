// Stand-in for the Unity engine (UnityEngine.SceneManagement, UnityEngine.AsyncOperation): scenes, scene loading (built by registered builders) and load operations. Written for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>Single replaces the loaded scenes; Additive loads next to them.</summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    /// <summary>The engine's record of one scene: its name and root objects.</summary>
    internal sealed class SceneData
    {
        private static int sNextHandle;

        internal readonly string mName;
        internal readonly int mHandle;
        internal readonly List<GameObject> mRoots = new List<GameObject>();
        internal bool mIsLoaded;

        internal SceneData(string aName)
        {
            mName = aName;
            mHandle = ++sNextHandle;
        }
    }

    /// <summary>A handle to a scene.</summary>
    public struct Scene : IEquatable<Scene>
    {
        internal readonly SceneData mData;

        internal Scene(SceneData aData)
        {
            mData = aData;
        }

        public string name => mData?.mName;

        public bool isLoaded => mData != null && mData.mIsLoaded;

        public static bool operator ==(Scene a, Scene b) => ReferenceEquals(a.mData, b.mData);
        public static bool operator !=(Scene a, Scene b) => !ReferenceEquals(a.mData, b.mData);

        public bool Equals(Scene aOther) => ReferenceEquals(mData, aOther.mData);
        public override bool Equals(object aOther) => aOther is Scene tempOther && Equals(tempOther);
        public override int GetHashCode() => mData?.mHandle ?? 0;
    }

    /// <summary>
    /// Loads scenes by name from the builders registered for them (no builder: an empty scene).
    /// LoadScene and finished LoadSceneAsync operations take effect at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        private sealed class PendingLoad
        {
            public string mName;
            public LoadSceneMode mMode;
        }

        private static readonly Dictionary<string, Action> sBuilders = new Dictionary<string, Action>();
        private static readonly List<SceneData> sLoaded = new List<SceneData>();
        private static readonly List<PendingLoad> sPendingLoads = new List<PendingLoad>();
        private static readonly List<AsyncOperation> sOperations = new List<AsyncOperation>();
        private static SceneData sActive;
        private static SceneData sDontDestroy;
        private static SceneData sBuildTarget;

        /// <summary>Registers the code that builds the named scene (host side: stands in for the scene file).</summary>
        public static void RegisterSceneBuilder(string aName, Action aBuild)
        {
            sBuilders[aName] = aBuild;
        }

        /// <summary>The number of loaded scenes (DontDestroyOnLoad not counted).</summary>
        public static int sceneCount => sLoaded.Count;

        /// <summary>The loaded scene at the index, in load order.</summary>
        public static Scene GetSceneAt(int index)
        {
            if (index < 0 || index >= sLoaded.Count)
            {
                throw new ArgumentException("Invalid scene index " + index);
            }

            return new Scene(sLoaded[index]);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(sActive);
        }

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            sPendingLoads.Add(new PendingLoad { mName = sceneName, mMode = mode });
        }

        /// <summary>
        /// Starts loading: progress climbs 0.02 a frame to 0.9; once there and allowSceneActivation
        /// is true the scene loads at the end of that frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation tempOperation = new AsyncOperation(sceneName, mode);
            sOperations.Add(tempOperation);
            return tempOperation;
        }

        /// <summary>Moves a root object into another loaded scene.</summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (!Object.IsAlive(go))
            {
                throw new ArgumentException("The GameObject to move is null or destroyed.");
            }

            if (!(go.transform.mParent is null))
            {
                throw new ArgumentException("Gameobject is not a root in a scene");
            }

            if (scene.mData == null || !scene.mData.mIsLoaded)
            {
                throw new ArgumentException("The destination scene is not valid.");
            }

            if (!ReferenceEquals(go.mScene, scene.mData))
            {
                go.MoveToScene(scene.mData);
            }
        }

        /// <summary>Where a new GameObject goes: nowhere while a prefab is built, else the scene being built or the active scene.</summary>
        internal static SceneData GetCreationTarget()
        {
            if (Lifecycle.sPrefabDepth > 0)
            {
                return null;
            }

            if (sBuildTarget != null)
            {
                return sBuildTarget;
            }

            if (sActive == null)
            {
                // Objects made before any scene is loaded go into an untitled scene.
                sActive = new SceneData("Untitled") { mIsLoaded = true };
                sLoaded.Add(sActive);
            }

            return sActive;
        }

        internal static SceneData GetDontDestroyScene()
        {
            if (sDontDestroy == null)
            {
                sDontDestroy = new SceneData("DontDestroyOnLoad") { mIsLoaded = true };
            }

            return sDontDestroy;
        }

        /// <summary>The loaded scenes, then DontDestroyOnLoad.</summary>
        internal static List<SceneData> GetLiveScenes()
        {
            List<SceneData> tempScenes = new List<SceneData>(sLoaded);
            if (sDontDestroy != null)
            {
                tempScenes.Add(sDontDestroy);
            }

            return tempScenes;
        }

        /// <summary>
        /// Loads a scene now: Single unloads the others first. aBeforeBuild (if any) runs once the
        /// new scene exists, before its builder; the builder runs with messages held back; then
        /// Awake and OnEnable go to the active scripts.
        /// </summary>
        internal static void LoadNow(string aName, LoadSceneMode aMode, Action aBeforeBuild = null)
        {
            if (aMode == LoadSceneMode.Single)
            {
                foreach (SceneData tempScene in sLoaded.ToArray())
                {
                    Unload(tempScene);
                }
            }

            SceneData tempData = new SceneData(aName) { mIsLoaded = true };
            sLoaded.Add(tempData);
            if (aMode == LoadSceneMode.Single || sActive == null)
            {
                sActive = tempData;
            }

            aBeforeBuild?.Invoke();
            if (sBuilders.TryGetValue(aName, out Action tempBuild))
            {
                SceneData tempPreviousTarget = sBuildTarget;
                sBuildTarget = tempData;
                Lifecycle.sDeferDepth++;
                try
                {
                    tempBuild();
                }
                catch (Exception tempException)
                {
                    PlayerLoopHost.Report(tempException);
                }
                finally
                {
                    Lifecycle.sDeferDepth--;
                    sBuildTarget = tempPreviousTarget;
                }
            }

            if (Lifecycle.sDeferDepth == 0)
            {
                foreach (SceneData tempScene in GetLiveScenes())
                {
                    foreach (GameObject tempRoot in tempScene.mRoots.ToArray())
                    {
                        Lifecycle.RefreshTree(tempRoot);
                    }
                }
            }
        }

        /// <summary>Destroys the scene's objects now and forgets the scene.</summary>
        private static void Unload(SceneData aScene)
        {
            foreach (GameObject tempRoot in aScene.mRoots.ToArray())
            {
                Lifecycle.DestroyNow(tempRoot);
            }

            aScene.mIsLoaded = false;
            sLoaded.Remove(aScene);
            if (ReferenceEquals(sActive, aScene))
            {
                sActive = sLoaded.Count > 0 ? sLoaded[0] : null;
            }

            Lifecycle.CompactRegistry();
        }

        /// <summary>The end-of-frame part: load operations advance (and finish), then queued loads happen.</summary>
        internal static void EndOfFrame()
        {
            foreach (AsyncOperation tempOperation in sOperations.ToArray())
            {
                if (tempOperation.Advance())
                {
                    sOperations.Remove(tempOperation);
                    LoadNow(tempOperation.mSceneName, tempOperation.mMode);
                    tempOperation.Finish();
                }
            }

            // Loads asked for while these run (e.g. from Awake) wait for the next frame.
            PendingLoad[] tempLoads = sPendingLoads.ToArray();
            sPendingLoads.Clear();
            foreach (PendingLoad tempLoad in tempLoads)
            {
                LoadNow(tempLoad.mName, tempLoad.mMode);
            }
        }

        /// <summary>Destroys every object in every scene (DontDestroyOnLoad too) and forgets scenes and pending loads.</summary>
        internal static void ResetState()
        {
            sPendingLoads.Clear();
            sOperations.Clear();
            for (int tempRound = 0; tempRound < 10; tempRound++)
            {
                List<SceneData> tempScenes = GetLiveScenes();
                bool tempAny = false;
                foreach (SceneData tempScene in tempScenes)
                {
                    foreach (GameObject tempRoot in tempScene.mRoots.ToArray())
                    {
                        tempAny = true;
                        Lifecycle.DestroyNow(tempRoot);
                    }
                }

                if (!tempAny)
                {
                    break;
                }
            }

            foreach (SceneData tempScene in GetLiveScenes())
            {
                tempScene.mIsLoaded = false;
            }

            sLoaded.Clear();
            sPendingLoads.Clear();
            sOperations.Clear();
            sActive = null;
            sDontDestroy = null;
            sBuildTarget = null;
            foreach (MonoBehaviour tempBehaviour in Lifecycle.sBehaviours)
            {
                if (tempBehaviour.mGameObject != null && tempBehaviour.mGameObject.IsInScene())
                {
                    tempBehaviour.mIsDestroyed = true;
                }
            }

            Lifecycle.CompactRegistry();
            Lifecycle.sDeferDepth = 0;
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SceneManagement;

    /// <summary>A scene load in progress (see SceneManager.LoadSceneAsync).</summary>
    public class AsyncOperation
    {
        /// <summary>Frames the load takes to reach 0.9 (0.02 a frame).</summary>
        private const int kFramesToReady = 45;

        internal readonly string mSceneName;
        internal readonly LoadSceneMode mMode;
        private int mFrames;
        private bool mIsDone;

        internal AsyncOperation(string aSceneName, LoadSceneMode aMode)
        {
            mSceneName = aSceneName;
            mMode = aMode;
            allowSceneActivation = true;
        }

        /// <summary>0 to 0.9 while loading, 1 when done.</summary>
        public float progress => mIsDone ? 1f : (mFrames >= kFramesToReady ? 0.9f : mFrames * 0.02f);

        public bool isDone => mIsDone;

        /// <summary>While false the load holds at 0.9.</summary>
        public bool allowSceneActivation { get; set; }

        /// <summary>One frame of loading; true when the scene should load now.</summary>
        internal bool Advance()
        {
            if (mFrames < kFramesToReady)
            {
                mFrames++;
            }

            return mFrames >= kFramesToReady && allowSceneActivation;
        }

        internal void Finish()
        {
            mIsDone = true;
        }
    }
}
