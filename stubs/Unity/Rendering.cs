// Stand-ins for the engine's rendering, light, audio, animation and particle components: data
// holders and no-ops, as nothing is drawn or played here. A sound, animation or particle system
// that is played counts as playing for its clip's length (unless it loops).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectsOfType<Camera>().OrderBy(c => c.tag != "MainCamera").FirstOrDefault(); } }
        public float orthographicSize { get; set; } = 5;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60;
        public float aspect { get; set; } = 16f / 9f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public void Render() { }

        public void CopyFrom(Camera other)
        {
            orthographicSize = other.orthographicSize;
            orthographic = other.orthographic;
            fieldOfView = other.fieldOfView;
            aspect = other.aspect;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            cullingMask = other.cullingMask;
            rect = other.rect;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        /// <summary>
        /// An orthographic view of orthographicSize world units above and below the centre.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 local = transform.InverseTransformPoint(p);
            return new Vector3(local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get; set; } = new Material[0];
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }

    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions { get; private set; } = new Vector3[0];
        public void SetPositions(Vector3[] p) { positions = (Vector3[])p.Clone(); }
        public void SetColors(Color start, Color end) { }
        public void SetWidth(float start, float end) { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Light : Behaviour { }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        float m_Start = -1;
        /// <summary>
        /// A clip plays for its length; a looping one until it is stopped.
        /// </summary>
        public float time { get { return m_Start < 0 ? 0 : Time.time - m_Start; } set { if (m_Start >= 0) m_Start = Time.time - value; } }
        public bool isPlaying { get { return m_Start >= 0 && clip != null && (loop || time < clip.length); } }
        public void Play() { m_Start = Time.time; }
        public void Stop() { m_Start = -1; }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1;
        public float length { get { return clip == null ? 0 : clip.length; } }
        public WrapMode wrapMode { get; set; }
    }

    /// <summary>
    /// Keeps its clips and which one plays; nothing moves.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        string m_Playing;
        float m_Until;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        /// <summary>
        /// A played clip ends after Engine.ClipLength seconds, unless it loops.
        /// </summary>
        public bool isPlaying { get { return IsPlaying(m_Playing); } }

        public AnimationState this[string n]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(n, out s)) m_States[n] = s = new AnimationState { name = n, clip = new AnimationClip { name = n } };
                return s;
            }
        }

        public void AddClip(AnimationClip c, string n) { m_States[n] = new AnimationState { name = n, clip = c }; }
        public AnimationClip GetClip(string n) { return this[n].clip; }
        public bool Play() { return Play(clip != null ? clip.name : string.Empty); }
        public bool Play(string n) { m_Playing = n; m_Until = Time.time + Engine.ClipLength; return true; }
        public void CrossFade(string n) { Play(n); }
        public void CrossFade(string n, float fadeLength) { Play(n); }

        public bool IsPlaying(string n)
        {
            return n != null && m_Playing == n && (Time.time < m_Until || wrapMode == WrapMode.Loop || this[n].wrapMode == WrapMode.Loop);
        }

        public void Stop() { m_Playing = null; }
        public void Stop(string n) { if (m_Playing == n) m_Playing = null; }
        public IEnumerator GetEnumerator() { return m_States.Values.ToList().GetEnumerator(); }
    }

    /// <summary>
    /// Keeps a playing flag; nothing is emitted.
    /// </summary>
    public class ParticleSystem : Component
    {
        float m_Until = -1;
        /// <summary>
        /// A played system ends after Engine.ClipLength seconds, unless it loops.
        /// </summary>
        public bool isPlaying { get { return m_Until >= 0 && (loop || Time.time < m_Until); } }
        public bool loop { get; set; }
        public float startSize { get; set; } = 1;
        public int particleCount { get { return 0; } }
        public EmissionModule emission { get { return new EmissionModule(); } }
        public void Play() { m_Until = Time.time + Engine.ClipLength; }
        public void Play(bool withChildren) { Play(); }
        public void Stop() { m_Until = -1; }
        public void Stop(bool withChildren) { Stop(); }
        public void Clear() { }

        public struct EmissionModule
        {
            public bool enabled { get; set; }
        }
    }
}
