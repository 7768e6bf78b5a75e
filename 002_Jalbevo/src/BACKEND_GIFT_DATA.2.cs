/*
 * Holds one record tagged with the SQL name backend_gift and moves it between a binary stream
 * (Pack, Unpack) and a brace-delimited text form (Append, Parse). Every form handles the base
 * DB_DATA part first, then this class's fields in one fixed sequence from backend_id through the
 * four type/xid/num slots to message. The binary form carries no field names or lengths, so Pack
 * and Unpack must list fields in the same order with matching types, or every later field is
 * misread.
 */
using System;
using System.Text;


namespace Jalbevo
{
	[SQL("backend_gift")]
	public class BACKEND_GIFT_DATA : DB_DATA
	{
		public long 	backend_id;
		public DateTime	backend_time = DateTime.MinValue;
		public string	target = String.Empty;
		public uint 	title;
		public DateTime	time = DateTime.MinValue;
		/// <summary>
		/// First of four slots, each a byte type, a uint xid and an int num, always handled in that
		/// order; adding a slot means extending all four methods together.
		/// </summary>
		public byte 	type_1;
		public uint 	xid_1;
		public int 	num_1;
		public byte 	type_2;
		public uint 	xid_2;
		public int 	num_2;
		public byte 	type_3;
		public uint 	xid_3;
		public int 	num_3;
		public byte 	type_4;
		public uint 	xid_4;
		public int 	num_4;
		public string	message = String.Empty;

		public	BACKEND_GIFT_DATA()
		{
		}

		/// <summary>
		/// Field initializers have already run when Unpack overwrites them, so every field ends up
		/// taken from the stream.
		/// </summary>
		public	BACKEND_GIFT_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	BACKEND_GIFT_DATA(string p)
		{
			Parse(p);
		}

		/// <summary>
		/// Each field goes through the packer overload for its declared type, so changing a field's
		/// type changes its encoded size and breaks Unpack unless the matching Read call changes
		/// too.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(backend_id);
			packer.Write(backend_time);
			packer.Write(target);
			packer.Write(title);
			packer.Write(time);
			packer.Write(type_1);
			packer.Write(xid_1);
			packer.Write(num_1);
			packer.Write(type_2);
			packer.Write(xid_2);
			packer.Write(num_2);
			packer.Write(type_3);
			packer.Write(xid_3);
			packer.Write(num_3);
			packer.Write(type_4);
			packer.Write(xid_4);
			packer.Write(num_4);
			packer.Write(message);
		}

		/// <summary>
		/// Mirror of Pack: each Read call must match the Write overload at the same position, e.g.
		/// type_1 is written as a byte and read with ReadByte.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			backend_id = unpacker.ReadInt64();
			backend_time = unpacker.ReadDateTime();
			target = unpacker.ReadString();
			title = unpacker.ReadUInt32();
			time = unpacker.ReadDateTime();
			type_1 = unpacker.ReadByte();
			xid_1 = unpacker.ReadUInt32();
			num_1 = unpacker.ReadInt32();
			type_2 = unpacker.ReadByte();
			xid_2 = unpacker.ReadUInt32();
			num_2 = unpacker.ReadInt32();
			type_3 = unpacker.ReadByte();
			xid_3 = unpacker.ReadUInt32();
			num_3 = unpacker.ReadInt32();
			type_4 = unpacker.ReadByte();
			xid_4 = unpacker.ReadUInt32();
			num_4 = unpacker.ReadInt32();
			message = unpacker.ReadString();
		}

		/// <summary>
		/// Produces '{', the base text, each field followed by a comma (the last one included),
		/// then '}'. With backend_id 12 the output starts '{' plus the base text plus '12,', and
		/// with message 'hi' it ends 'hi,}'. DateTime values use the current culture's default
		/// format, which DateTime.Parse reads back.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(backend_id);
			builder.Append(',');
			builder.Append(backend_time);
			builder.Append(',');
			builder.Append(target);
			builder.Append(',');
			builder.Append(title);
			builder.Append(',');
			builder.Append(time);
			builder.Append(',');
			builder.Append(type_1);
			builder.Append(',');
			builder.Append(xid_1);
			builder.Append(',');
			builder.Append(num_1);
			builder.Append(',');
			builder.Append(type_2);
			builder.Append(',');
			builder.Append(xid_2);
			builder.Append(',');
			builder.Append(num_2);
			builder.Append(',');
			builder.Append(type_3);
			builder.Append(',');
			builder.Append(xid_3);
			builder.Append(',');
			builder.Append(num_3);
			builder.Append(',');
			builder.Append(type_4);
			builder.Append(',');
			builder.Append(xid_4);
			builder.Append(',');
			builder.Append(num_4);
			builder.Append(',');
			builder.Append(message);
			builder.Append(',');
			builder.Append('}');
		}
			
		/// <summary>
		/// Reads the text form starting at offset, which is passed by ref so one string can hold
		/// several records parsed in sequence. Each field is assigned only while offset is inside
		/// the string and the current character is not '}'; otherwise it keeps its current value.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			// Skips leading characters up to the opening brace; if there is none, offset reaches
			// p.Length and the increment below moves it one past the end, so every field check
			// fails.
			for (; offset < p.Length && p[offset] != '{'; ++offset)
			{
				;
			}
			++offset;
			base.Parse(p, ref offset);
			// Each guard re-checks the bound because the previous Utility.Parse call may have
			// moved offset to the end.
			if (offset < p.Length && p[offset] != '}') 
			{
				this.backend_id = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.backend_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.target = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.title = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.type_1 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.xid_1 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.num_1 = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.type_2 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.xid_2 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.num_2 = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.type_3 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.xid_3 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.num_3 = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.type_4 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.xid_4 = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.num_4 = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.message = Utility.Parse(p, ref offset);
			}
			// Skips anything left before the closing brace, such as extra trailing fields, then
			// steps past it so offset points at whatever follows this record.
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
