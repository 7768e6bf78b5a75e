/*
 * Represents an account row of points, score and advertise counters, converted between objects,
 * binary streams and brace text. Pack and Unpack must list the ten fields in the same order and
 * with the same types, and Append and Parse must agree the same way, because neither format
 * carries field names. It reports the DB_DATA Header of 0.
 */
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// Bound to the account table by SQLAttribute, which keeps the string in its table field.
	/// </summary>
	[SQL("account")]
	public class DB_REWARD_DATA : DB_DATA
	{
		public long aid;
		public int point;
		public int freepoint;
		public int totalpoint;
		public int costpoint;
		public int quest_totalpoint;
		public int quest_costpoint;
		public int score;
		public int total_advertise;
		public int quest_advertise;

		public DB_REWARD_DATA()
		{
		}

		public DB_REWARD_DATA(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_REWARD_DATA(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(point);
			packer.Write(freepoint);
			packer.Write(totalpoint);
			packer.Write(costpoint);
			packer.Write(quest_totalpoint);
			packer.Write(quest_costpoint);
			// score sits between the cost counters and the advertise counters here and in every
			// other method. Moving it in only one method shifts every value read after it.
			packer.Write(score);
			packer.Write(total_advertise);
			packer.Write(quest_advertise);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			point = unpacker.ReadInt32();
			freepoint = unpacker.ReadInt32();
			totalpoint = unpacker.ReadInt32();
			costpoint = unpacker.ReadInt32();
			quest_totalpoint = unpacker.ReadInt32();
			quest_costpoint = unpacker.ReadInt32();
			score = unpacker.ReadInt32();
			total_advertise = unpacker.ReadInt32();
			quest_advertise = unpacker.ReadInt32();
		}

		public override void Append(StringBuilder builder)
		{
			// With aid 12 and every other field 0, the output is {12,0,0,0,0,0,0,0,0,0,}.
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid); builder.Append(",");
			builder.Append(point); builder.Append(",");
			builder.Append(freepoint); builder.Append(",");
			builder.Append(totalpoint); builder.Append(",");
			builder.Append(costpoint); builder.Append(",");
			builder.Append(quest_totalpoint); builder.Append(",");
			builder.Append(quest_costpoint); builder.Append(",");
			builder.Append(score); builder.Append(",");
			builder.Append(total_advertise); builder.Append(",");
			builder.Append(quest_advertise); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// base.Parse reads nothing, so offset still points at the first value when aid is
			// read.
			if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse<long>(p, long.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { point = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { freepoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { totalpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { costpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_totalpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_costpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { score = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_advertise = Utility.Parse<int>(p, int.Parse, ref offset); }
			// After this last field, the closing loop skips any leftover text up to and past the
			// }, so an enclosing parser resumes after this record.
			if (offset < p.Length && p[offset] != '}') { quest_advertise = Utility.Parse<int>(p, int.Parse, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
