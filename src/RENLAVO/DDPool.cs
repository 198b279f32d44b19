using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENLAVO
{
    /// <summary>
    /// A pool of GameObjects by Resources path, with pooled sound sources and one music source. The
    /// pool root is a hidden object that survives scene loads (made again when destroyed); despawned
    /// objects wait under it, inactive.
    /// </summary>
    public class DDPool : MonoBehaviour
    {
        /// <summary>What the pool knows of an object it spawned.</summary>
        private sealed class Item
        {
            public string mPath;
            public bool mIsFree;
            public int mSpawnCount;
        }

        private static DDPool sPool;

        private readonly ConditionalWeakTable<GameObject, Item> mItems = new ConditionalWeakTable<GameObject, Item>();
        private readonly Dictionary<string, List<GameObject>> mFree = new Dictionary<string, List<GameObject>>();
        private readonly List<AudioSource> mFreeSources = new List<AudioSource>();
        private readonly List<AudioSource> mPlayingSources = new List<AudioSource>();
        private AudioSource mMusic;
        private string mMusicPath;

        private static DDPool GetPool()
        {
            if (sPool == null)
            {
                GameObject tempGo = new GameObject("DDPool");
                DontDestroyOnLoad(tempGo);
                sPool = tempGo.AddComponent<DDPool>();
            }

            return sPool;
        }

        /// <summary>
        /// Spawns the prefab at aPath into aScene, active: a despawned instance of that path if
        /// there is one, else a new one.
        /// </summary>
        public static GameObject SpawnGO(Scene aScene, string aPath)
        {
            DDPool tempPool = GetPool();
            GameObject tempGo = null;
            if (tempPool.mFree.TryGetValue(aPath, out List<GameObject> tempFree))
            {
                while (tempGo == null && tempFree.Count > 0)
                {
                    tempGo = tempFree[tempFree.Count - 1];
                    tempFree.RemoveAt(tempFree.Count - 1);
                }
            }

            Item tempItem;
            if (tempGo != null)
            {
                tempItem = tempPool.mItems.GetValue(tempGo, aKey => new Item { mPath = aPath });
                tempGo.transform.parent = null;
            }
            else
            {
                GameObject tempPrefab = Resources.Load<GameObject>(aPath);
                if (tempPrefab == null)
                {
                    throw new ArgumentException("DDPool: no prefab at Resources path \"" + aPath + "\"");
                }

                tempGo = Instantiate(tempPrefab);
                tempItem = new Item { mPath = aPath };
                tempPool.mItems.Add(tempGo, tempItem);
            }

            tempItem.mIsFree = false;
            tempItem.mSpawnCount++;
            SceneManager.MoveGameObjectToScene(tempGo, aScene);
            tempGo.SetActive(true);
            return tempGo;
        }

        /// <summary>
        /// Deactivates the object and keeps it under the pool root; one the pool spawned is reused
        /// by the next SpawnGO of its path.
        /// </summary>
        public static void Despawn(Transform aTransform)
        {
            if (aTransform == null)
            {
                return;
            }

            DDPool tempPool = GetPool();
            GameObject tempGo = aTransform.gameObject;
            tempGo.SetActive(false);
            aTransform.parent = tempPool.transform;
            if (tempPool.mItems.TryGetValue(tempGo, out Item tempItem) && !tempItem.mIsFree)
            {
                tempItem.mIsFree = true;
                if (!tempPool.mFree.TryGetValue(tempItem.mPath, out List<GameObject> tempFree))
                {
                    tempFree = new List<GameObject>();
                    tempPool.mFree.Add(tempItem.mPath, tempFree);
                }

                tempFree.Add(tempGo);
            }
        }

        /// <summary>
        /// Spawns the effect at aPath into aScene, plays its ParticleSystem and despawns it after
        /// the effect's duration (game time).
        /// </summary>
        public static ParticleSystem SpawnPS(Scene aScene, string aPath)
        {
            GameObject tempGo = SpawnGO(aScene, aPath);
            ParticleSystem tempPs = tempGo.GetComponentInChildren<ParticleSystem>();
            if (tempPs == null)
            {
                Debug.LogWarning("DDPool: no ParticleSystem on \"" + aPath + "\"");
                Despawn(tempGo.transform);
                return null;
            }

            Item tempItem = GetPool().mItems.GetValue(tempGo, aKey => new Item { mPath = aPath });
            int tempSpawnCount = tempItem.mSpawnCount;
            tempPs.Play();
            tempPs.DelayCall(tempPs.main.duration, () =>
            {
                // Only this spawn: not one that was despawned and spawned again meanwhile.
                if (!tempItem.mIsFree && tempItem.mSpawnCount == tempSpawnCount)
                {
                    Despawn(tempGo.transform);
                }
            });
            return tempPs;
        }

        /// <summary>
        /// Plays the clip at aPath once on a pooled AudioSource under the pool root, which goes back
        /// to the pool when it has stopped playing.
        /// </summary>
        public static AudioSource SpawnAS(string aPath)
        {
            DDPool tempPool = GetPool();
            AudioSource tempSource = null;
            while (tempSource == null && tempPool.mFreeSources.Count > 0)
            {
                tempSource = tempPool.mFreeSources[tempPool.mFreeSources.Count - 1];
                tempPool.mFreeSources.RemoveAt(tempPool.mFreeSources.Count - 1);
            }

            if (tempSource == null)
            {
                tempSource = tempPool.NewSource("DDPool AudioSource");
            }

            AudioClip tempClip = Resources.Load<AudioClip>(aPath);
            tempSource.gameObject.SetActive(true);
            tempSource.clip = tempClip;
            tempSource.loop = false;
            tempSource.Play();
            tempPool.mPlayingSources.Add(tempSource);
            return tempSource;
        }

        /// <summary>
        /// Plays the clip at aPath on the music source. With aRestart false, the same music already
        /// playing is left as it is.
        /// </summary>
        public static void PlayMusic(string aPath, bool aLoop, bool aRestart)
        {
            DDPool tempPool = GetPool();
            if (tempPool.mMusic == null)
            {
                tempPool.mMusic = tempPool.NewSource("DDPool Music");
                tempPool.mMusicPath = null;
            }

            if (!aRestart && tempPool.mMusicPath == aPath && tempPool.mMusic.isPlaying)
            {
                return;
            }

            tempPool.mMusic.clip = Resources.Load<AudioClip>(aPath);
            tempPool.mMusic.loop = aLoop;
            tempPool.mMusic.Play();
            tempPool.mMusicPath = aPath;
        }

        /// <summary>
        /// Stops the music.
        /// </summary>
        public static void StopMusic()
        {
            if (sPool == null || sPool.mMusic == null)
            {
                return;
            }

            sPool.mMusic.Stop();
            sPool.mMusicPath = null;
        }

        private AudioSource NewSource(string aName)
        {
            GameObject tempGo = new GameObject(aName);
            tempGo.transform.parent = transform;
            return tempGo.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Hands the sound sources that have stopped playing back to the pool.
        /// </summary>
        private void Update()
        {
            for (int i = mPlayingSources.Count - 1; i >= 0; i--)
            {
                AudioSource tempSource = mPlayingSources[i];
                if (tempSource == null)
                {
                    mPlayingSources.RemoveAt(i);
                }
                else if (!tempSource.isPlaying)
                {
                    mPlayingSources.RemoveAt(i);
                    tempSource.gameObject.SetActive(false);
                    mFreeSources.Add(tempSource);
                }
            }
        }
    }
}
