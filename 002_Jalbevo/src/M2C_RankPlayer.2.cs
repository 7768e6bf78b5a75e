/*
 * Defines two groups of leaderboard records, each a ProtocolData with its own fixed Header value.
 * The C2M types hold a few lookup values: an account id, a week flag, or, for C2M_RankFriend, also
 * a token and fb_uid. The M2C types hold the week flag where present, an expire time, sometimes a
 * single rank, and an array of DB_RANK_DATA or DB_RankCountry rows. Every type follows one
 * pattern: Pack and Unpack handle the binary form, and Append and Parse handle the brace-and-comma
 * text form. Each works after the base fields and in one field order that all four methods must
 * share.
 */
using System;
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// Holds an account id and a week flag; its binary and text forms contain just these two values
	/// after the base fields.
	/// </summary>
	public class C2M_RankPlayer : ProtocolData
	{
		public override uint Header { get { return 11609697u; } }

		public long aid;
		public bool this_week;

		public C2M_RankPlayer()
		{
		}

		public C2M_RankPlayer( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public C2M_RankPlayer( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			// Base fields go first, then aid as a 64-bit value and this_week as a boolean; Unpack
			// reads them back in exactly this order.
			base.Pack( packer );

			packer.Write( aid );
			packer.Write( this_week );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			aid = unpacker.ReadInt64();
			this_week = unpacker.ReadBoolean();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			// With aid 5 and this_week true, the fields add "5,True," ahead of the closing brace;
			// bool prints as True and bool.Parse accepts that back.
			builder.Append( aid );
			builder.Append( "," );
			builder.Append( this_week );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			// A field is read only while text remains and the cursor is not on '}'; text holding
			// only aid leaves this_week at its prior value, false on a new object.
			if ( offset < p.Length && p[ offset ] != '}' ) aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<long> _aid_ = null;
		static Utility.Parser<bool> _this_week_ = null;
	}

	/// <summary>
	/// Holds the week flag, an expire time, a single rank value and an array of DB_RANK_DATA rows,
	/// in that order in every method.
	/// </summary>
	public class M2C_RankPlayer : ProtocolData
	{
		public override uint Header { get { return 2465589u; } }

		public bool this_week;
		public DateTime expire;
		public int rank;
		/// <summary>
		/// Starts as an empty array instead of null, so Pack and Append have an array to work on
		/// before any data is read.
		/// </summary>
		public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];

		public M2C_RankPlayer()
		{
		}

		public M2C_RankPlayer( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public M2C_RankPlayer( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( this_week );
			packer.Write( expire );
			packer.Write( rank );
			// The array is written last and Unpack reads it last with ReadProtocolArray, so a new
			// field must take the same position in both methods.
			packer.Write( ranks );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			this_week = unpacker.ReadBoolean();
			expire = unpacker.ReadDateTime();
			rank = unpacker.ReadInt32();
			ranks = unpacker.ReadProtocolArray<DB_RANK_DATA>();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( this_week );
			builder.Append( "," );
			builder.Append( expire );
			builder.Append( "," );
			builder.Append( rank );
			builder.Append( "," );
			// Rows are written through Utility.AppendProtocols, and Parse reads the same slot back
			// with Utility.ParseProtocols.
			Utility.AppendProtocols( builder, ranks );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			if ( offset < p.Length && p[ offset ] != '}' ) this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) expire = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) rank = Utility.Parse<int>( p, int.Parse, ref offset );
			// The parsed rows are turned into a new array with ToArray; if the text stops before
			// this slot, ranks keeps its previous array, empty on a new object.
			if ( offset < p.Length && p[ offset ] != '}' ) ranks = Utility.ParseProtocols<DB_RANK_DATA>( p, ref offset ).ToArray();
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<bool> _this_week_ = null;
		static Utility.Parser<DateTime> _expire_ = null;
		static Utility.Parser<int> _rank_ = null;
	}

	/// <summary>
	/// One country row: rank as int, country as uint and score as a 64-bit long, wider than the int
	/// score in DB_RANK_DATA.
	/// </summary>
	public class DB_RankCountry : ProtocolData
	{
		public override uint Header { get { return 12486859u; } }

		public int rank;
		public uint country;
		public long score;

		public DB_RankCountry()
		{
		}

		public DB_RankCountry( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public DB_RankCountry( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( rank );
			packer.Write( country );
			// score must be packed as a long here and read with ReadInt64 in Unpack; a mismatch in
			// width would shift every value read after it.
			packer.Write( score );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			rank = unpacker.ReadInt32();
			country = unpacker.ReadUInt32();
			score = unpacker.ReadInt64();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			// With rank 1, country 3 and score 5000, the fields add "1,3,5000," before the closing
			// brace.
			builder.Append( rank );
			builder.Append( "," );
			builder.Append( country );
			builder.Append( "," );
			builder.Append( score );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			if ( offset < p.Length && p[ offset ] != '}' ) rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) country = Utility.Parse<uint>( p, uint.Parse, ref offset );
			// score is parsed with long.Parse, so values beyond the int range round-trip through
			// the text form too.
			if ( offset < p.Length && p[ offset ] != '}' ) score = Utility.Parse<long>( p, long.Parse, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<int> _rank_ = null;
		static Utility.Parser<uint> _country_ = null;
		static Utility.Parser<long> _score_ = null;
	}

	/// <summary>
	/// Holds only the week flag, so its body after the base fields is one value followed by a
	/// comma.
	/// </summary>
	public class C2M_RankCountry : ProtocolData
	{
		public override uint Header { get { return 13711216u; } }

		public bool this_week;

		public C2M_RankCountry()
		{
		}

		public C2M_RankCountry( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public C2M_RankCountry( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( this_week );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			this_week = unpacker.ReadBoolean();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( this_week );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			// If the cursor is already on '}', this_week keeps its current value and the loop
			// below just steps past the brace.
			if ( offset < p.Length && p[ offset ] != '}' ) this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<bool> _this_week_ = null;
	}

	/// <summary>
	/// Laid out like M2C_RankPlayer but with no rank field, and its rows are DB_RankCountry.
	/// </summary>
	public class M2C_RankCountry : ProtocolData
	{
		public override uint Header { get { return 816514u; } }

		public bool this_week;
		public DateTime expire;
		/// <summary>
		/// Starts empty rather than null; Unpack and Parse replace the array as a whole, Parse only
		/// when its slot is present.
		/// </summary>
		public DB_RankCountry[] ranks = new DB_RankCountry[0];

		public M2C_RankCountry()
		{
		}

		public M2C_RankCountry( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public M2C_RankCountry( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( this_week );
			packer.Write( expire );
			packer.Write( ranks );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			this_week = unpacker.ReadBoolean();
			expire = unpacker.ReadDateTime();
			// The row array is read last, matching its last place in Pack.
			ranks = unpacker.ReadProtocolArray<DB_RankCountry>();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( this_week );
			builder.Append( "," );
			builder.Append( expire );
			builder.Append( "," );
			Utility.AppendProtocols( builder, ranks );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			if ( offset < p.Length && p[ offset ] != '}' ) this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) expire = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			// ParseProtocols reads DB_RankCountry rows here, matching the element type used by
			// Pack and Unpack.
			if ( offset < p.Length && p[ offset ] != '}' ) ranks = Utility.ParseProtocols<DB_RankCountry>( p, ref offset ).ToArray();
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<bool> _this_week_ = null;
		static Utility.Parser<DateTime> _expire_ = null;
	}

	/// <summary>
	/// Holds the week flag, an account id and two strings, token and fb_uid, which both start empty
	/// rather than null.
	/// </summary>
	public class C2M_RankFriend : ProtocolData
	{
		public override uint Header { get { return 11808401u; } }

		public bool this_week;
		public long aid;
		public string token = string.Empty;
		public string fb_uid = string.Empty;

		public C2M_RankFriend()
		{
		}

		public C2M_RankFriend( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public C2M_RankFriend( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			// Order here is this_week, aid, token, fb_uid, and Unpack, Append and Parse all follow
			// it; this differs from C2M_RankPlayer, where aid comes before the flag.
			packer.Write( this_week );
			packer.Write( aid );
			packer.Write( token );
			packer.Write( fb_uid );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			this_week = unpacker.ReadBoolean();
			aid = unpacker.ReadInt64();
			token = unpacker.ReadString();
			fb_uid = unpacker.ReadString();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( this_week );
			builder.Append( "," );
			builder.Append( aid );
			builder.Append( "," );
			// token and fb_uid are appended exactly as stored, without quoting.
			builder.Append( token );
			builder.Append( "," );
			builder.Append( fb_uid );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			if ( offset < p.Length && p[ offset ] != '}' ) this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) aid = Utility.Parse<long>( p, long.Parse, ref offset );
			// The string overload of Utility.Parse reads token and fb_uid, each only while the
			// cursor has not reached '}'.
			if ( offset < p.Length && p[ offset ] != '}' ) token = Utility.Parse( p, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) fb_uid = Utility.Parse( p, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<bool> _this_week_ = null;
		static Utility.Parser<long> _aid_ = null;
	}

	/// <summary>
	/// Same layout as M2C_RankCountry, except that its rows are DB_RANK_DATA; unlike
	/// M2C_RankPlayer, it has no rank field.
	/// </summary>
	public class M2C_RankFriend : ProtocolData
	{
		public override uint Header { get { return 16609277u; } }

		public bool this_week;
		public DateTime expire;
		public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];

		public M2C_RankFriend()
		{
		}

		public M2C_RankFriend( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public M2C_RankFriend( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( this_week );
			packer.Write( expire );
			packer.Write( ranks );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			this_week = unpacker.ReadBoolean();
			expire = unpacker.ReadDateTime();
			// Replaces ranks with whatever array ReadProtocolArray returns for DB_RANK_DATA rows.
			ranks = unpacker.ReadProtocolArray<DB_RANK_DATA>();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( this_week );
			builder.Append( "," );
			builder.Append( expire );
			builder.Append( "," );
			Utility.AppendProtocols( builder, ranks );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			if ( offset < p.Length && p[ offset ] != '}' ) this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) expire = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) ranks = Utility.ParseProtocols<DB_RANK_DATA>( p, ref offset ).ToArray();
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<bool> _this_week_ = null;
		static Utility.Parser<DateTime> _expire_ = null;
	}

	/// <summary>
	/// Holds only an account id; its layout matches C2M_RankCollectCoin field for field, and the
	/// two differ only in class name and Header value.
	/// </summary>
	public class C2M_RankIrairabou : ProtocolData
	{
		public override uint Header { get { return 7523098u; } }

		public long aid;

		public C2M_RankIrairabou()
		{
		}

		public C2M_RankIrairabou( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public C2M_RankIrairabou( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( aid );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			aid = unpacker.ReadInt64();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( aid );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			// With no value before '}', aid stays at its current value, zero on a new object.
			if ( offset < p.Length && p[ offset ] != '}' ) aid = Utility.Parse<long>( p, long.Parse, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static  Utility.Parser<long> _aid_ = null;
	}

	/// <summary>
	/// Holds only an account id, with the same single-field layout as C2M_RankIrairabou.
	/// </summary>
	public class C2M_RankCollectCoin : ProtocolData
	{
		public override uint Header { get { return 6981854u; } }

		public long aid;

		public C2M_RankCollectCoin()
		{
		}

		public C2M_RankCollectCoin( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public C2M_RankCollectCoin( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( aid );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			aid = unpacker.ReadInt64();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( aid );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			if ( offset < p.Length && p[ offset ] != '}' ) aid = Utility.Parse<long>( p, long.Parse, ref offset );
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<long> _aid_ = null;
	}

	/// <summary>
	/// Laid out like M2C_RankPlayer without this_week: expire, rank and DB_RANK_DATA rows, in that
	/// order in every method.
	/// </summary>
	public class M2C_RankIrairabou : ProtocolData
	{
		public override uint Header { get { return 10374493u; } }

		public DateTime expire;
		public int rank;
		public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];

		public M2C_RankIrairabou()
		{
		}

		public M2C_RankIrairabou( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public M2C_RankIrairabou( string p )
		{
			Parse( p );
		}

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );

			packer.Write( expire );
			packer.Write( rank );
			packer.Write( ranks );
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );

			expire = unpacker.ReadDateTime();
			rank = unpacker.ReadInt32();
			// Rows come last, after expire and rank, mirroring Pack.
			ranks = unpacker.ReadProtocolArray<DB_RANK_DATA>();
		}

		public override void Append( StringBuilder builder )
		{
			builder.Append( "{" );
			base.Append( builder );

			builder.Append( expire );
			builder.Append( "," );
			builder.Append( rank );
			builder.Append( "," );
			Utility.AppendProtocols( builder, ranks );
			builder.Append( "," );

			builder.Append( "}" );
		}

		public override void Parse( string p, ref int offset )
		{
			while ( offset < p.Length && p[ offset ] != '{' ) ++offset; ++offset;
			base.Parse( p, ref offset );

			if ( offset < p.Length && p[ offset ] != '}' ) expire = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			if ( offset < p.Length && p[ offset ] != '}' ) rank = Utility.Parse<int>( p, int.Parse, ref offset );
			// If the text ends before this slot, ranks keeps its previous array, empty on a new
			// object.
			if ( offset < p.Length && p[ offset ] != '}' ) ranks = Utility.ParseProtocols<DB_RANK_DATA>( p, ref offset ).ToArray();
			while ( offset < p.Length && p[ offset ] != '}' ) ++offset; ++offset;
		}

		static Utility.Parser<DateTime> _expire_ = null;
		static Utility.Parser<int> _rank_ = null;
	}
}
