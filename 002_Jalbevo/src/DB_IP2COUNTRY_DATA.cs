/*
 * Holds one row mapping an IP range, ip_from to ip_to, to a country code and name. It converts the
 * row between object, binary and brace-delimited text in that field order, after the base class's
 * fields.
 */
using System.Text;

namespace Jalbevo
{
	[SQL("ip2country")]
	public class DB_IP2COUNTRY_DATA : DB_DATA
	{
		/// <summary>
		/// Both ends of the range are kept as strings and handled only by the string overloads, so
		/// this class does no numeric conversion or range check.
		/// </summary>
		public string ip_from = string.Empty;
		public string ip_to = string.Empty;
		public string country_code = string.Empty;
		public string country_name = string.Empty;

		public DB_IP2COUNTRY_DATA()
		{
		}

		public DB_IP2COUNTRY_DATA(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public DB_IP2COUNTRY_DATA(string p)
		{
			Parse( p );
		}


		public override void Pack(BinaryPacker packer)
		{
			base.Pack( packer );
			packer.Write( ip_from );
			packer.Write( ip_to );
			packer.Write( country_code );
			packer.Write( country_name );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			ip_from = unpacker.ReadString();
			ip_to = unpacker.ReadString();
			country_code = unpacker.ReadString();
			country_name = unpacker.ReadString();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( ip_from );
			builder.Append( "," );
			builder.Append( ip_to );
			builder.Append( "," );
			builder.Append( country_code );
			builder.Append( "," );
			builder.Append( country_name );
			builder.Append( "," );
			builder.Append("}");
		}


		public override void Parse(string p, ref int offset)
		{
			while( offset<p.Length && p[offset]!='{' )
				offset++;
			offset++;
			base.Parse( p, ref offset );
			// All four fields use the string form of Utility.Parse. A missing field keeps its
			// prior value, which is the empty string on a fresh instance.
			if( offset < p.Length && p[offset] != '}' )
				ip_from = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				ip_to = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				country_code = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				country_name = Utility.Parse( p, ref offset );
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
