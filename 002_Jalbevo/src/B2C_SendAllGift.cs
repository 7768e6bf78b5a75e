/*
 * Message with a UInt32 result, one DB_FRIEND_GIFT_DATA and an array of DB_FRIEND_DATA. Pack
 * writes and Unpack reads them in that order after the base fields, and Append and Parse use the
 * same order in the text form. The four methods must therefore change together.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_SendAllGift : ProtocolData 
{
public B2C_SendAllGift() { }

public B2C_SendAllGift(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_SendAllGift(string p) { Parse(p); }

public override UInt32 Header { get { return 14775384; } }

public UInt32 result;
public DB_FRIEND_GIFT_DATA friendGiftData = new DB_FRIEND_GIFT_DATA();
/// <summary>
/// Starts empty, not null, so AppendProtocols is handed an empty array when no entries were set.
/// </summary>
public DB_FRIEND_DATA[] friendDatas = new DB_FRIEND_DATA[0];
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(result);
	packer.Write(friendGiftData);
	packer.Write(friendDatas);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	result = unpacker.ReadUInt32();
	friendGiftData = unpacker.ReadProtocol<DB_FRIEND_GIFT_DATA>();
	friendDatas = unpacker.ReadProtocolArray<DB_FRIEND_DATA>();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(result);
	builder.Append(",");
	friendGiftData.Append(builder);
	builder.Append(",");
	Utility.AppendProtocols(builder, friendDatas);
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
	// Read only if '}' has not been reached; otherwise the empty default from the field
	// initializer stays in place.
	if(offset < p.Length && p[offset] != '}')
		friendDatas = Utility.ParseProtocols<DB_FRIEND_DATA>(p, ref offset).ToArray();
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
