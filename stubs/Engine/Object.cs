// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, the messages sent by name, Instantiate, and the script attributes. Written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Whether SendMessage logs an error when no script has the method.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    /// <summary>When a [RuntimeInitializeOnLoadMethod] runs (the player loop runs them all before the first scene).</summary>
    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1,
        AfterAssembliesLoaded = 2,
        BeforeSplashScreen = 3,
        SubsystemRegistration = 4
    }

    /// <summary>Marks a static parameterless method that the player loop calls once when play starts.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute()
        {
            loadType = RuntimeInitializeLoadType.AfterSceneLoad;
        }

        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType aLoadType)
        {
            loadType = aLoadType;
        }

        public RuntimeInitializeLoadType loadType { get; }
    }

    /// <summary>Marks a private field as saved with the object (the stand-in copies every field anyway).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Hides a field from the inspector; no effect here.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and converts
    /// to false, as in Unity.
    /// </summary>
    public class Object
    {
        private static int sNextInstanceId;

        internal int mInstanceId;
        internal string mName;
        internal bool mIsDestroyed;

        public Object()
        {
            mInstanceId = ++sNextInstanceId;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return mName;
        }

        internal virtual void SetName(string aName)
        {
            mName = aName;
        }

        public int GetInstanceID()
        {
            return mInstanceId;
        }

        /// <summary>True for a real object that has not been destroyed.</summary>
        internal static bool IsAlive(Object aObject)
        {
            return !ReferenceEquals(aObject, null) && !aObject.mIsDestroyed;
        }

        private static bool CompareObjects(Object a, Object b)
        {
            bool tempANull = !IsAlive(a);
            bool tempBNull = !IsAlive(b);
            if (tempANull || tempBNull)
            {
                return tempANull && tempBNull;
            }

            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object a, Object b) => CompareObjects(a, b);
        public static bool operator !=(Object a, Object b) => !CompareObjects(a, b);
        public static implicit operator bool(Object aObject) => IsAlive(aObject);

        public override bool Equals(object aOther)
        {
            Object tempOther = aOther as Object;
            if (tempOther is null && aOther != null)
            {
                return false;
            }

            return CompareObjects(this, tempOther);
        }

        public override int GetHashCode()
        {
            return mInstanceId;
        }

        public override string ToString()
        {
            return mIsDestroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroys the object (a GameObject with its children and components) at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object at the end of the frame once t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
            {
                return;
            }

            PlayerLoopHost.QueueDestroy(obj, t);
        }

        /// <summary>Moves a root GameObject (or the root owning a component) into the scene that survives loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject tempGo = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsAlive(tempGo))
            {
                return;
            }

            if (!(tempGo.transform.mParent is null))
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }

            if (tempGo.mScene == null)
            {
                return;
            }

            tempGo.MoveToScene(SceneManager.GetDontDestroyScene());
        }

        public static Object Instantiate(Object original)
        {
            return Lifecycle.Instantiate(original, null, false, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Lifecycle.Instantiate(original, parent, false, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Lifecycle.Instantiate(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Lifecycle.Instantiate(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Lifecycle.Instantiate(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Lifecycle.Instantiate(original, null, false, position, rotation);
        }

        /// <summary>The first object of the type on an active GameObject in the loaded scenes, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            List<Object> tempFound = Lifecycle.FindActive(typeof(T), true);
            return tempFound.Count > 0 ? (T)tempFound[0] : null;
        }

        /// <summary>Every object of the type on active GameObjects in the loaded scenes.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<Object> tempFound = Lifecycle.FindActive(typeof(T), false);
            T[] tempResult = new T[tempFound.Count];
            for (int i = 0; i < tempResult.Length; i++)
            {
                tempResult[i] = (T)tempFound[i];
            }

            return tempResult;
        }

        /// <summary>A shallow copy of a non-GameObject asset (material, clip...) with its own identity.</summary>
        internal virtual Object CloneAsset()
        {
            Object tempCopy = (Object)MemberwiseClone();
            tempCopy.mInstanceId = ++sNextInstanceId;
            tempCopy.mIsDestroyed = false;
            tempCopy.mName = mName + "(Clone)";
            return tempCopy;
        }

        /// <summary>Gives an object made without its constructor an identity.</summary>
        internal void AssignNewInstanceId()
        {
            mInstanceId = ++sNextInstanceId;
        }
    }

    /// <summary>An object in a scene: a name, tag, layer, active flag, a Transform and components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal string mTag = "Untagged";
        internal int mLayer;

        /// <summary>The scene of a root object; null for children (theirs is the root's) and for prefab assets.</summary>
        internal SceneData mScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            Init(name);
            SceneData tempScene = SceneManager.GetCreationTarget();
            mScene = tempScene;
            tempScene?.mRoots.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type tempType in components)
            {
                AddComponent(tempType);
            }
        }

        /// <summary>Makes a GameObject that is in no scene yet (used while copying a tree).</summary>
        private GameObject(string aName, bool aDetached)
        {
            Init(aName);
        }

        private void Init(string aName)
        {
            mName = aName;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
        }

        internal static GameObject CreateDetached(string aName)
        {
            return new GameObject(aName, true);
        }

        public Transform transform => mTransform;

        public GameObject gameObject => this;

        public string tag
        {
            get { return mTag; }
            set { mTag = value; }
        }

        public int layer
        {
            get { return mLayer; }
            set { mLayer = value; }
        }

        public bool activeSelf => mActiveSelf;

        /// <summary>Active itself and all its parents.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (mIsDestroyed)
                {
                    return false;
                }

                for (Transform tempTransform = mTransform; !(tempTransform is null); tempTransform = tempTransform.mParent)
                {
                    if (!tempTransform.mGameObject.mActiveSelf)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>The scene of the root object; an invalid scene for prefab assets.</summary>
        public Scene scene => new Scene(GetRoot().mScene);

        public bool CompareTag(string tag)
        {
            return mTag == tag;
        }

        /// <summary>Activates or deactivates; behaviours that enter or leave activeInHierarchy get their messages.</summary>
        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }

            mActiveSelf = value;
            Lifecycle.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a component; on an active object in a scene its Awake and OnEnable come at once.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return mTransform;
            }

            Component tempComponent = Lifecycle.CreateComponent(componentType);
            tempComponent.mGameObject = this;
            mComponents.Add(tempComponent);
            if (tempComponent is MonoBehaviour tempBehaviour)
            {
                Lifecycle.Register(tempBehaviour);
                Lifecycle.RefreshBehaviour(tempBehaviour);
            }

            return tempComponent;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>The first component that is of the type (a base class or an interface too), or null.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component tempComponent in mComponents)
            {
                if (!tempComponent.mIsDestroyed && type.IsInstanceOfType(tempComponent))
                {
                    return tempComponent;
                }
            }

            return null;
        }

        /// <summary>The first component of the type on this object or a child, depth first; only active objects unless asked.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            List<GameObject> tempTree = new List<GameObject>();
            CollectTree(tempTree, includeInactive);
            foreach (GameObject tempGo in tempTree)
            {
                Component tempFound = tempGo.GetComponent(type);
                if (!(tempFound is null))
                {
                    return tempFound;
                }
            }

            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<GameObject> tempTree = new List<GameObject>();
            CollectTree(tempTree, includeInactive);
            List<T> tempResult = new List<T>();
            foreach (GameObject tempGo in tempTree)
            {
                tempGo.CollectComponents(typeof(T), tempResult);
            }

            return tempResult.ToArray();
        }

        /// <summary>Calls the method by name on every enabled MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool tempReceived = false;
            foreach (Component tempComponent in mComponents.ToArray())
            {
                if (tempComponent is MonoBehaviour tempBehaviour && !tempBehaviour.mIsDestroyed && tempBehaviour.mEnabled)
                {
                    tempReceived |= Lifecycle.SendTo(tempBehaviour, methodName, value);
                }
            }

            if (!tempReceived && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>The first active object with the name (or path "a/b") in the loaded scenes, or null.</summary>
        public static GameObject Find(string name)
        {
            string[] tempParts = name.Split('/');
            bool tempRootOnly = name.StartsWith("/");
            string tempFirst = tempRootOnly ? tempParts[1] : tempParts[0];
            string tempRest = string.Join("/", tempParts, tempRootOnly ? 2 : 1, tempParts.Length - (tempRootOnly ? 2 : 1));
            foreach (GameObject tempGo in Lifecycle.ActiveSceneObjects())
            {
                if (tempGo.mName != tempFirst || (tempRootOnly && !(tempGo.mTransform.mParent is null)))
                {
                    continue;
                }

                if (tempRest.Length == 0)
                {
                    return tempGo;
                }

                Transform tempFound = tempGo.mTransform.Find(tempRest);
                if (!(tempFound is null) && tempFound.mGameObject.activeInHierarchy)
                {
                    return tempFound.mGameObject;
                }
            }

            return null;
        }

        internal GameObject GetRoot()
        {
            Transform tempTransform = mTransform;
            while (!(tempTransform.mParent is null))
            {
                tempTransform = tempTransform.mParent;
            }

            return tempTransform.mGameObject;
        }

        /// <summary>In a scene (not a prefab asset) and not destroyed.</summary>
        internal bool IsInScene()
        {
            return !mIsDestroyed && GetRoot().mScene != null;
        }

        /// <summary>In a scene and active in the hierarchy: its behaviours get messages.</summary>
        internal bool IsLiveActive()
        {
            return IsInScene() && activeInHierarchy;
        }

        /// <summary>Moves this root object from its scene into another one.</summary>
        internal void MoveToScene(SceneData aScene)
        {
            mScene?.mRoots.Remove(this);
            mScene = aScene;
            aScene?.mRoots.Add(this);
            Lifecycle.RefreshTree(this);
        }

        /// <summary>This object and its descendants, depth first; inactive branches are skipped unless asked.</summary>
        internal void CollectTree(List<GameObject> aList, bool aIncludeInactive = true)
        {
            if (!aIncludeInactive && !activeInHierarchy)
            {
                return;
            }

            CollectTreeFrom(aList, aIncludeInactive);
        }

        private void CollectTreeFrom(List<GameObject> aList, bool aIncludeInactive)
        {
            if (mIsDestroyed || (!aIncludeInactive && !mActiveSelf))
            {
                return;
            }

            aList.Add(this);
            foreach (Transform tempChild in mTransform.mChildren)
            {
                tempChild.mGameObject.CollectTreeFrom(aList, aIncludeInactive);
            }
        }

        private void CollectComponents<T>(Type aType, List<T> aList)
        {
            foreach (Component tempComponent in mComponents)
            {
                if (!tempComponent.mIsDestroyed && aType.IsInstanceOfType(tempComponent))
                {
                    aList.Add((T)(object)tempComponent);
                }
            }
        }
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject => mGameObject;

        public Transform transform => mGameObject?.mTransform;

        public string tag
        {
            get { return mGameObject.tag; }
            set { mGameObject.tag = value; }
        }

        internal override string GetName()
        {
            return mGameObject?.mName;
        }

        internal override void SetName(string aName)
        {
            mGameObject.mName = aName;
        }

        public bool CompareTag(string tag) => mGameObject.CompareTag(tag);
        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public Component GetComponent(Type type) => mGameObject.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => mGameObject.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            mGameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            mGameObject.SendMessage(methodName, null, options);
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                {
                    return;
                }

                mEnabled = value;
                if (this is MonoBehaviour tempBehaviour)
                {
                    Lifecycle.RefreshBehaviour(tempBehaviour);
                }
            }
        }
    }

    /// <summary>
    /// A script. The engine calls its messages (Awake, OnEnable, Start, FixedUpdate, Update,
    /// LateUpdate, OnDisable, OnDestroy, and those sent by SendMessage) by name, public or not.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool mAwakeCalled;
        internal bool mOnEnableSent;
        internal bool mStartCalled;
    }

    /// <summary>The engine's side of objects: the script registry, messages, destroying and copying.</summary>
    internal static class Lifecycle
    {
        private const BindingFlags kDeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Every script added, in creation order (destroyed ones are dropped at the end of the frame).</summary>
        internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();

        /// <summary>While above 0 (a scene is being built) no message is sent; the build's end sends them.</summary>
        internal static int sDeferDepth;

        /// <summary>While above 0 (a prefab is being built) new GameObjects are prefab assets.</summary>
        internal static int sPrefabDepth;

        private static readonly Dictionary<(Type, string), MethodInfo> sMessageCache = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> sSendCache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void Register(MonoBehaviour aBehaviour)
        {
            sBehaviours.Add(aBehaviour);
        }

        /// <summary>Drops destroyed scripts from the registry.</summary>
        internal static void CompactRegistry()
        {
            sBehaviours.RemoveAll(aBehaviour => aBehaviour.mIsDestroyed);
        }

        internal static Component CreateComponent(Type aType)
        {
            Component tempComponent;
            try
            {
                tempComponent = (Component)Activator.CreateInstance(aType, true);
            }
            catch (MissingMethodException)
            {
                tempComponent = (Component)RuntimeHelpers.GetUninitializedObject(aType);
                tempComponent.AssignNewInstanceId();
                if (tempComponent is Behaviour tempBehaviour)
                {
                    tempBehaviour.mEnabled = true;
                }
            }

            return tempComponent;
        }

        /// <summary>The parameterless message method of that name on the class chain (most derived first), or null.</summary>
        internal static MethodInfo FindMessage(Type aType, string aName)
        {
            if (sMessageCache.TryGetValue((aType, aName), out MethodInfo tempMethod))
            {
                return tempMethod;
            }

            for (Type tempType = aType; tempType != null && tempType != typeof(MonoBehaviour); tempType = tempType.BaseType)
            {
                foreach (MethodInfo tempCandidate in tempType.GetMethods(kDeclaredInstance))
                {
                    if (tempCandidate.Name == aName && tempCandidate.GetParameters().Length == 0 && !tempCandidate.ContainsGenericParameters)
                    {
                        tempMethod = tempCandidate;
                        break;
                    }
                }

                if (tempMethod != null)
                {
                    break;
                }
            }

            sMessageCache[(aType, aName)] = tempMethod;
            return tempMethod;
        }

        /// <summary>Calls a message on the script if its class has it; exceptions are reported and swallowed.</summary>
        internal static void Call(MonoBehaviour aBehaviour, string aName)
        {
            MethodInfo tempMethod = FindMessage(aBehaviour.GetType(), aName);
            if (tempMethod != null)
            {
                Invoke(aBehaviour, tempMethod, null);
            }
        }

        internal static void Invoke(MonoBehaviour aBehaviour, MethodInfo aMethod, object[] aArguments)
        {
            try
            {
                aMethod.Invoke(aBehaviour, BindingFlags.DoNotWrapExceptions, null, aArguments, null);
            }
            catch (Exception tempException)
            {
                PlayerLoopHost.Report(tempException);
            }
        }

        /// <summary>SendMessage to one script: a method of the name taking the value, or taking nothing. True if one was called.</summary>
        internal static bool SendTo(MonoBehaviour aBehaviour, string aName, object aValue)
        {
            Type tempScriptType = aBehaviour.GetType();
            if (!sSendCache.TryGetValue((tempScriptType, aName), out MethodInfo[] tempMethods))
            {
                List<MethodInfo> tempFound = new List<MethodInfo>();
                for (Type tempType = tempScriptType; tempType != null && tempType != typeof(MonoBehaviour); tempType = tempType.BaseType)
                {
                    foreach (MethodInfo tempCandidate in tempType.GetMethods(kDeclaredInstance))
                    {
                        if (tempCandidate.Name == aName && tempCandidate.GetParameters().Length <= 1 && !tempCandidate.ContainsGenericParameters)
                        {
                            tempFound.Add(tempCandidate);
                        }
                    }
                }

                tempMethods = tempFound.ToArray();
                sSendCache[(tempScriptType, aName)] = tempMethods;
            }

            foreach (MethodInfo tempMethod in tempMethods)
            {
                ParameterInfo[] tempParameters = tempMethod.GetParameters();
                if (tempParameters.Length == 0)
                {
                    Invoke(aBehaviour, tempMethod, null);
                    return true;
                }

                Type tempParameterType = tempParameters[0].ParameterType;
                if (aValue == null ? !tempParameterType.IsValueType : tempParameterType.IsInstanceOfType(aValue))
                {
                    Invoke(aBehaviour, tempMethod, new[] { aValue });
                    return true;
                }
            }

            return false;
        }

        /// <summary>Sends Awake/OnEnable/OnDisable to one script as its object's state now calls for.</summary>
        internal static void RefreshBehaviour(MonoBehaviour aBehaviour)
        {
            if (sDeferDepth > 0 || aBehaviour.mIsDestroyed)
            {
                return;
            }

            GameObject tempGo = aBehaviour.mGameObject;
            if (tempGo.IsLiveActive())
            {
                if (!aBehaviour.mAwakeCalled)
                {
                    aBehaviour.mAwakeCalled = true;
                    Call(aBehaviour, "Awake");
                }

                if (!aBehaviour.mIsDestroyed && !aBehaviour.mOnEnableSent && aBehaviour.mEnabled && tempGo.IsLiveActive())
                {
                    aBehaviour.mOnEnableSent = true;
                    Call(aBehaviour, "OnEnable");
                }
            }

            if (aBehaviour.mOnEnableSent && (!aBehaviour.mEnabled || !tempGo.IsLiveActive()))
            {
                aBehaviour.mOnEnableSent = false;
                Call(aBehaviour, "OnDisable");
            }
        }

        /// <summary>Refreshes every script in the object's tree, depth first.</summary>
        internal static void RefreshTree(GameObject aRoot)
        {
            if (sDeferDepth > 0)
            {
                return;
            }

            List<GameObject> tempTree = new List<GameObject>();
            aRoot.CollectTree(tempTree);
            foreach (GameObject tempGo in tempTree)
            {
                foreach (Component tempComponent in tempGo.mComponents.ToArray())
                {
                    if (tempComponent is MonoBehaviour tempBehaviour)
                    {
                        RefreshBehaviour(tempBehaviour);
                    }
                }
            }
        }

        /// <summary>Every GameObject in the loaded scenes (and DontDestroyOnLoad) that is active in the hierarchy, depth first.</summary>
        internal static List<GameObject> ActiveSceneObjects()
        {
            List<GameObject> tempResult = new List<GameObject>();
            foreach (SceneData tempScene in SceneManager.GetLiveScenes())
            {
                foreach (GameObject tempRoot in tempScene.mRoots.ToArray())
                {
                    tempRoot.CollectTree(tempResult, false);
                }
            }

            return tempResult;
        }

        /// <summary>The GameObjects or components of the type on active objects in the loaded scenes.</summary>
        internal static List<Object> FindActive(Type aType, bool aFirstOnly)
        {
            List<Object> tempResult = new List<Object>();
            foreach (GameObject tempGo in ActiveSceneObjects())
            {
                if (aType.IsInstanceOfType(tempGo))
                {
                    tempResult.Add(tempGo);
                }

                foreach (Component tempComponent in tempGo.mComponents)
                {
                    if (!tempComponent.mIsDestroyed && aType.IsInstanceOfType(tempComponent))
                    {
                        tempResult.Add(tempComponent);
                    }
                }

                if (aFirstOnly && tempResult.Count > 0)
                {
                    break;
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Destroys now: OnDisable and OnDestroy to the scripts concerned, then the object (a
        /// GameObject with its whole tree) leaves its parent or scene and reads as null.
        /// </summary>
        internal static void DestroyNow(Object aObject)
        {
            if (!Object.IsAlive(aObject))
            {
                return;
            }

            if (aObject is GameObject tempGo)
            {
                List<GameObject> tempTree = new List<GameObject>();
                tempGo.CollectTree(tempTree);
                List<MonoBehaviour> tempBehaviours = new List<MonoBehaviour>();
                foreach (GameObject tempMember in tempTree)
                {
                    foreach (Component tempComponent in tempMember.mComponents)
                    {
                        if (tempComponent is MonoBehaviour tempBehaviour && !tempBehaviour.mIsDestroyed)
                        {
                            tempBehaviours.Add(tempBehaviour);
                        }
                    }
                }

                foreach (MonoBehaviour tempBehaviour in tempBehaviours)
                {
                    if (tempBehaviour.mOnEnableSent)
                    {
                        tempBehaviour.mOnEnableSent = false;
                        Call(tempBehaviour, "OnDisable");
                    }
                }

                foreach (MonoBehaviour tempBehaviour in tempBehaviours)
                {
                    if (tempBehaviour.mAwakeCalled)
                    {
                        Call(tempBehaviour, "OnDestroy");
                    }
                }

                if (tempGo.mIsDestroyed)
                {
                    return;
                }

                tempGo.mTransform.Detach();
                foreach (GameObject tempMember in tempTree)
                {
                    tempMember.mIsDestroyed = true;
                    foreach (Component tempComponent in tempMember.mComponents)
                    {
                        tempComponent.mIsDestroyed = true;
                    }
                }
            }
            else if (aObject is Component tempComponent)
            {
                if (tempComponent is Transform)
                {
                    Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
                    return;
                }

                if (tempComponent is MonoBehaviour tempBehaviour)
                {
                    if (tempBehaviour.mOnEnableSent)
                    {
                        tempBehaviour.mOnEnableSent = false;
                        Call(tempBehaviour, "OnDisable");
                    }

                    if (tempBehaviour.mAwakeCalled)
                    {
                        Call(tempBehaviour, "OnDestroy");
                    }
                }

                tempComponent.mGameObject?.mComponents.Remove(tempComponent);
                tempComponent.mIsDestroyed = true;
            }
            else
            {
                aObject.mIsDestroyed = true;
            }
        }

        /// <summary>
        /// Instantiate: a copy of the GameObject tree (or a shallow copy of an asset). Every
        /// component field is copied; references into the source tree (also inside arrays and
        /// List&lt;T&gt;) point at the copies; arrays and lists are new; other references are shared.
        /// </summary>
        internal static Object Instantiate(Object aOriginal, Transform aParent, bool aWorldStays, Vector3? aPosition, Quaternion? aRotation)
        {
            if (!Object.IsAlive(aOriginal))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }

            GameObject tempSource = aOriginal as GameObject ?? (aOriginal as Component)?.gameObject;
            if (tempSource is null)
            {
                return aOriginal.CloneAsset();
            }

            Dictionary<object, object> tempMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject tempCopy = CopyTree(tempSource, null, tempMap);
            foreach (KeyValuePair<object, object> tempPair in tempMap)
            {
                if (tempPair.Key is Component tempSourceComponent && !(tempSourceComponent is Transform))
                {
                    CopyFields(tempSourceComponent, (Component)tempPair.Value, tempMap);
                }
            }

            tempCopy.mName = tempSource.mName + "(Clone)";
            Transform tempTransform = tempCopy.mTransform;
            Transform tempSourceTransform = tempSource.mTransform;
            if (aParent is null)
            {
                SceneData tempScene = SceneManager.GetCreationTarget();
                tempCopy.mScene = tempScene;
                tempScene?.mRoots.Add(tempCopy);
                tempTransform.mLocalPosition = aPosition ?? tempSourceTransform.position;
                tempTransform.mLocalRotation = aRotation ?? tempSourceTransform.rotation;
            }
            else
            {
                tempTransform.mParent = aParent;
                aParent.mChildren.Add(tempTransform);
                if (aPosition.HasValue)
                {
                    tempTransform.position = aPosition.Value;
                    tempTransform.rotation = aRotation.Value;
                }
                else if (aWorldStays)
                {
                    tempTransform.position = tempSourceTransform.position;
                    tempTransform.rotation = tempSourceTransform.rotation;
                    tempTransform.SetLossyScale(tempSourceTransform.lossyScale);
                }
            }

            RefreshTree(tempCopy);
            return aOriginal is GameObject ? tempCopy : (Object)tempMap[aOriginal];
        }

        /// <summary>Copies the object and its children (no scene yet), listing source → copy for objects and components.</summary>
        private static GameObject CopyTree(GameObject aSource, Transform aParent, Dictionary<object, object> aMap)
        {
            GameObject tempCopy = GameObject.CreateDetached(aSource.mName);
            tempCopy.mActiveSelf = aSource.mActiveSelf;
            tempCopy.mTag = aSource.mTag;
            tempCopy.mLayer = aSource.mLayer;
            Transform tempTransform = tempCopy.mTransform;
            Transform tempSourceTransform = aSource.mTransform;
            tempTransform.mLocalPosition = tempSourceTransform.mLocalPosition;
            tempTransform.mLocalRotation = tempSourceTransform.mLocalRotation;
            tempTransform.mLocalScale = tempSourceTransform.mLocalScale;
            if (!(aParent is null))
            {
                tempTransform.mParent = aParent;
                aParent.mChildren.Add(tempTransform);
            }

            aMap[aSource] = tempCopy;
            aMap[tempSourceTransform] = tempTransform;
            foreach (Component tempComponent in aSource.mComponents)
            {
                if (tempComponent is Transform || tempComponent.mIsDestroyed)
                {
                    continue;
                }

                Component tempNew = CreateComponent(tempComponent.GetType());
                tempNew.mGameObject = tempCopy;
                if (tempComponent is Behaviour tempBehaviour)
                {
                    ((Behaviour)tempNew).mEnabled = tempBehaviour.mEnabled;
                }

                tempCopy.mComponents.Add(tempNew);
                aMap[tempComponent] = tempNew;
                if (tempNew is MonoBehaviour tempScript)
                {
                    Register(tempScript);
                }
            }

            foreach (Transform tempChild in tempSourceTransform.mChildren)
            {
                if (!tempChild.mGameObject.mIsDestroyed)
                {
                    CopyTree(tempChild.mGameObject, tempTransform, aMap);
                }
            }

            return tempCopy;
        }

        /// <summary>Copies the fields a component's own classes declare (not the engine's bookkeeping).</summary>
        private static void CopyFields(Component aSource, Component aCopy, Dictionary<object, object> aMap)
        {
            for (Type tempType = aSource.GetType(); tempType != null && !IsEngineBase(tempType); tempType = tempType.BaseType)
            {
                foreach (FieldInfo tempField in tempType.GetFields(kDeclaredInstance))
                {
                    tempField.SetValue(aCopy, Remap(tempField.GetValue(aSource), aMap));
                }
            }
        }

        private static bool IsEngineBase(Type aType)
        {
            return aType == typeof(object) || aType == typeof(Object) || aType == typeof(Component)
                || aType == typeof(Behaviour) || aType == typeof(MonoBehaviour) || aType == typeof(Transform);
        }

        /// <summary>A value for the copy: in-tree objects become their copies; arrays and List&lt;T&gt; are copied with their items remapped.</summary>
        private static object Remap(object aValue, Dictionary<object, object> aMap)
        {
            if (aValue == null)
            {
                return null;
            }

            if (aMap.TryGetValue(aValue, out object tempMapped))
            {
                return tempMapped;
            }

            Type tempType = aValue.GetType();
            if (aValue is Array tempArray && tempType.GetArrayRank() == 1)
            {
                Array tempCopy = (Array)tempArray.Clone();
                if (!tempType.GetElementType().IsValueType)
                {
                    for (int i = 0; i < tempCopy.Length; i++)
                    {
                        tempCopy.SetValue(Remap(tempArray.GetValue(i), aMap), i);
                    }
                }

                return tempCopy;
            }

            if (tempType.IsGenericType && tempType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList tempSource = (IList)aValue;
                IList tempCopy = (IList)Activator.CreateInstance(tempType, tempSource.Count);
                foreach (object tempItem in tempSource)
                {
                    tempCopy.Add(Remap(tempItem, aMap));
                }

                return tempCopy;
            }

            return aValue;
        }
    }
}
