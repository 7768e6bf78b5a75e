/*
 * Holds account point totals and invite counters as a record that moves in binary and text form.
 * Pack, Unpack, Append and Parse all visit the eight fields in the same order, and each reader
 * depends on that order matching its writer. As a DB_DATA it overrides no Header, so it reports 0.
 */
using System;
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// SQLAttribute ties this record to the account table; C# lets the usage drop the Attribute
	/// suffix.
	/// </summary>
	[SQL("account")]
	public class DB_ACCOUNT_FBINVITE_DATA : DB_DATA
	{
		public long aid;
		public int freepoint;
		public int totalpoint;
		public int quest_totalpoint;
		public int fb_invite_num;
		public DateTime fb_invite_reset;
		public int total_fb_invite;
		public int quest_fb_invite;

		public DB_ACCOUNT_FBINVITE_DATA()
		{
		}

		public DB_ACCOUNT_FBINVITE_DATA(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_ACCOUNT_FBINVITE_DATA(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(freepoint);
			packer.Write(totalpoint);
			packer.Write(quest_totalpoint);
			packer.Write(fb_invite_num);
			packer.Write(fb_invite_reset);
			packer.Write(total_fb_invite);
			packer.Write(quest_fb_invite);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			freepoint = unpacker.ReadInt32();
			totalpoint = unpacker.ReadInt32();
			quest_totalpoint = unpacker.ReadInt32();
			fb_invite_num = unpacker.ReadInt32();
			// Reads exactly the sequence Pack wrote: one Int64, four Int32, a DateTime, then two
			// Int32. Adding or reordering a field means changing both methods together.
			fb_invite_reset = unpacker.ReadDateTime();
			total_fb_invite = unpacker.ReadInt32();
			quest_fb_invite = unpacker.ReadInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid); builder.Append(",");
			builder.Append(freepoint); builder.Append(",");
			builder.Append(totalpoint); builder.Append(",");
			builder.Append(quest_totalpoint); builder.Append(",");
			builder.Append(fb_invite_num); builder.Append(",");
			// StringBuilder formats the DateTime with the current culture, and Parse reads it back
			// with DateTime.Parse, which also uses the current culture by default.
			builder.Append(fb_invite_reset); builder.Append(",");
			builder.Append(total_fb_invite); builder.Append(",");
			builder.Append(quest_fb_invite); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// Fields are read in Append order. Each is filled only while text remains and no } has
			// been reached, so shorter text leaves the trailing fields at their current values.
			if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse<long>(p, long.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { freepoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { totalpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_totalpoint = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { fb_invite_num = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { fb_invite_reset = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_fb_invite = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_fb_invite = Utility.Parse<int>(p, int.Parse, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
