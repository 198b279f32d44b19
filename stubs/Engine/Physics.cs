// Stand-in for the Unity engine (UnityEngine): physics - Sphere and Box colliders, Rigidbody, trigger
// messages (OnTriggerEnter) checked every fixed step, and Physics.Linecast with a layer mask.
// Written for this project; not Unity's code.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>How Rigidbody.AddForce turns its vector into a change of velocity.</summary>
    public enum ForceMode
    {
        /// <summary>A force over one fixed step, divided by the mass.</summary>
        Force = 0,
        /// <summary>An instant push, divided by the mass.</summary>
        Impulse = 1,
        /// <summary>An instant change of velocity, mass ignored.</summary>
        VelocityChange = 2,
        /// <summary>An acceleration over one fixed step, mass ignored.</summary>
        Acceleration = 5,
    }

    /// <summary>An axis-aligned box given by its center and extents (half the size).</summary>
    public struct Bounds
    {
        private Vector3 mCenter;
        private Vector3 mExtents;

        /// <summary>A box with this center and full size.</summary>
        public Bounds(Vector3 aCenter, Vector3 aSize)
        {
            mCenter = aCenter;
            mExtents = aSize * 0.5f;
        }

        /// <summary>The middle of the box.</summary>
        public Vector3 center
        {
            get { return mCenter; }
            set { mCenter = value; }
        }

        /// <summary>The full size of the box.</summary>
        public Vector3 size
        {
            get { return mExtents * 2f; }
            set { mExtents = value * 0.5f; }
        }

        /// <summary>Half the size of the box.</summary>
        public Vector3 extents
        {
            get { return mExtents; }
            set { mExtents = value; }
        }

        /// <summary>The lowest corner.</summary>
        public Vector3 min
        {
            get { return mCenter - mExtents; }
            set { SetMinMax(value, max); }
        }

        /// <summary>The highest corner.</summary>
        public Vector3 max
        {
            get { return mCenter + mExtents; }
            set { SetMinMax(min, value); }
        }

        /// <summary>Sets the box from its lowest and highest corners.</summary>
        public void SetMinMax(Vector3 aMin, Vector3 aMax)
        {
            mExtents = (aMax - aMin) * 0.5f;
            mCenter = aMin + mExtents;
        }

        /// <summary>True when the point lies inside the box or on its faces.</summary>
        public bool Contains(Vector3 aPoint)
        {
            Vector3 tempMin = min;
            Vector3 tempMax = max;
            return aPoint.x >= tempMin.x && aPoint.x <= tempMax.x
                && aPoint.y >= tempMin.y && aPoint.y <= tempMax.y
                && aPoint.z >= tempMin.z && aPoint.z <= tempMax.z;
        }

        /// <summary>Like Unity: "Center: (x, y, z), Extents: (x, y, z)".</summary>
        public override string ToString()
        {
            return "Center: " + mCenter + ", Extents: " + mExtents;
        }
    }

    /// <summary>The base of the colliders: takes part in trigger checks and Linecasts while enabled on an active object.</summary>
    public abstract class Collider : Component
    {
        private bool mEnabled = true;
        private bool mIsTrigger;

        /// <summary>A disabled collider touches nothing and is not hit by Linecasts. Switching it off ends its
        /// overlaps at once, so switching it back on where it overlaps fires OnTriggerEnter again.</summary>
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled && !value)
                {
                    Physics.Forget(this);
                }
                mEnabled = value;
            }
        }

        /// <summary>A trigger sends OnTriggerEnter when an overlap begins instead of blocking.</summary>
        public bool isTrigger
        {
            get { return mIsTrigger; }
            set { mIsTrigger = value; }
        }

        /// <summary>The Rigidbody on this object or else on the nearest ancestor; null if none.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                Transform tempTransform = transform;
                while (tempTransform != null)
                {
                    Rigidbody tempBody = tempTransform.GetComponent<Rigidbody>();
                    if (tempBody != null)
                    {
                        return tempBody;
                    }
                    tempTransform = tempTransform.parent;
                }
                return null;
            }
        }

        /// <summary>The world axis-aligned box around the collider; empty when it is disabled or inactive.</summary>
        public Bounds bounds
        {
            get
            {
                if (!Physics.IsLive(this))
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                WorldShape tempShape = new WorldShape(this, new WorldPoses());
                Bounds tempBounds = new Bounds();
                tempBounds.SetMinMax(tempShape.mMin, tempShape.mMax);
                return tempBounds;
            }
        }
    }

    /// <summary>A ball: world center transform.TransformPoint(center), world radius radius * largest |lossyScale|.</summary>
    public class SphereCollider : Collider
    {
        private Vector3 mCenter = Vector3.zero;
        private float mRadius = 0.5f;

        /// <summary>The ball's center in the object's own space.</summary>
        public Vector3 center
        {
            get { return mCenter; }
            set { mCenter = value; }
        }

        /// <summary>The ball's radius in the object's own space.</summary>
        public float radius
        {
            get { return mRadius; }
            set { mRadius = value; }
        }
    }

    /// <summary>A box, seen in the world as the axis-aligned bounds of its 8 transformed corners.</summary>
    public class BoxCollider : Collider
    {
        private Vector3 mCenter = Vector3.zero;
        private Vector3 mSize = Vector3.one;

        /// <summary>The box's center in the object's own space.</summary>
        public Vector3 center
        {
            get { return mCenter; }
            set { mCenter = value; }
        }

        /// <summary>The box's full size in the object's own space.</summary>
        public Vector3 size
        {
            get { return mSize; }
            set { mSize = value; }
        }
    }

    /// <summary>Moves its object each fixed step by its velocity (and gravity) unless kinematic.</summary>
    public class Rigidbody : Component
    {
        private bool mUseGravity = true;
        private bool mIsKinematic;
        private Vector3 mVelocity = Vector3.zero;
        private float mMass = 1f;

        /// <summary>When on, Physics.gravity is added to the velocity every fixed step.</summary>
        public bool useGravity
        {
            get { return mUseGravity; }
            set { mUseGravity = value; }
        }

        /// <summary>A kinematic body is moved only by its transform: no gravity, velocity or forces.</summary>
        public bool isKinematic
        {
            get { return mIsKinematic; }
            set { mIsKinematic = value; }
        }

        /// <summary>World units per second.</summary>
        public Vector3 velocity
        {
            get { return mVelocity; }
            set { mVelocity = value; }
        }

        /// <summary>The mass that Force and Impulse are divided by (kept above zero).</summary>
        public float mass
        {
            get { return mMass; }
            set { mMass = Mathf.Max(value, 1e-7f); }
        }

        /// <summary>Adds a force as ForceMode.Force.</summary>
        public void AddForce(Vector3 aForce)
        {
            AddForce(aForce, ForceMode.Force);
        }

        /// <summary>Changes the velocity now: Force = f/mass*fixedDeltaTime, Acceleration = f*fixedDeltaTime,
        /// Impulse = f/mass, VelocityChange = f. Ignored on a kinematic body.</summary>
        public void AddForce(Vector3 aForce, ForceMode aMode)
        {
            if (mIsKinematic)
            {
                return;
            }
            switch (aMode)
            {
                case ForceMode.Force:
                    mVelocity += aForce * (Time.fixedDeltaTime / mMass);
                    break;
                case ForceMode.Acceleration:
                    mVelocity += aForce * Time.fixedDeltaTime;
                    break;
                case ForceMode.Impulse:
                    mVelocity += aForce / mMass;
                    break;
                case ForceMode.VelocityChange:
                    mVelocity += aForce;
                    break;
            }
        }

        /// <summary>One fixed step: gravity into the velocity if used, then the velocity into the position.</summary>
        internal void Integrate(float aDeltaTime)
        {
            if (mIsKinematic)
            {
                return;
            }
            if (mUseGravity)
            {
                mVelocity += Physics.gravity * aDeltaTime;
            }
            if (mVelocity.x != 0f || mVelocity.y != 0f || mVelocity.z != 0f)
            {
                transform.position = transform.position + mVelocity * aDeltaTime;
            }
        }
    }

    /// <summary>What a Linecast hit.</summary>
    public struct RaycastHit
    {
        private Collider mCollider;
        private Vector3 mPoint;
        private Vector3 mNormal;
        private float mDistance;

        internal RaycastHit(Collider aCollider, Vector3 aPoint, Vector3 aNormal, float aDistance)
        {
            mCollider = aCollider;
            mPoint = aPoint;
            mNormal = aNormal;
            mDistance = aDistance;
        }

        /// <summary>The collider that was hit.</summary>
        public Collider collider
        {
            get { return mCollider; }
        }

        /// <summary>The Rigidbody of the collider that was hit; null if none.</summary>
        public Rigidbody rigidbody
        {
            get { return mCollider != null ? mCollider.attachedRigidbody : null; }
        }

        /// <summary>The Transform of the hit collider's Rigidbody, else of the collider.</summary>
        public Transform transform
        {
            get
            {
                if (mCollider == null)
                {
                    return null;
                }
                Rigidbody tempBody = mCollider.attachedRigidbody;
                return tempBody != null ? tempBody.transform : mCollider.transform;
            }
        }

        /// <summary>Where the line met the collider's surface, in world space.</summary>
        public Vector3 point
        {
            get { return mPoint; }
        }

        /// <summary>The surface normal at the hit point.</summary>
        public Vector3 normal
        {
            get { return mNormal; }
        }

        /// <summary>From the start of the line to the hit point.</summary>
        public float distance
        {
            get { return mDistance; }
        }
    }

    /// <summary>Gravity, Linecast, and the per-step work (rigidbodies, trigger messages) the player loop calls.</summary>
    public static partial class Physics
    {
        /// <summary>The layer mask of the "Ignore Raycast" layer (layer 2).</summary>
        public const int IgnoreRaycastLayer = 1 << 2;

        /// <summary>Every layer but "Ignore Raycast": what Linecast uses when no mask is given.</summary>
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        private static Vector3 sGravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>The pairs of colliders that overlapped at the last fixed step.</summary>
        private static HashSet<ColliderPair> sTouching = new HashSet<ColliderPair>();

        /// <summary>Added to a non-kinematic Rigidbody's velocity every fixed step when it uses gravity.</summary>
        public static Vector3 gravity
        {
            get { return sGravity; }
            set { sGravity = value; }
        }

        /// <summary>True if some collider (triggers too) lies across the line from start to end.</summary>
        public static bool Linecast(Vector3 aStart, Vector3 aEnd)
        {
            RaycastHit tempHit;
            return Linecast(aStart, aEnd, out tempHit, DefaultRaycastLayers);
        }

        /// <summary>True if some collider on a layer in the mask lies across the line.</summary>
        public static bool Linecast(Vector3 aStart, Vector3 aEnd, int aLayerMask)
        {
            RaycastHit tempHit;
            return Linecast(aStart, aEnd, out tempHit, aLayerMask);
        }

        /// <summary>True if some collider lies across the line; aHit is the nearest one.</summary>
        public static bool Linecast(Vector3 aStart, Vector3 aEnd, out RaycastHit aHit)
        {
            return Linecast(aStart, aEnd, out aHit, DefaultRaycastLayers);
        }

        /// <summary>True if some collider on a layer in the mask (bit 1 &lt;&lt; layer) lies across the line;
        /// aHit is the nearest one. A collider the line starts inside is not hit.</summary>
        public static bool Linecast(Vector3 aStart, Vector3 aEnd, out RaycastHit aHit, int aLayerMask)
        {
            aHit = new RaycastHit();
            Vector3 tempDelta = aEnd - aStart;
            float tempLength = tempDelta.magnitude;
            if (tempLength <= 1e-6f)
            {
                return false;
            }
            Vector3 tempDirection = tempDelta / tempLength;
            bool tempFound = false;
            float tempBest = float.PositiveInfinity;
            Collider[] tempColliders = Object.FindObjectsOfType<Collider>();
            WorldPoses tempPoses = new WorldPoses();
            for (int i = 0; i < tempColliders.Length; i++)
            {
                Collider tempCollider = tempColliders[i];
                if (!IsLive(tempCollider))
                {
                    continue;
                }
                if ((aLayerMask & (1 << tempCollider.gameObject.layer)) == 0)
                {
                    continue;
                }
                WorldShape tempShape = new WorldShape(tempCollider, tempPoses);
                float tempDistance;
                Vector3 tempNormal;
                bool tempHitNow;
                if (tempShape.mIsSphere)
                {
                    tempHitNow = RayVsSphere(aStart, tempDirection, tempLength, tempShape.mCenter, tempShape.mRadius, out tempDistance, out tempNormal);
                }
                else
                {
                    tempHitNow = RayVsBox(aStart, tempDirection, tempLength, tempShape.mMin, tempShape.mMax, out tempDistance, out tempNormal);
                }
                if (tempHitNow && tempDistance < tempBest)
                {
                    tempBest = tempDistance;
                    aHit = new RaycastHit(tempCollider, aStart + tempDirection * tempDistance, tempNormal, tempDistance);
                    tempFound = true;
                }
            }
            return tempFound;
        }

        /// <summary>Called by the player loop after FixedUpdate: rigidbodies, then trigger checks.</summary>
        internal static void FixedStep()
        {
            float tempDeltaTime = Time.fixedDeltaTime;
            Rigidbody[] tempBodies = Object.FindObjectsOfType<Rigidbody>();
            for (int i = 0; i < tempBodies.Length; i++)
            {
                Rigidbody tempBody = tempBodies[i];
                if (tempBody != null && tempBody.gameObject.activeInHierarchy)
                {
                    tempBody.Integrate(tempDeltaTime);
                }
            }
            CheckTriggers();
        }

        /// <summary>Called by PlayerLoopHost.Reset: forgets the trigger pairs.</summary>
        internal static void ResetState()
        {
            sTouching.Clear();
            sGravity = new Vector3(0f, -9.81f, 0f);
        }

        /// <summary>Drops every remembered overlap of the collider (it was switched off).</summary>
        internal static void Forget(Collider aCollider)
        {
            sTouching.RemoveWhere(aPair => ReferenceEquals(aPair.mFirst, aCollider) || ReferenceEquals(aPair.mSecond, aCollider));
        }

        /// <summary>True for a collider that is not destroyed, is enabled, and sits on an active object.</summary>
        internal static bool IsLive(Collider aCollider)
        {
            return aCollider != null && aCollider.enabled && aCollider.gameObject != null && aCollider.gameObject.activeInHierarchy;
        }

        /// <summary>Finds the pairs that overlap now; a pair that did not overlap at the last step gets
        /// OnTriggerEnter on both sides. Pairs no longer overlapping (or no longer live) are forgotten.</summary>
        private static void CheckTriggers()
        {
            Collider[] tempAll = Object.FindObjectsOfType<Collider>();
            WorldPoses tempPoses = new WorldPoses();
            List<WorldShape> tempShapes = new List<WorldShape>(tempAll.Length);
            for (int i = 0; i < tempAll.Length; i++)
            {
                if (IsLive(tempAll[i]))
                {
                    WorldShape tempShape = new WorldShape(tempAll[i], tempPoses);
                    tempShape.mBody = tempAll[i].attachedRigidbody;
                    tempShapes.Add(tempShape);
                }
            }

            HashSet<ColliderPair> tempNow = new HashSet<ColliderPair>();
            List<ColliderPair> tempBegun = new List<ColliderPair>();
            for (int i = 0; i < tempShapes.Count; i++)
            {
                WorldShape tempA = tempShapes[i];
                if (tempA.mBody == null)
                {
                    continue;
                }
                for (int j = 0; j < tempShapes.Count; j++)
                {
                    if (j == i)
                    {
                        continue;
                    }
                    WorldShape tempB = tempShapes[j];
                    // A pair of two bodies is tested once, from the lower index.
                    if (tempB.mBody != null && j < i)
                    {
                        continue;
                    }
                    if (!tempA.mCollider.isTrigger && !tempB.mCollider.isTrigger)
                    {
                        continue;
                    }
                    // Colliders of one body are parts of one shape, and never trigger each other.
                    if (ReferenceEquals(tempA.mBody, tempB.mBody))
                    {
                        continue;
                    }
                    if (!tempA.Overlaps(tempB))
                    {
                        continue;
                    }
                    ColliderPair tempPair = i < j ? new ColliderPair(tempA.mCollider, tempB.mCollider) : new ColliderPair(tempB.mCollider, tempA.mCollider);
                    if (tempNow.Add(tempPair) && !sTouching.Contains(tempPair))
                    {
                        tempBegun.Add(tempPair);
                    }
                }
            }
            sTouching = tempNow;

            // Messages go out after every overlap is known. A handler may switch a collider off or
            // deactivate an object; a pair that is no longer live then sends nothing, and it is
            // dropped so that it fires again if it comes back.
            for (int i = 0; i < tempBegun.Count; i++)
            {
                ColliderPair tempPair = tempBegun[i];
                if (!IsLive(tempPair.mFirst) || !IsLive(tempPair.mSecond))
                {
                    sTouching.Remove(tempPair);
                    continue;
                }
                SendEnter(tempPair.mFirst, tempPair.mSecond);
                SendEnter(tempPair.mSecond, tempPair.mFirst);
            }
        }

        /// <summary>Sends OnTriggerEnter(aOther) to the behaviours on aReceiver's object, if it is still active.</summary>
        private static void SendEnter(Collider aReceiver, Collider aOther)
        {
            if (aReceiver == null || aOther == null)
            {
                return;
            }
            GameObject tempObject = aReceiver.gameObject;
            if (tempObject == null || !tempObject.activeInHierarchy)
            {
                return;
            }
            tempObject.SendMessage("OnTriggerEnter", aOther, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Where the ray first enters the ball within aLength; false if it starts inside or misses.</summary>
        private static bool RayVsSphere(Vector3 aStart, Vector3 aDirection, float aLength, Vector3 aCenter, float aRadius, out float aDistance, out Vector3 aNormal)
        {
            aDistance = 0f;
            aNormal = Vector3.zero;
            Vector3 tempOffset = aStart - aCenter;
            float tempC = Vector3.Dot(tempOffset, tempOffset) - aRadius * aRadius;
            if (tempC <= 0f)
            {
                return false;
            }
            float tempB = Vector3.Dot(tempOffset, aDirection);
            if (tempB > 0f)
            {
                return false;
            }
            float tempDiscriminant = tempB * tempB - tempC;
            if (tempDiscriminant < 0f)
            {
                return false;
            }
            float tempT = -tempB - Mathf.Sqrt(tempDiscriminant);
            if (tempT < 0f || tempT > aLength)
            {
                return false;
            }
            aDistance = tempT;
            Vector3 tempPoint = aStart + aDirection * tempT;
            aNormal = aRadius > 0f ? (tempPoint - aCenter) / aRadius : -aDirection;
            return true;
        }

        /// <summary>Where the ray first enters the box within aLength (slab test); false if it starts inside or misses.</summary>
        private static bool RayVsBox(Vector3 aStart, Vector3 aDirection, float aLength, Vector3 aMin, Vector3 aMax, out float aDistance, out Vector3 aNormal)
        {
            aDistance = 0f;
            aNormal = Vector3.zero;
            float tempEnter = float.NegativeInfinity;
            float tempExit = float.PositiveInfinity;
            int tempAxis = -1;
            float tempSign = 0f;
            for (int tempIndex = 0; tempIndex < 3; tempIndex++)
            {
                float tempOrigin = Axis(aStart, tempIndex);
                float tempDir = Axis(aDirection, tempIndex);
                float tempLow = Axis(aMin, tempIndex);
                float tempHigh = Axis(aMax, tempIndex);
                if (Mathf.Abs(tempDir) < 1e-12f)
                {
                    if (tempOrigin < tempLow || tempOrigin > tempHigh)
                    {
                        return false;
                    }
                    continue;
                }
                float tempT1 = (tempLow - tempOrigin) / tempDir;
                float tempT2 = (tempHigh - tempOrigin) / tempDir;
                float tempFaceSign = -1f;
                if (tempT1 > tempT2)
                {
                    float tempSwap = tempT1;
                    tempT1 = tempT2;
                    tempT2 = tempSwap;
                    tempFaceSign = 1f;
                }
                if (tempT1 > tempEnter)
                {
                    tempEnter = tempT1;
                    tempAxis = tempIndex;
                    tempSign = tempFaceSign;
                }
                if (tempT2 < tempExit)
                {
                    tempExit = tempT2;
                }
                if (tempEnter > tempExit)
                {
                    return false;
                }
            }
            // A start inside the box (entry behind it, or no slab crossed at all) is not a hit.
            if (tempAxis < 0 || tempEnter <= 0f || tempEnter > aLength)
            {
                return false;
            }
            aDistance = tempEnter;
            aNormal = new Vector3(tempAxis == 0 ? tempSign : 0f, tempAxis == 1 ? tempSign : 0f, tempAxis == 2 ? tempSign : 0f);
            return true;
        }

        /// <summary>Component 0, 1 or 2 (x, y, z) of a vector.</summary>
        private static float Axis(Vector3 aVector, int aIndex)
        {
            return aIndex == 0 ? aVector.x : (aIndex == 1 ? aVector.y : aVector.z);
        }

        /// <summary>Two colliders, compared by reference in either order.</summary>
        private readonly struct ColliderPair : System.IEquatable<ColliderPair>
        {
            public readonly Collider mFirst;
            public readonly Collider mSecond;

            public ColliderPair(Collider aFirst, Collider aSecond)
            {
                mFirst = aFirst;
                mSecond = aSecond;
            }

            public bool Equals(ColliderPair aOther)
            {
                return (ReferenceEquals(mFirst, aOther.mFirst) && ReferenceEquals(mSecond, aOther.mSecond))
                    || (ReferenceEquals(mFirst, aOther.mSecond) && ReferenceEquals(mSecond, aOther.mFirst));
            }

            public override bool Equals(object aOther)
            {
                return aOther is ColliderPair tempPair && Equals(tempPair);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(mFirst) ^ RuntimeHelpers.GetHashCode(mSecond);
            }
        }
    }

    /// <summary>The world poses of transforms, each worked out once per query from the local poses up the
    /// chain (nothing moves during one query), as affine maps: point = mT + mX*x + mY*y + mZ*z.</summary>
    internal sealed class WorldPoses
    {
        private readonly Dictionary<Transform, Pose> mKnown = new Dictionary<Transform, Pose>(ReferenceEqualityComparer.Instance);

        /// <summary>One transform's local-to-world map, and its lossyScale (the product of the local scales).</summary>
        internal struct Pose
        {
            public Vector3 mX;
            public Vector3 mY;
            public Vector3 mZ;
            public Vector3 mT;
            public Vector3 mLossyScale;

            /// <summary>A point from the transform's space to the world.</summary>
            public Vector3 TransformPoint(Vector3 aPoint)
            {
                return mT + mX * aPoint.x + mY * aPoint.y + mZ * aPoint.z;
            }

            /// <summary>A vector from the transform's space to the world (no translation).</summary>
            public Vector3 TransformVector(Vector3 aVector)
            {
                return mX * aVector.x + mY * aVector.y + mZ * aVector.z;
            }
        }

        /// <summary>The transform's pose: its local position, rotation and scale applied, then its parent's.</summary>
        public Pose Get(Transform aTransform)
        {
            Pose tempPose;
            if (mKnown.TryGetValue(aTransform, out tempPose))
            {
                return tempPose;
            }
            Quaternion tempRotation = aTransform.localRotation;
            Vector3 tempScale = aTransform.localScale;
            Pose tempLocal = new Pose();
            tempLocal.mX = tempRotation * new Vector3(tempScale.x, 0f, 0f);
            tempLocal.mY = tempRotation * new Vector3(0f, tempScale.y, 0f);
            tempLocal.mZ = tempRotation * new Vector3(0f, 0f, tempScale.z);
            tempLocal.mT = aTransform.localPosition;
            tempLocal.mLossyScale = tempScale;
            Transform tempParent = aTransform.parent;
            if (tempParent is null)
            {
                tempPose = tempLocal;
            }
            else
            {
                Pose tempParentPose = Get(tempParent);
                tempPose = new Pose();
                tempPose.mX = tempParentPose.TransformVector(tempLocal.mX);
                tempPose.mY = tempParentPose.TransformVector(tempLocal.mY);
                tempPose.mZ = tempParentPose.TransformVector(tempLocal.mZ);
                tempPose.mT = tempParentPose.TransformPoint(tempLocal.mT);
                tempPose.mLossyScale = Vector3.Scale(tempParentPose.mLossyScale, tempScale);
            }
            mKnown[aTransform] = tempPose;
            return tempPose;
        }
    }

    /// <summary>A collider's world shape at one moment: a ball (center TransformPoint(center), radius
    /// radius * largest |lossyScale|) or the axis-aligned box of a box's 8 transformed corners; both with
    /// the axis-aligned box around them.</summary>
    internal sealed class WorldShape
    {
        public readonly Collider mCollider;
        public readonly bool mIsSphere;
        public readonly Vector3 mCenter;
        public readonly float mRadius;
        public readonly Vector3 mMin;
        public readonly Vector3 mMax;
        public Rigidbody mBody;

        public WorldShape(Collider aCollider, WorldPoses aPoses)
        {
            mCollider = aCollider;
            WorldPoses.Pose tempPose = aPoses.Get(aCollider.transform);
            SphereCollider tempSphere = aCollider as SphereCollider;
            if (tempSphere is not null)
            {
                mIsSphere = true;
                mCenter = tempPose.TransformPoint(tempSphere.center);
                Vector3 tempScale = tempPose.mLossyScale;
                float tempLargest = Mathf.Max(Mathf.Abs(tempScale.x), Mathf.Max(Mathf.Abs(tempScale.y), Mathf.Abs(tempScale.z)));
                mRadius = Mathf.Abs(tempSphere.radius) * tempLargest;
                Vector3 tempReach = new Vector3(mRadius, mRadius, mRadius);
                mMin = mCenter - tempReach;
                mMax = mCenter + tempReach;
                return;
            }
            BoxCollider tempBox = aCollider as BoxCollider;
            Vector3 tempHalf = tempBox is not null ? tempBox.size * 0.5f : Vector3.zero;
            mCenter = tempPose.TransformPoint(tempBox is not null ? tempBox.center : Vector3.zero);
            // The map is affine, so the 8 corners spread from the center by the sum of the
            // absolute scaled axes on each world axis.
            Vector3 tempAxisX = tempPose.mX * tempHalf.x;
            Vector3 tempAxisY = tempPose.mY * tempHalf.y;
            Vector3 tempAxisZ = tempPose.mZ * tempHalf.z;
            Vector3 tempReachBox = new Vector3(
                Mathf.Abs(tempAxisX.x) + Mathf.Abs(tempAxisY.x) + Mathf.Abs(tempAxisZ.x),
                Mathf.Abs(tempAxisX.y) + Mathf.Abs(tempAxisY.y) + Mathf.Abs(tempAxisZ.y),
                Mathf.Abs(tempAxisX.z) + Mathf.Abs(tempAxisY.z) + Mathf.Abs(tempAxisZ.z));
            mMin = mCenter - tempReachBox;
            mMax = mCenter + tempReachBox;
        }

        /// <summary>True when the two shapes overlap or touch.</summary>
        public bool Overlaps(WorldShape aOther)
        {
            if (mMin.x > aOther.mMax.x || mMax.x < aOther.mMin.x
                || mMin.y > aOther.mMax.y || mMax.y < aOther.mMin.y
                || mMin.z > aOther.mMax.z || mMax.z < aOther.mMin.z)
            {
                return false;
            }
            if (mIsSphere && aOther.mIsSphere)
            {
                float tempReach = mRadius + aOther.mRadius;
                return (mCenter - aOther.mCenter).sqrMagnitude <= tempReach * tempReach;
            }
            if (mIsSphere)
            {
                return SphereTouchesBox(mCenter, mRadius, aOther.mMin, aOther.mMax);
            }
            if (aOther.mIsSphere)
            {
                return SphereTouchesBox(aOther.mCenter, aOther.mRadius, mMin, mMax);
            }
            // Two boxes: their boxes overlap, checked above.
            return true;
        }

        private static bool SphereTouchesBox(Vector3 aCenter, float aRadius, Vector3 aMin, Vector3 aMax)
        {
            Vector3 tempClosest = new Vector3(
                Mathf.Clamp(aCenter.x, aMin.x, aMax.x),
                Mathf.Clamp(aCenter.y, aMin.y, aMax.y),
                Mathf.Clamp(aCenter.z, aMin.z, aMax.z));
            return (tempClosest - aCenter).sqrMagnitude <= aRadius * aRadius;
        }
    }
}
