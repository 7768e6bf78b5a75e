// Stand-ins for engine assets (materials, shaders, textures, sprites, clips, meshes, fonts): plain
// data holders, as nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        public Material(Material source) { name = source.name; shader = source.shader; m_Values = new Dictionary<string, object>(source.m_Values); }
        public Material(Shader shader) { this.shader = shader; }
        internal Material() { shader = new Shader(); }
        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public int renderQueue { get; set; }
        public void CopyPropertiesFromMaterial(Material mat) { foreach (var p in mat.m_Values) m_Values[p.Key] = p.Value; }
        public bool HasProperty(string n) { return m_Values.ContainsKey(n); }
        public void SetColor(string n, Color value) { m_Values[n] = value; }
        public Color GetColor(string n) { return m_Values.TryGetValue(n, out var v) && v is Color c ? c : Color.white; }
        public void SetFloat(string n, float value) { m_Values[n] = value; }
        public float GetFloat(string n) { return m_Values.TryGetValue(n, out var v) && v is float f ? f : 0; }
        public void SetTexture(string n, Texture value) { m_Values[n] = value; }
        public void SetTextureOffset(string n, Vector2 offset) { m_Values[n + "_ST"] = offset; }
        readonly HashSet<string> m_Keywords = new HashSet<string>();
        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static void EnableKeyword(string keyword) { }
        public static void DisableKeyword(string keyword) { }
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalVector(string name, Vector4 value) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }


    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>
        /// Nothing is drawn, so the picture is blank: an empty PNG header.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        internal RenderTexture() { }
        public static RenderTexture active { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class AudioClip : Object
    {
        public float length { get { return 1; } }
    }

    public class Font : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }

    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }
    }
}
