using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// Calls an action after some game time (scaled: frozen while Time.timeScale is 0). The calls
    /// wait on a hidden runner that survives scene loads and is made again when destroyed.
    /// </summary>
    public class DDDelay : MonoBehaviour
    {
        /// <summary>
        /// Float sums of frame times fall a hair short of the exact total; this keeps a 1 s call on
        /// its 50th frame of 0.02 s.
        /// </summary>
        private const double TOLERANCE = 0.0001d;

        private sealed class Call
        {
            public string mKey;
            public float mSeconds;
            public double mElapsed;
            public int mFrame;
            public Action mAction;
            public bool mIsBound;
            public Component mOwner;
        }

        private static DDDelay sRunner;

        private readonly List<Call> mCalls = new List<Call>();

        /// <summary>
        /// Runs the action after aSeconds of game time.
        /// </summary>
        public static void DelayCall(float aSeconds, Action aAction)
        {
            Add(null, aSeconds, aAction, false, null);
        }

        /// <summary>
        /// Runs the action after aSeconds of game time, under a key that DelayContains sees until it
        /// has run. A pending call with the same key is replaced.
        /// </summary>
        public static void DelayCall(string aKey, float aSeconds, Action aAction)
        {
            Add(aKey, aSeconds, aAction, false, null);
        }

        /// <summary>
        /// True while a call with the key waits to run.
        /// </summary>
        public static bool DelayContains(string aKey)
        {
            return sRunner != null && sRunner.mCalls.Exists(aCall => aCall.mKey == aKey);
        }

        /// <summary>
        /// Queues a call on the runner; a bound call is dropped if its owner is destroyed first.
        /// </summary>
        internal static void Add(string aKey, float aSeconds, Action aAction, bool aIsBound, Component aOwner)
        {
            if (sRunner == null)
            {
                GameObject tempGo = new GameObject("DDDelay");
                DontDestroyOnLoad(tempGo);
                sRunner = tempGo.AddComponent<DDDelay>();
            }

            if (aKey != null)
            {
                sRunner.mCalls.RemoveAll(aCall => aCall.mKey == aKey);
            }

            sRunner.mCalls.Add(new Call
            {
                mKey = aKey,
                mSeconds = aSeconds,
                mFrame = Time.frameCount,
                mAction = aAction,
                mIsBound = aIsBound,
                mOwner = aOwner
            });
        }

        /// <summary>
        /// Counts this frame's game time for the calls queued before this frame, then runs the due
        /// ones in the order they were queued. Calls queued meanwhile wait for the next pass.
        /// </summary>
        private void Update()
        {
            float tempDelta = Time.deltaTime;
            int tempFrame = Time.frameCount;
            List<Call> tempDue = new List<Call>();
            mCalls.RemoveAll(aCall => aCall.mIsBound && aCall.mOwner == null);
            foreach (Call tempCall in mCalls)
            {
                if (tempCall.mFrame == tempFrame)
                {
                    continue;
                }

                tempCall.mElapsed += tempDelta;
                if (tempCall.mElapsed + TOLERANCE >= tempCall.mSeconds)
                {
                    tempDue.Add(tempCall);
                }
            }

            foreach (Call tempCall in tempDue)
            {
                // A call taken out meanwhile (replaced by its key) or whose owner is gone is dropped.
                if (!mCalls.Remove(tempCall) || (tempCall.mIsBound && tempCall.mOwner == null))
                {
                    continue;
                }

                tempCall.mAction();
            }
        }
    }
}
