/*
 * Records a friend invitation, a uid, the sending and receiving aids and a time, and converts it
 * between object, binary and brace-delimited text. Pack, Unpack, Append and Parse all keep the
 * order uid, send_aid, get_aid, time after the base class's fields. Each writer must stay in step
 * with its reader.
 */
using System;
using System.Text;

namespace Jalbevo
{
	[SQL("game_friend_invite")]
	public class DB_FRIEND_INVITE_DATA : DB_DATA
	{
		public long uid;
		public long send_aid;
		public long get_aid;
		/// <summary>
		/// Holds DateTime.MinValue until Unpack or Parse sets it.
		/// </summary>
		public DateTime time;

		public DB_FRIEND_INVITE_DATA()
		{
		}

		public DB_FRIEND_INVITE_DATA(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public DB_FRIEND_INVITE_DATA(string p)
		{
			Parse( p );
		}


		public override void Pack(BinaryPacker packer)
		{
			base.Pack( packer );
			packer.Write( uid );
			packer.Write( send_aid );
			packer.Write( get_aid );
			packer.Write( time );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			uid = unpacker.ReadInt64();
			send_aid = unpacker.ReadInt64();
			get_aid = unpacker.ReadInt64();
			time = unpacker.ReadDateTime();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( uid );
			builder.Append( "," );
			builder.Append( send_aid );
			builder.Append( "," );
			builder.Append( get_aid );
			builder.Append( "," );
			// Written in DateTime's default text form and read back in Parse with DateTime.Parse,
			// so this text must stay in a form that method accepts.
			builder.Append( time );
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
				uid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				send_aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				get_aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				time = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
