/*
 * Holds one gift row, with a target, a title, a message, two timestamps and four reward slots of
 * type, xid and num, and moves it between object, binary and text forms. Pack and Unpack walk the
 * fields in one shared order after the base class's own fields. Append and Parse do the same for a
 * brace-delimited, comma-separated text form. A field that is added or moved must change in all
 * four methods at once, or the binary and text readers will fall out of step.
 */
using System;
using System.Text;

namespace Jalbevo
{
	[SQL("backend_gift")]
	public class BACKEND_GIFT_DATA : DB_DATA
	{
		/// <summary>
		/// Strings start empty rather than null, so a default-constructed gift never passes null to
		/// Pack or Append.
		/// </summary>
		public string target = string.Empty;
		public long backend_id;
		public DateTime backend_time;
		public uint title;
		public string message = string.Empty;
		public DateTime time;
		/// <summary>
		/// Slots 1 to 4 share one layout: a byte type, a uint xid and an int num. A slot that is
		/// never set stays at 0, 0, 0.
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

		public BACKEND_GIFT_DATA()
		{
		}

		public BACKEND_GIFT_DATA(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public BACKEND_GIFT_DATA(string p)
		{
			Parse( p );
		}


		public override void Pack(BinaryPacker packer)
		{
			base.Pack( packer );
			// The binary order is backend_id, backend_time, target, title, time, the four slots,
			// then message. This differs from the declaration order, so Unpack must mirror this
			// list, not the field list.
			packer.Write( backend_id );
			packer.Write( backend_time );
			packer.Write( target );
			packer.Write( title );
			packer.Write( time );
			packer.Write( type_1 );
			packer.Write( xid_1 );
			packer.Write( num_1 );
			packer.Write( type_2 );
			packer.Write( xid_2 );
			packer.Write( num_2 );
			packer.Write( type_3 );
			packer.Write( xid_3 );
			packer.Write( num_3 );
			packer.Write( type_4 );
			packer.Write( xid_4 );
			packer.Write( num_4 );
			packer.Write( message );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			// Reads fields in exactly Pack's order. Reading one out of place shifts every later
			// read; swapping title and time, for example, would decode time's bytes as title and
			// misread all four slots.
			base.Unpack( unpacker );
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


		public override void Append(StringBuilder builder)
		{
			// The text form is '{', then the base fields, then every field followed by a comma,
			// the last one included, then '}'.
			builder.Append("{");
			base.Append( builder );
			builder.Append( backend_id );
			builder.Append( "," );
			// DateTime values go through StringBuilder's default formatting here and come back
			// through DateTime.Parse in Parse.
			builder.Append( backend_time );
			builder.Append( "," );
			builder.Append( target );
			builder.Append( "," );
			builder.Append( title );
			builder.Append( "," );
			builder.Append( time );
			builder.Append( "," );
			builder.Append( type_1 );
			builder.Append( "," );
			builder.Append( xid_1 );
			builder.Append( "," );
			builder.Append( num_1 );
			builder.Append( "," );
			builder.Append( type_2 );
			builder.Append( "," );
			builder.Append( xid_2 );
			builder.Append( "," );
			builder.Append( num_2 );
			builder.Append( "," );
			builder.Append( type_3 );
			builder.Append( "," );
			builder.Append( xid_3 );
			builder.Append( "," );
			builder.Append( num_3 );
			builder.Append( "," );
			builder.Append( type_4 );
			builder.Append( "," );
			builder.Append( xid_4 );
			builder.Append( "," );
			builder.Append( num_4 );
			builder.Append( "," );
			builder.Append( message );
			builder.Append( "," );
			builder.Append("}");
		}


		public override void Parse(string p, ref int offset)
		{
			// Skips any leading text up to '{' and steps over it, so offset may start before the
			// record.
			while( offset<p.Length && p[offset]!='{' )
				offset++;
			offset++;
			base.Parse( p, ref offset );
			// Each field is read only while offset is in range and not at '}'. Text that stops
			// after title therefore leaves time, the four slots and message at their current
			// values.
			if( offset < p.Length && p[offset] != '}' )
				backend_id = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				backend_time = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				target = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				title = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				time = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				type_1 = Utility.Parse<byte>( p, byte.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				xid_1 = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				num_1 = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				type_2 = Utility.Parse<byte>( p, byte.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				xid_2 = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				num_2 = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				type_3 = Utility.Parse<byte>( p, byte.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				xid_3 = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				num_3 = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				type_4 = Utility.Parse<byte>( p, byte.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				xid_4 = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				num_4 = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				message = Utility.Parse( p, ref offset );
			// Skips any extra fields up to '}' and steps past it, so offset ends on the first
			// character after this record.
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
