/*
 * Holds one account's coin, point and quest-progress counters plus a quest reset time, and moves
 * them between memory, a binary stream and a brace-delimited text form. Pack and Unpack are mirror
 * images, and Append and Parse are mirror images. Each of the four methods handles the base
 * class's data first and then this class's fields in one fixed order. Any field added or moved
 * must change in all four places at the same position, or every later value lands in the wrong
 * field. Text parsing stops early at a closing brace, so a shorter record leaves the remaining
 * fields unchanged.
 */
using UnityEngine;
using System;
using System.Text;
using Utility = Jalbevo.Utility;

namespace Jalbevo {
	[SQL("account")]
	public class DB_QUEST_AND_COIN_DATA : DB_DATA {
		/// <summary>
		/// aid is the only 64-bit field. It is written with the long overload and read back with
		/// ReadInt64, so both sides must keep that width or every following value shifts by four
		/// bytes.
		/// </summary>
		public long					aid;
		public int					ticket;
		public int					point;
		public int					freepoint;
		public int					totalpoint;
		public int					total_purchase_point;
		public int					costpoint;
		public int					quest_totalpoint;
		public int					quest_purchase_point;
		public int					quest_costpoint;
		public int					quest_score;
		public int					quest_as_player;
		public int					quest_as_boss;
		public int					quest_win_battle;
		public int					quest_finish_battle;
		public int					quest_advertise;
		public int					quest_take_fire;
		public int					quest_take_water;
		public int					quest_take_leaf;
		public int					quest_reviving;
		public int					quest_revived;
		public int					quest_kill_monster;
		public int					quest_kill_boss;
		public int					quest_stoning;
		public int					quest_stoned;
		public int					quest_fb_invite;
		public int					quest_screen_shot;
		public int					quest_vs_battle;
		public int					quest_irairabou;
		public int					quest_irairabou_perfect;
		public int					quest_active;
		/// <summary>
		/// This is the only DateTime field and the last one in every format. A new instance holds
		/// default(DateTime) until it is unpacked or parsed.
		/// </summary>
		public DateTime				quest_reset;

		/// <summary>
		/// Leaves every counter at zero and quest_reset at DateTime.MinValue, for filling in by
		/// hand or through Unpack or Parse later.
		/// </summary>
		public DB_QUEST_AND_COIN_DATA() {
		}

		/// <summary>
		/// Reads a whole record from the unpacker's current position, consuming exactly the bytes
		/// Pack writes for this type.
		/// </summary>
		public DB_QUEST_AND_COIN_DATA(BinaryUnpacker unpacker) {
			Unpack(unpacker);
		}

		/// <summary>
		/// Builds the record from its text form by handing the string to the single-argument Parse
		/// overload.
		/// </summary>
		public DB_QUEST_AND_COIN_DATA(string p) {
			Parse(p);
		}

		/// <summary>
		/// The base class's data goes first so Unpack can call base.Unpack before reading aid.
		/// After that the order is declaration order, and Unpack has to repeat it exactly because
		/// the stream carries no field names.
		/// </summary>
		public override void Pack(BinaryPacker packer) {
			base.Pack(packer);
			packer.Write(aid);			
			packer.Write(ticket);			
			packer.Write(point);			
			packer.Write(freepoint);			
			packer.Write(totalpoint);			
			packer.Write(total_purchase_point);			
			packer.Write(costpoint);			
			packer.Write(quest_totalpoint);			
			packer.Write(quest_purchase_point);			
			packer.Write(quest_costpoint);			
			packer.Write(quest_score);			
			packer.Write(quest_as_player);			
			packer.Write(quest_as_boss);			
			packer.Write(quest_win_battle);			
			packer.Write(quest_finish_battle);			
			packer.Write(quest_advertise);			
			packer.Write(quest_take_fire);			
			packer.Write(quest_take_water);			
			packer.Write(quest_take_leaf);			
			packer.Write(quest_reviving);			
			packer.Write(quest_revived);			
			packer.Write(quest_kill_monster);			
			packer.Write(quest_kill_boss);			
			packer.Write(quest_stoning);			
			packer.Write(quest_stoned);			
			packer.Write(quest_fb_invite);			
			packer.Write(quest_screen_shot);			
			packer.Write(quest_vs_battle);			
			packer.Write(quest_irairabou);			
			packer.Write(quest_irairabou_perfect);			
			packer.Write(quest_active);			
			packer.Write(quest_reset);			
		}

		/// <summary>
		/// Reads in exactly the order and widths Pack wrote. The sequence is one long, thirty ints,
		/// then one DateTime, all after the base data. Reading out of order would not fail; it
		/// would silently swap values between counters.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker) {
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();			
			ticket = unpacker.ReadInt32();			
			point = unpacker.ReadInt32();			
			freepoint = unpacker.ReadInt32();			
			totalpoint = unpacker.ReadInt32();			
			total_purchase_point = unpacker.ReadInt32();			
			costpoint = unpacker.ReadInt32();			
			quest_totalpoint = unpacker.ReadInt32();			
			quest_purchase_point = unpacker.ReadInt32();			
			quest_costpoint = unpacker.ReadInt32();			
			quest_score = unpacker.ReadInt32();			
			quest_as_player = unpacker.ReadInt32();			
			quest_as_boss = unpacker.ReadInt32();			
			quest_win_battle = unpacker.ReadInt32();			
			quest_finish_battle = unpacker.ReadInt32();			
			quest_advertise = unpacker.ReadInt32();			
			quest_take_fire = unpacker.ReadInt32();			
			quest_take_water = unpacker.ReadInt32();			
			quest_take_leaf = unpacker.ReadInt32();			
			quest_reviving = unpacker.ReadInt32();			
			quest_revived = unpacker.ReadInt32();			
			quest_kill_monster = unpacker.ReadInt32();			
			quest_kill_boss = unpacker.ReadInt32();			
			quest_stoning = unpacker.ReadInt32();			
			quest_stoned = unpacker.ReadInt32();			
			quest_fb_invite = unpacker.ReadInt32();			
			quest_screen_shot = unpacker.ReadInt32();			
			quest_vs_battle = unpacker.ReadInt32();			
			quest_irairabou = unpacker.ReadInt32();			
			quest_irairabou_perfect = unpacker.ReadInt32();			
			quest_active = unpacker.ReadInt32();			
			quest_reset = unpacker.ReadDateTime();			
		}

		/// <summary>
		/// Writes "{", then the base text, then each value followed by a comma, including the last
		/// one, then "}". With aid 42 and ticket 3 the text starts "{&lt;base text&gt;42,3," and
		/// ends "&lt;reset&gt;,}". Parse reads this layout back, calling base.Parse at the same
		/// point where base.Append wrote.
		/// </summary>
		public override void Append(StringBuilder builder) {
			builder.Append("{");
			// The base text goes inside the braces and before aid, matching where Parse calls
			// base.Parse.
			base.Append(builder);
			builder.Append(aid); builder.Append(",");			
			builder.Append(ticket); builder.Append(",");			
			builder.Append(point); builder.Append(",");			
			builder.Append(freepoint); builder.Append(",");			
			builder.Append(totalpoint); builder.Append(",");			
			builder.Append(total_purchase_point); builder.Append(",");			
			builder.Append(costpoint); builder.Append(",");			
			builder.Append(quest_totalpoint); builder.Append(",");			
			builder.Append(quest_purchase_point); builder.Append(",");			
			builder.Append(quest_costpoint); builder.Append(",");			
			builder.Append(quest_score); builder.Append(",");			
			builder.Append(quest_as_player); builder.Append(",");			
			builder.Append(quest_as_boss); builder.Append(",");			
			builder.Append(quest_win_battle); builder.Append(",");			
			builder.Append(quest_finish_battle); builder.Append(",");			
			builder.Append(quest_advertise); builder.Append(",");			
			builder.Append(quest_take_fire); builder.Append(",");			
			builder.Append(quest_take_water); builder.Append(",");			
			builder.Append(quest_take_leaf); builder.Append(",");			
			builder.Append(quest_reviving); builder.Append(",");			
			builder.Append(quest_revived); builder.Append(",");			
			builder.Append(quest_kill_monster); builder.Append(",");			
			builder.Append(quest_kill_boss); builder.Append(",");			
			builder.Append(quest_stoning); builder.Append(",");			
			builder.Append(quest_stoned); builder.Append(",");			
			builder.Append(quest_fb_invite); builder.Append(",");			
			builder.Append(quest_screen_shot); builder.Append(",");			
			builder.Append(quest_vs_battle); builder.Append(",");			
			builder.Append(quest_irairabou); builder.Append(",");			
			builder.Append(quest_irairabou_perfect); builder.Append(",");			
			builder.Append(quest_active); builder.Append(",");			
			// quest_reset is written with DateTime's default current-culture format. Parse reads
			// it back with DateTime.Parse, so the text round-trips when both ends run under the
			// same culture.
			builder.Append(quest_reset); builder.Append(",");			
			builder.Append("}");
		}

		/// <summary>
		/// Parser delegates are created once as static fields, so each Parse call reuses them
		/// instead of building a new delegate from the method group per field. Each one's type must
		/// match the field it fills, for example long for aid.
		/// </summary>
		static Utility.Parser<long>			aidParser = long.Parse;
		static Utility.Parser<int>			ticketParser = int.Parse;
		static Utility.Parser<int>			pointParser = int.Parse;
		static Utility.Parser<int>			freepointParser = int.Parse;
		static Utility.Parser<int>			totalpointParser = int.Parse;
		static Utility.Parser<int>			totalPurchasePointParser = int.Parse;
		static Utility.Parser<int>			costpointParser = int.Parse;
		static Utility.Parser<int>			questTotalpointParser = int.Parse;
		static Utility.Parser<int>			questPurchasePointParser = int.Parse;
		static Utility.Parser<int>			questCostpointParser = int.Parse;
		static Utility.Parser<int>			questScoreParser = int.Parse;
		static Utility.Parser<int>			questAsPlayerParser = int.Parse;
		static Utility.Parser<int>			questAsBossParser = int.Parse;
		static Utility.Parser<int>			questWinBattleParser = int.Parse;
		static Utility.Parser<int>			questFinishBattleParser = int.Parse;
		static Utility.Parser<int>			questAdvertiseParser = int.Parse;
		static Utility.Parser<int>			questTakeFireParser = int.Parse;
		static Utility.Parser<int>			questTakeWaterParser = int.Parse;
		static Utility.Parser<int>			questTakeLeafParser = int.Parse;
		static Utility.Parser<int>			questRevivingParser = int.Parse;
		static Utility.Parser<int>			questRevivedParser = int.Parse;
		static Utility.Parser<int>			questKillMonsterParser = int.Parse;
		static Utility.Parser<int>			questKillBossParser = int.Parse;
		static Utility.Parser<int>			questStoningParser = int.Parse;
		static Utility.Parser<int>			questStonedParser = int.Parse;
		static Utility.Parser<int>			questFbInviteParser = int.Parse;
		static Utility.Parser<int>			questScreenShotParser = int.Parse;
		static Utility.Parser<int>			questVsBattleParser = int.Parse;
		static Utility.Parser<int>			questIrairabouParser = int.Parse;
		static Utility.Parser<int>			questIrairabouPerfectParser = int.Parse;
		static Utility.Parser<int>			questActiveParser = int.Parse;
		static Utility.Parser<DateTime>		questResetParser = DateTime.Parse;

		/// <summary>
		/// offset is shared by reference so that several records, or a record nested in other text,
		/// can be read one after another from one string. On return it points just past this
		/// record's closing brace.
		/// </summary>
		public override void Parse(string p, ref int offset) {
			while(offset < p.Length && p[offset] != '{') offset++;
			// This steps over the '{' that the loop above searched for. If the text has no '{',
			// offset ends at p.Length + 1. Every field check below is then false, and all fields
			// keep their current values.
			offset++;
			base.Parse(p, ref offset);
			// Fields are read in Append's order while the current character is not '}' and the
			// text has not ended. Once either happens, every later field keeps the value it
			// already had rather than being reset to zero. A record with only aid and ticket
			// therefore updates just those two.
			if(offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, aidParser, ref offset);
			if(offset < p.Length && p[offset] != '}') ticket = Utility.Parse<int>(p, ticketParser, ref offset);
			if(offset < p.Length && p[offset] != '}') point = Utility.Parse<int>(p, pointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') freepoint = Utility.Parse<int>(p, freepointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') totalpoint = Utility.Parse<int>(p, totalpointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') total_purchase_point = Utility.Parse<int>(p, totalPurchasePointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') costpoint = Utility.Parse<int>(p, costpointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_totalpoint = Utility.Parse<int>(p, questTotalpointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_purchase_point = Utility.Parse<int>(p, questPurchasePointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_costpoint = Utility.Parse<int>(p, questCostpointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_score = Utility.Parse<int>(p, questScoreParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_as_player = Utility.Parse<int>(p, questAsPlayerParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_as_boss = Utility.Parse<int>(p, questAsBossParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_win_battle = Utility.Parse<int>(p, questWinBattleParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_finish_battle = Utility.Parse<int>(p, questFinishBattleParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_advertise = Utility.Parse<int>(p, questAdvertiseParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_take_fire = Utility.Parse<int>(p, questTakeFireParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_take_water = Utility.Parse<int>(p, questTakeWaterParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_take_leaf = Utility.Parse<int>(p, questTakeLeafParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_reviving = Utility.Parse<int>(p, questRevivingParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_revived = Utility.Parse<int>(p, questRevivedParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_kill_monster = Utility.Parse<int>(p, questKillMonsterParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_kill_boss = Utility.Parse<int>(p, questKillBossParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_stoning = Utility.Parse<int>(p, questStoningParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_stoned = Utility.Parse<int>(p, questStonedParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_fb_invite = Utility.Parse<int>(p, questFbInviteParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_screen_shot = Utility.Parse<int>(p, questScreenShotParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_vs_battle = Utility.Parse<int>(p, questVsBattleParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_irairabou = Utility.Parse<int>(p, questIrairabouParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_irairabou_perfect = Utility.Parse<int>(p, questIrairabouPerfectParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_active = Utility.Parse<int>(p, questActiveParser, ref offset);
			// DateTime.Parse reads this with the current culture, matching the default formatting
			// used in Append.
			if(offset < p.Length && p[offset] != '}') quest_reset = Utility.Parse<DateTime>(p, questResetParser, ref offset);
			while(offset < p.Length && p[offset] != '}') offset++;
			// The loop above skips any text left before '}', such as values beyond the ones read
			// here. This step then moves past the brace so the caller's offset sits at whatever
			// follows the record.
			offset++;
		}
	}
}
