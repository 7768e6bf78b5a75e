/*
 * Message with a UInt32 result and one DB_FRIEND_DATA in removeData. Pack and Unpack move it
 * through binary, and Append and Parse move it through text. Base fields come first in every path,
 * then result, then removeData.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_RemoveFriend : ProtocolData 
{
public B2C_RemoveFriend() { }

public B2C_RemoveFriend(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_RemoveFriend(string p) { Parse(p); }

public override UInt32 Header { get { return 2364827; } }

public UInt32 result;
public DB_FRIEND_DATA removeData = new DB_FRIEND_DATA();
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(result);
	packer.Write(removeData);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	result = unpacker.ReadUInt32();
	removeData = unpacker.ReadProtocol<DB_FRIEND_DATA>();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(result);
	builder.Append(",");
	removeData.Append(builder);
	builder.Append(",");
	builder.Append("}");
}

public override void Parse(string p, ref int offset)
{
	// Skips any characters before '{' and then steps over the brace itself, so leading text is
	// ignored.
	while(offset < p.Length && p[offset] != '{')
		++offset;
	++offset;
	
	base.Parse(p, ref offset);
	if(offset < p.Length && p[offset] != '}')
		result = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
	if(offset < p.Length && p[offset] != '}')
		removeData = Utility.Parse<DB_FRIEND_DATA>(p, ref offset);
	// Skips anything left before the closing '}' and steps past it, so offset ends just after this
	// message for whatever parser continues from it.
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
