using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalbevo
{
    /// <summary>
    /// Typed reads of a data row's attributes (a list is one attribute of comma-separated values)
    /// and the word checks on text a player types.
    /// </summary>
    public static class FuncClass
    {
        static string Text(Hashtable data, string name)
        {
            return data == null ? null : data[name] as string;
        }

        /// <summary>
        /// A missing or unreadable attribute gives Default.
        /// </summary>
        static T Get<T>(Hashtable data, string name, T Default, Func<string, T> parse)
        {
            return Read(Text(data, name), Default, parse);
        }

        static T Read<T>(string text, T Default, Func<string, T> parse)
        {
            if (string.IsNullOrEmpty(text)) return Default;
            try { return parse(text.Trim()); }
            catch (FormatException) { return Default; }
            catch (OverflowException) { return Default; }
        }

        /// <summary>
        /// The comma-separated values of an attribute; with nCount, exactly that many, the missing
        /// ones 0.
        /// </summary>
        static List<T> GetList<T>(Hashtable data, string name, int nCount, Func<string, T> parse)
        {
            string text = Text(data, name);
            string[] items = string.IsNullOrEmpty(text) ? new string[0] : text.Split(',');
            List<T> list = new List<T>();
            for (int i = 0; i < (nCount < 0 ? items.Length : nCount); ++i)
                list.Add(Read(i < items.Length ? items[i] : null, default(T), parse));
            return list;
        }

        public static int GetInt(Hashtable data, string name, int Default = 0) { return Get(data, name, Default, int.Parse); }
        public static uint GetUInt(Hashtable data, string name, uint Default = 0) { return Get(data, name, Default, uint.Parse); }
        public static long GetLong(Hashtable data, string name, long Default = 0) { return Get(data, name, Default, long.Parse); }
        public static ulong GetULong(Hashtable data, string name, ulong Default = 0) { return Get(data, name, Default, ulong.Parse); }
        public static short GetShort(Hashtable data, string name, short Default = 0) { return Get(data, name, Default, short.Parse); }
        public static ushort GetUShort(Hashtable data, string name, ushort Default = 0) { return Get(data, name, Default, ushort.Parse); }
        public static byte GetByte(Hashtable data, string name, byte Default = 0) { return Get(data, name, Default, byte.Parse); }
        public static float GetFloat(Hashtable data, string name, float Default = 0) { return Get(data, name, Default, s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(Hashtable data, string name, string Default = "") { return Text(data, name) ?? Default; }

        public static int[] GetIntToList(Hashtable data, string name, int nCount = -1) { return GetList(data, name, nCount, int.Parse).ToArray(); }
        public static uint[] GetUIntToList(Hashtable data, string name, int nCount = -1) { return GetList(data, name, nCount, uint.Parse).ToArray(); }
        public static List<long> GetLongToList(Hashtable data, string name, int nCount) { return GetList(data, name, nCount, long.Parse); }
        public static List<ulong> GetULongToList(Hashtable data, string name, int nCount) { return GetList(data, name, nCount, ulong.Parse); }
        public static List<short> GetShortToList(Hashtable data, string name, int nCount) { return GetList(data, name, nCount, short.Parse); }
        public static List<ushort> GetUShortToList(Hashtable data, string name, int nCount) { return GetList(data, name, nCount, ushort.Parse); }
        public static List<float> GetFloatToList(Hashtable data, string name, int nCount) { return GetList(data, name, nCount, s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)); }
        public static List<byte> GetByteToList(Hashtable data, string name, int nCount) { return GetList(data, name, nCount, byte.Parse); }
        public static List<string> GetStringToList(Hashtable data, string name, int nCount) { return GetList(data, name, nCount, s => s); }
        public static string[] GetStringToList(Hashtable data, string name) { return GetList(data, name, -1, s => s).ToArray(); }

        /// <summary>
        /// A line break.
        /// </summary>
        public static bool IsWrapWord(string text)
        {
            return text.IndexOfAny(new[] { '\n', '\r' }) >= 0;
        }

        /// <summary>
        /// A control character, or one that the text form of protocol data uses as a separator.
        /// </summary>
        public static bool IsSpecialWord(string text)
        {
            return text.Any(c => char.IsControl(c) || c == '{' || c == '}' || c == ',');
        }

        /// <summary>
        /// A character outside the basic plane (most emoji) or in the symbol and dingbat blocks.
        /// </summary>
        public static bool IsEmoji(string text)
        {
            return text.Any(c => char.IsSurrogate(c) || (c >= '\u2600' && c <= '\u27BF'));
        }

        /// <summary>
        /// Holds a word of the filter table, in any case.
        /// </summary>
        public static bool IsFilterWord(string text)
        {
            return XmlData<_FILTERDATA_>.All.Any(row => row.pString != string.Empty &&
                text.IndexOf(row.pString, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Is a word of the reserved table, in any case.
        /// </summary>
        public static bool IsReservedWord(string text)
        {
            return XmlData<_RESERVEDDATA_>.All.Any(row => string.Equals(row.pString, text, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Holds a character other than an English letter or a digit.
        /// </summary>
        public static bool NotEngOrNum(string text)
        {
            return text.Any(c => !((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')));
        }
    }
}
