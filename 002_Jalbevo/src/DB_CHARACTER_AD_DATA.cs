/*
 * Keeps a record of two longs and two unsigned counts and moves it through a binary stream or a
 * brace-delimited text. Each direction starts with the base class and then follows uid, aid, xid,
 * times.
 */
using Jalbevo;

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
			this.Unpack(unpacker);
		}
		
		public DB_CHARACTER_AD_DATA(string p)
		{
			this.Parse(p);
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
			this.xid = unpacker.ReadUInt32();
			this.times = unpacker.ReadUInt32();
		}
		
		/// <summary>
		/// With uid 7, aid 3, xid 12 and times 2, the text after the base part is "7,3,12,2,}".
		/// This matches the order in which Parse reads the fields back.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);
			builder.Append(",");
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.xid);
			builder.Append(",");
			builder.Append(this.times);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Each field is parsed from wherever the previous call left offset, so the order here must
		/// match Append. Offset ends one past the closing '}'.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.times = Utility.Parse<uint>(p, uint.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
