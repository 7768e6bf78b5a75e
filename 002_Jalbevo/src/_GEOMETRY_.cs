/*
 * Loads a triangle mesh from FBX ASCII text and moves points across its surface from triangle to
 * triangle. Reader and Read build the mesh. Init derives per-edge directions, face normals,
 * centroids and neighbor links. The movement, path and jump methods all index those arrays, so
 * Init must have filled them first. MoveReflect and MoveSlide walk a segment edge by edge through
 * neighbors and differ only at boundary edges. FindPath tries Straight first, then falls back to a
 * best-first search over edge crossings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using UnityEngine;

namespace Jalbevo
{
    public class _GEOMETRY_ : XmlData<_GEOMETRY_>
    {
        /// <summary>
        /// Mesh positions after the axis remap in Read; m_Triangles indexes into it.
        /// </summary>
        public Vector3[] m_Vertices;
        /// <summary>
        /// One unit normal per triangle. A point p is on the inner side of an edge starting at a
        /// with direction e when Dot(normal, Cross(e, p - a)) is positive, the test every clamp and
        /// crossing check relies on.
        /// </summary>
        public Vector3[] m_FaceNormals;
        /// <summary>
        /// One entry per slot. Slot k of triangle i (index 3i+k) is the edge opposite corner k,
        /// running from corner k+1 to corner k+2. The code reads xyz as that edge's unit direction
        /// and w as its length.
        /// </summary>
        public Vector4D[] m_EdgeTangents;
        /// <summary>
        /// Three vertex indices per triangle; the per-slot arrays share this indexing.
        /// </summary>
        public int[] m_Triangles;
        /// <summary>
        /// Triangle across each edge slot, or -1 for a boundary edge.
        /// </summary>
        public int[] m_Edges;
        /// <summary>
        /// Triangle centroids, read only by Jump.
        /// </summary>
        public Vector3[] m_Centers;

        /// <summary>
        /// Rebuilds the geometry table keyed by terrain id. Each distinct m_Terrain among the
        /// loaded stages is passed once to func, and func's text is parsed by Read. Stages sharing
        /// a terrain share one entry, and with no stages loaded the table stays empty.
        /// </summary>
        public static void Reader(Func<uint, string> func)
        {
            XmlData<uint, _GEOMETRY_>.m_Datas.Clear();
            foreach (KeyValuePair<uint, _STAGE_> pair in XmlData<uint, _STAGE_>.m_Datas)
            {
                if (!XmlData<uint, _GEOMETRY_>.m_Datas.ContainsKey(pair.Value.m_Terrain))
                {
                    XmlData<uint, _GEOMETRY_>.m_Datas.Add(pair.Value.m_Terrain, _GEOMETRY_.Read(func(pair.Value.m_Terrain)));
                }
            }
        }

        /// <summary>
        /// Takes the number lists between the braces that follow "Vertices:" and
        /// "PolygonVertexIndex:" after the first "Geometry:". The split characters drop the "a:"
        /// prefix, commas and whitespace, and the "*count" before each brace lies outside the
        /// substring. Later code groups indices by three, so each polygon must be a triangle.
        /// </summary>
        public static _GEOMETRY_ Read(string fbx)
        {
            _GEOMETRY_ result = new _GEOMETRY_();

            int geometry = fbx.IndexOf("Geometry:");
            int index = fbx.IndexOf("Vertices:", geometry);
            index = fbx.IndexOf("{", index);
            int end = fbx.IndexOf("}", index);
            string[] paser = fbx.Substring(index, end - index).Split(new char[] { ' ', ',', '\t', '\r', '\n', 'a', ':', '*', '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
            result.m_Vertices = new Vector3[paser.Length / 3];
            for (int i = 0; i < result.m_Vertices.Length; i++)
            {
                // Maps FBX (x, y, z) to (-x, z, -y). This mapping has determinant -1, a mirror,
                // which is why the index loop below reverses each triangle's winding.
                result.m_Vertices[i] = new Vector3(-float.Parse(paser[i * 3], CultureInfo.InvariantCulture), float.Parse(paser[i * 3 + 2], CultureInfo.InvariantCulture), -float.Parse(paser[i * 3 + 1], CultureInfo.InvariantCulture));
            }

            index = fbx.IndexOf("PolygonVertexIndex:", geometry);
            index = fbx.IndexOf("{", index);
            end = fbx.IndexOf("}", index);
            paser = fbx.Substring(index, end - index).Split(new char[] { ' ', ',', '\t', '\r', '\n', 'a', ':', '*', '{', '}' }, StringSplitOptions.RemoveEmptyEntries);
            result.m_Triangles = new int[paser.Length];
            for (int i = 0; i < result.m_Triangles.Length; i++)
            {
                result.m_Triangles[i] = int.Parse(paser[i]);
                // FBX stores each polygon's last index as its bitwise complement. The swap
                // restores it and exchanges it with the index before it, so tokens 0,1,-3 become
                // 0,2,1.
                if (result.m_Triangles[i] < 0)
                {
                    int k = result.m_Triangles[i - 1];
                    result.m_Triangles[i - 1] = ~result.m_Triangles[i];
                    result.m_Triangles[i] = k;
                }
            }

            return result;
        }

        /// <summary>
        /// Fills derived data only where it is null, so arrays already set are kept. The adjacency
        /// search compares every pair of triangles, so its cost grows with the square of the
        /// triangle count.
        /// </summary>
        public void Init()
        {
            if (m_EdgeTangents == null || m_FaceNormals == null || m_Centers == null)
            {
                m_EdgeTangents = new Vector4D[m_Triangles.Length];
                m_FaceNormals = new Vector3[m_Triangles.Length / 3];
                m_Centers = new Vector3[m_Triangles.Length / 3];
                for (int i = 0; i < m_FaceNormals.Length; i++)
                {
                    int t0 = m_Triangles[i * 3 + 0];
                    int t1 = m_Triangles[i * 3 + 1];
                    int t2 = m_Triangles[i * 3 + 2];
                    // Slot 0 runs t1→t2, slot 1 runs t2→t0 and slot 2 runs t0→t1.
                    m_EdgeTangents[i * 3 + 0] = new Vector4D(m_Vertices[t1], m_Vertices[t2]);
                    m_EdgeTangents[i * 3 + 1] = new Vector4D(m_Vertices[t2], m_Vertices[t0]);
                    m_EdgeTangents[i * 3 + 2] = new Vector4D(m_Vertices[t0], m_Vertices[t1]);
                    // The cross of the t2→t0 and t0→t1 directions makes the corners
                    // counterclockwise about the normal. For corners (0,0), (1,0), (0,1) the
                    // normal is +z.
                    m_FaceNormals[i] = Vector3.Cross(m_EdgeTangents[i * 3 + 1].xyz, m_EdgeTangents[i * 3 + 2].xyz);
                    m_FaceNormals[i].Normalize();
                    m_Centers[i] = m_Vertices[t0] + m_Vertices[t1] + m_Vertices[t2];
                    m_Centers[i] /= (float)3;
                }
            }

            if (m_Edges == null)
            {
                // Starts every slot at -1. A neighbor is linked only when it runs the shared edge
                // in the opposite direction; when several qualify, the highest j wins.
                m_Edges = Enumerable.Repeat(-1, m_Triangles.Length).ToArray();
                for (int i = 0; i < m_Triangles.Length / 3; i++)
                {
                    for (int j = 0; j < m_Triangles.Length / 3; j++)
                    {
                        if (i == j) continue;
                        int i0 = m_Triangles[i * 3 + 0];
                        int i1 = m_Triangles[i * 3 + 1];
                        int i2 = m_Triangles[i * 3 + 2];
                        int j0 = m_Triangles[j * 3 + 0];
                        int j1 = m_Triangles[j * 3 + 1];
                        int j2 = m_Triangles[j * 3 + 2];
                        // Matches slot 2 (i0→i1) against j's three edges reversed: j0→j2, j1→j0
                        // and j2→j1. The next two groups do the same for slots 0 and 1.
                        if (i0 == j0 && i1 == j2) m_Edges[i * 3 + 2] = j;
                        if (i0 == j1 && i1 == j0) m_Edges[i * 3 + 2] = j;
                        if (i0 == j2 && i1 == j1) m_Edges[i * 3 + 2] = j;
                        if (i1 == j0 && i2 == j2) m_Edges[i * 3 + 0] = j;
                        if (i1 == j1 && i2 == j0) m_Edges[i * 3 + 0] = j;
                        if (i1 == j2 && i2 == j1) m_Edges[i * 3 + 0] = j;
                        if (i2 == j0 && i0 == j2) m_Edges[i * 3 + 1] = j;
                        if (i2 == j1 && i0 == j0) m_Edges[i * 3 + 1] = j;
                        if (i2 == j2 && i0 == j1) m_Edges[i * 3 + 1] = j;
                    }
                }
            }
        }

        /// <summary>
        /// Treats v0 and v1 as segments from p0 and p1. n and d are the sides of the first
        /// segment's start and end relative to the second's line, with positive being inside. A hit
        /// needs an end not inside (d ≤ 0) and non-parallel lines. t0 = n/(n − d) locates the
        /// crossing on the first segment, so n = 2, d = -2 gives 0.5. Only t1 is range-checked,
        /// with a small tolerance below 0, so a start already outside yields t0 ≤ 0 or above 1.
        /// </summary>
        protected static bool Intersect(Vector3 p0, Vector4D v0, Vector3 p1, Vector4D v1, Vector3 normal, ref float t0, ref float t1)
        {
	        Vector3 v = p1 - p0;
	
	        float d = Vector3.Dot(normal, Vector3.Cross(v - v0.xyz * v0.w, v1.xyz));
	        if (d > 0) return false;
	
	        float n = Vector3.Dot(normal, Vector3.Cross(v, v1.xyz));
	        if (d == n) return false;

	        t0 = n / (n - d);

	        n = Vector3.Dot(normal, Vector3.Cross(v0.xyz, v));
	        d = Vector3.Dot(normal, Vector3.Cross(v0.xyz, v + v1.xyz * v1.w));
	        if (d == n) return false;
	        
	        t1 = n / (n - d);
	
	        return t1 >= -0.00001f && t1 <= 1;
        }

        /// <summary>
        /// Gives where a slide along edge v1 ends, measured from the edge start. It adds the unused
        /// move length to the hit point, signed by whether the move runs with or against the edge.
        /// For example, an edge of length 4 with t1 = 0.25 and a move of 2 with t0 = 0.5 give 1 + 1
        /// = 2. A result above v1.w or below 0 runs past an end.
        /// </summary>
        protected static float Slide(Vector4D v0, Vector4D v1, float t0, float t1)
        {
	        return v1.w * t1 + Math.Sign(Vector3.Dot(v0.xyz, v1.xyz)) * v0.w * (1f - t0);
        }

        /// <summary>
        /// targets holds the edge slots still to test. Crossing an interior edge enters the
        /// neighbor, and only its other two edges are tested next. Returns the last direction after
        /// a reflection, otherwise zero; triangle and position1 are updated in place.
        /// </summary>
        public Vector3 MoveReflect(ref int triangle, Vector3 binormal, Vector3 position0, ref Vector3 position1)
        {
            Vector4D vector = new Vector4D(position0, position1);

            List<int> targets = new List<int>();
            targets.Add(triangle * 3 + 0);
            targets.Add(triangle * 3 + 1);
            targets.Add(triangle * 3 + 2);

            bool b = false;
            for (int i = 0; i < targets.Count; i++)
            {
                int target = targets[i];
                // target / 3 * 3 is the slot's first index in its triangle, so these pick the
                // edge's endpoints t1, t2 and the opposite corner t0.
                int t1 = m_Triangles[target / 3 * 3 + ((target + 1) % 3)];
                int t2 = m_Triangles[target / 3 * 3 + ((target + 2) % 3)];
                int t0 = m_Triangles[target];
                Vector4D v0 = m_EdgeTangents[target];
                Vector3 normal = m_FaceNormals[target / 3];

                float t0f = 0f;
                float t1f = 0f;
                if (!Intersect(position0, vector, m_Vertices[t1], v0, normal, ref t0f, ref t1f)) continue;

                if (m_Edges[target] >= 0)
                {
                    triangle = m_Edges[target];
                    position0 = m_Vertices[t1] + v0.xyz * v0.w * t1f;
                    // The direction is rebuilt from binormal and the new normal rather than
                    // carried over, so the path stays in the plane perpendicular to binormal.
                    vector.xyz = Vector3.Cross(binormal, m_FaceNormals[triangle]);
                    vector.xyz.Normalize();
                    vector.w *= 1f - t0f;
                    position1 = position0 + vector.xyz * vector.w;

                    // Finds the new triangle's corner that is not on the shared edge; the shared
                    // edge is that corner's slot, so the other two slots are queued. The outer i
                    // is reused, and setting it to -1 restarts the outer loop at 0.
                    for (i = 0; i < 3; i++)
                    {
                        if (m_Triangles[triangle * 3 + i] != t1 && m_Triangles[triangle * 3 + i] != t2) break;
                    }

                    targets.Clear();
                    targets.Add(triangle * 3 + ((i + 1) % 3));
                    targets.Add(triangle * 3 + ((i + 2) % 3));

                    i = -1;
                }
                else
                {
                    if (b)
                    {
                        // On a second boundary hit the move stops, pointing along v0 − v2. That is
                        // the unit direction from t1 toward t2 plus the one from t1 toward t0,
                        // which bisects the corner at t1 inward.
                        Vector4D v2 = m_EdgeTangents[target / 3 * 3 + ((target + 2) % 3)];
                        vector.xyz = v0.xyz - v2.xyz;
	                    vector.xyz.Normalize();
	                    vector.w *= 1f - t0f;
	                    position0 = m_Vertices[t1] + v0.xyz * v0.w * t1f;
	                    position1 = position0 + vector.xyz * vector.w;
	                    break;
                    }

                    b = true;
                    // Cross(normal, edge) is the in-plane unit vector pointing inside. Subtracting
                    // twice the move's component along it mirrors the move off the edge.
                    Vector3 v = Vector3.Cross(normal, v0.xyz);
                    vector.xyz = vector.xyz - v * Vector3.Dot(vector.xyz, v) * 2f;
	                vector.xyz.Normalize();
	                vector.w *= 1f - t0f;
	                position0 = m_Vertices[t1] + v0.xyz * v0.w * t1f;
	                position1 = position0 + vector.xyz * vector.w;
	                // t0f ≤ 0 means the start was already on or past this edge, so the move stops
	                // instead of retesting.
	                if (t0f <= 0) break;
	
                    targets.Clear();
	                targets.Add(target / 3 * 3 + ((target + 1) % 3));
	                targets.Add(target / 3 * 3 + ((target + 2) % 3));
	
	                i = -1;
                }
            }

            // For each edge whose outer side position1 lies on, projects position1 onto that edge
            // within its endpoints. Unlike ClampTriangle, the point is not pressed onto the plane.
            for (int i = 0; i < 3; i++)
            {
                int t1 = m_Triangles[triangle * 3 + ((i + 1) % 3)];
                int t2 = m_Triangles[triangle * 3 + ((i + 2) % 3)];
                
                Vector4D v0 = m_EdgeTangents[triangle * 3 + i];
                Vector3 v = position1 - m_Vertices[t1];
                if (Vector3.Dot(m_FaceNormals[triangle], Vector3.Cross(v0.xyz, v)) >= 0) continue;

                float d = Vector3.Dot(v, v0.xyz);
                if (d < 0) d = 0;
	            else if (d > v0.w) d = v0.w;

	            position1 = m_Vertices[t1] + v0.xyz * d;
            }

            if (b) return vector.xyz;
            else return Vector3.zero;
        }

        /// <summary>
        /// Walks like MoveReflect, but at a boundary edge the rest of the move slides along that
        /// edge. Past the edge's end, the slide can turn into the triangle across the adjacent
        /// edge. Returns true if any boundary edge was hit.
        /// </summary>
        public bool MoveSlide(ref int triangle, Vector3 binormal, Vector3 position0, ref Vector3 position1)
        {
	        bool b = false;
            // Clamping the start onto the triangle and its plane first lets the crossing tests
            // begin from inside.
            position0 = ClampTriangle(triangle, position0);

	        Vector4D vector = new Vector4D(position0, position1);
	
	        List<int> targets = new List<int>();
	        targets.Add(triangle * 3 + 0);
	        targets.Add(triangle * 3 + 1);
	        targets.Add(triangle * 3 + 2);
	
	        for (int i = 0; i < targets.Count; i++)
	        {
		        int target = targets[i];
		        int t1 = m_Triangles[target / 3 * 3 + ((target + 1) % 3)];
		        int t2 = m_Triangles[target / 3 * 3 + ((target + 2) % 3)];
		        int t0 = m_Triangles[target];
		        Vector4D v0 = m_EdgeTangents[target];
		        Vector3 normal = m_FaceNormals[target / 3];
		
		        float t0f = 0f;
		        float t1f = 0f;
		        if (!Intersect(position0, vector, m_Vertices[t1], v0, normal, ref t0f, ref t1f)) continue;

		        if (m_Edges[target] >= 0)
		        {
			        triangle = m_Edges[target];
			        position0 = m_Vertices[t1] + v0.xyz * v0.w * t1f;
			        vector.xyz = Vector3.Cross(binormal, m_FaceNormals[triangle]);
			        vector.xyz.Normalize();
			        vector.w *= 1f - t0f;
			        position1 = position0 + vector.xyz * vector.w;
			
			        for (i = 0; i < 3; i++)
			        {
				        if (m_Triangles[triangle * 3 + i] != t1 && m_Triangles[triangle * 3 + i] != t2) break;
			        }
			
			        targets.Clear();
			        targets.Add(triangle * 3 + ((i + 1) % 3));
			        targets.Add(triangle * 3 + ((i + 2) % 3));
			
			        i = -1;
		        }
		        else
		        {
			        b = true;
			        float d = Slide(vector, v0, t0f, t1f);
			        // A d past the edge length passes corner t2. If edge t2→t0 has a neighbor, the
			        // slide goes on there. A start already at t2 means the walk just came around
			        // that corner, so it stops there.
			        if (m_Edges[target / 3 * 3 + ((target + 1) % 3)] >= 0 && d > v0.w)
			        {
				        if (position0 == m_Vertices[t2])
				        {
					        position1 = m_Vertices[t2];
					        break;
				        }
				
				        triangle = m_Edges[target / 3 * 3 + ((target + 1) % 3)];
				        position0 = m_Vertices[t2];
				
				        // The new direction works out to the old edge direction minus its
				        // component along the new normal. Its length is capped at 1.
				        binormal = Vector3.Cross(m_FaceNormals[triangle], v0.xyz);
				        binormal.Normalize();
				
				        vector.xyz = Vector3.Cross(binormal, m_FaceNormals[triangle]);
				        vector.xyz.Normalize();
				        vector.w = Math.Min(vector.w * (1f - t0f), 1f);
				        position1 = position0 + vector.xyz * vector.w;
				
				        for (i = 0; i < 3; i++)
				        {
					        if (m_Triangles[triangle * 3 + i] != t2 && m_Triangles[triangle * 3 + i] != t0) break;
				        }
				
				        targets.Clear();
				        targets.Add(triangle * 3 + ((i + 1) % 3));
				        targets.Add(triangle * 3 + ((i + 2) % 3));
				
				        i = -1;
			        }
			        else if (m_Edges[target / 3 * 3 + ((target + 2) % 3)] >= 0 && d < 0)
			        {
				        if (position0 == m_Vertices[t1])
				        {
					        position1 = m_Vertices[t1];
					        break;
				        }
				
				        triangle = m_Edges[target / 3 * 3 + ((target + 2) % 3)];
				        position0 = m_Vertices[t1];
				
				        binormal = Vector3.Cross(v0.xyz, m_FaceNormals[triangle]);
				        binormal.Normalize();
				
				        vector.xyz = Vector3.Cross(binormal, m_FaceNormals[triangle]);
				        vector.xyz.Normalize();
				        vector.w = Math.Min(vector.w * (1f - t0f), 1f);
				        position1 = position0 + vector.xyz * vector.w;
				
				        for (i = 0; i < 3; i++)
				        {
					        if (m_Triangles[triangle * 3 + i] != t1 && m_Triangles[triangle * 3 + i] != t0) break;
				        }
				
				        targets.Clear();
				        targets.Add(triangle * 3 + ((i + 1) % 3));
				        targets.Add(triangle * 3 + ((i + 2) % 3));
				
				        i = -1;
			        }
			        else
			        {
				        // Otherwise the slide ends on this edge at distance d from t1, snapped to
				        // an endpoint when d falls outside the edge.
				        if (d >= v0.w)
				        {
					        position1 = m_Vertices[t2];
				        }
				        else if (d <= 0)
				        {
					        position1 = m_Vertices[t1];
				        }
				        else
				        {
					        position1 = m_Vertices[t1] + v0.xyz * d;
				        }
				        break;
			        }
		        }
	        }

	        return b;
        }

        /// <summary>
        /// Each edge is handled in order, and each sees the previous clamp: a point outside an edge
        /// moves onto it, with the distance along the edge passed through Utility.Clamp against 0
        /// and the edge length. The result then loses its normal component measured from corner 0.
        /// Example: with normal (0,1,0) and corner 0 at y = 2, a point at y = 5 gives n = 3 and
        /// lands at y = 2.
        /// </summary>
        public Vector3 ClampTriangle(int triangle, Vector3 position)
        {
            for (int i = 0; i < 3; i++)
            {
                int t1 = m_Triangles[triangle * 3 + ((i + 1) % 3)];
                int t2 = m_Triangles[triangle * 3 + ((i + 2) % 3)];

                Vector4D v0 = m_EdgeTangents[triangle * 3 + i];
                Vector3 v = position - m_Vertices[t1];
                if (Vector3.Dot(m_FaceNormals[triangle], Vector3.Cross(v0.xyz, v)) >= 0) continue;

                float d = Vector3.Dot(v, v0.xyz);
                d = Utility.Clamp(d, 0, v0.w);

                position = m_Vertices[t1] + v0.xyz * d;
            }

            float n = Vector3.Dot(position - m_Vertices[m_Triangles[triangle * 3 + 0]], m_FaceNormals[triangle]);
            return position - m_FaceNormals[triangle] * n;
        }

        public Vector3 FindPath(int from_triangle, Vector3 from_position, int to_triangle, Vector3 to_position)
        {
            Vector3 v0 = Straight(from_triangle, from_position, to_triangle, to_position);
            if (float.IsNaN(v0.x) || float.IsNaN(v0.y) || float.IsNaN(v0.z))
            {
                return Vector3.zero;
            }
            else if (v0 != Vector3.zero)
            {
                return v0;
            }

            Vector4D vector;
            Vector4D a = new Vector4D(from_position, from_triangle);

            // Each node stores a point in xyz and its triangle in w, keyed by minus its cost, so
            // the last entry is the cheapest. The cost sums squared segment lengths, not lengths.
            SortedList<float, KeyValuePair<Vector4D, Vector4D>> sort =
                new SortedList<float, KeyValuePair<Vector4D, Vector4D>>(new DuplicateKeyComparer<float>());
            sort.Add(0, new KeyValuePair<Vector4D, Vector4D>(a, a));

            Dictionary<int, Vector4D> dictionary = new Dictionary<int, Vector4D>();
            // Maps each triangle, when first popped, to the node that led into it; the start maps
            // to itself.
            dictionary.Add(from_triangle, a);
            while (sort.Count > 0)
            {
	            float b = -sort.Keys[sort.Count - 1];
	            a = sort.Values[sort.Count - 1].Key;
	            int triangle = (int)a.w;
	            vector = sort.Values[sort.Count - 1].Value;
	            sort.RemoveAt(sort.Count - 1);
	
	            if (!dictionary.ContainsKey(triangle)) dictionary.Add(triangle, vector);
	            if (a.xyz == to_position) break;
	
	            if (triangle == to_triangle)
	            {
		            Vector4D temp = new Vector4D(to_position, to_triangle);
		            // Reaching to_triangle queues to_position itself, and the search ends when
		            // that node is popped.
		            sort.Add(-b - (temp.xyz - a.xyz).sqrMagnitude, new KeyValuePair<Vector4D, Vector4D>(temp, a));
	            }
	            else
	            {
		            for (int i = 0; i < 3; i++)
		            {
			            if (m_Edges[triangle * 3 + i] < 0) continue;
			            if (dictionary.ContainsKey(m_Edges[triangle * 3 + i])) continue;
			            int t0 = m_Triangles[triangle * 3 + ((i + 1) % 3)];
			            Vector3 v1 = a.xyz - m_Vertices[t0];
			
			            Vector4D v = m_EdgeTangents[triangle * 3 + i];
			            float d = Vector3.Dot(v.xyz, v1);
			            // The neighbor is entered at the point on the shared edge nearest a. A
			            // projection before the edge start uses the start vertex, one past the
			            // length uses the end vertex, and anything else uses the foot point.
			            if (d < 0)
			            {
				            Vector4D temp = new Vector4D(m_Vertices[t0], m_Edges[triangle * 3 + i]);
				            sort.Add(-b - v1.sqrMagnitude, new KeyValuePair<Vector4D, Vector4D>(temp, a));
			            }
			            else if (d > v.w)
			            {
				            int t1 = m_Triangles[triangle * 3 + ((i + 2) % 3)];
				            Vector4D temp = new Vector4D(m_Vertices[t1], m_Edges[triangle * 3 + i]);
				            sort.Add(-b - (temp.xyz - a.xyz).sqrMagnitude, new KeyValuePair<Vector4D, Vector4D>(temp, a));
			            }
			            else
			            {
				            Vector4D temp = new Vector4D(m_Vertices[t0] + v.xyz * d, m_Edges[triangle * 3 + i]);
				            sort.Add(-b - (temp.xyz - a.xyz).sqrMagnitude, new KeyValuePair<Vector4D, Vector4D>(temp, a));
			            }
		            }
	            }
            }

            if(!dictionary.TryGetValue(to_triangle, out vector))
            {
                return Vector3.zero;
            }

            // Walks predecessors back toward the start and tries Straight to each waypoint, so the
            // farthest waypoint with a straight run gives the direction. A missing link returns
            // zero.
            while (vector.xyz != from_position)
            {
                a = vector;
                if (!dictionary.TryGetValue((int)a.w, out vector))
                {
                    return Vector3.zero;
                }

                v0 = Straight(from_triangle, from_position, (int)a.w, a.xyz);
                if (v0 != Vector3.zero)
                {
                    return v0;
                }
            }

            // Falls back to heading for the last waypoint, or for to_position when that waypoint
            // is the start. The double cross removes the component along from_triangle's normal.
            if (a.xyz == from_position) a.xyz = to_position;
            v0 = Vector3.Cross(m_FaceNormals[from_triangle], a.xyz - from_position);
            v0 = Vector3.Cross(v0, m_FaceNormals[from_triangle]);
            v0.Normalize();
            return v0;
        }

        /// <summary>
        /// Checks whether the line from from_position to to_position crosses a chain of neighbors.
        /// It works backward from to_triangle, each step moving to_position to the crossed edge and
        /// stepping into the neighbor, which hash then marks. Returns the unit direction to the
        /// crossing on from_triangle's edge, or zero at a boundary edge or when the chain never
        /// reaches from_triangle.
        /// </summary>
        public Vector3 Straight(int from_triangle, Vector3 from_position, int to_triangle, Vector3 to_position)
        {
	        Vector3 v0 = to_position - from_position;
	        if (from_triangle == to_triangle)
	        {
		        v0.Normalize();
		        return v0;
	        }
	
	        HashSet<int> hash = new HashSet<int>();
	        hash.Add(to_triangle);
	        Vector3 v1 = Vector3.Cross(v0, m_FaceNormals[to_triangle]);
	        v1.Normalize();
	        
	        List<int> targets = new List<int>();
	        targets.Add(to_triangle * 3 + 0);
	        targets.Add(to_triangle * 3 + 1);
	        targets.Add(to_triangle * 3 + 2);
	        
	        while (targets.Count > 0 && from_triangle != to_triangle)
	        {
		        int target = targets[targets.Count - 1];
		        targets.RemoveAt(targets.Count - 1);
		        int t1 = m_Triangles[target / 3 * 3 + ((target + 1) % 3)];
		        int t2 = m_Triangles[target / 3 * 3 + ((target + 2) % 3)];
		        
		        // v1 stays fixed, so each triangle gets the line direction re-projected into its
		        // own plane.
		        v0 = Vector3.Cross(v1, m_FaceNormals[to_triangle]);
		        v0.Normalize();
		        
		        float d0 = Vector3.Dot(Vector3.Cross(v0, m_Vertices[t1] - to_position), m_FaceNormals[to_triangle]);
		        float d1 = Vector3.Dot(Vector3.Cross(v0, m_Vertices[t2] - to_position), m_FaceNormals[to_triangle]);
		        // Products strictly above 0 put both endpoints on one side of the line, so the
		        // edge is skipped; a zero counts as a crossing.
		        if (d0 * d1 > 0)
		        {
		        }
		        else
		        {
			        if (m_Edges[target] < 0) return Vector3.zero;
			        
			        Vector4D v2 = m_EdgeTangents[target];
			        // The crossing sits at fraction d0 / (d0 − d1) along the edge, so d0 = 1, d1 =
			        // -3 gives 0.25. When both are zero the result is NaN, which FindPath tests
			        // for.
			        to_position = m_Vertices[t1] + v2.xyz * v2.w * d0 / (d0 - d1);
			        
			        targets.Clear();
			        for (int i = 0; i < 3; i++)
			        {
				        // Nothing is queued for a visited neighbor; otherwise its linked edges are
				        // queued, except the one leading back.
				        if (!hash.Contains(m_Edges[target]) && m_Edges[m_Edges[target] * 3 + i] >= 0 && m_Edges[m_Edges[target] * 3 + i] != to_triangle)
				        {
					        targets.Add(m_Edges[target] * 3 + i);
				        }
			        }
			
			        to_triangle = m_Edges[target];
			        hash.Add(to_triangle);
		        }
	        }
	
	        if (from_triangle != to_triangle)
	        {
		        return Vector3.zero;
	        }
	
	        v0 = to_position - from_position;
	        v0.Normalize();
	        return v0;
        }

        /// <summary>
        /// Scans triangles in index order and returns the first match, not the nearest, or -1 if
        /// none match. A match lies ahead of from_position along tangent. Its corners straddle the
        /// plane containing tangent and the face normal, and the sphere of radius |tangent| around
        /// from_position.
        /// </summary>
        public int Jump(int from_triangle, Vector3 from_position, Vector3 tangent)
        {
            int result = -1;

            float t1 = 0f;
            float t2 = tangent.magnitude;
            tangent.Normalize();

            Vector3 v3 = Vector3.Cross(m_FaceNormals[from_triangle], tangent);
            v3.Normalize();
            for (int i = 0; i < m_FaceNormals.Length; i++)
            {
                if (i == from_triangle) continue;
                // Triangles whose centroid lies behind the start along tangent are skipped.
                if (Vector3.Dot(tangent, m_Centers[i] - from_position) < 0)
                {
                    continue;
                }
                int t0 = m_Triangles[i * 3 + 0];
                int t1_ = m_Triangles[i * 3 + 1];
                int t2_ = m_Triangles[i * 3 + 2];
                float d0 = Vector3.Dot(v3, m_Vertices[t0] - from_position);
                float d1 = Vector3.Dot(v3, m_Vertices[t1_] - from_position);
                float d2 = Vector3.Dot(v3, m_Vertices[t2_] - from_position);
                // Only all-strict cases reject, so a corner exactly on the plane or the sphere
                // counts as straddling. With radius 5, corner distances 3, 6 and 7 pass the sphere
                // test.
                if (d0 > 0 && d1 > 0 && d2 > 0) continue;
                if (d0 < 0 && d1 < 0 && d2 < 0) continue;
                float m0 = (m_Vertices[t0] - from_position).magnitude;
                float m1 = (m_Vertices[t1_] - from_position).magnitude;
                float m2 = (m_Vertices[t2_] - from_position).magnitude;
                if (m0 > t2 && m1 > t2 && m2 > t2) continue;
                if (m0 < t2 && m1 < t2 && m2 < t2) continue;

                return i;
            }
            return result;
        }
    }
}
