// Stand-ins for the engine's physics: colliders are data holders; a raycast finds nothing unless a
// collider says it is hit (a mesh collider is, on its mesh's triangles).
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }

        /// <summary>
        /// A collider that a ray hits says so here; the stand-in's colliders have no shape.
        /// </summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// The nearest of the mesh's triangles, in world space and from either side, that the ray
        /// meets within maxDistance.
        /// </summary>
        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            int[] tris = sharedMesh == null ? new int[0] : sharedMesh.triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 a = transform.TransformPoint(sharedMesh.vertices[tris[i]]);
                Vector3 ab = transform.TransformPoint(sharedMesh.vertices[tris[i + 1]]) - a, ac = transform.TransformPoint(sharedMesh.vertices[tris[i + 2]]) - a;
                Vector3 p = Vector3.Cross(ray.direction, ac), s = ray.origin - a, q = Vector3.Cross(s, ab);
                float det = Vector3.Dot(ab, p);
                if (det == 0) continue;
                float u = Vector3.Dot(s, p) / det, v = Vector3.Dot(ray.direction, q) / det, t = Vector3.Dot(ac, q) / det;
                if (u < 0 || v < 0 || u + v > 1 || t < 0 || t > maxDistance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = Vector3.Cross(ab, ac).normalized, distance = t, collider = this };
                found = true;
            }
            return found;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -1); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }

        /// <summary>
        /// The nearest hit among the active colliders on the layers of the mask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit hit;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, out hit, maxDistance)) continue;
                if (found && hit.distance >= hitInfo.distance) continue;
                hitInfo = hit;
                found = true;
            }
            return found;
        }
    }

    public struct LayerMask
    {
        static readonly System.Collections.Generic.List<string> g_Names = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>
        /// The engine's built-in layers keep their numbers; any other name gets the next free one
        /// from 8 up.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!g_Names.Contains(layerName)) g_Names.Add(layerName);
            return g_Names.IndexOf(layerName);
        }
    }
}
