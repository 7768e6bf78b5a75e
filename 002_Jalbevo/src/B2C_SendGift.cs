/*
 * Message pairing a UInt32 result with one DB_FRIEND_GIFT_DATA and one DB_FRIEND_DATA. Pack and
 * Unpack handle it in binary, and Append and Parse handle it in text. Each method deals with the
 * base fields, then result, friendGiftData and friendData in that order.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_SendGift : ProtocolData 
{
public B2C_SendGift() { }

public B2C_SendGift(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_SendGift(string p) { Parse(p); }

public override UInt32 Header { get { return 13130415; } }

public UInt32 result;
public DB_FRIEND_GIFT_DATA friendGiftData = new DB_FRIEND_GIFT_DATA();
/// <summary>
/// Both nested objects start as new instances, so Append can call their own Append directly.
/// </summary>
public DB_FRIEND_DATA friendData = new DB_FRIEND_DATA();
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(result);
	packer.Write(friendGiftData);
	packer.Write(friendData);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	result = unpacker.ReadUInt32();
	friendGiftData = unpacker.ReadProtocol<DB_FRIEND_GIFT_DATA>();
	friendData = unpacker.ReadProtocol<DB_FRIEND_DATA>();
}

/// <summary>
/// Each nested object writes its own text inside this message's braces. The result is '{', the base
/// text, then result, gift text and friend text, each followed by a comma, then '}'.
/// </summary>
public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(result);
	builder.Append(",");
	friendGiftData.Append(builder);
	builder.Append(",");
	friendData.Append(builder);
	builder.Append(",");
	builder.Append("}");
}

public override void Parse(string p, ref int offset)
{
	while(offset < p.Length && p[offset] != '{')
		++offset;
	++offset;
	
	base.Parse(p, ref offset);
	if(offset < p.Length && p[offset] != '}')
		result = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
	if(offset < p.Length && p[offset] != '}')
		friendGiftData = Utility.Parse<DB_FRIEND_GIFT_DATA>(p, ref offset);
	if(offset < p.Length && p[offset] != '}')
		friendData = Utility.Parse<DB_FRIEND_DATA>(p, ref offset);
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
