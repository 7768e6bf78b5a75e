/*
 * Holds one friend link, a uid with aid and tar_aid plus a send_gift flag, and serialises it to
 * binary and text in one fixed field order after the base class's fields.
 */
using System.Text;

namespace Jalbevo
{
	[SQL("game_friend")]
	public class DB_FRIEND_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public long tar_aid;
		/// <summary>
		/// Packed with the boolean overload. In text, StringBuilder writes it as True or False,
		/// which bool.Parse reads back in Parse.
		/// </summary>
		public bool send_gift;

		public DB_FRIEND_DATA()
		{
		}

		public DB_FRIEND_DATA(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public DB_FRIEND_DATA(string p)
		{
			Parse( p );
		}


		public override void Pack(BinaryPacker packer)
		{
			base.Pack( packer );
			packer.Write( uid );
			packer.Write( aid );
			packer.Write( tar_aid );
			packer.Write( send_gift );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			uid = unpacker.ReadInt64();
			aid = unpacker.ReadInt64();
			tar_aid = unpacker.ReadInt64();
			send_gift = unpacker.ReadBoolean();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( uid );
			builder.Append( "," );
			builder.Append( aid );
			builder.Append( "," );
			builder.Append( tar_aid );
			builder.Append( "," );
			builder.Append( send_gift );
			builder.Append( "," );
			builder.Append("}");
		}


		public override void Parse(string p, ref int offset)
		{
			while( offset<p.Length && p[offset]!='{' )
				offset++;
			offset++;
			// Base fields come first inside the braces. Then uid, aid, tar_aid and send_gift are
			// read in turn, stopping as soon as a '}' is reached.
			base.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				uid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				tar_aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				send_gift = Utility.Parse<bool>( p, bool.Parse, ref offset );
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
