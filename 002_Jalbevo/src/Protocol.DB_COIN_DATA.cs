/*
 * Holds account point balances and their purchase, cost and quest counters as a record that
 * crosses the wire in binary and prints as brace text. All four conversions walk the nine fields
 * in one fixed order, so an added field must go to the same place in each. With no Header override
 * it reports 0.
 */
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// Marked with the account table name, as are DB_ACCOUNT_FBINVITE_DATA and DB_REWARD_DATA.
	/// </summary>
	[SQL("account")]
	public class DB_COIN_DATA : DB_DATA
	{
		public long aid;
		public int point;
		public int freepoint;
		public int totalpoint;
		public int total_purchase_point;
		public int costpoint;
		public int quest_totalpoint;
		public int quest_purchase_point;
		public int quest_costpoint;

		public DB_COIN_DATA()
		{
		}

		public DB_COIN_DATA(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_COIN_DATA(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			// The base writes nothing, so the binary form starts with aid as an Int64, followed by
			// eight Int32 values.
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(point);
			packer.Write(freepoint);
			packer.Write(totalpoint);
			packer.Write(total_purchase_point);
			packer.Write(costpoint);
			packer.Write(quest_totalpoint);
			packer.Write(quest_purchase_point);
			packer.Write(quest_costpoint);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			point = unpacker.ReadInt32();
			freepoint = unpacker.ReadInt32();
			totalpoint = unpacker.ReadInt32();
			total_purchase_point = unpacker.ReadInt32();
			costpoint = unpacker.ReadInt32();
			quest_totalpoint = unpacker.ReadInt32();
			quest_purchase_point = unpacker.ReadInt32();
			quest_costpoint = unpacker.ReadInt32();
		}

		public override void Append(StringBuilder builder)
		{
			// Each value is followed by a comma, including the last, so a new instance prints as
			// {0,0,0,0,0,0,0,0,0,}.
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid); builder.Append(",");
			builder.Append(point); builder.Append(",");
			builder.Append(freepoint); builder.Append(",");
			builder.Append(totalpoint); builder.Append(",");
			builder.Append(total_purchase_point); builder.Append(",");
			builder.Append(costpoint); builder.Append(",");
			builder.Append(quest_totalpoint); builder.Append(",");
			builder.Append(quest_purchase_point); builder.Append(",");
			builder.Append(quest_costpoint); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// Each field is read only while offset is inside the text and not on a }. Once either
			// check fails, every remaining field keeps its current value, so the constructor that
			// takes text leaves those fields at 0.
			if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse<long>(p, long.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { point = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { freepoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { totalpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_purchase_point = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { costpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_totalpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_purchase_point = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_costpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
