/*
 * Carries the profile and rank data shown for a friend, keyed by aid and fb_uid, and converts it
 * between object, binary and brace-delimited text. The twelve fields go through Pack, Unpack,
 * Append and Parse in one order after the base class's fields, with fb_name last. ClassData
 * derives a value from score on each access and is not part of any serialised form.
 */
using System;
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// Uses the same table name as DB_BIND_DATA, with aid and fb_uid in common but a different set
	/// of fields.
	/// </summary>
	[SQL("account")]
	public class DB_FRIEND_INFO_DATA : DB_DATA
	{
		public long aid;
		public string fb_uid = string.Empty;
		public string name = string.Empty;
		public uint country;
		public int score;
		public int max_rank;
		public int this_rank;
		public int last_rank;
		public uint play_character;
		public DateTime login_time;
		public uint bypass;
		/// <summary>
		/// Marked [SkipSQL], yet it is still packed, unpacked, appended and parsed like every other
		/// field, as the last one in each form.
		/// </summary>
		[SkipSQL]public string fb_name = string.Empty;

		public DB_FRIEND_INFO_DATA()
		{
		}

		public DB_FRIEND_INFO_DATA(BinaryUnpacker unpacker)
		{
			Unpack( unpacker );
		}

		public DB_FRIEND_INFO_DATA(string p)
		{
			Parse( p );
		}

		/// <summary>
		/// Recomputed on every read by passing Type.Score and the current score to
		/// _ACHIEVE_.FindCurrent. Nothing is cached, so a later change to score shows at the next
		/// read.
		/// </summary>
		public _ACHIEVE_ ClassData { get { return _ACHIEVE_.FindCurrent( _ACHIEVE_.Type.Score, score ); } }

		/// <summary>
		/// The binary layout is aid, fb_uid, name, country, score, max_rank, this_rank, last_rank,
		/// play_character, login_time, bypass, fb_name.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack( packer );
			packer.Write( aid );
			packer.Write( fb_uid );
			packer.Write( name );
			packer.Write( country );
			packer.Write( score );
			packer.Write( max_rank );
			packer.Write( this_rank );
			packer.Write( last_rank );
			packer.Write( play_character );
			packer.Write( login_time );
			packer.Write( bypass );
			packer.Write( fb_name );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack( unpacker );
			aid = unpacker.ReadInt64();
			fb_uid = unpacker.ReadString();
			name = unpacker.ReadString();
			country = unpacker.ReadUInt32();
			score = unpacker.ReadInt32();
			max_rank = unpacker.ReadInt32();
			this_rank = unpacker.ReadInt32();
			last_rank = unpacker.ReadInt32();
			play_character = unpacker.ReadUInt32();
			login_time = unpacker.ReadDateTime();
			bypass = unpacker.ReadUInt32();
			fb_name = unpacker.ReadString();
		}


		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append( aid );
			builder.Append( "," );
			builder.Append( fb_uid );
			builder.Append( "," );
			builder.Append( name );
			builder.Append( "," );
			builder.Append( country );
			builder.Append( "," );
			builder.Append( score );
			builder.Append( "," );
			builder.Append( max_rank );
			builder.Append( "," );
			builder.Append( this_rank );
			builder.Append( "," );
			builder.Append( last_rank );
			builder.Append( "," );
			builder.Append( play_character );
			builder.Append( "," );
			builder.Append( login_time );
			builder.Append( "," );
			builder.Append( bypass );
			builder.Append( "," );
			builder.Append( fb_name );
			builder.Append( "," );
			builder.Append("}");
		}


		public override void Parse(string p, ref int offset)
		{
			while( offset<p.Length && p[offset]!='{' )
				offset++;
			offset++;
			base.Parse( p, ref offset );
			// Reads fields in Append's order, each only while no '}' has been reached. Text whose
			// writer stopped after bypass leaves fb_name unchanged.
			if( offset < p.Length && p[offset] != '}' )
				aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				fb_uid = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				name = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				country = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				score = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				max_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				this_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				last_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				play_character = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				login_time = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				bypass = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' )
				fb_name = Utility.Parse( p, ref offset );
			while( offset<p.Length && p[offset]!='}' )
				offset++;
			offset++;
		}

	}
}
