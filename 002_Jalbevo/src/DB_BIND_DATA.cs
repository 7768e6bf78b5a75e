/*
 * Holds an account's aid together with its account string and its fb_uid and twitter_uid, and
 * converts it to and from binary and brace-delimited text. All four conversion methods list these
 * fields in the same order after the base class's fields, so a change to one must be repeated in
 * the other three.
 */
using System.Text;

namespace Jalbevo
{
	[SQL("account")]
	public class DB_BIND_DATA : DB_DATA
	{
		public long aid;
		public string account = string.Empty;
		public string fb_uid = string.Empty;
		public string twitter_uid = string.Empty;

		public DB_BIND_DATA()
		{
		}

		public DB_BIND_DATA(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public DB_BIND_DATA(string p)
		{
			Parse( p );
		}


		public override void Pack(BinaryPacker packer)
		{
			base.Pack( packer );
			// The binary order is aid, account, fb_uid, twitter_uid, and Unpack reads them back in
			// that order.
			packer.Write( aid );
			packer.Write( account );
			packer.Write( fb_uid );
			packer.Write( twitter_uid );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			aid = unpacker.ReadInt64();
			account = unpacker.ReadString();
			fb_uid = unpacker.ReadString();
			twitter_uid = unpacker.ReadString();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( aid );
			builder.Append( "," );
			builder.Append( account );
			builder.Append( "," );
			builder.Append( fb_uid );
			builder.Append( "," );
			builder.Append( twitter_uid );
			builder.Append( "," );
			builder.Append("}");
		}


		public override void Parse(string p, ref int offset)
		{
			while( offset<p.Length && p[offset]!='{' )
				offset++;
			offset++;
			base.Parse( p, ref offset );
			// A missing trailing field leaves its value as it was; text that ends after fb_uid,
			// for example, keeps twitter_uid at its previous value.
			if( offset < p.Length && p[offset] != '}' )
				aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				account = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				fb_uid = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				twitter_uid = Utility.Parse( p, ref offset );
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
