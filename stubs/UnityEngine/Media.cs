// Part of the stand-in for the Unity engine: rendering, camera, audio and animation that keep what they are given and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width = 64;
        internal int m_Height = 64;

        public int width
        {
            get { return m_Width; }
        }

        public int height
        {
            get { return m_Height; }
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Unlike Unity, whose Shader.Find gives null for a name it cannot find, this stub makes
        /// and caches a shader for any name, so a lookup here never fails.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
                shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    /// <summary>A material with a shader, a colour (_Color) and textures (_MainTex and named ones).</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Shader shader { get; set; }
        public Color color { get; set; }
        public Vector2 mainTextureOffset { get; set; }

        public Texture mainTexture
        {
            get
            {
                Texture tex;
                textures.TryGetValue("_MainTex", out tex);
                return tex;
            }
            set { textures["_MainTex"] = value; }
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            textures[propertyName] = texture;
        }

        /// <summary>
        /// This stub answers true for _Color and _MainTex whatever the shader is, and for any other
        /// name only once a texture was set under it; Unity asks the material's shader instead.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return propertyName == "_Color" || propertyName == "_MainTex" || textures.ContainsKey(propertyName);
        }
    }

    /// <summary>
    /// Holds one blank material until given others; like Unity, reading material(s) gives this
    /// renderer its own copies first.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private Material[] m_Materials = { new Material((Shader)null) };
        private bool ownMaterials;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set
            {
                m_Materials = new Material[] { value };
                ownMaterials = true;
            }
        }

        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                {
                    m_Materials = Array.ConvertAll(m_Materials, m => m == null ? null : new Material(m));
                    ownMaterials = true;
                }
                return m_Materials;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
        public Color[] colors { get; set; }

        public void Clear()
        {
            vertices = null;
            uv = null;
            triangles = null;
            colors = null;
        }
    }

    public class MeshFilter : Component
    {
        [SerializeField]
        private Mesh m_Mesh;

        public Mesh mesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_Depth;
        [SerializeField]
        private float m_FieldOfView = 60f;
        [SerializeField]
        private float m_NearClipPlane = 0.3f;
        [SerializeField]
        private float m_FarClipPlane = 1000f;
        [SerializeField]
        private bool m_Orthographic;
        /// <summary>
        /// The size is fixed at 5, Unity's default, and there is no orthographicSize property to
        /// change it, as a Unity camera has.
        /// </summary>
        private const float OrthographicSize = 5f;

        public float depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float nearClipPlane
        {
            get { return m_NearClipPlane; }
            set { m_NearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
            set { m_FarClipPlane = value; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        /// <summary>The first active camera tagged MainCamera, else the first enabled one.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.LiveObjects())
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam == null || !cam.enabled)
                        continue;
                    if (go.CompareTag("MainCamera"))
                        return cam;
                    first = first ?? cam;
                }
                // Unity's Camera.main gives null when no enabled camera is tagged MainCamera; this
                // stub falls back to the first enabled camera it met.
                return first;
            }
        }

        /// <summary>Pixels (origin bottom left) and depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = m_Orthographic ? 1f / OrthographicSize : (local.z == 0f ? 0f : Focal / local.z);
            return new Vector3(Screen.width / 2f + local.x * scale * Screen.height / 2f,
                Screen.height / 2f + local.y * scale * Screen.height / 2f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float scale = m_Orthographic ? OrthographicSize : position.z / Focal;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / (Screen.height / 2f) * scale,
                (position.y - Screen.height / 2f) / (Screen.height / 2f) * scale, position.z);
            return transform.position + transform.rotation * local;
        }

        private float Focal
        {
            get { return 1f / (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad / 2f); }
        }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
        }
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2,
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static Material skybox { get; set; }
    }

    /// <summary>A sound; a blank one lasts a second.</summary>
    public class AudioClip : Object
    {
        public float length
        {
            get { return 1f; }
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;
        [SerializeField]
        private bool m_Loop;
        [SerializeField]
        private float m_Volume = 1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Pause()
        {
        }

        public void UnPause()
        {
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        ClampForever = 8,
    }

    /// <summary>An animation; a blank one lasts a second. Its events are what it calls as it plays.</summary>
    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length
        {
            get { return 1f; }
        }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
        }
    }

    /// <summary>A message that a clip sends, at its time, to the scripts on the animated object.</summary>
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    [Serializable]
    public class AnimationState
    {
        [SerializeField]
        internal string m_Name;
        [SerializeField]
        internal AnimationClip m_Clip;
        public float speed = 1f;
        public WrapMode wrapMode = WrapMode.Default;
        internal bool playing;
        internal double startTime;
        internal double sampled = -1;

        public AnimationClip clip
        {
            get { return m_Clip; }
        }

        public float length
        {
            get { return m_Clip.length; }
        }

        /// <summary>
        /// Playing until its length has passed at its speed on the frame loop; looping and
        /// clamped states play until stopped.
        /// </summary>
        internal bool IsPlaying
        {
            get
            {
                if (!playing)
                    return false;
                if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.ClampForever || speed == 0f)
                    return true;
                return Elapsed < length;
            }
        }

        /// <summary>Clip time since Play at the state's speed.</summary>
        internal double Elapsed
        {
            get { return (Engine.time - startTime) * Math.Abs(speed); }
        }
    }

    /// <summary>
    /// Named states, made on first use with a blank clip of their name (the art is missing);
    /// Play and CrossFade start one and stop the others.
    /// </summary>
    public class Animation : Behaviour
    {
        [SerializeField]
        private AnimationClip m_Clip;
        [SerializeField]
        private List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip
        {
            get
            {
                if (m_Clip == null)
                    m_Clip = new AnimationClip { name = name };
                return m_Clip;
            }
            set { m_Clip = value; }
        }

        /// <summary>
        /// Unity gives null for a name with no state; here any name makes a new state, which also
        /// raises GetClipCount.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = m_States.Find(s => s.m_Name == name);
                if (state == null)
                {
                    AnimationClip c = m_Clip != null && m_Clip.name == name ? m_Clip : new AnimationClip { name = name };
                    state = new AnimationState { m_Name = name, m_Clip = c };
                    m_States.Add(state);
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return m_States.Exists(s => s.IsPlaying); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = m_States.Find(s => s.m_Name == name);
            return state != null && state.IsPlaying;
        }

        public bool Play()
        {
            return Play(clip.name);
        }

        /// <summary>
        /// This stub always returns true, where Unity returns false when there is no clip to play
        /// under that name.
        /// </summary>
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            Stop();
            state.playing = true;
            state.startTime = Engine.time;
            state.sampled = -1;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// The fade length is ignored: the state starts at once and the others stop at once, where
        /// Unity blends over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
                s.playing = false;
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        /// <summary>Gives the state of that name this clip (the clips and their events are the art's).</summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            this[newName].m_Clip = clip;
        }

        /// <summary>
        /// After the scripts' Update: each playing state's clip sends the events that its time has
        /// passed since the last frame (once a play, up to its end) to the scripts on this object.
        /// </summary>
        internal void Sample()
        {
            foreach (AnimationState s in m_States.ToArray())
            {
                if (!s.playing || s.m_Clip.m_Events.Count == 0)
                    continue;
                double now = Math.Min(s.Elapsed, s.length);
                foreach (AnimationEvent e in s.m_Clip.m_Events.ToArray())
                {
                    if (e.time > s.sampled && e.time <= now && s.playing)
                        gameObject.SendMessage(e.functionName);
                }
                s.sampled = now;
            }
        }
    }
}
