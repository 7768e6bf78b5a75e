/*
 * Message with a UInt32 result, an array of DB_FRIEND_INVITE_DATA and an array of
 * DB_FRIEND_INFO_DATA. Pack and Unpack serialise it to binary, and Append and Parse serialise it
 * to text. All four methods handle the base fields, result, inviteData and infoData in that order.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_AskInvite : ProtocolData 
{
public B2C_AskInvite() { }

public B2C_AskInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_AskInvite(string p) { Parse(p); }

public override UInt32 Header { get { return 3207471; } }

public UInt32 result;
public DB_FRIEND_INVITE_DATA[] inviteData = new DB_FRIEND_INVITE_DATA[0];
public DB_FRIEND_INFO_DATA[] infoData = new DB_FRIEND_INFO_DATA[0];
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(result);
	packer.Write(inviteData);
	packer.Write(infoData);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	result = unpacker.ReadUInt32();
	inviteData = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA>();
	infoData = unpacker.ReadProtocolArray<DB_FRIEND_INFO_DATA>();
}

/// <summary>
/// Builds '{', the base text, then every field followed by a comma, so the last field also leaves a
/// comma before '}'. Parse stops reading fields as soon as it meets '}'.
/// </summary>
public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(result);
	builder.Append(",");
	Utility.AppendProtocols(builder, inviteData);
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
		inviteData = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
	if(offset < p.Length && p[offset] != '}')
		infoData = Utility.ParseProtocols<DB_FRIEND_INFO_DATA>(p, ref offset).ToArray();
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
