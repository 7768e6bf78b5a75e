//------------------------------------------------------------------
//------------------------------------------------------------------
//------------------------------------------------------------------
// DB_QUEST_AND_COIN_DATA
//------------------------------------------------------------------
//------------------------------------------------------------------
using UnityEngine;

using System;
using System.Text;

namespace Jalbevo {
	/// <summary>
	/// Account record whose public fields are carried in one fixed order by Pack, Unpack, Append
	/// and Parse. A new field must go into the same position in all four methods, or the binary and
	/// text forms stop lining up with the reader. The SQL attribute ties the record to the
	/// "account" name.
	/// </summary>
	[SQL ("account")]
	public class DB_QUEST_AND_COIN_DATA : DB_DATA {
		/// <summary>
		/// The only 64-bit field; both formats read it as a long, so changing its type means
		/// changing Pack, Unpack and the long.Parse call together.
		/// </summary>
		public long		aid;					//	1	アカウントID
		public int		ticket;					//	2	デイリーミッション用
		public int		point;					//	3	ポイント
		public int		freepoint;				//	4	無料ポイント
		public int		totalpoint;				//	5	総ポイント
		public int		total_purchase_point;	//	6	購入総ポイント
		public int		costpoint;				//	7	消費ポイント
		/// <summary>
		/// The numbering in the trailing comments restarts here for the quest block, but the
		/// serialized position simply follows on after costpoint.
		/// </summary>
		public int		quest_totalpoint;		//	1	総ポイント
		public int		quest_purchase_point;	//	2	購入ポイント
		public int		quest_costpoint;		//	3	消費ポイント
		public int		quest_score;			//	4	スコア(ボスにダメージを)
		public int		quest_as_player;		//	5	プレイヤーとして
		public int		quest_as_boss;			//	6
		public int		quest_win_battle;		//	7	バトル勝利
		public int		quest_finish_battle;	//	8	バトル終了
		public int		quest_advertise;		//	9	広告の再生
		public int		quest_take_fire;		//	10	イーイの石　と　実
		public int		quest_take_water;		//	11
		public int		quest_take_leaf;		//	12
		public int		quest_reviving;			//	13	蘇生回数
		public int		quest_revived;			//	14
		public int		quest_kill_monster;		//	15	モンスタ
		public int		quest_kill_boss;		//	16
		public int		quest_stoning;			//	17
		public int		quest_stoned;			//	18
		public int		quest_fb_invite;		//	19	FBアプリに友達を招待
		public int		quest_screen_shot;		//	20	クエストのスクリーンショット

		//天狗
		public int		quest_vs_battle;		//対人戦
		public int		quest_irairabou;
		public int		quest_irairabou_perfect;

		/// <summary>
		/// Stored as an int rather than a bool, so it is written and read like every other counter.
		/// </summary>
		public int		quest_active;			//クエストの有効/無効
		/// <summary>
		/// The only DateTime field and the last value in every format, so it is read only after all
		/// the int counters have been consumed.
		/// </summary>
		public DateTime	quest_reset;			//クエストデータ最終リセット

		//------------------------------------
		//------------------------------------
		public DB_QUEST_AND_COIN_DATA () {
		}

		/// <summary>
		/// Fills the object straight from a binary stream, so the stream must be positioned at the
		/// start of a record written by Pack.
		/// </summary>
		public DB_QUEST_AND_COIN_DATA (BinaryUnpacker unpacker) {
			Unpack (unpacker);
		}

		/// <summary>
		/// Builds the object from the brace-wrapped text form that Append produces.
		/// </summary>
		public DB_QUEST_AND_COIN_DATA (string p) {
			Parse (p);
		}

		//------------------------------------
		//------------------------------------
		//------------------------------------
		override public void Pack (BinaryPacker packer) {
			// The base fields go first; Unpack and Parse also handle the base part before this
			// class's fields, so the three must keep this order.
			base.Pack (packer);
			// aid is written as a 64-bit value and every following counter as 32 bits; Unpack must
			// use matching widths or every later field shifts.
			packer.Write (aid);
			packer.Write (ticket);
			packer.Write (point);
			packer.Write (freepoint);
			packer.Write (totalpoint);
			packer.Write (total_purchase_point);
			packer.Write (costpoint);
			packer.Write (quest_totalpoint);
			packer.Write (quest_purchase_point);
			packer.Write (quest_costpoint);
			packer.Write (quest_score);
			packer.Write (quest_as_player);
			packer.Write (quest_as_boss);
			packer.Write (quest_win_battle);
			packer.Write (quest_finish_battle);
			packer.Write (quest_advertise);
			packer.Write (quest_take_fire);
			packer.Write (quest_take_water);
			packer.Write (quest_take_leaf);
			packer.Write (quest_reviving);
			packer.Write (quest_revived);
			packer.Write (quest_kill_monster);
			packer.Write (quest_kill_boss);
			packer.Write (quest_stoning);
			packer.Write (quest_stoned);
			packer.Write (quest_fb_invite);
			packer.Write (quest_screen_shot);
			packer.Write (quest_vs_battle);
			packer.Write (quest_irairabou);
			packer.Write (quest_irairabou_perfect);
			packer.Write (quest_active);
			// The reset time closes the record, matching the final ReadDateTime in Unpack.
			packer.Write (quest_reset);
		}

		override public void Unpack (BinaryUnpacker unpacker) {
			// Mirrors Pack step for step. Reading a field out of order, or with a different width,
			// silently assigns bytes to the wrong field rather than failing.
			base.Unpack (unpacker);
			aid = unpacker.ReadInt64 ();
			ticket = unpacker.ReadInt32 ();
			point = unpacker.ReadInt32 ();
			freepoint = unpacker.ReadInt32 ();
			totalpoint = unpacker.ReadInt32 ();
			total_purchase_point = unpacker.ReadInt32 ();
			costpoint = unpacker.ReadInt32 ();
			quest_totalpoint = unpacker.ReadInt32 ();
			quest_purchase_point = unpacker.ReadInt32 ();
			quest_costpoint = unpacker.ReadInt32 ();
			quest_score = unpacker.ReadInt32 ();
			quest_as_player = unpacker.ReadInt32 ();
			quest_as_boss = unpacker.ReadInt32 ();
			quest_win_battle = unpacker.ReadInt32 ();
			quest_finish_battle = unpacker.ReadInt32 ();
			quest_advertise = unpacker.ReadInt32 ();
			quest_take_fire = unpacker.ReadInt32 ();
			quest_take_water = unpacker.ReadInt32 ();
			quest_take_leaf = unpacker.ReadInt32 ();
			quest_reviving = unpacker.ReadInt32 ();
			quest_revived = unpacker.ReadInt32 ();
			quest_kill_monster = unpacker.ReadInt32 ();
			quest_kill_boss = unpacker.ReadInt32 ();
			quest_stoning = unpacker.ReadInt32 ();
			quest_stoned = unpacker.ReadInt32 ();
			quest_fb_invite = unpacker.ReadInt32 ();
			quest_screen_shot = unpacker.ReadInt32 ();
			quest_vs_battle = unpacker.ReadInt32 ();
			quest_irairabou = unpacker.ReadInt32 ();
			quest_irairabou_perfect = unpacker.ReadInt32 ();
			quest_active = unpacker.ReadInt32 ();
			// Read last, after the 31 integer reads that precede it in this method.
			quest_reset = unpacker.ReadDateTime ();
		}

		//------------------------------------
		//------------------------------------
		//------------------------------------
		override public void Append (StringBuilder builder) {
			// The record is wrapped in braces so Parse can find its start and end when several
			// records sit in one string.
			builder.Append ("{");
			// The base text goes inside the opening brace, before this class's values, which is
			// where Parse expects it.
			base.Append (builder);
			// Every value, including the last, is followed by a comma. For example, aid 12 and
			// ticket 3 begin the class part as "12,3,".
			builder.Append (aid); builder.Append (",");
			builder.Append (ticket); builder.Append (",");
			builder.Append (point); builder.Append (",");
			builder.Append (freepoint); builder.Append (",");
			builder.Append (totalpoint); builder.Append (",");
			builder.Append (total_purchase_point); builder.Append (",");
			builder.Append (costpoint); builder.Append (",");

			builder.Append (quest_totalpoint); builder.Append (",");
			builder.Append (quest_purchase_point); builder.Append (",");
			builder.Append (quest_costpoint); builder.Append (",");
			builder.Append (quest_score); builder.Append (",");
			builder.Append (quest_as_player); builder.Append (",");
			builder.Append (quest_as_boss); builder.Append (",");
			builder.Append (quest_win_battle); builder.Append (",");
			builder.Append (quest_finish_battle); builder.Append (",");
			builder.Append (quest_advertise); builder.Append (",");
			builder.Append (quest_take_fire); builder.Append (",");
			builder.Append (quest_take_water); builder.Append (",");
			builder.Append (quest_take_leaf); builder.Append (",");
			builder.Append (quest_reviving); builder.Append (",");
			builder.Append (quest_revived); builder.Append (",");
			builder.Append (quest_kill_monster); builder.Append (",");
			builder.Append (quest_kill_boss); builder.Append (",");
			builder.Append (quest_stoning); builder.Append (",");
			builder.Append (quest_stoned); builder.Append (",");
			builder.Append (quest_fb_invite); builder.Append (",");
			builder.Append (quest_screen_shot); builder.Append (",");
			builder.Append (quest_vs_battle); builder.Append (",");
			builder.Append (quest_irairabou); builder.Append (",");
			builder.Append (quest_irairabou_perfect); builder.Append (",");
			builder.Append (quest_active); builder.Append (",");
			// The DateTime is written with StringBuilder's default formatting and read back with
			// DateTime.Parse, so the two must agree on the same format for the value to
			// round-trip.
			builder.Append (quest_reset); builder.Append (",");

			builder.Append ("}");
		}

		/// <summary>
		/// Reads one record starting at offset and leaves offset just past its closing brace.
		/// Fields missing from the text keep their current values.
		/// </summary>
		public override void Parse (string p, ref int offset) {
			// Skips any characters before the record's opening brace.
			for (; offset < p.Length && p [offset] != '{'; offset++) {
			}
			// Steps over the '{' so that base.Parse starts at the first base value.
			offset++;
			base.Parse (p, ref offset);
			// Each field is read only while text remains and the closing brace has not been
			// reached. This check relies on each Utility.Parse call leaving offset at the next
			// value or at the '}'.
			if (offset < p.Length && p [offset] != '}') {
				aid = Utility.Parse<long> (p, long.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				ticket = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				point = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				freepoint = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				totalpoint = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				total_purchase_point = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				costpoint = Utility.Parse<int> (p, int.Parse, ref offset);
			}

			// With a short record such as "{<base>1,2,3,4,5,6,7,}", the scan stops here at the
			// '}'. All quest fields are then left unchanged, which means 0 on an object built from
			// text.
			if (offset < p.Length && p [offset] != '}') {
				quest_totalpoint = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_purchase_point = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_costpoint = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_score = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_as_player = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_as_boss = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_win_battle = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_finish_battle = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_advertise = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_take_fire = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_take_water = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_take_leaf = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_reviving = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_revived = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_kill_monster = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_kill_boss = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_stoning = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_stoned = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_fb_invite = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_screen_shot = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_vs_battle = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_irairabou = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_irairabou_perfect = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				quest_active = Utility.Parse<int> (p, int.Parse, ref offset);
			}
			if (offset < p.Length && p [offset] != '}') {
				// The reset time is read with DateTime.Parse, the counterpart of the default
				// formatting Append uses.
				quest_reset = Utility.Parse<DateTime> (p, DateTime.Parse, ref offset);
			}
			// Skips any values beyond the fields this class knows, up to the record's closing
			// brace, so a longer record is still accepted.
			for (; offset < p.Length && p [offset] != '}'; offset++) {
			}
			// Moves past the '}' so a caller can go on reading whatever follows this record in the
			// same string.
			offset++;
		}
	}
}
