using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Jalbevo
{
    /// <summary>
    /// Shared helpers: the text form of protocol data, {base,f1,f2,...,}, where every field is
    /// followed by a comma and an array or nested record is one bracketed field; sorted-list search,
    /// flags, random picks and small maths.
    /// </summary>
    public static class Utility
    {
        public delegate T Parser<T>(string p);

        static System.Random g_Random = new System.Random();
        static long g_Unique = DateTime.Now.Ticks;

        /// <summary>
        /// A new number on every read, never repeated in this run.
        /// </summary>
        public static long lUnique
        {
            get { return System.Threading.Interlocked.Increment(ref g_Unique); }
        }

        /// <summary>
        /// Reads one field: the text up to the next ',' or '}', stepping past a ','.
        /// </summary>
        public static string Parse(string p, ref int offset)
        {
            int start = offset;
            while (offset < p.Length && p[offset] != ',' && p[offset] != '}') ++offset;
            string field = p.Substring(start, offset - start);
            SkipComma(p, ref offset);
            return field;
        }

        public static T Parse<T>(string p, Parser<T> parser, ref int offset)
        {
            return parser(Parse(p, ref offset));
        }

        public static T Parse<T>(string p, ref int offset) where T : ProtocolData, new()
        {
            T t = new T();
            t.Parse(p, ref offset);
            SkipComma(p, ref offset);
            return t;
        }

        public static List<T> ParseProtocols<T>(string p, ref int offset) where T : ProtocolData, new()
        {
            List<T> list = new List<T>();
            OpenBracket(p, ref offset);
            while (offset < p.Length && p[offset] != '}')
                list.Add(Parse<T>(p, ref offset));
            CloseBracket(p, ref offset);
            return list;
        }

        public static T[] ParseArray<T>(string p, Parser<T> parser, ref int offset)
        {
            List<T> list = new List<T>();
            OpenBracket(p, ref offset);
            while (offset < p.Length && p[offset] != '}')
                list.Add(Parse(p, parser, ref offset));
            CloseBracket(p, ref offset);
            return list.ToArray();
        }

        public static string[] ParseArray(string p, ref int offset)
        {
            return ParseArray<string>(p, s => s, ref offset);
        }

        /// <summary>
        /// Reads a vector written by Vector3.ToString, "(x, y, z)", and the comma after it.
        /// </summary>
        public static Vector3 ParseVector(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '(') ++offset;
            int start = offset + 1;
            while (offset < p.Length && p[offset] != ')') ++offset;
            float[] xyz = p.Substring(start, Math.Max(0, offset - start)).Split(',').Select(s => float.Parse(s)).ToArray();
            ++offset;
            SkipComma(p, ref offset);
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }

        public static void AppendProtocols<T>(StringBuilder builder, T[] protocols) where T : ProtocolData
        {
            builder.Append('{');
            foreach (T t in protocols)
            {
                t.Append(builder);
                builder.Append(',');
            }
            builder.Append('}');
        }

        public static void AppendArray<T>(StringBuilder builder, T[] array)
        {
            builder.Append('{');
            foreach (T t in array)
            {
                builder.Append(t);
                builder.Append(',');
            }
            builder.Append('}');
        }

        static void SkipComma(string p, ref int offset)
        {
            if (offset < p.Length && p[offset] == ',') ++offset;
        }

        static void OpenBracket(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
        }

        static void CloseBracket(string p, ref int offset)
        {
            ++offset;
            SkipComma(p, ref offset);
        }

        /// <summary>
        /// Index of key, or the complement of the index where it would be inserted.
        /// </summary>
        public static int BinarySearch<K, V>(SortedList<K, V> list, K key)
        {
            int lower = 0, upper = list.Count - 1;
            while (lower <= upper)
            {
                int middle = lower + (upper - lower) / 2;
                int order = list.Comparer.Compare(list.Keys[middle], key);
                if (order == 0) return middle;
                if (order < 0) lower = middle + 1;
                else upper = middle - 1;
            }
            return ~lower;
        }

        /// <summary>
        /// A copy of the record, so changing it leaves the original as it was.
        /// </summary>
        public static T Clone<T>(T data) where T : ProtocolData
        {
            return data.MemberwiseClone<T>();
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        /// <summary>
        /// Shortens v to length max when it is longer.
        /// </summary>
        public static void ClampDistance(float max, ref Vector3 v)
        {
            if (v.sqrMagnitude > max * max)
                v = v.normalized * max;
        }

        public static void WriteException(Exception e)
        {
            Debug.LogError(e.ToString());
        }

        public static void AddFlag(ref int flags, int flag)
        {
            flags |= flag;
        }

        public static void RemoveFlag(ref int flags, int flag)
        {
            flags &= ~flag;
        }

        public static bool IsFlag(long flags, long flag)
        {
            return (flags & flag) == flag;
        }

        /// <summary>
        /// 0 to max - 1.
        /// </summary>
        public static int GetRandomInt(int max)
        {
            return GetRandomInt(0, max);
        }

        /// <summary>
        /// min to max - 1.
        /// </summary>
        public static int GetRandomInt(int min, int max)
        {
            lock (g_Random) return g_Random.Next(min, max);
        }

        /// <summary>
        /// One item picked at random among those that match, or the default when none does.
        /// </summary>
        public static T GetRandomItem<T>(this IEnumerable<T> items, Func<T, bool> match = null)
        {
            T[] candidates = (match == null ? items : items.Where(match)).ToArray();
            return candidates.Length == 0 ? default(T) : candidates[GetRandomInt(candidates.Length)];
        }
    }
}
