/*
 * A login reply message with a result code, an ip and port pair, and the account with its aid,
 * convertible between object, binary and brace-delimited text. Its Header is a fixed value
 * distinct from C2M_Login's.
 */
using System.Text;

namespace Jalbevo
{
	public class M2C_Login : ProtocolData
	{
		public uint result;
		public string ip = string.Empty;
		/// <summary>
		/// Kept as an int, packed with the int overload and parsed with int.Parse, while ip itself
		/// stays a string.
		/// </summary>
		public int port;
		public string account = string.Empty;
		public long aid;

		public M2C_Login()
		{
		}

		public M2C_Login(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public M2C_Login(string p)
		{
			Parse( p );
		}

		public override uint Header { get { return 0xF5ACA7; } }

		public override void Pack(BinaryPacker packer)
		{
			// The binary order is result, ip, port, account, aid after the base fields, and Unpack
			// reads the same sequence.
			base.Pack( packer );
			packer.Write( result );
			packer.Write( ip );
			packer.Write( port );
			packer.Write( account );
			packer.Write( aid );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			result = unpacker.ReadUInt32();
			ip = unpacker.ReadString();
			port = unpacker.ReadInt32();
			account = unpacker.ReadString();
			aid = unpacker.ReadInt64();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( result );
			builder.Append( "," );
			builder.Append( ip );
			builder.Append( "," );
			builder.Append( port );
			builder.Append( "," );
			builder.Append( account );
			builder.Append( "," );
			builder.Append( aid );
			builder.Append( "," );
			builder.Append("}");
		}


		public override void Parse(string p, ref int offset)
		{
			while( offset<p.Length && p[offset]!='{' )
				offset++;
			offset++;
			base.Parse( p, ref offset );
			// Reply text that ends after port leaves account and aid at their current values,
			// which are empty and 0 on a fresh instance.
			if( offset < p.Length && p[offset] != '}' )
				result = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				ip = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				port = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				account = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				aid = Utility.Parse<long>( p, long.Parse, ref offset );
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
