/*
 * A login request message carrying an account string and a version string, convertible to and from
 * binary and brace-delimited text. Its Header is a fixed value for this message type.
 */
using System.Text;

namespace Jalbevo
{
	public class C2M_Login : ProtocolData
	{
		public string account = string.Empty;
		public string version = string.Empty;

		public C2M_Login()
		{
		}

		public C2M_Login(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public C2M_Login(string p)
		{
			Parse( p );
		}

		/// <summary>
		/// Constant for this class and different from M2C_Login's Header.
		/// </summary>
		public override uint Header { get { return 0xC79410; } }

		public override void Pack(BinaryPacker packer)
		{
			// Base fields go first, then account and version, and Unpack must read them in this
			// same order.
			base.Pack( packer );
			packer.Write( account );
			packer.Write( version );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			account = unpacker.ReadString();
			version = unpacker.ReadString();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( account );
			builder.Append( "," );
			builder.Append( version );
			builder.Append( "," );
			builder.Append("}");
		}


		public override void Parse(string p, ref int offset)
		{
			while( offset<p.Length && p[offset]!='{' )
				offset++;
			offset++;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				account = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				version = Utility.Parse( p, ref offset );
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
