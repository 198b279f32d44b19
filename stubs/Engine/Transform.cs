// Stand-in for the Unity engine (UnityEngine): Transform (the pose and the parent/child tree) and Space. Written for this project; not Unity's code.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The space a Translate or Rotate works in.</summary>
    public enum Space
    {
        World = 0,
        Self = 1
    }

    /// <summary>The order Euler angles are applied in; Unity's transforms use ZXY.</summary>
    internal enum RotationOrder
    {
        OrderXYZ = 0,
        OrderXZY = 1,
        OrderYZX = 2,
        OrderYXZ = 3,
        OrderZXY = 4,
        OrderZYX = 5
    }

    /// <summary>Position, rotation and scale of a GameObject, relative to its parent; enumerates its children.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 mLocalPosition = Vector3.zero;
        internal Quaternion mLocalRotation = Quaternion.identity;
        internal Vector3 mLocalScale = Vector3.one;
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        private RotationOrder mRotationOrder = RotationOrder.OrderZXY;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = Quaternion.Normalize(value); }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Vector3 position
        {
            get { return mParent is null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent is null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent is null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { localRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        /// <summary>The world rotation as Euler angles, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>The local rotation as Euler angles, each in [0, 360).</summary>
        public Vector3 localEulerAngles
        {
            get { return mLocalRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>The world scale, as the product of the scales up the chain (rotation skew ignored).</summary>
        public Vector3 lossyScale => mParent is null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale);

        /// <summary>The blue axis in world space.</summary>
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        /// <summary>The parent; setting it keeps the world pose.</summary>
        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform tempTransform = this;
                while (!(tempTransform.mParent is null))
                {
                    tempTransform = tempTransform.mParent;
                }

                return tempTransform;
            }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>Moves under a new parent (null: to the root of the scene it was in), keeping the world pose if asked.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, mParent))
            {
                return;
            }

            if (!(parent is null) && (ReferenceEquals(parent, this) || parent.IsChildOf(this)))
            {
                Debug.LogError("Cannot make a transform a child of itself or of its own children.");
                return;
            }

            Vector3 tempPosition = position;
            Quaternion tempRotation = rotation;
            Vector3 tempScale = lossyScale;
            SceneData tempScene = mGameObject.GetRoot().mScene;
            Detach();
            mParent = parent;
            if (parent is null)
            {
                mGameObject.mScene = tempScene;
                tempScene?.mRoots.Add(mGameObject);
            }
            else
            {
                parent.mChildren.Add(this);
            }

            if (worldPositionStays)
            {
                position = tempPosition;
                rotation = tempRotation;
                SetLossyScale(tempScale);
            }

            Lifecycle.RefreshTree(mGameObject);
        }

        /// <summary>Leaves the parent (or the scene's root list); no messages.</summary>
        internal void Detach()
        {
            if (mParent is null)
            {
                mGameObject.mScene?.mRoots.Remove(mGameObject);
                mGameObject.mScene = null;
            }
            else
            {
                mParent.mChildren.Remove(this);
                mParent = null;
            }
        }

        /// <summary>Sets the local scale so that the world scale is aScale.</summary>
        internal void SetLossyScale(Vector3 aScale)
        {
            Vector3 tempParentScale = mParent is null ? Vector3.one : mParent.lossyScale;
            mLocalScale = new Vector3(SafeDivide(aScale.x, tempParentScale.x), SafeDivide(aScale.y, tempParentScale.y), SafeDivide(aScale.z, tempParentScale.z));
        }

        private static float SafeDivide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public bool IsChildOf(Transform parent)
        {
            for (Transform tempTransform = this; !(tempTransform is null); tempTransform = tempTransform.mParent)
            {
                if (ReferenceEquals(tempTransform, parent))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>The descendant at the path of child names separated by '/', inactive ones included, or null.</summary>
        public Transform Find(string n)
        {
            Transform tempCurrent = this;
            foreach (string tempName in n.Split('/'))
            {
                if (tempName.Length == 0)
                {
                    continue;
                }

                Transform tempNext = null;
                foreach (Transform tempChild in tempCurrent.mChildren)
                {
                    if (tempChild.mGameObject.mName == tempName)
                    {
                        tempNext = tempChild;
                        break;
                    }
                }

                if (tempNext is null)
                {
                    return null;
                }

                tempCurrent = tempNext;
            }

            return tempCurrent;
        }

        /// <summary>The children at the time of the call.</summary>
        public IEnumerator GetEnumerator()
        {
            return mChildren.ToArray().GetEnumerator();
        }

        /// <summary>A point from this transform's local space to world space.</summary>
        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 tempPoint = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, position);
            return mParent is null ? tempPoint : mParent.TransformPoint(tempPoint);
        }

        /// <summary>A point from world space to this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 tempPoint = mParent is null ? position : mParent.InverseTransformPoint(position);
            tempPoint = Quaternion.Inverse(mLocalRotation) * (tempPoint - mLocalPosition);
            return new Vector3(SafeDivide(tempPoint.x, mLocalScale.x), SafeDivide(tempPoint.y, mLocalScale.y), SafeDivide(tempPoint.z, mLocalScale.z));
        }

        /// <summary>A direction from local to world space (rotation only).</summary>
        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }

        /// <summary>Turns by Euler angles about the object's own axes (or the world's).</summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion tempTurn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                localRotation = mLocalRotation * tempTurn;
            }
            else
            {
                rotation = tempTurn * rotation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        /// <summary>Turns by angle degrees about the axis, given in the object's own space (or the world's).</summary>
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion tempTurn = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self)
            {
                localRotation = mLocalRotation * tempTurn;
            }
            else
            {
                rotation = tempTurn * rotation;
            }
        }

        /// <summary>Turns so the forward axis points at the target, the up axis toward worldUp.</summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 tempDirection = worldPosition - position;
            if (tempDirection.sqrMagnitude > 0)
            {
                rotation = Quaternion.LookRotation(tempDirection, worldUp);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            if (!(target is null))
            {
                LookAt(target.position, worldUp);
            }
        }

        public void LookAt(Transform target)
        {
            LookAt(target, Vector3.up);
        }

        /// <summary>The Euler order the inspector shows (non-public, read by reflection).</summary>
        internal RotationOrder rotationOrder
        {
            get { return mRotationOrder; }
            set { mRotationOrder = value; }
        }

        /// <summary>
        /// The local rotation as the inspector shows it: Euler angles signed in (-180, 180]
        /// (non-public, read by reflection). Only the ZXY order is supported.
        /// </summary>
        internal Vector3 GetLocalEulerAngles(RotationOrder order)
        {
            if (order != RotationOrder.OrderZXY)
            {
                throw new System.NotSupportedException("Only RotationOrder.OrderZXY is supported.");
            }

            return Quaternion.ToSignedEuler(mLocalRotation);
        }
    }
}
