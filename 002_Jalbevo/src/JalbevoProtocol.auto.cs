/*
 * Defines fourteen message classes on top of ProtocolData, each holding a few public fields that
 * travel by two paired routes. Pack writes the base part and then each field to a BinaryPacker,
 * and Unpack reads them back from a BinaryUnpacker in exactly the same order. Append renders the
 * same sequence as braced, comma-terminated text, and Parse walks that text with a shared offset.
 * Nested DB_ objects go through packer.Write, ReadProtocol and Utility.Parse<T>. The constructors
 * that take an unpacker or a string fill a new instance by calling Unpack or Parse, and each class
 * returns its own constant from Header.
 */
namespace Jalbevo
{
	//------------------------------------------------
	public class M2C_RankCollectCoin : ProtocolData
	{
		/// <summary>
		/// Carried as a DateTime on both routes. In text it is written by StringBuilder.Append,
		/// which formats it with the current culture, and read back with DateTime.Parse, so a text
		/// round trip expects both sides to use the same culture.
		/// </summary>
		public System.DateTime expire;
		public int rank;
		/// <summary>
		/// Starts as an empty array rather than null, so a message built with the default
		/// constructor already has an array for Pack and Utility.AppendProtocols. Both Unpack and
		/// Parse assign a whole new array instead of filling this one.
		/// </summary>
		public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];
		//--------------------------------------------
		public M2C_RankCollectCoin() {}
		/// <summary>
		/// Field initializers run before this body, so Unpack overwrites those defaults. The
		/// unpacker has to be positioned at the start of this message's base part, because that
		/// part is read first.
		/// </summary>
		public M2C_RankCollectCoin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2C_RankCollectCoin(string p) { Parse(p); }
		/// <summary>
		/// The Header constants of the fourteen classes here all differ from one another, and any
		/// new or changed value needs to stay distinct from them.
		/// </summary>
		public override uint Header { get { return 7447737u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			// This order is the binary layout: base, expire, rank, ranks. Unpack reads in the same
			// sequence, so reordering or inserting a field means changing both methods together.
			base.Pack(packer);
			packer.Write(expire);
			packer.Write(rank);
			packer.Write(ranks);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			expire = unpacker.ReadDateTime();
			rank = unpacker.ReadInt32();
			// Whatever ReadProtocolArray returns replaces the array that the field initializer
			// created.
			ranks = unpacker.ReadProtocolArray<DB_RANK_DATA>();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			// The text form is '{', the base text, then each field followed by a comma, then '}'.
			// For example, with rank 3 the rank slot reads '3,' between the expire text and the
			// ranks text, and Parse expects exactly this order.
			builder.Append("{"); base.Append(builder);
			builder.Append(expire); builder.Append(",");
			builder.Append(rank); builder.Append(",");
			Utility.AppendProtocols(builder, ranks); builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Parse first skips any characters up to the first '{' and steps past it, so leading text
		/// is ignored. After the known fields it skips to the next '}' and steps over it, which
		/// also passes over extra trailing values and leaves offset just after this object for
		/// whatever reads next.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// Each field is read only while offset is inside the string and not on '}'. Text that
			// ends early therefore leaves the remaining fields at their current values; for
			// example, if '}' is reached right after rank, ranks keeps its empty array.
			if (offset < p.Length && p[offset] != '}') expire = Utility.Parse<System.DateTime>(p, System.DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') rank = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') ranks = Utility.ParseProtocols<DB_RANK_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class M2B_BestIrairabou : ProtocolData
	{
		public int server_best_irairabou;
		public int qualify_best_irairabou;
		//--------------------------------------------
		public M2B_BestIrairabou() {}
		public M2B_BestIrairabou(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2B_BestIrairabou(string p) { Parse(p); }
		public override uint Header { get { return 565443u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			// Both ints follow the base part as Int32 values, and Unpack has to read
			// server_best_irairabou before qualify_best_irairabou to match.
			base.Pack(packer);
			packer.Write(server_best_irairabou);
			packer.Write(qualify_best_irairabou);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			server_best_irairabou = unpacker.ReadInt32();
			qualify_best_irairabou = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			// With server_best_irairabou 12 and qualify_best_irairabou 4, the text after the base
			// part is '12,4,}'.
			builder.Append("{"); base.Append(builder);
			builder.Append(server_best_irairabou); builder.Append(",");
			builder.Append(qualify_best_irairabou); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// A value cut off by '}' keeps the field as it was, which is 0 on an instance created
			// by the string constructor.
			if (offset < p.Length && p[offset] != '}') server_best_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') qualify_best_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class M2B_BestCollectCoin : ProtocolData
	{
		public int server_best_coin;
		public int qualify_best_coin;
		//--------------------------------------------
		public M2B_BestCollectCoin() {}
		public M2B_BestCollectCoin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2B_BestCollectCoin(string p) { Parse(p); }
		public override uint Header { get { return 12240907u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			// The layout matches M2B_BestIrairabou: base part, then the server value, then the
			// qualify value, each as an Int32.
			base.Pack(packer);
			packer.Write(server_best_coin);
			packer.Write(qualify_best_coin);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			server_best_coin = unpacker.ReadInt32();
			qualify_best_coin = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			// Same trailing-comma pattern: server_best_coin 250 and qualify_best_coin 90 give
			// '250,90,}' after the base text.
			builder.Append(server_best_coin); builder.Append(",");
			builder.Append(qualify_best_coin); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// If the text is just '{', the base text and '}', neither count is read and both keep
			// their existing values.
			if (offset < p.Length && p[offset] != '}') server_best_coin = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') qualify_best_coin = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class B2M_BestIrairabou : ProtocolData
	{
		public int best_irairabou;
		//--------------------------------------------
		public B2M_BestIrairabou() {}
		public B2M_BestIrairabou(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2M_BestIrairabou(string p) { Parse(p); }
		public override uint Header { get { return 11174277u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			// A single Int32 after the base part, matched by ReadInt32 in Unpack.
			base.Pack(packer);
			packer.Write(best_irairabou);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			best_irairabou = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			// The field is written with a trailing comma like every other slot, so the text ends
			// with ',}' even when there is only one value.
			builder.Append(best_irairabou); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// Skipped when '}' comes straight after the base text, leaving best_irairabou
			// unchanged.
			if (offset < p.Length && p[offset] != '}') best_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class B2M_BestCollectCoin : ProtocolData
	{
		public int best_coin;
		//--------------------------------------------
		public B2M_BestCollectCoin() {}
		public B2M_BestCollectCoin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2M_BestCollectCoin(string p) { Parse(p); }
		public override uint Header { get { return 15272809u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			// A single Int32 after the base part. Adding a field here means adding it at the same
			// position in Unpack, Append and Parse.
			base.Pack(packer);
			packer.Write(best_coin);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			best_coin = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(best_coin); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// Skipped when '}' follows the base text, leaving best_coin unchanged.
			if (offset < p.Length && p[offset] != '}') best_coin = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class C2B_QuestDone : ProtocolData
	{
		public int type;
		//--------------------------------------------
		public C2B_QuestDone() {}
		public C2B_QuestDone(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_QuestDone(string p) { Parse(p); }
		public override uint Header { get { return 11762690u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// The only field, written as an Int32 after the base part and read back by ReadInt32.
			packer.Write(type);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			type = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(type); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// Parsed with int.Parse through Utility.Parse. A missing value leaves type at its
			// current value, which is 0 on a new instance.
			if (offset < p.Length && p[offset] != '}') type = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class B2C_QuestDone : ProtocolData
	{
		public uint result;
		/// <summary>
		/// The nested objects start non-null. Append calls their Append directly, so a null here
		/// would throw a NullReferenceException when the message is rendered as text.
		/// </summary>
		public DB_TICKET_DATA ticketData = new DB_TICKET_DATA();
		public DB_COIN_DATA coinData = new DB_COIN_DATA();
		public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();
		public DB_QUEST_DONE_DATA questDoneData = new DB_QUEST_DONE_DATA();
		/// <summary>
		/// This and the next two ints are declared after the nested objects, but all four methods
		/// place them right after result and before ticketData. Declaration order has no effect on
		/// the layout.
		/// </summary>
		public int quest_active;
		public int activeAddCoin;
		public int activeAddTicket;
		//--------------------------------------------
		public B2C_QuestDone() {}
		public B2C_QuestDone(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_QuestDone(string p) { Parse(p); }
		public override uint Header { get { return 11336564u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			// The layout is result, the three ints, then the four nested objects; Unpack, Append
			// and Parse repeat this exact order.
			packer.Write(quest_active);
			packer.Write(activeAddCoin);
			packer.Write(activeAddTicket);
			packer.Write(ticketData);
			packer.Write(coinData);
			packer.Write(charData);
			packer.Write(questDoneData);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			quest_active = unpacker.ReadInt32();
			activeAddCoin = unpacker.ReadInt32();
			activeAddTicket = unpacker.ReadInt32();
			// Each nested field takes whatever ReadProtocol returns, replacing the object set by
			// its initializer.
			ticketData = unpacker.ReadProtocol<DB_TICKET_DATA>();
			coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
			charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
			questDoneData = unpacker.ReadProtocol<DB_QUEST_DONE_DATA>();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(result); builder.Append(",");
			builder.Append(quest_active); builder.Append(",");
			builder.Append(activeAddCoin); builder.Append(",");
			builder.Append(activeAddTicket); builder.Append(",");
			// Each nested object writes its own text at this point, and a comma after it separates
			// it from the next slot.
			ticketData.Append(builder); builder.Append(",");
			coinData.Append(builder); builder.Append(",");
			charData.Append(builder); builder.Append(",");
			questDoneData.Append(builder); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') quest_active = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') activeAddCoin = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') activeAddTicket = Utility.Parse<int>(p, int.Parse, ref offset);
			// The nested objects are parsed by Utility.Parse<T> in the slots where Append wrote
			// them. Any object not reached because '}' came first keeps the instance from its
			// initializer.
			if (offset < p.Length && p[offset] != '}') ticketData = Utility.Parse<DB_TICKET_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') charData = Utility.Parse<DB_CHARACTER_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') questDoneData = Utility.Parse<DB_QUEST_DONE_DATA>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class C2B_AchieveDone : ProtocolData
	{
		public int type;
		//--------------------------------------------
		public C2B_AchieveDone() {}
		public C2B_AchieveDone(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_AchieveDone(string p) { Parse(p); }
		public override uint Header { get { return 1634191u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// Written as an Int32 after the base part, mirrored by ReadInt32 in Unpack.
			packer.Write(type);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			type = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(type); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// Left unchanged when '}' directly follows the base text.
			if (offset < p.Length && p[offset] != '}') type = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class B2C_AchieveDone : ProtocolData
	{
		public uint result;
		public DB_TICKET_DATA ticketData = new DB_TICKET_DATA();
		public DB_COIN_DATA coinData = new DB_COIN_DATA();
		public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();
		/// <summary>
		/// Starts non-null for the same reason as the other nested fields: Append calls it without
		/// a null check.
		/// </summary>
		public DB_ACHIEVE_DONE_DATA achieveDoneData = new DB_ACHIEVE_DONE_DATA();
		//--------------------------------------------
		public B2C_AchieveDone() {}
		public B2C_AchieveDone(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_AchieveDone(string p) { Parse(p); }
		public override uint Header { get { return 1778940u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// Unlike B2C_QuestDone, the nested objects follow result directly, with no int fields
			// between them.
			packer.Write(result);
			packer.Write(ticketData);
			packer.Write(coinData);
			packer.Write(charData);
			packer.Write(achieveDoneData);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			ticketData = unpacker.ReadProtocol<DB_TICKET_DATA>();
			coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
			charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
			achieveDoneData = unpacker.ReadProtocol<DB_ACHIEVE_DONE_DATA>();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(result); builder.Append(",");
			ticketData.Append(builder); builder.Append(",");
			coinData.Append(builder); builder.Append(",");
			charData.Append(builder); builder.Append(",");
			// The last nested object is followed by a comma and then '}', matching the pattern
			// used for every slot.
			achieveDoneData.Append(builder); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// Fields are read in the Pack order, and a '}' reached early stops any further
			// assignment.
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') ticketData = Utility.Parse<DB_TICKET_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') charData = Utility.Parse<DB_CHARACTER_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') achieveDoneData = Utility.Parse<DB_ACHIEVE_DONE_DATA>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class C2B_AdStore : ProtocolData
	{
		public uint xid;
		//--------------------------------------------
		public C2B_AdStore() {}
		public C2B_AdStore(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_AdStore(string p) { Parse(p); }
		public override uint Header { get { return 11808210u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// Written as a UInt32 and read back with ReadUInt32, so both sides agree on an
			// unsigned four-byte slot.
			packer.Write(xid);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			xid = unpacker.ReadUInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(xid); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			// Parsed with uint.Parse; when '}' comes first, xid keeps its current value.
			if (offset < p.Length && p[offset] != '}') xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class B2C_AdStore : ProtocolData
	{
		public uint result;
		/// <summary>
		/// Initialized so that Append can call AdStoreData.Append on a new instance without a null
		/// reference.
		/// </summary>
		public DB_AD_STORE_DATA AdStoreData = new DB_AD_STORE_DATA();
		//--------------------------------------------
		public B2C_AdStore() {}
		public B2C_AdStore(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_AdStore(string p) { Parse(p); }
		public override uint Header { get { return 14756585u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			// result comes before the nested object, and Unpack, Append and Parse keep that order.
			packer.Write(AdStoreData);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			AdStoreData = unpacker.ReadProtocol<DB_AD_STORE_DATA>();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(result); builder.Append(",");
			AdStoreData.Append(builder); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			// The nested object's text is parsed only if result did not already bring offset to
			// '}'.
			if (offset < p.Length && p[offset] != '}') AdStoreData = Utility.Parse<DB_AD_STORE_DATA>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class C2B_BuyStoreGoogle : ProtocolData
	{
		public uint xid;
		/// <summary>
		/// Starts as string.Empty rather than null, so Pack and Append have a value before Unpack
		/// or Parse runs.
		/// </summary>
		public string transaction_id = string.Empty;
		//--------------------------------------------
		public C2B_BuyStoreGoogle() {}
		public C2B_BuyStoreGoogle(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_BuyStoreGoogle(string p) { Parse(p); }
		public override uint Header { get { return 12845510u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(xid);
			// Written after xid with the string overload of Write and read back by ReadString in
			// Unpack.
			packer.Write(transaction_id);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			xid = unpacker.ReadUInt32();
			transaction_id = unpacker.ReadString();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(xid); builder.Append(",");
			// Appended as it is, with no quoting; Parse reads it back with the non-generic
			// Utility.Parse overload.
			builder.Append(transaction_id); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			// Read only if '}' has not been reached after xid; otherwise transaction_id keeps its
			// current value.
			if (offset < p.Length && p[offset] != '}') transaction_id = Utility.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class B2C_BuyStoreGoogle : ProtocolData
	{
		public uint result;
		/// <summary>
		/// Starts as string.Empty, so Pack and Append have a non-null string even when no id has
		/// been set.
		/// </summary>
		public string transaction_id = string.Empty;
		public DB_COIN_DATA coinData = new DB_COIN_DATA();
		/// <summary>
		/// Declared and handled last: after coinData in Pack, Unpack, Append and Parse.
		/// </summary>
		public int ticket;
		//--------------------------------------------
		public B2C_BuyStoreGoogle() {}
		public B2C_BuyStoreGoogle(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_BuyStoreGoogle(string p) { Parse(p); }
		public override uint Header { get { return 5106790u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// The layout is result, transaction_id, coinData, ticket. Moving ticket ahead of
			// coinData would require the same change in all four methods.
			packer.Write(result);
			packer.Write(transaction_id);
			packer.Write(coinData);
			packer.Write(ticket);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			transaction_id = unpacker.ReadString();
			coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
			ticket = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(result); builder.Append(",");
			builder.Append(transaction_id); builder.Append(",");
			// The nested coin object writes its own text here, between the transaction_id and
			// ticket slots.
			coinData.Append(builder); builder.Append(",");
			builder.Append(ticket); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') transaction_id = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
			// ticket is read only if nothing before it brought offset to '}'.
			if (offset < p.Length && p[offset] != '}') ticket = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
	//------------------------------------------------
	public class C2B_BuyStoreIOS : ProtocolData
	{
		public uint xid;
		/// <summary>
		/// Starts as string.Empty so that a new message packs and appends a string rather than
		/// null.
		/// </summary>
		public string receipt = string.Empty;
		//--------------------------------------------
		public C2B_BuyStoreIOS() {}
		public C2B_BuyStoreIOS(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_BuyStoreIOS(string p) { Parse(p); }
		public override uint Header { get { return 13247716u; } }
		//---------------------------------------------
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(xid);
			// The receipt string follows xid here and in Unpack, Append and Parse.
			packer.Write(receipt);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			xid = unpacker.ReadUInt32();
			receipt = unpacker.ReadString();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{"); base.Append(builder);
			builder.Append(xid); builder.Append(",");
			// Appended as it is after xid, followed by the usual comma and then '}'.
			builder.Append(receipt); builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++; offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			// Read with the non-generic Utility.Parse; skipped when '}' comes right after xid.
			if (offset < p.Length && p[offset] != '}') receipt = Utility.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++; offset++;
		}
	}
}
