/*
 * Holds one row of the game_fbinvite table: two long fields, a string and a timestamp after the
 * base DB_DATA part. Pack and Unpack carry it through binary, and Append and Parse through
 * brace-delimited text. Both use the order base, uid, aid, fb_uid, time.
 */
using UnityEngine;
using System.Text;

namespace Jalbevo
{
	[SQL("game_fbinvite")]
	public class DB_FBINVITE_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		/// <summary>
		/// Initialised to empty rather than null. It stays empty if Parse finds the record closed
		/// before reaching it.
		/// </summary>
		public string fb_uid = string.Empty;
		public System.DateTime time;

		public DB_FBINVITE_DATA()
		{
		}

		public DB_FBINVITE_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public DB_FBINVITE_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.fb_uid);
			packer.Write(this.time);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			this.fb_uid = unpacker.ReadString();
			this.time = unpacker.ReadDateTime();
		}

		static Utility.Parser<long> s_parse_uid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<long> s_parse_aid = new Utility.Parser<long>(long.Parse);
		/// <summary>
		/// There is no delegate for fb_uid, because string fields go through the Utility.Parse
		/// overload that takes no parser.
		/// </summary>
		static Utility.Parser<System.DateTime> s_parse_time = new Utility.Parser<System.DateTime>(System.DateTime.Parse);
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);			builder.Append(",");
			builder.Append(this.aid);			builder.Append(",");
			builder.Append(this.fb_uid);			builder.Append(",");
			// time is written in DateTime's default text form, which Parse reads back through
			// DateTime.Parse.
			builder.Append(this.time);			builder.Append(",");
			builder.Append("}");
		}
		
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse(p, s_parse_uid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse(p, s_parse_aid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.fb_uid = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.time = Utility.Parse(p, s_parse_time, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
