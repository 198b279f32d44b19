// Stand-in for the Unity engine (UnityEngine): the rendering, audio, effect, animation and text data
// components (Renderer, Material, MaterialPropertyBlock, ParticleSystem, AudioClip, AudioSource,
// Animator, TextMesh). Nothing is drawn or heard: they keep their state and their timing.
// Written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A material: a name and colours by shader property name ("_Color" is <see cref="color"/>).</summary>
    public class Material : Object
    {
        private Dictionary<string, Color> mColors = new Dictionary<string, Color>();

        /// <summary>The renderer that made this material as its own copy, if any (its tweens die with it).</summary>
        internal Renderer mOwner;

        /// <summary>A blank material, white.</summary>
        public Material()
        {
            name = "Material";
            mColors["_Color"] = new Color(1, 1, 1, 1);
        }

        /// <summary>A copy of aSource: same name and colours.</summary>
        public Material(Material aSource)
        {
            name = aSource.name;
            mColors = new Dictionary<string, Color>(aSource.mColors);
        }

        /// <summary>The main colour ("_Color").</summary>
        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        /// <summary>Sets the colour of a shader property.</summary>
        public void SetColor(string aName, Color aValue)
        {
            mColors[aName] = aValue;
        }

        /// <summary>The colour of a shader property (clear black if never set).</summary>
        public Color GetColor(string aName)
        {
            Color tempValue;
            return mColors.TryGetValue(aName, out tempValue) ? tempValue : new Color(0, 0, 0, 0);
        }
    }

    /// <summary>Per-renderer property overrides that leave the material alone.</summary>
    public class MaterialPropertyBlock
    {
        internal Dictionary<string, Color> mColors = new Dictionary<string, Color>();

        /// <summary>True when no property is set.</summary>
        public bool isEmpty
        {
            get { return mColors.Count == 0; }
        }

        /// <summary>Sets a colour override.</summary>
        public void SetColor(string aName, Color aValue)
        {
            mColors[aName] = aValue;
        }

        /// <summary>The colour override of a property (clear black if not set).</summary>
        public Color GetColor(string aName)
        {
            Color tempValue;
            return mColors.TryGetValue(aName, out tempValue) ? tempValue : new Color(0, 0, 0, 0);
        }

        /// <summary>Removes every override.</summary>
        public void Clear()
        {
            mColors.Clear();
        }
    }

    /// <summary>Draws its object with a material (here: keeps the material and the overrides).</summary>
    public class Renderer : Component
    {
        private bool mEnabled = true;
        private Material mSharedMaterial;

        /// <summary>Instance id of the renderer that made mSharedMaterial as its own copy (0: shared).
        /// A clone copies this field but has another id, so it makes its own copy too.</summary>
        private int mMaterialOwnerId;

        /// <summary>The property block's colours; replaced, never changed in place (clones may share it).</summary>
        private Dictionary<string, Color> mBlockColors;

        /// <summary>Whether it draws.</summary>
        public bool enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; }
        }

        /// <summary>The material as set, shared with whatever else uses it.</summary>
        public Material sharedMaterial
        {
            get { return mSharedMaterial; }
            set
            {
                mSharedMaterial = value;
                mMaterialOwnerId = 0;
            }
        }

        /// <summary>This renderer's own material: a copy of sharedMaterial made on first access.</summary>
        public Material material
        {
            get
            {
                int tempId = GetInstanceID();
                if (mMaterialOwnerId != tempId || mSharedMaterial == null)
                {
                    Material tempCopy = mSharedMaterial != null ? new Material(mSharedMaterial) : new Material();
                    tempCopy.name = tempCopy.name + " (Instance)";
                    tempCopy.mOwner = this;
                    mSharedMaterial = tempCopy;
                    mMaterialOwnerId = tempId;
                }
                return mSharedMaterial;
            }
            set
            {
                mSharedMaterial = value;
                mMaterialOwnerId = GetInstanceID();
            }
        }

        /// <summary>Copies this renderer's overrides into aBlock (after clearing it).</summary>
        public void GetPropertyBlock(MaterialPropertyBlock aBlock)
        {
            aBlock.Clear();
            if (mBlockColors == null)
            {
                return;
            }
            foreach (KeyValuePair<string, Color> tempPair in mBlockColors)
            {
                aBlock.mColors[tempPair.Key] = tempPair.Value;
            }
        }

        /// <summary>Takes a copy of aBlock's overrides (null clears them).</summary>
        public void SetPropertyBlock(MaterialPropertyBlock aBlock)
        {
            mBlockColors = aBlock == null || aBlock.isEmpty ? null : new Dictionary<string, Color>(aBlock.mColors);
        }
    }

    /// <summary>A renderer for a mesh.</summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>A particle effect: plays for main.duration of game time, or until stopped if it loops.</summary>
    public class ParticleSystem : Component
    {
        private float mDuration = 5;
        private bool mLoop = true;
        private bool mIsPlaying;
        private float mPlayTime;

        /// <summary>The main settings; a view that writes through to the system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem mSystem;

            internal MainModule(ParticleSystem aSystem)
            {
                mSystem = aSystem;
            }

            /// <summary>Seconds one cycle lasts.</summary>
            public float duration
            {
                get { return mSystem.mDuration; }
                set { mSystem.mDuration = value; }
            }

            /// <summary>Whether it starts over at the end of each cycle.</summary>
            public bool loop
            {
                get { return mSystem.mLoop; }
                set { mSystem.mLoop = value; }
            }
        }

        /// <summary>The main settings.</summary>
        public MainModule main
        {
            get { return new MainModule(this); }
        }

        /// <summary>True from Play until main.duration has passed (never ends while looping) or Stop;
        /// false while its object is inactive.</summary>
        public bool isPlaying
        {
            get
            {
                if (!mIsPlaying || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                return mLoop || Time.time - mPlayTime < mDuration;
            }
        }

        /// <summary>Starts (or restarts) the effect now.</summary>
        public void Play()
        {
            mIsPlaying = true;
            mPlayTime = Time.time;
        }

        /// <summary>Stops the effect.</summary>
        public void Stop()
        {
            mIsPlaying = false;
        }
    }

    /// <summary>A sound asset. A blank clip (the stand-in's only kind) lasts 0 seconds.</summary>
    public class AudioClip : Object
    {
        private float mLength;

        /// <summary>A blank clip.</summary>
        public AudioClip()
        {
            name = "AudioClip";
        }

        /// <summary>Seconds the clip lasts.</summary>
        public float length
        {
            get { return mLength; }
        }
    }

    /// <summary>Plays a clip: playing while it loops, or until clip.length of game time has passed.</summary>
    public class AudioSource : Component
    {
        private AudioClip mClip;
        private bool mLoop;
        private bool mIsPlaying;
        private float mPlayTime;

        /// <summary>The clip it plays.</summary>
        public AudioClip clip
        {
            get { return mClip; }
            set { mClip = value; }
        }

        /// <summary>Whether the clip starts over at its end.</summary>
        public bool loop
        {
            get { return mLoop; }
            set { mLoop = value; }
        }

        /// <summary>True from Play while looping, or until the clip's length has passed; false
        /// without a clip, after Stop, or while its object is inactive.</summary>
        public bool isPlaying
        {
            get
            {
                if (!mIsPlaying || mClip == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                return mLoop || Time.time - mPlayTime < mClip.length;
            }
        }

        /// <summary>Plays the clip from its start.</summary>
        public void Play()
        {
            mIsPlaying = true;
            mPlayTime = Time.time;
        }

        /// <summary>Stops playing.</summary>
        public void Stop()
        {
            mIsPlaying = false;
        }
    }

    /// <summary>Drives animations by parameters. The stand-in has no states: it records every SetTrigger call
    /// for the host to read.</summary>
    public class Animator : Component
    {
        private List<string> mRecord = new List<string>();

        /// <summary>Every trigger name given to SetTrigger, in order (the stand-in's record).</summary>
        public IReadOnlyList<string> recordedTriggers
        {
            get { return mRecord; }
        }

        /// <summary>Sets a trigger parameter.</summary>
        public void SetTrigger(string aName)
        {
            mRecord.Add(aName);
        }
    }

    /// <summary>3D text: its string and colour.</summary>
    public class TextMesh : Component
    {
        private string mText = "";
        private Color mColor = new Color(1, 1, 1, 1);

        /// <summary>The text shown.</summary>
        public string text
        {
            get { return mText; }
            set { mText = value; }
        }

        /// <summary>The text colour.</summary>
        public Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }
    }
}
