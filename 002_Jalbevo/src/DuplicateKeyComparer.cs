using System;
using System.Collections.Generic;

namespace Jalbevo
{
    /// <summary>
    /// Orders like the default comparer but never calls two keys equal, so a SortedList can hold
    /// repeated keys; a repeated key goes after the ones already there.
    /// </summary>
    public class DuplicateKeyComparer<T> : IComparer<T> where T : IComparable<T>
    {
        public int Compare(T x, T y)
        {
            int order = x.CompareTo(y);
            return order == 0 ? 1 : order;
        }
    }
}
