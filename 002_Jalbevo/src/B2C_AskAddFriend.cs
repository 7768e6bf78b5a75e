/*
 * Message holding a UInt32 result and an array of DB_FRIEND_INFO_DATA. Pack and Unpack give it a
 * binary form, and Append and Parse give it a text form. Both forms put the base fields first,
 * then result, then the array.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_AskAddFriend : ProtocolData 
{
public B2C_AskAddFriend() { }

public B2C_AskAddFriend(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_AskAddFriend(string p) { Parse(p); }

public override UInt32 Header { get { return 4321215; } }

public UInt32 result;
/// <summary>
/// Starts as an empty array rather than null, and Parse leaves it that way when the text closes
/// before this field.
/// </summary>
public DB_FRIEND_INFO_DATA[] infoData = new DB_FRIEND_INFO_DATA[0];
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(result);
	packer.Write(infoData);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	result = unpacker.ReadUInt32();
	infoData = unpacker.ReadProtocolArray<DB_FRIEND_INFO_DATA>();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(result);
	builder.Append(",");
	Utility.AppendProtocols(builder, infoData);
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
		infoData = Utility.ParseProtocols<DB_FRIEND_INFO_DATA>(p, ref offset).ToArray();
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
