/*
 * Serializes a record holding a uint result, a DB_COIN_DATA and a DB_CHARACTER_DATA. Pack and
 * Unpack handle a binary form and Append and Parse a brace-delimited text form. All four methods
 * go through the same three fields in the same order after the base fields, so a new field must go
 * into all four at the same position.
 */
using System.Text;

namespace Jalbevo
{
	public class B2C_BuyCharacter : ProtocolData
	{
		public override uint Header { get { return 3971881u; } }

		public uint result;
		/// <summary>
		/// Both nested records start as objects, so Append works on a fresh instance; Unpack and
		/// Parse replace them with the objects they read.
		/// </summary>
		public DB_COIN_DATA coinData = new DB_COIN_DATA();
		public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();

		public B2C_BuyCharacter()
		{
		}

		public B2C_BuyCharacter( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public B2C_BuyCharacter( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( result );
			packer.Write( coinData );
			packer.Write( charData );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			result = unpacker.ReadUInt32();
			coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
			charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( result );
			builder.Append( "," );
			coinData.Append( builder );
			builder.Append( "," );
			charData.Append( builder );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			// A field is read only while text remains and the cursor is not on '}', so text that
			// ends early leaves the later fields at their current values.
			if ( offset < p.Length && p[ offset ] != '}' ) result = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) coinData = Utility.Parse<DB_COIN_DATA>( p, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) charData = Utility.Parse<DB_CHARACTER_DATA>( p, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<uint> _result_ = null;
	}
}
