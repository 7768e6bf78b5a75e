/*
 * Pairs an aid with an fb_uid and moves that pair between object, binary and text forms, with aid
 * first and fb_uid second in every form, after the base class's fields.
 */
using System.Text;

namespace Jalbevo
{
	[SQL("game_fb_friend")]
	public class DB_FB_FRIEND_DATA : DB_DATA
	{
		public long aid;
		/// <summary>
		/// Starts empty rather than null, so an unset id is never null when packed or appended.
		/// </summary>
		public string fb_uid = string.Empty;

		public DB_FB_FRIEND_DATA()
		{
		}

		public DB_FB_FRIEND_DATA(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public DB_FB_FRIEND_DATA(string p)
		{
			Parse( p );
		}


		public override void Pack(BinaryPacker packer)
		{
			base.Pack( packer );
			packer.Write( aid );
			packer.Write( fb_uid );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			aid = unpacker.ReadInt64();
			fb_uid = unpacker.ReadString();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( aid );
			builder.Append( "," );
			builder.Append( fb_uid );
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
				aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				fb_uid = Utility.Parse( p, ref offset );
			// Any fields beyond fb_uid are skipped up to the closing '}'.
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
