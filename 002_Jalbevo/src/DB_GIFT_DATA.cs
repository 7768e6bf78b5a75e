/*
 * Holds one record with three longs, a title number, a sender string, a time and four reward slots
 * of type, xid and count. It converts the record to and from a binary stream and a brace-delimited
 * text. Every method lets the base class go first and then walks the same eighteen fields in the
 * same order, slot 1 through slot 4. No slot count is stored, so every record always carries all
 * four slots whatever they hold.
 */
using System;
using Jalbevo;

namespace Jalbevo 
{
    [SQL("game_gift")]
	public class DB_GIFT_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public long backend_id;
		public uint title;
		/// <summary>
		/// Starts empty rather than null, so Pack and Append always have a string to write for a
		/// new record.
		/// </summary>
		public string friend_sender = string.Empty;
		public DateTime time;
		/// <summary>
		/// Each slot is a byte type, a uint xid and an int count. The three groups below repeat
		/// this layout, and all four are packed and parsed in slot order.
		/// </summary>
		public byte type_1;
		public uint xid_1;
		public int num_1;
		public byte type_2;
		public uint xid_2;
		public int num_2;
		public byte type_3;
		public uint xid_3;
		public int num_3;
		public byte type_4;
		public uint xid_4;
		public int num_4;
		
		public DB_GIFT_DATA()
		{
		}
		
		public DB_GIFT_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		
		public DB_GIFT_DATA(string p)
		{
			this.Parse(p);
		}
		
		/// <summary>
		/// Writes the header fields, then slots 1 to 4, each as type, xid, num. Unpack reads the
		/// same sequence with ReadByte, ReadUInt32 and ReadInt32, so a change to one slot's layout
		/// must be mirrored there.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.backend_id);
			packer.Write(this.title);
			packer.Write(this.friend_sender);
			packer.Write(this.time);
			packer.Write(this.type_1);
			packer.Write(this.xid_1);
			packer.Write(this.num_1);
			packer.Write(this.type_2);
			packer.Write(this.xid_2);
			packer.Write(this.num_2);
			packer.Write(this.type_3);
			packer.Write(this.xid_3);
			packer.Write(this.num_3);
			packer.Write(this.type_4);
			packer.Write(this.xid_4);
			packer.Write(this.num_4);
		}
		
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			this.backend_id = unpacker.ReadInt64();
			this.title = unpacker.ReadUInt32();
			this.friend_sender = unpacker.ReadString();
			this.time = unpacker.ReadDateTime();
			this.type_1 = unpacker.ReadByte();
			this.xid_1 = unpacker.ReadUInt32();
			this.num_1 = unpacker.ReadInt32();
			this.type_2 = unpacker.ReadByte();
			this.xid_2 = unpacker.ReadUInt32();
			this.num_2 = unpacker.ReadInt32();
			this.type_3 = unpacker.ReadByte();
			this.xid_3 = unpacker.ReadUInt32();
			this.num_3 = unpacker.ReadInt32();
			this.type_4 = unpacker.ReadByte();
			this.xid_4 = unpacker.ReadUInt32();
			this.num_4 = unpacker.ReadInt32();
		}
		
		/// <summary>
		/// For a gift with only slot 1 set to type 2, xid 100, num 5 and the other slots at their
		/// defaults, the slot part reads "2,100,5,0,0,0,0,0,0,0,0,0,}". Unused slots are still
		/// written, as zeros.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);
			builder.Append(",");
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.backend_id);
			builder.Append(",");
			builder.Append(this.title);
			builder.Append(",");
			builder.Append(this.friend_sender);
			builder.Append(",");
			builder.Append(this.time);
			builder.Append(",");
			builder.Append(this.type_1);
			builder.Append(",");
			builder.Append(this.xid_1);
			builder.Append(",");
			builder.Append(this.num_1);
			builder.Append(",");
			builder.Append(this.type_2);
			builder.Append(",");
			builder.Append(this.xid_2);
			builder.Append(",");
			builder.Append(this.num_2);
			builder.Append(",");
			builder.Append(this.type_3);
			builder.Append(",");
			builder.Append(this.xid_3);
			builder.Append(",");
			builder.Append(this.num_3);
			builder.Append(",");
			builder.Append(this.type_4);
			builder.Append(",");
			builder.Append(this.xid_4);
			builder.Append(",");
			builder.Append(this.num_4);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Parse stops filling fields at the first '}' it meets. Text that ends after slot 2 leaves
		/// slots 3 and 4 as they were, and offset then lands just past the '}', ready for the next
		/// record.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.backend_id = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.title = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friend_sender = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_1 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_1 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.num_1 = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_2 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_2 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.num_2 = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_3 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_3 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.num_3 = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_4 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_4 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.num_4 = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
