/*
 * Holds one row of the game_character table: three fields after the base DB_DATA part. Pack and
 * Unpack handle binary, and Append and Parse handle brace-delimited text, each in the order base,
 * uid, aid, xid.
 */
using UnityEngine;
using System.Text;

namespace Jalbevo
{
	[SQL("game_character")]
	public class DB_CHARACTER_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public uint xid;

		public DB_CHARACTER_DATA()
		{
		}

		/// <summary>
		/// Fills the object straight from the unpacker. The stream must be positioned at the start
		/// of a record written by Pack.
		/// </summary>
		public DB_CHARACTER_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public DB_CHARACTER_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.xid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			this.xid = unpacker.ReadUInt32();
		}

		static Utility.Parser<long> s_parse_uid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<long> s_parse_aid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<uint> s_parse_xid = new Utility.Parser<uint>(uint.Parse);
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);			builder.Append(",");
			builder.Append(this.aid);			builder.Append(",");
			// Example: uid 5, aid 7 and xid 9 give "{", then the base text, then "5,7,9,}".
			builder.Append(this.xid);			builder.Append(",");
			builder.Append("}");
		}
		
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse(p, s_parse_uid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse(p, s_parse_aid, ref offset);
			// This read is skipped if the record has already closed, which leaves xid at its
			// current value.
			if (offset < p.Length && p[offset] != '}') this.xid = Utility.Parse(p, s_parse_xid, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
