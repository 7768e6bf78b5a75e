/*
 * Defines immutable, comparable tuples of two, three and four items, and a Vector4D that pairs a
 * Unity Vector3 with a float. Tuple equality is decided by the == operator, and Equals forwards to
 * it. CompareTo orders by the first item and looks at later items only on ties. GetHashCode mixes
 * each item's hash, using 0 for null, so equal tuples hash alike as long as the items keep Equals
 * and GetHashCode consistent. Vector4D can also be built from two points, holding the unit
 * direction in xyz and the distance in w.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace Jalbevo
{
    #region 通用Tuple

    /// <summary>
    /// Items must implement IComparable so CompareTo can order tuples. The fields are set only in
    /// the constructor, so a tuple is never reassigned after it is built.
    /// </summary>
    public sealed class Tuple<T1, T2> : IComparable<Tuple<T1, T2>> where T1 : IComparable where T2 : IComparable
    {
        private readonly T1 item1;
        private readonly T2 item2;

        public Tuple(T1 item1, T2 item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        public T1 Item1 { get { return item1; } }
        public T2 Item2 { get { return item2; } }

        public override string ToString()
        {
            return string.Format("Tuple({0}, {1})", Item1, Item2);
        }

        public override int GetHashCode()
        {
            // Example: items hashing to 1 and 2 give (17*23+1)*23+2 = 392*23+2 = 9018. Overflow
            // wraps in the default unchecked context.
            int hash = 17;
            hash = hash * 23 + (item1 == null ? 0 : item1.GetHashCode());
            hash = hash * 23 + (item2 == null ? 0 : item2.GetHashCode());
            return hash;
        }

        public override bool Equals(object o)
        {
            // Null, or any object that is not a Tuple<T1, T2> with the same type arguments,
            // returns false before the cast.
            if (!(o is Tuple<T1, T2>))
                return false;

            var t = (Tuple<T1, T2>)o;
            return this == t;
        }

        public bool Equals(Tuple<T1, T2> other)
        {
            return this == other;
        }

        public static bool operator ==(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            // Two null references are equal, and a null compared with a non-null is not.
            if (ReferenceEquals(a, null))
                return (ReferenceEquals(b, null));
            if (ReferenceEquals(b, null))
                return (false);

            // A null item on the left matches only a null item on the right. A non-null left item
            // is compared with its own Equals, which receives the right item even when that item
            // is null.
            if (a.item1 == null && b.item1 != null)
                return (false);
            if (a.item2 == null && b.item2 != null)
                return (false);

            return (a.item1 == null || a.item1.Equals(b.item1)) && (a.item2 == null || a.item2.Equals(b.item2));
        }

        public static bool operator !=(Tuple<T1, T2> a, Tuple<T1, T2> b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Orders by Item1 and uses Item2 only to break ties, so (1, 9) sorts before (2, 0). A null
        /// argument or a null item1 throws NullReferenceException, because CompareTo is called on
        /// them directly.
        /// </summary>
        public int CompareTo(Tuple<T1, T2> tuple)
        {
            int result;
            result = item1.CompareTo(tuple.item1);
            if (result != 0)
                return (result);
            return (item2.CompareTo(tuple.item2));
        }
    }

    /// <summary>
    /// Follows the same rules as the two-item tuple, with a third item compared last.
    /// </summary>
    public sealed class Tuple<T1, T2, T3> : IComparable<Tuple<T1, T2, T3>> where T1 : IComparable where T2 : IComparable where T3 : IComparable
    {
        private readonly T1 item1;
        private readonly T2 item2;
        private readonly T3 item3;

        public Tuple(T1 item1, T2 item2, T3 item3)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;

        }

        public T1 Item1 { get { return item1; } }
        public T2 Item2 { get { return item2; } }
        public T3 Item3 { get { return item3; } }

        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + (item1 == null ? 0 : item1.GetHashCode());
            hash = hash * 23 + (item2 == null ? 0 : item2.GetHashCode());
            hash = hash * 23 + (item3 == null ? 0 : item3.GetHashCode());
            return hash;
        }
        public override bool Equals(object o)
        {
            if (!(o is Tuple<T1, T2, T3>))
                return false;

            var t = (Tuple<T1, T2, T3>)o;
            return this == t;
        }

        /// <summary>
        /// Checks the items in order and returns false as soon as a left item is null while the
        /// matching right item is not.
        /// </summary>
        public static bool operator ==(Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {
            if (ReferenceEquals(a, null))
                return (ReferenceEquals(b, null));

            if (a.item1 == null && b.item1 != null)
                return (false);
            if (a.item2 == null && b.item2 != null)
                return (false);
            if (a.item3 == null && b.item3 != null)
                return (false);

            return (a.item1 == null || a.item1.Equals(b.item1)) && (a.item2 == null || a.item2.Equals(b.item2)) && (a.item3 == null || a.item3.Equals(b.item3));
        }

        public static bool operator !=(Tuple<T1, T2, T3> a, Tuple<T1, T2, T3> b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Returns the first non-zero item comparison. For example, (1, 2, 3) against (1, 2, 5)
        /// reaches Item3 and returns a negative value.
        /// </summary>
        public int CompareTo(Tuple<T1, T2, T3> tuple)
        {
            int result;

            result = item1.CompareTo(tuple.item1);
            if (result != 0)
                return (result);
            result = item2.CompareTo(tuple.item2);
            if (result != 0)
                return (result);
            return (item3.CompareTo(tuple.item3));
        }
    }

    public sealed class Tuple<T1, T2, T3, T4> : IComparable<Tuple<T1, T2, T3, T4>> where T1 : IComparable where T2 : IComparable where T3 : IComparable where T4 : IComparable
    {
        private readonly T1 item1;
        private readonly T2 item2;
        private readonly T3 item3;
        private readonly T4 item4;

        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        public T1 Item1 { get { return item1; } }
        public T2 Item2 { get { return item2; } }
        public T3 Item3 { get { return item3; } }
        public T4 Item4 { get { return item4; } }

        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + (item1 == null ? 0 : item1.GetHashCode());
            hash = hash * 23 + (item2 == null ? 0 : item2.GetHashCode());
            hash = hash * 23 + (item3 == null ? 0 : item3.GetHashCode());
            hash = hash * 23 + (item4 == null ? 0 : item4.GetHashCode());
            return hash;
        }
        public override bool Equals(object o)
        {
             // Matches only an exact Tuple<T1, T2, T3, T4>. Because the class is sealed, this
             // accepts the same objects as the is checks in the smaller tuples.
             if (o == null || o.GetType() != typeof(Tuple<T1, T2, T3, T4>))
                 return false;

            var t = (Tuple<T1, T2, T3, T4>)o;
            return this == t;
        }

        public static bool operator ==(Tuple<T1, T2, T3, T4> a, Tuple<T1, T2, T3, T4> b)
        {
            if (ReferenceEquals(a, null))
                return (ReferenceEquals(b, null));

            if (a.item1 == null && b.item1 != null)
                return (false);
            if (a.item2 == null && b.item2 != null)
                return (false);
            if (a.item3 == null && b.item3 != null)
                return (false);
            if (a.item4 == null && b.item4 != null)
                return (false);

            return (a.item1 == null || a.item1.Equals(b.item1)) && (a.item2 == null || a.item2.Equals(b.item2)) && (a.item3 == null || a.item3.Equals(b.item3)) && (a.item4 == null || a.item4.Equals(b.item4));
        }

        public static bool operator !=(Tuple<T1, T2, T3, T4> a, Tuple<T1, T2, T3, T4> b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Gives a lexicographic order over all four items, each consulted only when every earlier
        /// item compared equal.
        /// </summary>
        public int CompareTo(Tuple<T1, T2, T3, T4> tuple)
        {
            int result;

            result = item1.CompareTo(tuple.item1);
            if (result != 0)
                return (result);
            result = item2.CompareTo(tuple.item2);
            if (result != 0)
                return (result);
            result = item3.CompareTo(tuple.item3);
            if (result != 0)
                return (result);
            return (item4.CompareTo(tuple.item4));
        }
    }

    #endregion

    /// <summary>
    /// A plain value type: x, y and z forward to the xyz vector, and w is stored beside it.
    /// </summary>
    public struct Vector4D
    {
        public Vector3 xyz;
        public float w;

        public Vector4D(float _x, float _y, float _z, float _w)
        {
            xyz.x = _x;
            xyz.y = _y;
            xyz.z = _z;
            w = _w;
        }

        public Vector4D(Vector3 p, float _w)
        {
            xyz = p;
            w = _w;
        }

        /// <summary>
        /// Builds a ray from a to b. w becomes the distance |b - a| and xyz the unit direction. For
        /// a = (0,0,0) and b = (3,4,0), w = 5 and xyz = (0.6, 0.8, 0). When a equals b the
        /// magnitude is 0 and 0/0 gives NaN components.
        /// </summary>
        public Vector4D(Vector3 a, Vector3 b)
        {
            xyz = b - a;
            w = xyz.magnitude;
            xyz /= xyz.magnitude;
        }

        /// <summary>
        /// These accessors read and write through to xyz. Because Vector4D is a struct, setting
        /// them on a copy leaves the original unchanged.
        /// </summary>
        public float x { get { return xyz.x; } set { xyz.x = value; } }
        public float y { get { return xyz.y; } set { xyz.y = value; } }
        public float z { get { return xyz.z; } set { xyz.z = value; } }
    }
}
