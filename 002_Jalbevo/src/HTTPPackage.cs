/*
 * Defines message classes that each hold a few fixed fields and convert them to two forms. Pack
 * and Unpack write and read the fields in one fixed order through a BinaryPacker and
 * BinaryUnpacker. Append and Parse write and read a text form made of braces and commas. Every
 * method first lets the ProtocolData base handle its own part and then handles the class's fields,
 * so the base part always comes first in both forms. Nested records and arrays go through their
 * own protocol routines, so the same layout repeats at every level.
 */
using System;
using System.Text;

namespace Jalbevo {
/// <summary>
/// Carries an expiry time, an int rank and an array of DB_RANK_DATA records. The array is written
/// and read as a whole through the packer's array routines and the Utility protocol helpers.
/// </summary>
public class M2C_RankCollectCoin: ProtocolData
{
	public DateTime expire;
	public int rank;
	/// <summary>
	/// Starts as an empty array rather than null, so Pack and Append on a freshly built message
	/// handle zero records without the field being assigned first.
	/// </summary>
	public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];
	// instance constructor.
	public M2C_RankCollectCoin() {}
	/// <summary>
	/// Builds the message straight from a binary stream by running Unpack, so the stream must be
	/// positioned at the start of this message's base part.
	/// </summary>
	public M2C_RankCollectCoin( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	/// <summary>
	/// Builds the message from its text form through the one-argument Parse overload.
	/// </summary>
	public M2C_RankCollectCoin( string p ) { Parse( p ); }
	/// <summary>
	/// A fixed number for each class; no two classes here return the same value.
	/// </summary>
	public override uint Header { get { return 7447737; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		// The order of these writes is the binary layout. Unpack must read expire, rank and ranks
		// in exactly this order, or every later field would be read from the wrong bytes.
		packer.Write( expire );
		packer.Write( rank );
		packer.Write( ranks );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		// Replaces the whole array with what the stream holds, so any earlier array is dropped
		// rather than merged.
		expire = unpacker.ReadDateTime();
		rank = unpacker.ReadInt32();
		ranks = unpacker.ReadProtocolArray<DB_RANK_DATA>();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		// The DateTime is written through its culture-dependent ToString and read back with
		// DateTime.Parse, so both ends need a compatible culture for the value to round-trip.
		builder.Append( expire );
		builder.Append( "," );
		builder.Append( rank );
		builder.Append( "," );
		// Writes the array through the shared helper; the matching ParseProtocols call in Parse
		// reads it back at the same position.
		Jalbevo.Utility.AppendProtocols( builder, ranks );
		builder.Append( "," );
		// Every field, the last one included, is followed by a comma before this closing brace.
		// Parse relies on its final scan to '}' to step over that last comma.
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		// Steps past the opening brace found by the scan above. If the string had no brace, the
		// scan stopped at the end and this moves offset one beyond it, so every field check below
		// fails and the fields keep their current values.
		offset++;
		// The base part comes first in the text, as it does in Append, so it must be consumed
		// before the first field check.
		base.Parse( p, ref offset );
		// Each field is read only while the cursor is not on the closing brace. A text that closes
		// early therefore leaves the remaining fields at their current values instead of failing.
		if ( offset < p.Length && p[offset] != '}' )
			expire = Jalbevo.Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			rank = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		// ParseProtocols yields a collection that is copied into a fresh array, replacing the
		// default empty one.
		if ( offset < p.Length && p[offset] != '}' )
			ranks = Jalbevo.Utility.ParseProtocols<DB_RANK_DATA>( p, ref offset ).ToArray();
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		// Steps past the closing brace, so a caller parsing an enclosing message continues right
		// after this one.
		offset++;
	}
}

/// <summary>
/// Carries two ints, server_best_irairabou and qualify_best_irairabou, packed and parsed in that
/// order.
/// </summary>
public class M2B_BestIrairabou: ProtocolData
{
	public int server_best_irairabou;
	public int qualify_best_irairabou;
	// instance constructor.
	public M2B_BestIrairabou() {}
	public M2B_BestIrairabou( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public M2B_BestIrairabou( string p ) { Parse( p ); }
	public override uint Header { get { return 565443; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		// server_best_irairabou is written before qualify_best_irairabou. Both are Int32 and
		// nothing in the stream marks which is which, so swapping the order here or in Unpack
		// alone would silently exchange the two values.
		packer.Write( server_best_irairabou );
		packer.Write( qualify_best_irairabou );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		server_best_irairabou = unpacker.ReadInt32();
		qualify_best_irairabou = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		// For example, the values 120 and 95 append as 120,95, after the base part, followed by
		// the closing brace.
		builder.Append( server_best_irairabou );
		builder.Append( "," );
		builder.Append( qualify_best_irairabou );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		// Tracing that text: the check finds '1' rather than '}', so 120 is read. Because offset
		// is passed by reference, the second check starts wherever the helper left it. After that,
		// the closing scan skips the trailing comma and steps over the brace.
		if ( offset < p.Length && p[offset] != '}' )
			server_best_irairabou = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			qualify_best_irairabou = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Has the same two-int layout as M2B_BestIrairabou, for server_best_coin and qualify_best_coin,
/// under its own Header.
/// </summary>
public class M2B_BestCollectCoin: ProtocolData
{
	public int server_best_coin;
	public int qualify_best_coin;
	// instance constructor.
	public M2B_BestCollectCoin() {}
	public M2B_BestCollectCoin( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public M2B_BestCollectCoin( string p ) { Parse( p ); }
	public override uint Header { get { return 12240907; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		// The same strict order holds here: both fields are Int32, so Unpack must read
		// server_best_coin first or the two values trade places.
		packer.Write( server_best_coin );
		packer.Write( qualify_best_coin );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		server_best_coin = unpacker.ReadInt32();
		qualify_best_coin = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( server_best_coin );
		builder.Append( "," );
		builder.Append( qualify_best_coin );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		// If the text closes straight after the base part, both checks see '}' and the two fields
		// stay at 0 on a new instance.
		if ( offset < p.Length && p[offset] != '}' )
			server_best_coin = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			qualify_best_coin = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Carries a single int, best_irairabou, after the base part.
/// </summary>
public class B2M_BestIrairabou: ProtocolData
{
	public int best_irairabou;
	// instance constructor.
	public B2M_BestIrairabou() {}
	public B2M_BestIrairabou( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public B2M_BestIrairabou( string p ) { Parse( p ); }
	public override uint Header { get { return 11174277; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		// The binary form is the base part followed by one Int32.
		packer.Write( best_irairabou );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		best_irairabou = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		// With best_irairabou set to 7, the text after the base part is 7, followed by the closing
		// brace.
		builder.Append( best_irairabou );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			best_irairabou = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Has the same single-int layout as B2M_BestIrairabou, holding best_coin, under its own Header.
/// </summary>
public class B2M_BestCollectCoin: ProtocolData
{
	public int best_coin;
	// instance constructor.
	public B2M_BestCollectCoin() {}
	public B2M_BestCollectCoin( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public B2M_BestCollectCoin( string p ) { Parse( p ); }
	public override uint Header { get { return 15272809; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( best_coin );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		best_coin = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( best_coin );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		// Skipped when the text closes right after the base part, leaving best_coin unchanged.
		if ( offset < p.Length && p[offset] != '}' )
			best_coin = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Carries a single int, type. Its layout matches C2B_AchieveDone and differs from it only in
/// Header.
/// </summary>
public class C2B_QuestDone: ProtocolData
{
	public int type;
	// instance constructor.
	public C2B_QuestDone() {}
	public C2B_QuestDone( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public C2B_QuestDone( string p ) { Parse( p ); }
	public override uint Header { get { return 11762690; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( type );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		type = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( type );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		// For a text whose field part is 3, followed by the brace, the cursor sits on '3', so type
		// becomes 3. The scan then skips the comma and steps over '}'. An empty field part leaves
		// type at 0 on a new instance.
		if ( offset < p.Length && p[offset] != '}' )
			type = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Carries a uint result, three ints and four nested records, each nested record handled through
/// its own protocol routines.
/// </summary>
public class B2C_QuestDone: ProtocolData
{
	public uint result;
	/// <summary>
	/// The nested records start as new instances, so Append and Pack can be called on a message
	/// that was never unpacked or parsed.
	/// </summary>
	public DB_TICKET_DATA ticketData = new DB_TICKET_DATA();
	public DB_COIN_DATA coinData = new DB_COIN_DATA();
	public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();
	public DB_QUEST_DONE_DATA questDoneData = new DB_QUEST_DONE_DATA();
	public int quest_active;
	public int activeAddCoin;
	public int activeAddTicket;
	// instance constructor.
	public B2C_QuestDone() {}
	public B2C_QuestDone( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public B2C_QuestDone( string p ) { Parse( p ); }
	public override uint Header { get { return 11336564; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		// The written order differs from the declaration order: the three ints follow result and
		// come before the nested records. Unpack, Append and Parse all follow this order, so
		// reordering the declarations changes nothing, but reordering any one of these four
		// methods alone breaks the layout.
		packer.Write( result );
		packer.Write( quest_active );
		packer.Write( activeAddCoin );
		packer.Write( activeAddTicket );
		packer.Write( ticketData );
		packer.Write( coinData );
		packer.Write( charData );
		packer.Write( questDoneData );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		result = unpacker.ReadUInt32();
		quest_active = unpacker.ReadInt32();
		activeAddCoin = unpacker.ReadInt32();
		activeAddTicket = unpacker.ReadInt32();
		// ReadProtocol returns a record that replaces the default instance created with the field.
		ticketData = unpacker.ReadProtocol<DB_TICKET_DATA>();
		coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
		charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
		questDoneData = unpacker.ReadProtocol<DB_QUEST_DONE_DATA>();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( result );
		builder.Append( "," );
		builder.Append( quest_active );
		builder.Append( "," );
		builder.Append( activeAddCoin );
		builder.Append( "," );
		builder.Append( activeAddTicket );
		builder.Append( "," );
		// Each nested record appends its own text here, and Parse reads it back with the matching
		// Parse<T> call in the same position.
		ticketData.Append( builder );
		builder.Append( "," );
		coinData.Append( builder );
		builder.Append( "," );
		charData.Append( builder );
		builder.Append( "," );
		questDoneData.Append( builder );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			result = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			quest_active = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			activeAddCoin = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			activeAddTicket = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		// Nested records use the Parse<T> overload that takes no value parser, in the same order
		// as Append.
		if ( offset < p.Length && p[offset] != '}' )
			ticketData = Jalbevo.Utility.Parse<DB_TICKET_DATA>( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			coinData = Jalbevo.Utility.Parse<DB_COIN_DATA>( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			charData = Jalbevo.Utility.Parse<DB_CHARACTER_DATA>( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			questDoneData = Jalbevo.Utility.Parse<DB_QUEST_DONE_DATA>( p, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Has the same single-int layout as C2B_QuestDone, holding type, under a different Header.
/// </summary>
public class C2B_AchieveDone: ProtocolData
{
	public int type;
	// instance constructor.
	public C2B_AchieveDone() {}
	public C2B_AchieveDone( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public C2B_AchieveDone( string p ) { Parse( p ); }
	public override uint Header { get { return 1634191; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( type );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		type = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( type );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			type = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Like B2C_QuestDone but without the three ints: result first, then the ticket, coin and character
/// records, then a DB_ACHIEVE_DONE_DATA record.
/// </summary>
public class B2C_AchieveDone: ProtocolData
{
	public uint result;
	public DB_TICKET_DATA ticketData = new DB_TICKET_DATA();
	public DB_COIN_DATA coinData = new DB_COIN_DATA();
	public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();
	public DB_ACHIEVE_DONE_DATA achieveDoneData = new DB_ACHIEVE_DONE_DATA();
	// instance constructor.
	public B2C_AchieveDone() {}
	public B2C_AchieveDone( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public B2C_AchieveDone( string p ) { Parse( p ); }
	public override uint Header { get { return 1778940; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		// Here result is followed directly by the nested records, so this message cannot be read
		// with B2C_QuestDone's Unpack even though the two share field names.
		packer.Write( result );
		packer.Write( ticketData );
		packer.Write( coinData );
		packer.Write( charData );
		packer.Write( achieveDoneData );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		result = unpacker.ReadUInt32();
		ticketData = unpacker.ReadProtocol<DB_TICKET_DATA>();
		coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
		charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
		achieveDoneData = unpacker.ReadProtocol<DB_ACHIEVE_DONE_DATA>();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( result );
		builder.Append( "," );
		ticketData.Append( builder );
		builder.Append( "," );
		coinData.Append( builder );
		builder.Append( "," );
		charData.Append( builder );
		builder.Append( "," );
		achieveDoneData.Append( builder );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		// Missing trailing records in the text leave their default instances in place, as with
		// every field check here.
		if ( offset < p.Length && p[offset] != '}' )
			result = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			ticketData = Jalbevo.Utility.Parse<DB_TICKET_DATA>( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			coinData = Jalbevo.Utility.Parse<DB_COIN_DATA>( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			charData = Jalbevo.Utility.Parse<DB_CHARACTER_DATA>( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			achieveDoneData = Jalbevo.Utility.Parse<DB_ACHIEVE_DONE_DATA>( p, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Carries one uint, xid, written with the uint overload and read back with ReadUInt32 and
/// uint.Parse.
/// </summary>
public class C2B_AdStore: ProtocolData
{
	public uint xid;
	// instance constructor.
	public C2B_AdStore() {}
	public C2B_AdStore( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public C2B_AdStore( string p ) { Parse( p ); }
	public override uint Header { get { return 11808210; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( xid );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		xid = unpacker.ReadUInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( xid );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		// The field is unsigned in every form, so Append writes it without a sign and uint.Parse
		// reads it back.
		if ( offset < p.Length && p[offset] != '}' )
			xid = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Carries a uint result followed by one DB_AD_STORE_DATA record.
/// </summary>
public class B2C_AdStore: ProtocolData
{
	public uint result;
	/// <summary>
	/// Starts as a new record, so Append and Pack on a fresh message write its default form rather
	/// than meeting null.
	/// </summary>
	public DB_AD_STORE_DATA AdStoreData = new DB_AD_STORE_DATA();
	// instance constructor.
	public B2C_AdStore() {}
	public B2C_AdStore( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public B2C_AdStore( string p ) { Parse( p ); }
	public override uint Header { get { return 14756585; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( result );
		packer.Write( AdStoreData );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		result = unpacker.ReadUInt32();
		AdStoreData = unpacker.ReadProtocol<DB_AD_STORE_DATA>();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( result );
		builder.Append( "," );
		AdStoreData.Append( builder );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			result = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			AdStoreData = Jalbevo.Utility.Parse<DB_AD_STORE_DATA>( p, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Carries xid and a transaction_id string. The packer's string routines write and read the string
/// as a whole.
/// </summary>
public class C2B_BuyStoreGoogle: ProtocolData
{
	public uint xid;
	/// <summary>
	/// Defaults to an empty string, so Pack and Append have a value before one is assigned.
	/// </summary>
	public string transaction_id = string.Empty;
	// instance constructor.
	public C2B_BuyStoreGoogle() {}
	public C2B_BuyStoreGoogle( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public C2B_BuyStoreGoogle( string p ) { Parse( p ); }
	public override uint Header { get { return 12845510; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( xid );
		packer.Write( transaction_id );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		xid = unpacker.ReadUInt32();
		transaction_id = unpacker.ReadString();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( xid );
		builder.Append( "," );
		// The string is written into the text as it stands, with no quotes, and the string
		// overload of Parse reads it back at the same position.
		builder.Append( transaction_id );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			xid = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		// The string overload takes no value parser, because the text is kept as it is.
		if ( offset < p.Length && p[offset] != '}' )
			transaction_id = Jalbevo.Utility.Parse( p, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Carries result, transaction_id, a DB_COIN_DATA record and an int ticket, in that order in every
/// form.
/// </summary>
public class B2C_BuyStoreGoogle: ProtocolData
{
	public uint result;
	public string transaction_id = string.Empty;
	public DB_COIN_DATA coinData = new DB_COIN_DATA();
	public int ticket;
	// instance constructor.
	public B2C_BuyStoreGoogle() {}
	public B2C_BuyStoreGoogle( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public B2C_BuyStoreGoogle( string p ) { Parse( p ); }
	public override uint Header { get { return 5106790; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( result );
		// With fields of mixed types, the order is strict: reading ticket before coinData in
		// Unpack would hand the record's bytes to ReadInt32.
		packer.Write( transaction_id );
		packer.Write( coinData );
		packer.Write( ticket );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		result = unpacker.ReadUInt32();
		transaction_id = unpacker.ReadString();
		coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
		ticket = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( result );
		builder.Append( "," );
		builder.Append( transaction_id );
		builder.Append( "," );
		coinData.Append( builder );
		builder.Append( "," );
		builder.Append( ticket );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			result = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			transaction_id = Jalbevo.Utility.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			coinData = Jalbevo.Utility.Parse<DB_COIN_DATA>( p, ref offset );
		// ticket is the last field; the closing scan steps over its trailing comma and the brace.
		if ( offset < p.Length && p[offset] != '}' )
			ticket = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Has the same layout as C2B_BuyStoreGoogle, except that the string field is receipt, under its
/// own Header.
/// </summary>
public class C2B_BuyStoreIOS: ProtocolData
{
	public uint xid;
	public string receipt = string.Empty;
	// instance constructor.
	public C2B_BuyStoreIOS() {}
	public C2B_BuyStoreIOS( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public C2B_BuyStoreIOS( string p ) { Parse( p ); }
	public override uint Header { get { return 13247716; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( xid );
		// The receipt string is written whole after xid, and Unpack reads it back with ReadString
		// in the same position.
		packer.Write( receipt );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		xid = unpacker.ReadUInt32();
		receipt = unpacker.ReadString();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( xid );
		builder.Append( "," );
		builder.Append( receipt );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			xid = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			receipt = Jalbevo.Utility.Parse( p, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

/// <summary>
/// Field for field, the same layout as B2C_BuyStoreGoogle, so the two messages differ only in their
/// Header value.
/// </summary>
public class B2C_BuyStoreIOS: ProtocolData
{
	public uint result;
	public string transaction_id = string.Empty;
	public DB_COIN_DATA coinData = new DB_COIN_DATA();
	public int ticket;
	// instance constructor.
	public B2C_BuyStoreIOS() {}
	public B2C_BuyStoreIOS( BinaryUnpacker unpacker ) { Unpack( unpacker ); }
	public B2C_BuyStoreIOS( string p ) { Parse( p ); }
	public override uint Header { get { return 15113863; } }
	public override void Pack( BinaryPacker packer )
	{
		base.Pack( packer );
		packer.Write( result );
		// The order is result, transaction_id, coinData, then ticket, and Unpack reads them back
		// in that same order.
		packer.Write( transaction_id );
		packer.Write( coinData );
		packer.Write( ticket );
	}
	public override void Unpack( BinaryUnpacker unpacker )
	{
		base.Unpack( unpacker );
		result = unpacker.ReadUInt32();
		transaction_id = unpacker.ReadString();
		coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
		ticket = unpacker.ReadInt32();
	}
	public override void Append( StringBuilder builder )
	{
		builder.Append( "{" );
		base.Append( builder );
		builder.Append( result );
		builder.Append( "," );
		builder.Append( transaction_id );
		builder.Append( "," );
		coinData.Append( builder );
		builder.Append( "," );
		builder.Append( ticket );
		builder.Append( "," );
		builder.Append( "}" );
	}
	public override void Parse( string p, ref int offset )
	{
		while ( offset < p.Length && p[offset] != '{' ) offset++;
		offset++;
		base.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			result = Jalbevo.Utility.Parse<uint>( p, uint.Parse, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			transaction_id = Jalbevo.Utility.Parse( p, ref offset );
		if ( offset < p.Length && p[offset] != '}' )
			coinData = Jalbevo.Utility.Parse<DB_COIN_DATA>( p, ref offset );
		// As in B2C_BuyStoreGoogle, a text that closes before ticket leaves it at its current
		// value, which is 0 on a new instance.
		if ( offset < p.Length && p[offset] != '}' )
			ticket = Jalbevo.Utility.Parse<int>( p, int.Parse, ref offset );
		while ( offset < p.Length && p[offset] != '}' ) offset++;
		offset++;
	}
}

}
