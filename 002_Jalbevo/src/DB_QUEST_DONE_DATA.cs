/*
 * Holds one record of four numbers and converts it both ways. Pack and Unpack move it through a
 * binary stream, and Append and Parse move it through a brace-delimited text. Each method lets the
 * base class handle its part first and then uses the same field order.
 */
using Jalbevo;

namespace Jalbevo 
{
    [SQL("game_quest_done")]
	public class DB_QUEST_DONE_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public int type;
		public int xml_index;
		
		public DB_QUEST_DONE_DATA()
		{
		}
		
		public DB_QUEST_DONE_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		
		public DB_QUEST_DONE_DATA(string p)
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
		
		/// <summary>
		/// Must read exactly what Pack writes, in the same order and widths: two 8-byte longs, then
		/// two 4-byte ints.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			this.type = unpacker.ReadInt32();
			this.xml_index = unpacker.ReadInt32();
		}
		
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
		/// Each field is read only while the cursor is short of '}', so a record that is cut short
		/// keeps the current values of its trailing fields. The final loop leaves offset just past
		/// '}' so a following record can be read.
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
