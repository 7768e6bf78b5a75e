/*
 * Stores one record of four numbers and turns it into bytes or text and back again. The binary
 * pair (Pack, Unpack) and the text pair (Append, Parse) each defer to the base class before
 * touching these fields, and both pairs share one field order.
 */
using Jalbevo;

namespace Jalbevo 
{
    [SQL("game_achieve_done")]
	public class DB_ACHIEVE_DONE_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public int type;
		public int xml_index;
		
		public DB_ACHIEVE_DONE_DATA()
		{
		}
		
		public DB_ACHIEVE_DONE_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		
		public DB_ACHIEVE_DONE_DATA(string p)
		{
			this.Parse(p);
		}
		
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.type);
			packer.Write(this.xml_index);
		}
		
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			this.type = unpacker.ReadInt32();
			this.xml_index = unpacker.ReadInt32();
		}
		
		/// <summary>
		/// With uid 7, aid 3, type 1 and xml_index 20 this adds "{", then the base text, then
		/// "7,3,1,20,}". A comma always comes before the closing brace.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);
			builder.Append(",");
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.type);
			builder.Append(",");
			builder.Append(this.xml_index);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Skips to the first '{' and steps past it before the base reads, so any text before the
		/// brace is ignored.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xml_index = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
