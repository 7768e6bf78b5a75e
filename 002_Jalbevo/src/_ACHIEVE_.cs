/*
 * Loads achievement tiers from rows keyed by achievement type and required amount, and answers
 * which tier a progress value has reached and which tier comes next. The static Reader passes
 * KeyFunc and Read to the XmlData loader. Read adds an instance to the shared m_Datas for each
 * accepted key, and g_TypeOrder records each type the first time it appears. When loading ends,
 * Reader numbers the tiers within each type. Lookups go either by that per-type index
 * (FindByIndex) or by a progress value through a binary search (Find).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Fennorel;

namespace Jalbevo {


	// ACHIEVE.xml
	public class _ACHIEVE_ : XmlData<Tuple<_ACHIEVE_.Type, int>, _ACHIEVE_>
	{
		/// <summary>
		/// The data gives the type as a byte that is cast to this enum, so member numbers must not
		/// shift; Read rejects None, Num and any number with no member.
		/// </summary>
		public enum Type
		{
			None = 0,
			TotalPoint,
			ComsumePoint,
			Score,
			AsPlayer,
			AsBoss,
			WinBattle,
			FinishBattle,
			Advertise,
			TakeFire,
			TakeWater,
			TakeLeaf,
			Reviving,
			KillMonster,
			KillBoss,
			Stoning,
			Stoned,
			Invite,
			Revived,
			PurchasePoint,
			ShareScreenShot,
			VsBattle,
			Irairabou,
			BestIrairabou,
			IrairabouPerfect,
			BestCollectCoin,
			Tutorial,
			Num,
		}
		public enum Get_Type
		{
			None = 0,
			Coin,
			Character,
			Ticket,
		}

		/// <summary>
		/// These initializers run when Read constructs the instance; type and need use the same
		/// getter calls as KeyFunc.
		/// </summary>
		public readonly Type				type		= (Type)GetByte("type");
		public readonly int					need		= GetInt("need");
		public readonly MultiString				name		= GetMultiString("name");
        public readonly Get_Type			getType		= (Get_Type)GetInt("get_type");
		public readonly int					getValue	= GetInt("get_value");

		/// <summary>
		/// Position of this tier among entries of the same type, with 0 for the first; Reader
		/// assigns it after loading, and it is not read from data.
		/// </summary>
		public int index;
        /// <summary>
        /// Types in the order Read first accepted them; ClearData empties this list, otherwise a
        /// reload keeps types from earlier loads.
        /// </summary>
        public static List<Type> g_TypeOrder = new List<Type>();

		public new static void ClearData() {
            g_TypeOrder.Clear();
            XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Datas.Clear();
        }

        public new static Tuple<Type, int> KeyFunc() {
            return new Tuple<Type, int>(
                (Type)XmlData<Tuple<Type, int>, _ACHIEVE_>.GetByte("type"),
                XmlData<Tuple<Type, int>, _ACHIEVE_>.GetInt("need")
            );
        }

        public new static void Reader(System.Xml.XmlTextReader reader) {
            XmlData<Tuple<Type, int>, _ACHIEVE_>.Reader(reader, KeyFunc, Read);

            // j marks where the current run of one type starts, and each entry's index is its
            // distance from that start; for types A,A,A,B,B stored in that order the indexes
            // become 0,1,2,0,1.
            int j = 0;
            for (int i = 0; i < XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Datas.Count; ++i) {
                if (XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Datas.Values[j].type != XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Datas.Values[i].type) {
                    j = i;
                }
                XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Datas.Values[i].index = i - j;
            }
        }

		new protected static void Read()
		{
            // Keys of type None or Num, or numbers outside the enum, are dropped here and get
            // neither an entry nor a place in g_TypeOrder.
            if ((int)XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Key.Item1 == 0
             || XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Key.Item1 == Type.Num) {
                return;
            }

            if (!System.Enum.IsDefined(typeof(Type), XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Key.Item1)) {
                return;
            }

            if (!g_TypeOrder.Contains(XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Key.Item1)) {
                g_TypeOrder.Add(XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Key.Item1);
            }
			XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Datas.Add(XmlData<Tuple<Type, int>, _ACHIEVE_>.m_Key, new _ACHIEVE_());
		}

        public static IEnumerable<_ACHIEVE_> Range(Type type)
        {
            // The minimum and maximum need values bound every key of this type and no key of
            // another type, so Range yields all tiers of the type.
            Tuple<Type, int> lower = new Tuple<Type, int>(type, System.Int32.MinValue);
            Tuple<Type, int> upper = new Tuple<Type, int>(type, System.Int32.MaxValue);
            foreach (var data in Range(lower, upper)) {
                yield return data;
            }
        }

		public static void FindByIndex(Type type, int index, out _ACHIEVE_ current, out _ACHIEVE_ next)
		{
            current = null;
            next = null;
            int nextIndex = index + 1;

            // This is one linear pass over every entry and finds both results; either stays null
            // when no tier has that index, so next is null for the last tier.
            foreach (var data in _ACHIEVE_.All) {
                if (data.type == type && data.index == index) {
                    current = data;
                } else if (data.type == type && data.index == nextIndex) {
                    next = data;
                }
            }
		}

		public static _ACHIEVE_ FindCurrentByIndex(Type type, int index)
		{
            _ACHIEVE_ current;
            _ACHIEVE_ next;
            FindByIndex(type, index, out current, out next);
            return current;
        }

		public static _ACHIEVE_ FindNextByIndex(Type type, int index)
		{
            _ACHIEVE_ current;
            _ACHIEVE_ next;
            FindByIndex(type, index, out current, out next);
            return next;
        }

		public static void Find(Type type, int value, out _ACHIEVE_ current, out _ACHIEVE_ next)
		{
            current = null;
            next = null;
            Tuple<Type, int> key = new Tuple<Type,int>(type, value);
            // A negative result is treated as the bitwise complement of the position where the key
            // would be inserted.
            int index = Utility.BinarySearch(_ACHIEVE_.m_Datas, key);
            // Example with Score tiers needing 10, 50 and 100, stored in that order: value 50 hits
            // exactly and gives current 50 and next 100; value 70 misses with the insertion point
            // at 100, so next is 100 and current is 50; value 5 gives next 10 and current null;
            // value 200 gives current 100 and next null. The type checks keep both results inside
            // the requested type.
            if (index >= 0) {
                current = _ACHIEVE_.m_Datas.Values[index];
                if (index + 1 < _ACHIEVE_.m_Datas.Count && _ACHIEVE_.m_Datas.Values[index + 1].type == type) {
                    next = _ACHIEVE_.m_Datas.Values[index + 1];
                }
            } else {
                index = ~index;
                if (index < _ACHIEVE_.m_Datas.Count && _ACHIEVE_.m_Datas.Values[index].type == type) {
                    next = _ACHIEVE_.m_Datas.Values[index];
                }
                if (index > 0 && index - 1 < _ACHIEVE_.m_Datas.Count && _ACHIEVE_.m_Datas.Values[index - 1].type == type) {
                    current = _ACHIEVE_.m_Datas.Values[index - 1];
                }
            }
		}

		public static _ACHIEVE_ FindCurrent(Type type, int value)
		{
            _ACHIEVE_ current;
            _ACHIEVE_ next;
            Find(type, value, out current, out next);
            return current;
        }

		public static _ACHIEVE_ FindNext(Type type, int value)
		{
            _ACHIEVE_ current;
            _ACHIEVE_ next;
            Find(type, value, out current, out next);
            return next;
        }

        public static _ACHIEVE_ FindNextOrCurrent(Type type, int value)
		{
            _ACHIEVE_ current;
            _ACHIEVE_ next;
            Find(type, value, out current, out next);
            // When value has reached the last tier there is no next, so the last tier reached is
            // returned; the result is null only when the type has no tiers.
            return next != null ? next : current;
        }
	}

}
