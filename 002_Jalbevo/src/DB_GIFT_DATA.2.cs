/*
 * Holds one row of the game_gift table: three long fields, a title, the sender string, a timestamp
 * and four item slots. Each slot is a byte type, a uint xid and an int num. Pack and Unpack write
 * and read the row as binary, and Append and Parse as brace-delimited text. Every method handles
 * the base DB_DATA part first, then the six header fields, then slots 1 to 4 in order. No format
 * carries field names, so adding or moving a field means changing all four methods at the same
 * position.
 */
using UnityEngine;
using System.Text;

namespace Jalbevo
{
	[SQL("game_gift")]
	public class DB_GIFT_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public long backend_id;
		public uint title;
		public string friend_sender = string.Empty;
		public System.DateTime time;
		/// <summary>
		/// The four slots are separate numbered fields rather than an array, so every method lists
		/// all twelve of them explicitly.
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
			Unpack(unpacker);
		}

		public DB_GIFT_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.backend_id);
			packer.Write(this.title);
			packer.Write(this.friend_sender);
			packer.Write(this.time);
			// Each slot is written as type, xid, num. Slot 1 follows time, and slot 4 ends the
			// record.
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
			// friend_sender is read as a string at the same position where Pack writes it, between
			// title and time.
			this.friend_sender = unpacker.ReadString();
			this.time = unpacker.ReadDateTime();
			// Each type field comes back through ReadByte, matching the byte field it was written
			// from.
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
		/// There is one static delegate per non-string field, shared by all instances.
		/// friend_sender has none because strings use a different Utility.Parse overload.
		/// </summary>
		static Utility.Parser<long> s_parse_uid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<long> s_parse_aid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<long> s_parse_backend_id = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<uint> s_parse_title = new Utility.Parser<uint>(uint.Parse);
		static Utility.Parser<System.DateTime> s_parse_time = new Utility.Parser<System.DateTime>(System.DateTime.Parse);
		static Utility.Parser<byte> s_parse_type_1 = new Utility.Parser<byte>(byte.Parse);
		static Utility.Parser<uint> s_parse_xid_1 = new Utility.Parser<uint>(uint.Parse);
		static Utility.Parser<int> s_parse_num_1 = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<byte> s_parse_type_2 = new Utility.Parser<byte>(byte.Parse);
		static Utility.Parser<uint> s_parse_xid_2 = new Utility.Parser<uint>(uint.Parse);
		static Utility.Parser<int> s_parse_num_2 = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<byte> s_parse_type_3 = new Utility.Parser<byte>(byte.Parse);
		static Utility.Parser<uint> s_parse_xid_3 = new Utility.Parser<uint>(uint.Parse);
		static Utility.Parser<int> s_parse_num_3 = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<byte> s_parse_type_4 = new Utility.Parser<byte>(byte.Parse);
		static Utility.Parser<uint> s_parse_xid_4 = new Utility.Parser<uint>(uint.Parse);
		static Utility.Parser<int> s_parse_num_4 = new Utility.Parser<int>(int.Parse);
		public override void Append(StringBuilder builder)
		{
			// Example: after the base text, a gift with uid 5, aid 7, backend_id 9, title 2,
			// sender "x", time t, and slot 1 set to type 1, xid 100, num 3, with the other slots
			// zero, yields "5,7,9,2,x,t,1,100,3,0,0,0,0,0,0,0,0,0,}".
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);			builder.Append(",");
			builder.Append(this.aid);			builder.Append(",");
			builder.Append(this.backend_id);			builder.Append(",");
			builder.Append(this.title);			builder.Append(",");
			builder.Append(this.friend_sender);			builder.Append(",");
			// time uses DateTime's default string form, the same form that s_parse_time reads back
			// with DateTime.Parse.
			builder.Append(this.time);			builder.Append(",");
			builder.Append(this.type_1);			builder.Append(",");
			builder.Append(this.xid_1);			builder.Append(",");
			builder.Append(this.num_1);			builder.Append(",");
			builder.Append(this.type_2);			builder.Append(",");
			builder.Append(this.xid_2);			builder.Append(",");
			builder.Append(this.num_2);			builder.Append(",");
			builder.Append(this.type_3);			builder.Append(",");
			builder.Append(this.xid_3);			builder.Append(",");
			builder.Append(this.num_3);			builder.Append(",");
			builder.Append(this.type_4);			builder.Append(",");
			builder.Append(this.xid_4);			builder.Append(",");
			builder.Append(this.num_4);			builder.Append(",");
			builder.Append("}");
		}
		
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			// Moves past the opening brace. Without one, offset runs past the end, every guard
			// below fails, and all fields keep their values.
			offset++;
			base.Parse(p, ref offset);
			// Each guard stops reading once the cursor sits on '}' or reaches the end of p. A
			// record that closes early therefore leaves every later field, for example whole
			// slots, at its current value.
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse(p, s_parse_uid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse(p, s_parse_aid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.backend_id = Utility.Parse(p, s_parse_backend_id, ref offset);
			if (offset < p.Length && p[offset] != '}') this.title = Utility.Parse(p, s_parse_title, ref offset);
			// friend_sender uses the overload without a parser delegate, which yields a string
			// directly.
			if (offset < p.Length && p[offset] != '}') this.friend_sender = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.time = Utility.Parse(p, s_parse_time, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_1 = Utility.Parse(p, s_parse_type_1, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_1 = Utility.Parse(p, s_parse_xid_1, ref offset);
			if (offset < p.Length && p[offset] != '}') this.num_1 = Utility.Parse(p, s_parse_num_1, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_2 = Utility.Parse(p, s_parse_type_2, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_2 = Utility.Parse(p, s_parse_xid_2, ref offset);
			if (offset < p.Length && p[offset] != '}') this.num_2 = Utility.Parse(p, s_parse_num_2, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_3 = Utility.Parse(p, s_parse_type_3, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_3 = Utility.Parse(p, s_parse_xid_3, ref offset);
			if (offset < p.Length && p[offset] != '}') this.num_3 = Utility.Parse(p, s_parse_num_3, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type_4 = Utility.Parse(p, s_parse_type_4, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid_4 = Utility.Parse(p, s_parse_xid_4, ref offset);
			// num_4 is the last guarded read. Any text still standing before '}' is skipped by the
			// loop that follows.
			if (offset < p.Length && p[offset] != '}') this.num_4 = Utility.Parse(p, s_parse_num_4, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			// Steps over '}' so that offset ends just after this record, ready for whatever
			// follows in p.
			offset++;
		}
	}
}
