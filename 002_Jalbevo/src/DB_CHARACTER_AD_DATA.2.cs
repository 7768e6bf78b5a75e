/*
 * Holds one row of the game_character_ad table: two long and two uint fields after the base
 * DB_DATA part. Pack and Unpack convert it to and from binary, and Append and Parse convert it to
 * and from brace-delimited text. Every form writes the base part first, then uid, aid, xid and
 * times.
 */
using UnityEngine;
using System.Text;

namespace Jalbevo
{
	[SQL("game_character_ad")]
	public class DB_CHARACTER_AD_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public uint xid;
		public uint times;

		public DB_CHARACTER_AD_DATA()
		{
		}

		public DB_CHARACTER_AD_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public DB_CHARACTER_AD_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.xid);
			packer.Write(this.times);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			// xid and times are read as unsigned 32-bit values to match the uint writes in Pack.
			this.xid = unpacker.ReadUInt32();
			this.times = unpacker.ReadUInt32();
		}

		static Utility.Parser<long> s_parse_uid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<long> s_parse_aid = new Utility.Parser<long>(long.Parse);
		/// <summary>
		/// These static delegates are built once for the class and shared by all instances. They
		/// wrap uint.Parse for the two unsigned fields.
		/// </summary>
		static Utility.Parser<uint> s_parse_xid = new Utility.Parser<uint>(uint.Parse);
		static Utility.Parser<uint> s_parse_times = new Utility.Parser<uint>(uint.Parse);
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);			builder.Append(",");
			builder.Append(this.aid);			builder.Append(",");
			builder.Append(this.xid);			builder.Append(",");
			builder.Append(this.times);			builder.Append(",");
			builder.Append("}");
		}
		
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			// Steps past the '{' found by the loop above. If p has none, offset is already past
			// the end and no field below is read.
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse(p, s_parse_uid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse(p, s_parse_aid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid = Utility.Parse(p, s_parse_xid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.times = Utility.Parse(p, s_parse_times, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
