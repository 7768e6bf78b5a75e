/*
 * Keeps a three-field record and converts it to and from a binary stream and a brace-delimited
 * text form. In each direction the base class is handled first.
 */
using Jalbevo;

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
		
		public DB_CHARACTER_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		
		public DB_CHARACTER_DATA(string p)
		{
			this.Parse(p);
		}
		
		/// <summary>
		/// Writes two longs and then xid as a 4-byte unsigned value. Unpack reads them back with
		/// ReadUInt32 in the same order, and the two methods must stay in step.
		/// </summary>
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
			builder.Append("}");
		}
		
		/// <summary>
		/// A '}' met before xid leaves xid at its existing value, which is zero for a newly built
		/// record.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
