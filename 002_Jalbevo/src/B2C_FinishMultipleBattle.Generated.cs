/*
 * Carries the end-of-round result of the multiple-player mode on top of the fields
 * B2C_FinishBattle already holds: one quest_score, fourteen running total_ counters and fourteen
 * quest_ counters. Pack and Unpack move these as Int32 values right after the base class's data,
 * and Append and Parse do the same in text as a braced list with a comma after every value. All
 * four methods keep one field order, so adding, removing or moving a field means changing each of
 * them together, or data written by one side lands in the wrong fields on the other.
 */
namespace Jalbevo
{

	public class B2C_FinishMultipleBattle : B2C_FinishBattle
	{
		/// <summary>
		/// Comes first after the base data in every format; it stays 0 when a text ends before it.
		/// </summary>
		public int quest_score = 0;
		/// <summary>
		/// The fourteen total_ counters run from as_player to stoned, and the quest_ block below
		/// repeats these names in exactly the same order.
		/// </summary>
		public int total_as_player = 0;
		public int total_as_boss = 0;
		public int total_win_battle = 0;
		public int total_finish_battle = 0;
		public int total_advertise = 0;
		public int total_take_fire = 0;
		public int total_take_water = 0;
		public int total_take_leaf = 0;
		public int total_reviving = 0;
		public int total_revived = 0;
		public int total_kill_monster = 0;
		public int total_kill_boss = 0;
		public int total_stoning = 0;
		public int total_stoned = 0;
		/// <summary>
		/// Each quest_ field pairs with the total_ field of the same suffix; keep the two blocks in
		/// step when one gains or loses a counter.
		/// </summary>
		public int quest_as_player = 0;
		public int quest_as_boss = 0;
		public int quest_win_battle = 0;
		public int quest_finish_battle = 0;
		public int quest_advertise = 0;
		public int quest_take_fire = 0;
		public int quest_take_water = 0;
		public int quest_take_leaf = 0;
		public int quest_reviving = 0;
		public int quest_revived = 0;
		public int quest_kill_monster = 0;
		public int quest_kill_boss = 0;
		public int quest_stoning = 0;
		public int quest_stoned = 0;

		/// <summary>
		/// Leaves every counter at zero, ready to be filled and then passed to Pack or Append.
		/// </summary>
		public B2C_FinishMultipleBattle() {}
		/// <summary>
		/// Reads base data and all 29 counters from the unpacker's current position, so it must
		/// already sit at the start of this message's data.
		/// </summary>
		public B2C_FinishMultipleBattle(BinaryUnpacker unpacker)
		{
		    Unpack(unpacker);
		}
		/// <summary>
		/// Goes through the one-argument Parse inherited from the base class, since only the
		/// offset-taking overload is overridden here.
		/// </summary>
		public B2C_FinishMultipleBattle(string p)
		{
		    Parse(p);
		}

		/// <summary>
		/// Fixed per-type value; each message type in this document returns its own distinct value.
		/// </summary>
		public override uint Header
		{
		    get { return 0xA4CADA; }
		}
		/// <summary>
		/// Writes the base data first, then 29 ints in declaration order; Unpack reads them back
		/// purely by position, with no names or markers in between.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(quest_score);
			packer.Write(total_as_player);
			packer.Write(total_as_boss);
			packer.Write(total_win_battle);
			packer.Write(total_finish_battle);
			packer.Write(total_advertise);
			packer.Write(total_take_fire);
			packer.Write(total_take_water);
			packer.Write(total_take_leaf);
			packer.Write(total_reviving);
			packer.Write(total_revived);
			packer.Write(total_kill_monster);
			packer.Write(total_kill_boss);
			packer.Write(total_stoning);
			packer.Write(total_stoned);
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
		}
		/// <summary>
		/// Must read exactly the fields Pack writes, in the same order; one missing or extra read
		/// shifts every later value and the start of whatever follows in the stream.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			quest_score = unpacker.ReadInt32();
			total_as_player = unpacker.ReadInt32();
			total_as_boss = unpacker.ReadInt32();
			total_win_battle = unpacker.ReadInt32();
			total_finish_battle = unpacker.ReadInt32();
			total_advertise = unpacker.ReadInt32();
			total_take_fire = unpacker.ReadInt32();
			total_take_water = unpacker.ReadInt32();
			total_take_leaf = unpacker.ReadInt32();
			total_reviving = unpacker.ReadInt32();
			total_revived = unpacker.ReadInt32();
			total_kill_monster = unpacker.ReadInt32();
			total_kill_boss = unpacker.ReadInt32();
			total_stoning = unpacker.ReadInt32();
			total_stoned = unpacker.ReadInt32();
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
		}
		/// <summary>
		/// With base text B and all counters zero this yields "{B" followed by 29 zeros each
		/// trailed by a comma, then "}", so the last value is also followed by a comma.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(quest_score);
			builder.Append(",");
			builder.Append(total_as_player);
			builder.Append(",");
			builder.Append(total_as_boss);
			builder.Append(",");
			builder.Append(total_win_battle);
			builder.Append(",");
			builder.Append(total_finish_battle);
			builder.Append(",");
			builder.Append(total_advertise);
			builder.Append(",");
			builder.Append(total_take_fire);
			builder.Append(",");
			builder.Append(total_take_water);
			builder.Append(",");
			builder.Append(total_take_leaf);
			builder.Append(",");
			builder.Append(total_reviving);
			builder.Append(",");
			builder.Append(total_revived);
			builder.Append(",");
			builder.Append(total_kill_monster);
			builder.Append(",");
			builder.Append(total_kill_boss);
			builder.Append(",");
			builder.Append(total_stoning);
			builder.Append(",");
			builder.Append(total_stoned);
			builder.Append(",");
			builder.Append(quest_as_player);
			builder.Append(",");
			builder.Append(quest_as_boss);
			builder.Append(",");
			builder.Append(quest_win_battle);
			builder.Append(",");
			builder.Append(quest_finish_battle);
			builder.Append(",");
			builder.Append(quest_advertise);
			builder.Append(",");
			builder.Append(quest_take_fire);
			builder.Append(",");
			builder.Append(quest_take_water);
			builder.Append(",");
			builder.Append(quest_take_leaf);
			builder.Append(",");
			builder.Append(quest_reviving);
			builder.Append(",");
			builder.Append(quest_revived);
			builder.Append(",");
			builder.Append(quest_kill_monster);
			builder.Append(",");
			builder.Append(quest_kill_boss);
			builder.Append(",");
			builder.Append(quest_stoning);
			builder.Append(",");
			builder.Append(quest_stoned);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Skips any characters before the first '{' and steps past it, so the base class starts
		/// reading just inside the brace.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '{') {
					break;
				}
			}
			++offset;
			base.Parse(p, ref offset);
			// A field is read only while the cursor is inside the string and not on '}'; if a text
			// closes after three values, only quest_score, total_as_player and total_as_boss
			// change and the rest keep their current values, zero on a new object.
			if (offset < p.Length && p[offset] != '}') {
				quest_score = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_as_player = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_as_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_win_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_finish_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_advertise = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_take_fire = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_take_water = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_take_leaf = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_reviving = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_revived = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_kill_monster = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_kill_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_stoning = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_stoned = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_as_player = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_as_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_win_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_finish_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_advertise = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_take_fire = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_take_water = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_take_leaf = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_reviving = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_revived = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_kill_monster = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_kill_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_stoning = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_stoned = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			// Skips anything left before the closing brace, such as the trailing comma Append
			// writes or values this class does not read.
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '}') {
					break;
				}
			}
			// Steps past the '}' so a caller parsing a larger text carries on right after this
			// message; if no brace was found, the offset ends one past the string's length and
			// later guards read nothing.
			++offset;
		}
	}
}
