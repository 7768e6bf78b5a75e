/*
 * Stores one typed server setting as an int type and a long value, tied to the server_value table.
 * The binary and text forms both put type first.
 */
using System;
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// With no Header override, this record reports 0 like the other DB_DATA types.
	/// </summary>
	[SQL("server_value")]
	public class DB_SERVER_VALUE : DB_DATA
	{
		public int type;
		public long value;

		public DB_SERVER_VALUE()
		{
		}

		public DB_SERVER_VALUE(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_SERVER_VALUE(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(type);
			packer.Write(value);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			type = unpacker.ReadInt32();
			value = unpacker.ReadInt64();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(type); builder.Append(",");
			builder.Append(value); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') { type = Utility.Parse<int>(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { value = Utility.Parse<long>(p, long.Parse, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		/// <summary>
		/// Names the known type codes. The type field stays a plain int, so codes outside this enum
		/// still round-trip unchanged.
		/// </summary>
		public enum Type : int
		{
			RankExpire = 1,
		}
	}
}
