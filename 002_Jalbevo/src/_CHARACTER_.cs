/*
 * Defines record classes for characters, AI rules, countries, tips, active quests and quests, each
 * filled from named fields of its data rows through the XmlData getters. Most of them only hold
 * fields. _CHARACTER_ turns its get_type number into an enum in its constructor. _QUEST_ repeats
 * the achievement tier scheme: it is keyed by quest type and need, and it gets a per-type index
 * after loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Fennorel;

namespace Jalbevo {

	// CHARACTER.xml
	public class _CHARACTER_ : XmlData<_CHARACTER_>
	{
		/// <summary>
		/// The constructor matches these by number: 0 is None, 1 Gold, 2 AD and 3 Achieve.
		/// </summary>
		public enum CHAR_GET_TYPE
		{
			None,
			Gold,
			AD,
			Achieve,
		}
		public readonly MultiString name							= GetMultiString	("name");
		public readonly string icon							= GetString	("icon");
		public readonly uint   ui_atk								= GetUInt	("ui_atk");
		public readonly uint   ui_speed							= GetUInt	("ui_speed");
		public readonly uint   ui_distance							= GetUInt	("ui_distance");
		public readonly uint   ui_range							= GetUInt	("ui_range");
		/// <summary>
		/// This field has no initializer; the constructor body sets it, and that body runs after
		/// all the field initializers.
		/// </summary>
		public readonly CHAR_GET_TYPE getType;
        public readonly int    getValue							= GetInt	("get_value");
        /// <summary>
        /// Only the exact value 1 marks a boss, whereas all_stone_visible treats any nonzero value
        /// as true.
        /// </summary>
        public readonly bool   isBoss								= GetInt	("boss") == 1;
		public readonly string model						= GetString	("model");
		public readonly float  scene_scale					= GetFloat	("scene_scale");
		public readonly float  ui_scale						= GetFloat	("ui_scale");
		public readonly int    radius						= GetInt	("radius");
		public readonly int    max_hp						= GetInt	("max_hp");
		public readonly int    swamp_speed					= GetInt	("swamp_speed");
		public readonly int    normal_speed					= GetInt	("normal_speed");
		public readonly int    rush_speed					= GetInt	("rush_speed");
		public readonly int    fire_count					= GetInt	("fire_count");
		public readonly int    water_count					= GetInt	("water_count");
		public readonly int    leaf_count					= GetInt	("leaf_count");
		public readonly int    gold_count					= GetInt	("gold_count");
		public readonly int    take_matter_as_coin			= GetInt	("take_matter_as_coin");
		public readonly bool   all_stone_visible			= GetInt	("all_stone_visible") != 0;
		public readonly int    revive_range					= GetInt	("revive_range");
		public readonly uint   skill						= GetUInt	("skill");
		public readonly uint[] skills						= GetUIntToList	("skills");
		public readonly int[]  normal_ai					= GetIntToList	("normal_ai");
		public readonly int[]  rush_ai						= GetIntToList	("rush_ai");
		public readonly uint[] follower						= GetUIntToList	("follower");
		public readonly uint[] comment						= GetUIntToList	("comment");
		public readonly string url						= GetString	("url");

		/// <summary>
		/// Maps the get_type number to its enum member; any number without a case, such as 7 or a
		/// negative value, falls to default and becomes None rather than an undefined enum value.
		/// </summary>
		public _CHARACTER_()
		{
			switch (GetInt("get_type"))
			{
				case (int)_CHARACTER_.CHAR_GET_TYPE.None:
					{
						getType = _CHARACTER_.CHAR_GET_TYPE.None;
					}
					break;

				case (int)_CHARACTER_.CHAR_GET_TYPE.Gold:
					{
						getType = _CHARACTER_.CHAR_GET_TYPE.Gold;
					}
					break;

				case (int)_CHARACTER_.CHAR_GET_TYPE.AD:
					{
						getType = _CHARACTER_.CHAR_GET_TYPE.AD;
					}
					break;
				case (int)_CHARACTER_.CHAR_GET_TYPE.Achieve:
					{
						getType = _CHARACTER_.CHAR_GET_TYPE.Achieve;
					}
					break;

				default:
					getType = _CHARACTER_.CHAR_GET_TYPE.None;
					break;
			}
		}
	}

	// AI.xml
	public class _AI_ : XmlData<_AI_>
	{
		/// <summary>
		/// Members take implicit numbers from 0 in declaration order, and action is a plain cast
		/// from the data, so reordering members changes what stored numbers mean.
		/// </summary>
		public enum Action
		{
			None		= 0,
			Guard,
			SearchTarget,
			TraceTarget,
			TraceGrass,
			TraceMatter,
			TraceTeleport,
			TraceStonePlayer,
			CastTarget,
			CastGrass,
			CastSelf,
			CastStone,
			RevivePlayer,
			Escape,
			Think,
			TraceTriangle,
			Num,
		}

		public enum Cond
		{
			None = 0,
			TargetInsideRange,
			TargetOutsideRange,
			TargetStraight,
			BulletInsideRange,
			NoBombInsideRange,
			NoMonsterInsideRange,
			InsideGrass,
			SkillCooldown,
			Rush,
			HoldFire,
			HoldWater,
			HoldLeaf,
			EmptyMatterSlot,
			StonePlayerInsideRange,
			EnemyInsideRange,
			EnemyOutsideRange,
			MatterInsideRange,
			TeleportInsideRange,
			Stage,
			Num,
		}
		public const int DIFFICULTY = 2;

		public readonly int[]  probs		= GetIntToList	("prob", 2);
		/// <summary>
		/// ConvertAll casts each number to Cond without checking it, so a number with no member is
		/// kept as an undefined Cond; the cast for action behaves the same way.
		/// </summary>
		public readonly Cond[] cond			= System.Array.ConvertAll( GetIntToList("cond", 3), (int n) => { return (Cond)n; } );
		public readonly int[]  cond_param	= GetIntToList	("cond_param", 3);
		public readonly Action action		= (Action)GetInt("action");
		public readonly int[]  action_param = GetIntToList	("action_param", 3);
	}


	// COUNTRY.xml
	public class _COUNTRY_ : XmlData<_COUNTRY_>
	{
		public string flag			= GetString	("flag");
		public string name_eng		= GetString	("name_eng");
	}


	// Tip.xml
	public class _Tip_ : XmlData<_Tip_>
	{
		public uint			stage		= GetUInt	("stage");
		public MultiString	tip			= GetMultiString	("tip");
	}

	// QUEST_ACTIVE.csv
	public class _QUEST_ACTIVE_ : XmlData<_QUEST_ACTIVE_>
	{
		/// <summary>
		/// This enum is numbered independently of _QUEST_.Get_Type: here Ticket is 2, while there 2
		/// is Character and Ticket is 3, so get_type values do not carry over between the two
		/// tables.
		/// </summary>
		public enum Get_Type
		{
			None = 0,
			Coin,
			Ticket,
		}

		public int				need		= GetInt("need");
		public Get_Type			getType		= (Get_Type)GetInt("get_type");
		public int				getValue	= GetInt("get_value");
	}

	// QUEST.xml
	public class _QUEST_ : XmlData<Tuple<_QUEST_.Type, int>, _QUEST_>
	{
		public enum Get_Type
		{
			None = 0,
			Coin,
			Character,
			Ticket,
		}

		/// <summary>
		/// The layout matches the achievement types up to Irairabou (22), but here IrairabouPerfect
		/// is 23, while 23 is BestIrairabou in _ACHIEVE_.Type; a type number therefore means
		/// different things in the two tables, and casting between the enums mixes them up.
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
			IrairabouPerfect,
			Num,
		}

		public readonly Type				type		= (Type)GetByte("type");
		public readonly int					need		= GetInt("need");
		public readonly MultiString				name		= GetMultiString("name");
		public readonly Get_Type			getType		= (Get_Type)GetInt("get_type");
		public readonly int					getValue	= GetInt("get_value");

		/// <summary>
		/// Per-type tier position that Reader assigns after loading; it is not read from data.
		/// </summary>
		public int index;
		/// <summary>
		/// Quest types in the order Read first accepted them; only ClearData empties this list.
		/// </summary>
		public static List<Type> g_TypeOrder = new List<Type>();

		public new static void ClearData() {
			g_TypeOrder.Clear();
			XmlData<Tuple<Type, int>, _QUEST_>.m_Datas.Clear();
		}

		public new static Tuple<Type, int> KeyFunc() {
			return new Tuple<Type, int>(
				(Type)XmlData<Tuple<Type, int>, _QUEST_>.GetByte("type"),
				XmlData<Tuple<Type, int>, _QUEST_>.GetInt("need")
			);
		}

		public new static void Reader(System.Xml.XmlTextReader reader) {
			XmlData<Tuple<Type, int>, _QUEST_>.Reader(reader, KeyFunc, Read);

			// Each entry's index is its offset from the first entry of its type's run, so the
			// first quest of each type gets 0.
			int j = 0;
			for (int i = 0; i < XmlData<Tuple<Type, int>, _QUEST_>.m_Datas.Count; ++i) {
				if (XmlData<Tuple<Type, int>, _QUEST_>.m_Datas.Values[j].type != XmlData<Tuple<Type, int>, _QUEST_>.m_Datas.Values[i].type) {
					j = i;
				}
				XmlData<Tuple<Type, int>, _QUEST_>.m_Datas.Values[i].index = i - j;
			}
		}

		new protected static void Read()
		{
			// Drops None, Num and undefined type numbers before anything is recorded.
			if ((int)XmlData<Tuple<Type, int>, _QUEST_>.m_Key.Item1 == 0
			 || XmlData<Tuple<Type, int>, _QUEST_>.m_Key.Item1 == Type.Num) {
				return;
			}

			if (!System.Enum.IsDefined(typeof(Type), XmlData<Tuple<Type, int>, _QUEST_>.m_Key.Item1)) {
				return;
			}

			if (!g_TypeOrder.Contains(XmlData<Tuple<Type, int>, _QUEST_>.m_Key.Item1)) {
				g_TypeOrder.Add(XmlData<Tuple<Type, int>, _QUEST_>.m_Key.Item1);
			}
			XmlData<Tuple<Type, int>, _QUEST_>.m_Datas.Add(XmlData<Tuple<Type, int>, _QUEST_>.m_Key, new _QUEST_());
		}

		public static IEnumerable<_QUEST_> Range(Type type)
		{
			// Bounding need with the int extremes selects every quest of this type.
			Tuple<Type, int> lower = new Tuple<Type, int>(type, System.Int32.MinValue);
			Tuple<Type, int> upper = new Tuple<Type, int>(type, System.Int32.MaxValue);
			foreach (var data in Range(lower, upper)) {
				yield return data;
			}
		}

		public static void FindByIndex(Type type, int index, out _QUEST_ current, out _QUEST_ next)
		{
			current = null;
			next = null;
			int nextIndex = index + 1;

			// Scans all entries; current or next stays null when no quest of the type has that
			// index.
			foreach (var data in _QUEST_.All) {
				if (data.type == type && data.index == index) {
					current = data;
				} else if (data.type == type && data.index == nextIndex) {
					next = data;
				}
			}
		}

		public static _QUEST_ FindCurrentByIndex(Type type, int index)
		{
			_QUEST_ current;
			_QUEST_ next;
			FindByIndex(type, index, out current, out next);
			return current;
		}

		public static _QUEST_ FindNextByIndex(Type type, int index)
		{
			_QUEST_ current;
			_QUEST_ next;
			FindByIndex(type, index, out current, out next);
			return next;
		}

		public static void Find(Type type, int value, out _QUEST_ current, out _QUEST_ next)
		{
			current = null;
			next = null;
			Tuple<Type, int> key = new Tuple<Type,int>(type, value);
			// A negative result is read as the complement of the insertion point; the entries on
			// each side of that point become next and current when they share the type.
			int index = Utility.BinarySearch(_QUEST_.m_Datas, key);
			if (index >= 0) {
				current = _QUEST_.m_Datas.Values[index];
				// Example with needs 3 and 8 for one type: value 3 gives current 3 and next 8;
				// value 5 gives current 3 and next 8; value 10 gives current 8 and next null.
				if (index + 1 < _QUEST_.m_Datas.Count && _QUEST_.m_Datas.Values[index + 1].type == type) {
					next = _QUEST_.m_Datas.Values[index + 1];
				}
			} else {
				index = ~index;
				if (index < _QUEST_.m_Datas.Count && _QUEST_.m_Datas.Values[index].type == type) {
					next = _QUEST_.m_Datas.Values[index];
				}
				if (index > 0 && index - 1 < _QUEST_.m_Datas.Count && _QUEST_.m_Datas.Values[index - 1].type == type) {
					current = _QUEST_.m_Datas.Values[index - 1];
				}
			}
		}

		public static _QUEST_ FindCurrent(Type type, int value)
		{
			_QUEST_ current;
			_QUEST_ next;
			Find(type, value, out current, out next);
			return current;
		}

		public static _QUEST_ FindNext(Type type, int value)
		{
			_QUEST_ current;
			_QUEST_ next;
			Find(type, value, out current, out next);
			return next;
		}
	}

}
