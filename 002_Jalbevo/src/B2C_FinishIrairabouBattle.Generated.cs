/*
 * Carries the end-of-round result of the Irairabou mode: three flags, an old record, a server
 * best, this round's value and lifetime and quest counters, all following the B2C_FinishBattle
 * data. Pack and Unpack write and read the three booleans first and then eight Int32 values, and
 * Append and Parse use the same order in text. Keeping that order identical in all four methods is
 * what lets each side decode the other's data.
 */
namespace Jalbevo
{

	public class B2C_FinishIrairabouBattle : B2C_FinishBattle
	{
		/// <summary>
		/// The three bools always precede the ints in both binary and text, so a new flag placed
		/// among them moves every int that follows.
		/// </summary>
		public bool perfect = false;
		public bool achieving_total = false;
		public bool achieving_best = false;
		/// <summary>
		/// old_record, server_best_irairabou and best_irairabou are separate values; this class
		/// never compares or updates them itself.
		/// </summary>
		public int old_record = 0;
		public int server_best_irairabou = 0;
		public int total_irairabou = 0;
		public int current_irairabou = 0;
		public int best_irairabou = 0;
		public int total_irairabou_perfect = 0;
		public int quest_irairabou = 0;
		public int quest_irairabou_perfect = 0;

		public B2C_FinishIrairabouBattle() {}
		public B2C_FinishIrairabouBattle(BinaryUnpacker unpacker)
		{
		    Unpack(unpacker);
		}
		public B2C_FinishIrairabouBattle(string p)
		{
		    Parse(p);
		}

		public override uint Header
		{
		    get { return 0x2465D2; }
		}
		/// <summary>
		/// Base data, then the three bools, then the eight ints in declaration order; Unpack reads
		/// them back by position alone.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(perfect);
			packer.Write(achieving_total);
			packer.Write(achieving_best);
			packer.Write(old_record);
			packer.Write(server_best_irairabou);
			packer.Write(total_irairabou);
			packer.Write(current_irairabou);
			packer.Write(best_irairabou);
			packer.Write(total_irairabou_perfect);
			packer.Write(quest_irairabou);
			packer.Write(quest_irairabou_perfect);
		}
		/// <summary>
		/// Reads with ReadBoolean three times before any ReadInt32, matching the write order in
		/// Pack exactly.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			perfect = unpacker.ReadBoolean();
			achieving_total = unpacker.ReadBoolean();
			achieving_best = unpacker.ReadBoolean();
			old_record = unpacker.ReadInt32();
			server_best_irairabou = unpacker.ReadInt32();
			total_irairabou = unpacker.ReadInt32();
			current_irairabou = unpacker.ReadInt32();
			best_irairabou = unpacker.ReadInt32();
			total_irairabou_perfect = unpacker.ReadInt32();
			quest_irairabou = unpacker.ReadInt32();
			quest_irairabou_perfect = unpacker.ReadInt32();
		}
		/// <summary>
		/// Booleans go through StringBuilder.Append(bool), which writes "True" or "False";
		/// bool.Parse in Parse accepts both, so the text round-trips.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(perfect);
			builder.Append(",");
			builder.Append(achieving_total);
			builder.Append(",");
			builder.Append(achieving_best);
			builder.Append(",");
			builder.Append(old_record);
			builder.Append(",");
			builder.Append(server_best_irairabou);
			builder.Append(",");
			builder.Append(total_irairabou);
			builder.Append(",");
			builder.Append(current_irairabou);
			builder.Append(",");
			builder.Append(best_irairabou);
			builder.Append(",");
			builder.Append(total_irairabou_perfect);
			builder.Append(",");
			builder.Append(quest_irairabou);
			builder.Append(",");
			builder.Append(quest_irairabou_perfect);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '{') {
					break;
				}
			}
			++offset;
			base.Parse(p, ref offset);
			// Each value is read only while the cursor is inside the string and not on '}', so a
			// shortened text leaves later fields unchanged.
			if (offset < p.Length && p[offset] != '}') {
				perfect = Utility.Parse<bool>(p, bool.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				achieving_total = Utility.Parse<bool>(p, bool.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				achieving_best = Utility.Parse<bool>(p, bool.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				old_record = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				server_best_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				current_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				best_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_irairabou_perfect = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_irairabou_perfect = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			// Skips the trailing comma and anything else up to '}', then steps past it so an
			// enclosing parser resumes after this message.
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '}') {
					break;
				}
			}
			++offset;
		}
	}
}
