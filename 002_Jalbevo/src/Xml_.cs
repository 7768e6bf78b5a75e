/*
 * Loads game tables from XML into sorted in-memory stores and offers typed lookups over them. Each
 * record class inherits a generic base whose static fields are separate for every closed type, so
 * each table has its own dictionary, current-attribute map and last key. Reading walks every
 * non-root element and copies its attributes into a shared hashtable. It then computes the key and
 * constructs the record, whose field initializers pull their values out of that hashtable through
 * the static getters. ReadXmlData drives a full load, asking a caller-supplied function for one
 * reader per table name in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Linq;
using UnityEngine;
using Jalbevo.EnumDic;
using Stores;

namespace Jalbevo
{
    /// <summary>
    /// 讀檔
    /// </summary>
    public class XmlData
    {
        /// <summary>
        /// 取得Resource物件的委託
        /// </summary>
        public static Func<string, XmlTextReader> GetXmlTextReader;
        /// <summary>
        /// Loads each table in turn; func maps a table name such as "skill" to a reader, and each
        /// Reader call closes that reader when it finishes. An exception from any table stops the
        /// sequence, so tables later in the list keep whatever they held before.
        /// </summary>
        public static void ReadXmlData(Func<string, XmlTextReader> func)
        {
            // Announcements, quests and achievements are cleared up front; every per-table Reader
            // also clears its own store first, so calling this again replaces data rather than
            // appending.
            XmlData<uint, _ANNOUNCEMENT_>.ClearData();
            _QUEST_.ClearData();
            _ACHIEVE_.ClearData();

            // Tables load in this order, so a record that looked up another table while being
            // built would see only the tables already read.
            XmlData<_STRINGDATA_>.Reader(func("string"));
            XmlData<_VALUE_>.Reader(func("value"));
            XmlData<_STAGE_>.Reader(func("stage"));
            XmlData<_SKILL_>.Reader(func("skill"));
            // Effects go through their own Reader so that keys come from row order; see
            // _EFFECT_.KeyFunc.
            _EFFECT_.Reader(func("effect"));
            XmlData<_ANNOUNCEMENT_>.Reader(func("announcement"));
            XmlData<_RESERVEDDATA_>.Reader(func("reserved"));
            XmlData<_FILTERDATA_>.Reader(func("filter"));
            XmlData<_CHARACTER_>.Reader(func("character"));
            XmlData<_AI_>.Reader(func("ai"));
            XmlData<_COUNTRY_>.Reader(func("country"));
            XmlData<_Tip_>.Reader(func("tip"));
            XmlData<_QUEST_ACTIVE_>.Reader(func("quest_active"));
            _QUEST_.Reader(func("quest"));
            _ACHIEVE_.Reader(func("achieve"));
            XmlData<_STORE_>.Reader(func("store"));
            XmlData<_RANK_>.Reader(func("rank"));
            _TUTORIAL_.Reader(func("tutorial"));
        }
    }

    /// <summary>
    /// 用uint當KEY的字典
    /// </summary>
    public class XmlData<T> : XmlData<uint, T> where T : XmlData<T>, new()
    {
        /// <summary>
        /// KEY值
        /// </summary>
        public uint id = KeyFunc();

        /// <summary>
        /// 取得KEY值
        /// </summary>
        public static uint KeyFunc()
        {
            // Reads the "id" attribute of the element being parsed; it is meaningful only while
            // Reader is processing an element, because m_Data holds that element's attributes.
            return FuncClass.GetUInt(m_Data, "id");
        }

        /// <summary>
        /// 讀檔
        /// </summary>
        /// <param name="reader">取得檔案的物件</param>
        public static void Reader(XmlTextReader reader)
        {
            // Plugs the uint key and the zero-skipping Read step into the generic reader.
            Reader(reader, KeyFunc, Read);
        }

        /// <summary>
        /// 讀取屬性後執行
        /// </summary>
        protected static void Read()
        {
            // Runs right after m_Data and m_Key are set, so new T() runs T's field initializers
            // against the current element's attributes. Elements whose key is 0 are not stored.
            // SortedList.Add throws on a key already present, so two elements with the same id
            // abort the load, after the reader is closed.
            if (m_Key != 0) m_Datas.Add(m_Key, new T());
        }
    }

    /// <summary>
    /// 字典
    /// </summary>
    /// <typeparam name="K">KEY型別</typeparam>
    /// <typeparam name="T">T型別</typeparam>
    public class XmlData<K,T> : XmlData where K : IComparable<K> where T : XmlData<K, T>, new()
    {
        /// <summary>
        /// 屬性
        /// </summary>
        protected static Hashtable m_Data = null;
        /// <summary>
        /// 資料庫
        /// </summary>
        protected static SortedList<K, T> m_Datas = new SortedList<K, T>();
        /// <summary>
        /// KEY值
        /// </summary>
        protected static K m_Key;

        /// <summary>
        /// 取得資料
        /// </summary>
        /// <param name="k">KEY值</param>
        public static T GetData(K k)
        {
            // Returns null when k is absent, because TryGetValue leaves t at its default.
            T t = null;
            m_Datas.TryGetValue(k, out t);
            return t;
        }

        public static T ElementAt(int index)
        {
            // Indexes by position in ascending key order; an index at or past Count yields null.
            if (index < m_Datas.Count)
            {
                return m_Datas.Values[index];
            }

            return null;
        }

        /// <summary>
        /// 清除資料
        /// </summary>
        public static void ClearData()
        {
            // Only the records are dropped; m_Data and m_Key keep their last values.
            m_Datas.Clear();
        }

        /// <summary>
        /// 讀檔
        /// </summary>
        /// <param name="reader">取得檔案的物件</param>
        /// <param name="func">取得KEY值的委派</param>
        /// <param name="Read">讀取屬性後執行的的委派</param>
        public static void Reader(XmlTextReader reader,Func<K> func, Action Read)
        {
            // Starts from an empty store, so reloading a table replaces it.
            ClearData();

            try
            {
                while (reader.Read())
                {
                    // 這裡增加XML節點類型是否等於元素
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // The wrapper element is skipped; every other element, at any depth,
                        // becomes one record.
                        if (reader.LocalName == "root")
                        {
                            continue;
                        }

                        // A fresh hashtable per element, so a record never sees a previous
                        // element's attributes.
                        Hashtable data = new Hashtable();

                        while (reader.MoveToNextAttribute())
                        {
                            // While the reader sits on an attribute, Name is that attribute's
                            // name, so each value is stored as a string under its own name.
                            data[reader.Name] = reader.GetAttribute(reader.Name);
                        }

                        // Order matters: m_Data must be in place before func reads the key and
                        // before Read constructs the record, and m_Key must be set before Read
                        // uses it.
                        m_Data = data;
                        m_Key = func();
                        Read();
                    }
                }
            }
            finally
            {
                // The reader is closed whether parsing succeeds or throws.
                reader.Close();
            }
        }

        /// <summary>
        /// 所有資料
        /// </summary>
        public static IEnumerable<T> All
        {
            get
            {
                // Yields lazily by index, so the sequence reflects the store at enumeration time,
                // in ascending key order.
                for (int i = 0; i < m_Datas.Count; ++i)
                {
                    yield return m_Datas.Values[i];
                }
            }
        }

        /// <summary>
        /// 傳回範圍資料
        /// </summary>
        /// <param name="lower">範圍開始的KEY值</param>
        /// <param name="upper">範圍結束的KEY值</param>
        public static IEnumerable<T> Range(K lower,K upper)
        {
            int index = Utility.BinarySearch(m_Datas, lower);
            if (index < 0)
            {
                // A negative search result is complemented into a start position, so a lower bound
                // that is not itself a key starts at a larger key. Example: with keys 3072, 3073
                // and 5120, if the search for 4000 returns ~2, the complement 2 points at 5120.
                index = ~index;
            }
            // Stops at the first key above upper, so both bounds are inclusive; Range(4000, 6000)
            // over those keys yields only 5120.
            while (index < m_Datas.Count && m_Datas.Keys[index].CompareTo(upper) <= 0)
            {
                yield return m_Datas.Values[index];
                ++index;
            }
        }

        public static int Count
        {
            get { return m_Datas.Count; }
        }

        public static int BinarySearch(K key)
        {
            // Exposes the same search that Range uses, over this table's keys.
            return Utility.BinarySearch(m_Datas, key);
        }

        /// <summary>
        /// 傳回第一個符合函式條件的資料
        /// </summary>
        public static T First(Func<T, bool> func)
        {
            // Linear scan in key order; returns the first match, or null when nothing matches or
            // the store is empty.
            for (int i = 0; i < m_Datas.Count; ++i)
            {
                T t = m_Datas.Values[i];
                if (func(t))
                {
                    return t;
                }
            }
            return null;
        }

        public static int GetInt(string name)
        {
            // All typed getters read m_Data, the attributes of the element being parsed. They give
            // per-record values only when called from a record's field initializers or constructor
            // during Reader; afterwards they see the last element read.
            return GetInt(name, 0);
        }

        public static int GetInt(string name, int Default)
        {
            return FuncClass.GetInt(m_Data, name, Default);
        }

        public static int[] GetIntToList(string name, int nCount) 
        {
            return FuncClass.GetIntToList(m_Data, name, nCount);
        }

        public static int[] GetIntToList(string name)
        {
            return FuncClass.GetIntToList(m_Data, name);
        }

        public static uint GetUInt(string name)
        {
            // Passes 0 as the default, as the other one-argument getters pass 0 or string.Empty.
            return GetUInt(name, 0u);
        }

        public static uint GetUInt(string name, uint Default)
        {
            return FuncClass.GetUInt(m_Data, name, Default);
        }

        public static uint[] GetUIntToList(string name, int nCount)
        {
            return FuncClass.GetUIntToList(m_Data, name, nCount);
        }

        public static uint[] GetUIntToList(string name)
        {
            return FuncClass.GetUIntToList(m_Data, name);
        }


        public static long GetLong(string name)
        {
            return GetLong(name,0);
        }

        public static long GetLong(string name, long Default)
        {
            return FuncClass.GetLong(m_Data, name, Default);
        }

        public static List<long> GetLongToList(string name, int nCount)
        {
            return FuncClass.GetLongToList(m_Data, name, nCount);
        }

        public static ulong GetULong(string name)
        {
            return GetULong(name, 0);
        }

        public static ulong GetULong(string name, ulong Default)
        {
            return FuncClass.GetULong(m_Data, name, Default);
        }
        public static List<ulong> GetULongToList(string name, int nCount)
        {
            return FuncClass.GetULongToList(m_Data, name, nCount);
        }

        public static short GetShort(string name)
        {
            return GetShort(name, 0);
        }

        public static short GetShort(string name, short Default)
        {
            return FuncClass.GetShort(m_Data, name, Default);
        }

        public static List<short> GetShortToList(string name, int nCount)
        {
            return FuncClass.GetShortToList(m_Data, name, nCount);
        }

        public static ushort GetUShort(string name)
        {
            return GetUShort(name, 0);
        }

        public static ushort GetUShort(string name, ushort Default)
        {
            return FuncClass.GetUShort(m_Data, name, Default);
        }

        public static List<ushort> GetUShortToList(string name, int nCount)
        {
            return FuncClass.GetUShortToList(m_Data, name, nCount);
        }

        public static string GetString(string name)
        {
            return GetString(name, string.Empty);
        }

        public static string GetString(string name, string Default)
        {
            return FuncClass.GetString(m_Data, name, Default);
        }

        public static MultiString GetMultiString(string name)
        {
            // Collects one text per language from suffixed attributes: for name "title", the
            // attributes title_cht, title_chs, title_eng, title_jap, title_tha and title_ind map
            // to traditional Chinese, simplified Chinese, English, Japanese, Thai and Indonesian.
            // A language whose attribute is missing is not added, so the result can hold no
            // entries.
            MultiString multistring = new MultiString();

            // ContainsKey tests only that the attribute exists, so an attribute with an empty
            // value is still added.
            if (m_Data.ContainsKey(name + "_cht"))
            { multistring.Add(SystemLanguage.ChineseTraditional, GetString(name + "_cht")); }

            if (m_Data.ContainsKey(name + "_chs"))
            { multistring.Add(SystemLanguage.ChineseSimplified, GetString(name + "_chs")); }

            if (m_Data.ContainsKey(name + "_eng"))
            { multistring.Add(SystemLanguage.English, GetString(name + "_eng")); }

            if (m_Data.ContainsKey(name + "_jap"))
            { multistring.Add(SystemLanguage.Japanese, GetString(name + "_jap")); }

            if (m_Data.ContainsKey(name + "_tha"))
            { multistring.Add(SystemLanguage.Thai, GetString(name + "_tha")); }

            if (m_Data.ContainsKey(name + "_ind"))
            { multistring.Add(SystemLanguage.Indonesian, GetString(name + "_ind")); }

            return multistring;
        }

        public static List<string> GetStringToList(string name, int nCount)
        {
            return FuncClass.GetStringToList(m_Data, name, nCount);
        }

        public static string[] GetStringToList(string name)
        {
            return FuncClass.GetStringToList(m_Data, name);
        }

        public static float GetFloat(string name)
        {
            return GetFloat(name, 0);
        }

        public static float GetFloat(string name, float Default)
        {
            return FuncClass.GetFloat(m_Data, name, Default);
        }
   
        public static List<float> GetFloatToList(string name, int nCount)
        {
            return FuncClass.GetFloatToList(m_Data, name, nCount);
        }

        public static byte GetByte(string name)
        {
            return GetByte(name, 0);
        }

        public static byte GetByte(string name, byte Default)
        {
            return FuncClass.GetByte(m_Data, name, Default);
        }
       
        public static List<byte> GetByteToList(string name, int nCount)
        {
            return FuncClass.GetByteToList(m_Data, name, nCount);
        }

    }

    /// <summary>
    /// Version table keyed by a string id instead of a uint, each record carrying an Android
    /// version number; ReadXmlData does not load this table.
    /// </summary>
    public class _VERSION_ : XmlData<string, _VERSION_>,IComparable<_VERSION_>
    {
        /// <summary>
        /// Read from the current element while the record is built, so it matches the dictionary
        /// key.
        /// </summary>
        public readonly string id = KeyFunc();
        public int nVer { get; private set; }

        public _VERSION_()
        {
            // Reads android_version through the inherited getter, which defaults to 0.
            nVer = GetInt("android_version");
        }

        public static string KeyFunc()
        {
            return GetString("id");
        }

        public static void Reader(XmlTextReader reader)
        {
            Reader(reader, KeyFunc, Read);
        }

        protected static void Read()
        {
            // Unlike XmlData<T>.Read, there is no key filter here; a duplicate id still makes Add
            // throw.
            m_Datas.Add(m_Key, new _VERSION_());
        }

        public static int GetVer(string pID)
        {
            // Falls back to 0 when the id is not in the table.
            int ver = 0;
            _VERSION_ data = GetData(pID);
            if (data != null)
            {
                ver = data.nVer;
            }
            return ver;
        }
        public int CompareTo(_VERSION_ ver)
        {
            // Orders versions by their string id, not by nVer.
            return id.CompareTo(ver.id);
        }
    }

    /// <summary>
    /// Connection entry built from the attributes top, name, ip, port and state; ToString shows the
    /// name.
    /// </summary>
    public class _CONNECTION_ : XmlData<_CONNECTION_>
    {
        public enum STATE
        {
            NORMAL = 0,
            GOOD = 1,
            FULL = 2,
        }

        /// <summary>
        /// True only when top is exactly 1.
        /// </summary>
        public readonly bool bTop = GetInt("top") == 1;
        public readonly string pName = GetString("name");
        public readonly string pIP = GetString("ip");
        public readonly int nPort = GetInt("port");
        /// <summary>
        /// The raw int is cast, so a value outside 0 to 2 becomes an unnamed STATE.
        /// </summary>
        public readonly STATE eState = (STATE)GetInt("state");
        public override string ToString()
        {
            return pName;
        }

    }

    /// <summary>
    /// Host, user, password and database name for a main and a log database, one record per id.
    /// </summary>
    public class _DATABASE_ : XmlData<_DATABASE_>
    {
        public readonly string DbHost = GetString("DbHost");
        public readonly string DbUser = GetString("DbUser");
        public readonly string DbPasswd = GetString("DbPasswd");
        public readonly string DbName = GetString("DbName");
        public readonly string logDbHost = GetString("logDbHost");
        public readonly string logDbUser = GetString("logDbUser");
        public readonly string logDbPasswd = GetString("logDbPasswd");
        public readonly string logDbName = GetString("logDbName");
    }

    /// <summary>
    /// Announcement with a plain date string and a localized title and content built by
    /// GetMultiString.
    /// </summary>
    public class _ANNOUNCEMENT_ : XmlData<_ANNOUNCEMENT_>
    {
        public readonly string Date = GetString("date");
        public readonly MultiString Title = GetMultiString("title");
        public readonly MultiString Content = GetMultiString("content");
    }

    public class _SKILL_ : XmlData<_SKILL_>
    {
        public enum CastType
        {
            None = 0,
            Bullet,
            Hammer,
            Bomb,
            Summon,
            Sprinkle,
            Jump,
            Cannon,
            Paradrop,
            Num,
        }

        public enum HitType
        {
            None = 0,
            Hurt,
            Swamp,
            Confuse,
            Blind,
            Dizzy,
            Highlight,
            Air,
            Transparent,
            Revive,
            Cure,
            Fire,
            Leaf,
            Num,
        }

        /// <summary>
        /// Localized name from name_cht, name_eng and the other suffixed attributes.
        /// </summary>
        public readonly MultiString name = GetMultiString("name");
        public readonly string icon = GetString("icon");
        public readonly string item_icon = GetString("item_icon");
        public readonly int cooldown = GetInt("cooldown");
        public readonly uint[] effects = GetUIntToList("effects");
        /// <summary>
        /// Any nonzero byte enables it.
        /// </summary>
        public readonly bool dizzy_enable = GetByte("dizzy_enable") != 0;
        public readonly int[] hit_time = GetIntToList("hit_time");
        /// <summary>
        /// A byte cast to the enum; numbers without a member stay as raw values, as for hit_type.
        /// </summary>
        public readonly CastType cast_type = (CastType)GetByte("cast_type");
        /// <summary>
        /// cast_param asks FuncClass for 5 entries and hit_param for 2.
        /// </summary>
        public readonly int[] cast_param = GetIntToList("cast_param",5);
        public readonly HitType hit_type = (HitType)GetByte("hit_type");
        public readonly int[] hit_param = GetIntToList("hit_param", 2);
        public readonly MultiString comment = GetMultiString("comment");
    }

    /// <summary>
    /// Effect rows, stored under composite keys so that the rows sharing an id form one block of
    /// 1024 consecutive keys.
    /// </summary>
    public class _EFFECT_ : XmlData<_EFFECT_>
    {
        public enum State
        {
            /// <summary>
            /// Numbering starts at 1, so a state attribute of 0 casts to no named member.
            /// </summary>
            Release = 1,
            Cast,
            Hit,
            Orbit,
            Warn,
            Explode
        }

        /// <summary>
        /// 由前一個筆數的索引加一或1024的倍數作為索引
        /// </summary>
        public new static uint KeyFunc()
        {
            // A missing or zero id yields key 0, which the inherited Read step skips.
            if (GetUInt("id") == 0)
            {
                return 0;
            }
            // m_Key still holds the previous row's key, so a row whose id matches that key's block
            // continues it, and any other id opens a new block at id * 1024. Example: ids 3, 3, 3,
            // 5 give 3072, 3073, 3074, 5120. Rows sharing an id must be adjacent; 3, 5, 3 would
            // reuse 3072 and Add would throw. The inherited field id comes from
            // XmlData<T>.KeyFunc, so it holds the raw id, not this key.
            return (m_Key / 1024 == GetUInt("id")) ? (m_Key + 1) : (GetUInt("id") * 1024);
        }

        public State state = (State)GetByte("state");
        public int delay = GetInt("delay");
        public string obj = GetString("object");

        public new static void Reader(XmlTextReader reader)
        {
            // Passes this KeyFunc; the Read it passes is the inherited one, which stores new
            // _EFFECT_() unless the key is 0.
            XmlData<uint, _EFFECT_>.Reader(reader, KeyFunc, Read);
        }

        /// <summary>
        /// 傳回某一技能的所有效果
        /// </summary>
        public static IEnumerable<_EFFECT_> Range(uint id)
        {
            // The block for id covers keys id*1024 to id*1024+1023 inclusive; for id 3 that is
            // 3072 to 4095.
            foreach (_EFFECT_ data in XmlData<uint, _EFFECT_>.Range(
                                                      (uint)(id * 1024),
                                                      (uint)(id * 1024 + 1023)))
            {
                yield return data;
            }
        }
    }

    /// <summary>
    /// 載入關卡、模式與資料
    /// </summary>
    public class _STAGE_ : XmlData<_STAGE_>
    {
        /// <summary>
        /// Localized stage name; the other fields each map one attribute, with list fields coming
        /// from the list getters.
        /// </summary>
        public readonly MultiString name = GetMultiString("name");
        public readonly string icon = GetString("icon");
        public string m_Scene = GetString("scene");
        public uint m_Terrain = GetUInt("terrain");
        public string m_Music = GetString("music");
        public string m_RushMusic = GetString("rush_music");
        /// <summary>
        /// A byte cast to the battle mode enum declared on B2C_CreateBattle.
        /// </summary>
        public B2C_CreateBattle.Mode m_Mode = (B2C_CreateBattle.Mode)GetByte("mode");
        public int[] m_Param = GetIntToList("param");
        public int m_Ticket = GetInt("ticket");
        public int m_Class = GetInt("class");
        public uint m_Comment = GetUInt("comment");
        public readonly uint[] photo_player = GetUIntToList("photo_player");
        public readonly uint[] photo_boss = GetUIntToList("photo_boss");

        // 單機模式使用的資料
        public uint m_Rule = GetUInt("rule");
        public uint[] m_Bosses = GetUIntToList("bosses");
        public uint[] m_Monsters = GetUIntToList("monsters");
        public int m_SinglePlayerCount = GetInt("single_player_count");
        public int m_SingleLoop = GetInt("single_loop");
        public int[] m_SingleGenerate = GetIntToList("single_generate");
        public int m_NormalMatterInterval = GetInt("normal_matter_interval");
        public int m_RushMatterInterval = GetInt("rush_matter_interval");
        public int m_MatterIntervalRange = GetInt("matter_interval_range");
        public int m_TeleportInterval0 = GetInt("teleport_interval0");
        public int m_TeleportInterval1 = GetInt("teleport_interval1");
        public int m_TeleportInterval2 = GetInt("teleport_interval2");
        public int m_TeleportIntervalRange = GetInt("teleport_interval_range");
        public int m_RandMatter = GetInt("rand_matter");
        public int m_RushMatter = GetInt("rush_matter");
        /// <summary>
        /// Requested with a count of 5, as skill cast_param is.
        /// </summary>
        public int[] m_MatterProbs = GetIntToList("matter_prob", 5);
        public int[] m_Grass = GetIntToList("grass");
        public int[] m_Swamp = GetIntToList("swamp");
        public int[] m_FixedAir = GetIntToList("fixed_air");
        public int[] m_FixedMatter = GetIntToList("fixed_matter");
        public int[] m_Teleport0 = GetIntToList("teleport0");
        public int[] m_Teleport1 = GetIntToList("teleport1");
        public int[] m_Teleport2 = GetIntToList("teleport2");
        public int[] m_Burn = GetIntToList("burn");
        public int[] m_Electric = GetIntToList("electric");
        public int[] m_Smoke = GetIntToList("smoke");
        public int[] m_Book = GetIntToList("book");
    }

    /// <summary>
    /// 文字檔
    /// </summary>
    public class _STRINGDATA_ : XmlData<_STRINGDATA_>
    {
        /// <summary>
        /// Turns the two-character sequence backslash-n in the attribute into a real line break, as
        /// in the other five columns.
        /// </summary>
        public readonly string pStringCht = GetString("cht").Replace("\\n", "\n");
        public readonly string pStringEng = GetString("eng").Replace("\\n", "\n");
        public readonly string pStringChs = GetString("chs").Replace("\\n", "\n");
        public readonly string pStringJap = GetString("jap").Replace("\\n", "\n");
        public readonly string pStringTha = GetString("tha").Replace("\\n", "\n");
        /// <summary>
        /// Indonesian text comes from the msa attribute, whereas GetMultiString uses the _ind
        /// suffix.
        /// </summary>
        public readonly string pStringMsa = GetString("msa").Replace("\\n", "\n");

        /// <summary>
        /// 傳回相對應的語言內容
        /// </summary>
        /// <param name="lan">語言</param>
        /// <param name="uID">ID</param>
        public static string GetString(SystemLanguage lan,uint uID)
        {
            // Stays empty when uID is not in the table.
            string str = string.Empty;
            _STRINGDATA_ data = GetData(uID);
            if (data != null)
            {
                switch (lan)
                {
                    case SystemLanguage.ChineseTraditional:
                        {
                            str = data.pStringCht;
                        } break;
                    case SystemLanguage.English:
                        {
                            str = data.pStringEng;
                        } break;
                    case SystemLanguage.ChineseSimplified:
                        {
                            str = data.pStringChs;
                        } break;
                    case SystemLanguage.Japanese:
                        {
                            str = data.pStringJap;
                        } break;
                    case SystemLanguage.Thai:
                        {
                            str = data.pStringTha;
                        } break;
                    case SystemLanguage.Indonesian:
                        {
                            str = data.pStringMsa;
                        } break;
                    // Any language without its own column, Korean for example, falls back to
                    // English.
                    default:
                        {
                            str = data.pStringEng;
                        } break;
                }
            }
            return str;
        }

        public static string GetString(SystemLanguage lan, uint uID,params object[] args)
        {
            // Formats the looked-up text with args; string.Format throws FormatException if the
            // text has a placeholder index beyond args.
            return string.Format(GetString(lan, uID), args);
        }
    }

    /// <summary>
    /// 過濾表
    /// </summary>
    public class _FILTERDATA_ : XmlData<_FILTERDATA_>
    {
        public readonly string pString = GetString("text");

        public static string GetString(uint k)
        {
            _FILTERDATA_ data = GetData(k);
            // Empty string when the key is absent.
            return data != null ? data.pString : string.Empty;
        }
    }

    /// <summary>
    /// 數值
    /// </summary>
    public class _VALUE_ : XmlData<_VALUE_>
    {
        public readonly int value = GetInt("value");

        public static int GetValue(uint index, int Default)
        {
            _VALUE_ data = GetData(index);
            // Returns Default only when index is absent; a stored 0 comes back as 0.
            return data != null ? data.value : Default;
        }
        public static int GetValue(uint index)
        {
            return GetValue(index, 0);
        } 

        public static int GetValueSqr(uint index)
        {
            int val = GetValue(index, 0);
            // Squares the stored value, so 30 gives 900; an absent index gives 0.
            return val * val;
        }
    }

    /// <summary>
    /// 其他設定
    /// </summary>
    public class _SETDATA_ : XmlData<_SETDATA_>
    {
        /// <summary>
        /// Server settings: a type byte, the IP, three sets of database credentials with ports,
        /// listen ports, ids and flags; ReadXmlData does not load this table.
        /// </summary>
        public readonly byte cServerType = GetByte("type");
        public readonly string pIP = GetString("ip");
        public readonly string pDbHost = GetString("DbHost");
        public readonly string pDbUser = GetString("DbUser");
        public readonly string pDbPasswd = GetString("DbPasswd");
        public readonly string pDbName = GetString("DbName");
        public readonly string pLogDbHost = GetString("logDbHost");
        public readonly string pLogDbUser = GetString("logDbUser");
        public readonly string pLogDbPasswd = GetString("logDbPasswd");
        public readonly string pLogDbName = GetString("logDbName");
        public readonly string pBackstageDbHost = GetString("backstageDbHost");
        public readonly string pBackstageDbUser = GetString("backstageDbUser");
        public readonly string pBackstageDbPasswd = GetString("backstageDbPasswd");
        public readonly string pBackstageDbName = GetString("backstageDbName");
        /// <summary>
        /// Both database ports pass 3306 to FuncClass as their default.
        /// </summary>
        public readonly uint uBackstageDbPort = GetUInt("backstageDbPort",3306);
        public readonly uint uDbPort = GetUInt("DbPort", 3306);
       
        public readonly int nC2BPort = GetInt("c2bPort");
        public readonly int nC2MPort = GetInt("c2mPort");
        public readonly int nM2BPort = GetInt("m2bPort");
        public readonly byte cMainServerID = GetByte("main_server_id");
        public readonly byte cSet = GetByte("set");
        public readonly byte cSubset = GetByte("subset");
        public readonly uint uConnectionXid = GetUInt("connectionXid");
        /// <summary>
        /// A nonzero byte means true, as for exchange below.
        /// </summary>
        public readonly bool bSandbox = GetByte("sandbox") != 0;
        public readonly bool bExchange = GetByte("exchange") != 0;
        public readonly int nMaxOnline = GetInt("max_online");
        /// <summary>
        /// Allowed addresses split out of the allow_ip attribute by FuncClass.
        /// </summary>
        public readonly string[] allow_ip = GetStringToList("allow_ip");

        public override string ToString()
        {
            // Joins ip and the c2m port with a colon, so ip "host" and port 7000 give "host:7000".
            return pIP + ":" + nC2MPort.ToString();
        }
    }

    /// <summary>
    /// 保留
    /// </summary>
    public class _RESERVEDDATA_ : XmlData<_RESERVEDDATA_>
    {
        public readonly string pString = GetString("text");

        /// <summary>
        /// Same lookup as _FILTERDATA_.GetString, over the reserved table: the text for k, or an
        /// empty string when k is absent.
        /// </summary>
        public static string GetString(uint k)
        {
            _RESERVEDDATA_ data = GetData(k);
            return data != null ? data.pString : string.Empty;
        }
    }
}
