/*
 * Holds one ranking row, from aid through collect_coin_rank, and carries an SQL attribute naming
 * account. Pack and Unpack convert the row to and from binary. Append and Parse convert it to and
 * from a text form of comma-separated values inside braces. All four methods walk the fields in
 * one fixed order after the base class fields, and that order is what keeps writing and reading
 * compatible, so a field added or moved has to change in all four at once. The string constructor
 * hands its text to Parse, and the unpacker constructor hands its reader to Unpack.
 */
using System;
using System.Text;

namespace Jalbevo
{
	[SQL("account")]
	public class DB_RANK_DATA : DB_DATA
	{
		public long aid;
		public string fb_uid = string.Empty;
		public string name = string.Empty;
		public int max_rank;
		public int this_rank;
		public int last_rank;
		public int score;
		public int this_score;
		public int last_score;
		public int best_irairabou;
		public int best_collect_coin;
		public uint country;
		public uint play_character;
		public DateTime login_time;
		/// <summary>
		/// Marked SkipSQL, unlike the fields above, yet still packed, unpacked, appended and parsed
		/// like every other field; the same holds for collect_coin_rank.
		/// </summary>
		[SkipSQL]
		public int irairabou_rank;
		[SkipSQL]
		public int collect_coin_rank;

		public DB_RANK_DATA()
		{
		}

		public DB_RANK_DATA( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public DB_RANK_DATA( string p )
		{
			Parse( p );
		}

		/// <summary>
		/// Computed on every read by asking _ACHIEVE_.FindCurrent for the entry matching the
		/// current score under the Score type; nothing is cached, so a changed score gives a
		/// changed result at once.
		/// </summary>
		public _ACHIEVE_ ClassData { get { return _ACHIEVE_.FindCurrent( _ACHIEVE_.Type.Score, score ); } }

		public override void Pack( BinaryPacker packer )
		{
			// Base fields are written first and Unpack reads them first, so the two methods must
			// stay in step field for field, including both SkipSQL fields at the end.
			base.Pack( packer );

			packer.Write( aid );
			packer.Write( fb_uid );
			packer.Write( name );
			packer.Write( max_rank );
			packer.Write( this_rank );
			packer.Write( last_rank );
			packer.Write( score );
			packer.Write( this_score );
			packer.Write( last_score );
			packer.Write( best_irairabou );
			packer.Write( best_collect_coin );
			packer.Write( country );
			packer.Write( play_character );
			// login_time goes through the packer's DateTime overload, and Unpack mirrors it with
			// ReadDateTime at the same position.
			packer.Write( login_time );
			packer.Write( irairabou_rank );
			packer.Write( collect_coin_rank );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			aid = unpacker.ReadInt64();
			fb_uid = unpacker.ReadString();
			name = unpacker.ReadString();
			max_rank = unpacker.ReadInt32();
			this_rank = unpacker.ReadInt32();
			last_rank = unpacker.ReadInt32();
			score = unpacker.ReadInt32();
			this_score = unpacker.ReadInt32();
			last_score = unpacker.ReadInt32();
			best_irairabou = unpacker.ReadInt32();
			best_collect_coin = unpacker.ReadInt32();
			country = unpacker.ReadUInt32();
			play_character = unpacker.ReadUInt32();
			login_time = unpacker.ReadDateTime();
			irairabou_rank = unpacker.ReadInt32();
			collect_coin_rank = unpacker.ReadInt32();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			// Produces "{", the base text, then each value followed by a comma, then "}"; for
			// example aid 7 and score 120 show up as "7," and "120," in their slots. Strings are
			// written as stored, without quoting.
			base.Append( builder );

			builder.Append( aid );
			builder.Append( "," );
			builder.Append( fb_uid );
			builder.Append( "," );
			builder.Append( name );
			builder.Append( "," );
			builder.Append( max_rank );
			builder.Append( "," );
			builder.Append( this_rank );
			builder.Append( "," );
			builder.Append( last_rank );
			builder.Append( "," );
			builder.Append( score );
			builder.Append( "," );
			builder.Append( this_score );
			builder.Append( "," );
			builder.Append( last_score );
			builder.Append( "," );
			builder.Append( best_irairabou );
			builder.Append( "," );
			builder.Append( best_collect_coin );
			builder.Append( "," );
			builder.Append( country );
			builder.Append( "," );
			builder.Append( play_character );
			builder.Append( "," );
			// Uses StringBuilder's default DateTime formatting; Parse reads this slot back with
			// DateTime.Parse.
			builder.Append( login_time );
			builder.Append( "," );
			builder.Append( irairabou_rank );
			builder.Append( "," );
			builder.Append( collect_coin_rank );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			// Each field is read only while text remains and the cursor is not on '}'. For
			// example, a body carrying only aid and fb_uid leaves name and every later field at
			// its current value, which is zero or empty on a new object.
			if ( offset < p.Length && p[ offset ] != '}' ) aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) fb_uid = Utility.Parse( p, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) name = Utility.Parse( p, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) max_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) this_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) last_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) score = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) this_score = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) last_score = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) best_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) best_collect_coin = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) country = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) play_character = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) login_time = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) irairabou_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) collect_coin_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<long> _aid_ = null;
		static Utility.Parser<int> _max_rank_ = null;
		static Utility.Parser<int> _this_rank_ = null;
		static Utility.Parser<int> _last_rank_ = null;
		static Utility.Parser<int> _score_ = null;
		static Utility.Parser<int> _this_score_ = null;
		static Utility.Parser<int> _last_score_ = null;
		static Utility.Parser<int> _best_irairabou_ = null;
		static Utility.Parser<int> _best_collect_coin_ = null;
		static Utility.Parser<uint> _country_ = null;
		static Utility.Parser<uint> _play_character_ = null;
		static Utility.Parser<DateTime> _login_time_ = null;
		static Utility.Parser<int> _irairabou_rank_ = null;
		static Utility.Parser<int> _collect_coin_rank_ = null;
	}
}
