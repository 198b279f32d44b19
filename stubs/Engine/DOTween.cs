// Stand-in for DOTween (DG.Tweening): tweens of transforms, material colours and plain values, with
// eases, loops, ids, unscaled updates and completion callbacks, stepped every frame by a hidden
// runner object. Written for this project from DOTween's public API shape; not DOTween's code.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    /// <summary>Reads the tweened value.</summary>
    public delegate T DOGetter<out T>();

    /// <summary>Writes the tweened value.</summary>
    public delegate void DOSetter<in T>(T aNewValue);
}

namespace DG.Tweening
{
    /// <summary>A callback without arguments (OnComplete).</summary>
    public delegate void TweenCallback();

    /// <summary>Easing curves: how the eased position follows elapsed / duration.</summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        OutBack,
    }

    /// <summary>How a tween repeats.</summary>
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Loops go forward and back in turn.</summary>
        Yoyo,
        /// <summary>Each loop goes on from where the last one ended.</summary>
        Incremental,
    }

    /// <summary>The axis a rotation tween is limited to.</summary>
    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
        W = 16,
    }

    /// <summary>A running animation of some value over time.</summary>
    public abstract class Tween
    {
        internal object mId;
        internal Ease mEase = Ease.OutQuad;
        internal int mLoops = 1;
        internal LoopType mLoopType = LoopType.Restart;
        internal bool mIsIndependentUpdate;
        internal TweenCallback mOnComplete;
        internal bool mIsPaused;
        internal float mDuration;

        private bool mHasStarted;
        private bool mIsDone;
        private int mCompletedLoops;
        private float mLoopElapsed;

        /// <summary>False once the tween's target was destroyed.</summary>
        internal abstract bool IsTargetAlive();

        /// <summary>Reads the start value (on the first update).</summary>
        internal abstract void Startup();

        /// <summary>Writes the value at eased position aPosition of a loop; aLoopOffset is the number of
        /// whole start-to-end distances to add (Incremental loops).</summary>
        internal abstract void Apply(float aPosition, int aLoopOffset);

        /// <summary>Advances the tween by this frame's time. True when it is over (done or dropped).</summary>
        internal bool Step(float aDeltaTime, float aUnscaledDeltaTime)
        {
            if (mIsDone)
            {
                return true;
            }
            if (!IsTargetAlive())
            {
                mIsDone = true;
                return true;
            }
            if (mIsPaused)
            {
                return false;
            }
            if (!mHasStarted)
            {
                mHasStarted = true;
                Startup();
            }
            mLoopElapsed += mIsIndependentUpdate ? aUnscaledDeltaTime : aDeltaTime;
            if (mDuration <= 0)
            {
                Finish();
                return true;
            }
            while (mLoopElapsed >= mDuration)
            {
                if (mLoops >= 0 && mCompletedLoops + 1 >= mLoops)
                {
                    Finish();
                    return true;
                }
                mLoopElapsed -= mDuration;
                mCompletedLoops++;
            }
            float tempTime = mLoopElapsed / mDuration;
            if (mLoopType == LoopType.Yoyo && mCompletedLoops % 2 == 1)
            {
                tempTime = 1 - tempTime;
            }
            Apply(EaseCurve.Evaluate(mEase, tempTime), LoopOffset());
            return false;
        }

        /// <summary>Ends it now: the exact end value of its last loop, then OnComplete (once).</summary>
        internal void Finish()
        {
            if (mIsDone)
            {
                return;
            }
            if (!mHasStarted)
            {
                mHasStarted = true;
                Startup();
            }
            mIsDone = true;
            if (mLoops > 0)
            {
                mCompletedLoops = mLoops - 1;
            }
            bool tempBack = mLoopType == LoopType.Yoyo && mCompletedLoops % 2 == 1;
            Apply(tempBack ? 0 : 1, LoopOffset());
            if (mOnComplete != null)
            {
                mOnComplete();
            }
        }

        private int LoopOffset()
        {
            return mLoopType == LoopType.Incremental ? mCompletedLoops : 0;
        }
    }

    /// <summary>A tween of one value from its start (read on the first update) to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly Func<bool> mIsAlive;
        private readonly Action mStartup;
        private readonly Action<float, int> mApply;

        internal Tweener(float aDuration, Func<bool> aIsAlive, Action aStartup, Action<float, int> aApply)
        {
            mDuration = aDuration;
            mIsAlive = aIsAlive;
            mStartup = aStartup;
            mApply = aApply;
        }

        internal override bool IsTargetAlive()
        {
            return mIsAlive == null || mIsAlive();
        }

        internal override void Startup()
        {
            mStartup();
        }

        internal override void Apply(float aPosition, int aLoopOffset)
        {
            mApply(aPosition, aLoopOffset);
        }
    }

    /// <summary>The ease curves.</summary>
    internal static class EaseCurve
    {
        private const float cBackOvershoot = 1.70158f;

        /// <summary>The eased position for linear position aTime (0..1); 0 and 1 map to themselves.</summary>
        internal static float Evaluate(Ease aEase, float aTime)
        {
            float tempT = aTime;
            switch (aEase)
            {
                case Ease.Linear:
                    return tempT;
                case Ease.InSine:
                    return 1 - (float)Math.Cos(tempT * Math.PI / 2);
                case Ease.OutSine:
                    return (float)Math.Sin(tempT * Math.PI / 2);
                case Ease.InOutSine:
                    return (float)(-(Math.Cos(Math.PI * tempT) - 1) / 2);
                case Ease.InQuad:
                    return tempT * tempT;
                case Ease.InOutQuad:
                    return tempT < 0.5f ? 2 * tempT * tempT : 1 - 2 * (1 - tempT) * (1 - tempT);
                case Ease.OutBack:
                    float tempU = tempT - 1;
                    return 1 + tempU * tempU * ((cBackOvershoot + 1) * tempU + cBackOvershoot);
                default:
                    return 1 - (1 - tempT) * (1 - tempT);
            }
        }
    }

    /// <summary>Settings on a tween; each returns the tween so calls chain with its type kept.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the ease curve.</summary>
        public static T SetEase<T>(this T aTween, Ease aEase) where T : Tween
        {
            aTween.mEase = aEase;
            return aTween;
        }

        /// <summary>Repeats the tween aLoops times in all (-1: forever).</summary>
        public static T SetLoops<T>(this T aTween, int aLoops) where T : Tween
        {
            aTween.mLoops = aLoops < 0 ? -1 : Math.Max(1, aLoops);
            return aTween;
        }

        /// <summary>Repeats the tween aLoops times in all (-1: forever), the way aLoopType says.</summary>
        public static T SetLoops<T>(this T aTween, int aLoops, LoopType aLoopType) where T : Tween
        {
            aTween.SetLoops(aLoops);
            aTween.mLoopType = aLoopType;
            return aTween;
        }

        /// <summary>Tags the tween, for DOTween.Pause/Kill by id.</summary>
        public static T SetId<T>(this T aTween, object aId) where T : Tween
        {
            aTween.mId = aId;
            return aTween;
        }

        /// <summary>True: steps with unscaled time (it moves while Time.timeScale is 0).</summary>
        public static T SetUpdate<T>(this T aTween, bool aIsIndependentUpdate) where T : Tween
        {
            aTween.mIsIndependentUpdate = aIsIndependentUpdate;
            return aTween;
        }

        /// <summary>Called once when the whole tween (all loops) completes.</summary>
        public static T OnComplete<T>(this T aTween, TweenCallback aAction) where T : Tween
        {
            aTween.mOnComplete = aAction;
            return aTween;
        }
    }

    /// <summary>Tween shortcuts on transforms and materials.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position to aEndValue.</summary>
        public static Tweener DOMove(this Transform aTarget, Vector3 aEndValue, float aDuration, bool aSnapping = false)
        {
            Vector3 tempStart = Vector3.zero;
            return DOTween.Add(new Tweener(aDuration, () => aTarget != null,
                () => tempStart = aTarget.position,
                (aPosition, aOffset) => aTarget.position = Snap(LerpLoop(tempStart, aEndValue, aPosition, aOffset), aSnapping)));
        }

        /// <summary>Moves the local x to aEndValue; the other axes stay free.</summary>
        public static Tweener DOLocalMoveX(this Transform aTarget, float aEndValue, float aDuration, bool aSnapping = false)
        {
            return AxisMove(aTarget, 0, true, aEndValue, aDuration, aSnapping);
        }

        /// <summary>Moves the local y to aEndValue; the other axes stay free.</summary>
        public static Tweener DOLocalMoveY(this Transform aTarget, float aEndValue, float aDuration, bool aSnapping = false)
        {
            return AxisMove(aTarget, 1, true, aEndValue, aDuration, aSnapping);
        }

        /// <summary>Jumps in world space to aEndValue: aNumJumps arcs, each aJumpPower high at its middle.</summary>
        public static Tweener DOJump(this Transform aTarget, Vector3 aEndValue, float aJumpPower, int aNumJumps, float aDuration, bool aSnapping = false)
        {
            Vector3 tempStart = Vector3.zero;
            return DOTween.Add(new Tweener(aDuration, () => aTarget != null,
                () => tempStart = aTarget.position,
                (aPosition, aOffset) => aTarget.position = Snap(JumpAt(tempStart, aEndValue, aJumpPower, aNumJumps, aPosition, aOffset), aSnapping)));
        }

        /// <summary>DOJump on the local position (up is the parent's up).</summary>
        public static Tweener DOLocalJump(this Transform aTarget, Vector3 aEndValue, float aJumpPower, int aNumJumps, float aDuration, bool aSnapping = false)
        {
            Vector3 tempStart = Vector3.zero;
            return DOTween.Add(new Tweener(aDuration, () => aTarget != null,
                () => tempStart = aTarget.localPosition,
                (aPosition, aOffset) => aTarget.localPosition = Snap(JumpAt(tempStart, aEndValue, aJumpPower, aNumJumps, aPosition, aOffset), aSnapping)));
        }

        /// <summary>Turns the rotation to look at aTowards (seen from the position at the start). With an
        /// axis constraint only the turn about that axis is made.</summary>
        public static Tweener DOLookAt(this Transform aTarget, Vector3 aTowards, float aDuration, AxisConstraint aAxisConstraint = AxisConstraint.None, Vector3? aUp = null)
        {
            Quaternion tempStart = Quaternion.identity;
            Quaternion tempEnd = Quaternion.identity;
            return DOTween.Add(new Tweener(aDuration, () => aTarget != null,
                () =>
                {
                    tempStart = aTarget.rotation;
                    tempEnd = LookRotationFrom(tempStart, aTowards - aTarget.position, aAxisConstraint, aUp ?? Vector3.up);
                },
                (aPosition, aOffset) => aTarget.rotation = Quaternion.Slerp(tempStart, tempEnd, aPosition)));
        }

        /// <summary>Scales the local scale to aEndValue.</summary>
        public static Tweener DOScale(this Transform aTarget, Vector3 aEndValue, float aDuration)
        {
            Vector3 tempStart = Vector3.zero;
            return DOTween.Add(new Tweener(aDuration, () => aTarget != null,
                () => tempStart = aTarget.localScale,
                (aPosition, aOffset) => aTarget.localScale = LerpLoop(tempStart, aEndValue, aPosition, aOffset)));
        }

        /// <summary>Scales the local scale to aEndValue on all axes.</summary>
        public static Tweener DOScale(this Transform aTarget, float aEndValue, float aDuration)
        {
            return aTarget.DOScale(new Vector3(aEndValue, aEndValue, aEndValue), aDuration);
        }

        /// <summary>Fades the material's colour to aEndValue.</summary>
        public static Tweener DOColor(this Material aTarget, Color aEndValue, float aDuration)
        {
            Color tempStart = new Color(0, 0, 0, 0);
            Renderer tempOwner = aTarget.mOwner;
            return DOTween.Add(new Tweener(aDuration, () => aTarget != null && (ReferenceEquals(tempOwner, null) || tempOwner != null),
                () => tempStart = aTarget.color,
                (aPosition, aOffset) =>
                {
                    float tempK = aPosition + aOffset;
                    aTarget.color = new Color(
                        LerpLoop(tempStart.r, aEndValue.r, tempK, 0),
                        LerpLoop(tempStart.g, aEndValue.g, tempK, 0),
                        LerpLoop(tempStart.b, aEndValue.b, tempK, 0),
                        LerpLoop(tempStart.a, aEndValue.a, tempK, 0));
                }));
        }

        private static Tweener AxisMove(Transform aTarget, int aAxis, bool aLocal, float aEndValue, float aDuration, bool aSnapping)
        {
            float tempStart = 0;
            return DOTween.Add(new Tweener(aDuration, () => aTarget != null,
                () => tempStart = (aLocal ? aTarget.localPosition : aTarget.position)[aAxis],
                (aPosition, aOffset) =>
                {
                    float tempValue = LerpLoop(tempStart, aEndValue, aPosition, aOffset);
                    if (aSnapping)
                    {
                        tempValue = (float)Math.Round(tempValue);
                    }
                    Vector3 tempVector = aLocal ? aTarget.localPosition : aTarget.position;
                    tempVector[aAxis] = tempValue;
                    if (aLocal)
                    {
                        aTarget.localPosition = tempVector;
                    }
                    else
                    {
                        aTarget.position = tempVector;
                    }
                }));
        }

        /// <summary>The value at position + loop offset of the way from aStart to aEnd (exact at 0 and 1).</summary>
        internal static float LerpLoop(float aStart, float aEnd, float aPosition, int aOffset)
        {
            float tempK = aPosition + aOffset;
            return aStart * (1 - tempK) + aEnd * tempK;
        }

        /// <summary>LerpLoop on each axis.</summary>
        private static Vector3 LerpLoop(Vector3 aStart, Vector3 aEnd, float aPosition, int aOffset)
        {
            return new Vector3(LerpLoop(aStart.x, aEnd.x, aPosition, aOffset),
                LerpLoop(aStart.y, aEnd.y, aPosition, aOffset),
                LerpLoop(aStart.z, aEnd.z, aPosition, aOffset));
        }

        /// <summary>The straight line plus the arcs: each jump rises aPower at its middle.</summary>
        private static Vector3 JumpAt(Vector3 aStart, Vector3 aEnd, float aPower, int aNumJumps, float aPosition, int aOffset)
        {
            int tempJumps = Math.Max(1, aNumJumps);
            float tempJump = aPosition * tempJumps;
            float tempFraction = tempJump - (float)Math.Floor(tempJump);
            float tempHeight = aPower * 4 * tempFraction * (1 - tempFraction);
            return LerpLoop(aStart, aEnd, aPosition, aOffset) + Vector3.up * tempHeight;
        }

        private static Vector3 Snap(Vector3 aValue, bool aSnapping)
        {
            if (!aSnapping)
            {
                return aValue;
            }
            return new Vector3((float)Math.Round(aValue.x), (float)Math.Round(aValue.y), (float)Math.Round(aValue.z));
        }

        /// <summary>The rotation that looks along aDirection; with an axis constraint, aStart with only
        /// that axis' angle taken from the look rotation.</summary>
        private static Quaternion LookRotationFrom(Quaternion aStart, Vector3 aDirection, AxisConstraint aAxisConstraint, Vector3 aUp)
        {
            if (aDirection.sqrMagnitude < 1e-10f)
            {
                return aStart;
            }
            Quaternion tempLook = Quaternion.LookRotation(aDirection, aUp);
            if (aAxisConstraint == AxisConstraint.None || aAxisConstraint == AxisConstraint.W)
            {
                return tempLook;
            }
            Vector3 tempFrom = aStart.eulerAngles;
            Vector3 tempTo = tempLook.eulerAngles;
            switch (aAxisConstraint)
            {
                case AxisConstraint.X:
                    return Quaternion.Euler(tempTo.x, tempFrom.y, tempFrom.z);
                case AxisConstraint.Y:
                    return Quaternion.Euler(tempFrom.x, tempTo.y, tempFrom.z);
                default:
                    return Quaternion.Euler(tempFrom.x, tempFrom.y, tempTo.z);
            }
        }
    }

    /// <summary>The tween manager: makes tweens run and finds them by id.</summary>
    public static class DOTween
    {
        private static TweenRunner sRunner;

        /// <summary>Tweens a float from the getter's value (read on the first update) to aEndValue.</summary>
        public static Tweener To(DOGetter<float> aGetter, DOSetter<float> aSetter, float aEndValue, float aDuration)
        {
            float tempStart = 0;
            return Add(new Tweener(aDuration, null,
                () => tempStart = aGetter(),
                (aPosition, aOffset) => aSetter(ShortcutExtensions.LerpLoop(tempStart, aEndValue, aPosition, aOffset))));
        }

        /// <summary>Pauses the tweens whose id equals aId; returns how many were paused.</summary>
        public static int Pause(object aId)
        {
            int tempCount = 0;
            foreach (Tween tempTween in Running())
            {
                if (!tempTween.mIsPaused && Equals(tempTween.mId, aId))
                {
                    tempTween.mIsPaused = true;
                    tempCount++;
                }
            }
            return tempCount;
        }

        /// <summary>Pauses every tween; returns how many were paused.</summary>
        public static int PauseAll()
        {
            int tempCount = 0;
            foreach (Tween tempTween in Running())
            {
                if (!tempTween.mIsPaused)
                {
                    tempTween.mIsPaused = true;
                    tempCount++;
                }
            }
            return tempCount;
        }

        /// <summary>Removes the tweens whose id equals aId (completing them first if aComplete);
        /// returns how many were removed.</summary>
        public static int Kill(object aId, bool aComplete = false)
        {
            if (sRunner == null)
            {
                return 0;
            }
            List<Tween> tempKilled = sRunner.mTweens.FindAll(aTween => Equals(aTween.mId, aId));
            sRunner.mTweens.RemoveAll(aTween => tempKilled.Contains(aTween));
            foreach (Tween tempTween in tempKilled)
            {
                if (aComplete && tempTween.IsTargetAlive())
                {
                    tempTween.Finish();
                }
            }
            return tempKilled.Count;
        }

        /// <summary>Hands a new tween to the runner (made, kept alive across scene loads, on the first tween).</summary>
        internal static T Add<T>(T aTween) where T : Tween
        {
            if (sRunner == null)
            {
                GameObject tempObject = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(tempObject);
                sRunner = tempObject.AddComponent<TweenRunner>();
            }
            sRunner.mTweens.Add(aTween);
            return aTween;
        }

        private static List<Tween> Running()
        {
            return sRunner == null ? new List<Tween>() : sRunner.mTweens;
        }
    }

    /// <summary>The hidden object that steps every tween once a frame. The tweens live on it, so they
    /// go when it is destroyed.</summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        internal List<Tween> mTweens = new List<Tween>();

        private void Update()
        {
            float tempDelta = Time.deltaTime;
            float tempUnscaled = Time.unscaledDeltaTime;
            foreach (Tween tempTween in mTweens.ToArray())
            {
                if (!mTweens.Contains(tempTween))
                {
                    continue;
                }
                bool tempOver;
                try
                {
                    tempOver = tempTween.Step(tempDelta, tempUnscaled);
                }
                catch (Exception aException)
                {
                    tempOver = true;
                    PlayerLoopHost.Report(aException);
                }
                if (tempOver)
                {
                    mTweens.Remove(tempTween);
                }
            }
        }
    }
}
