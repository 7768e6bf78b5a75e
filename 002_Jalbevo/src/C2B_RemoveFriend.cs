/*
 * Message carrying one Int64 uid after the base fields. Pack and Unpack write and read it in
 * binary, and Append and Parse do so in text, using long.Parse for the number.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class C2B_RemoveFriend : ProtocolData 
{
public C2B_RemoveFriend() { }

public C2B_RemoveFriend(BinaryUnpacker unpacker) { Unpack(unpacker); }

public C2B_RemoveFriend(string p) { Parse(p); }

public override UInt32 Header { get { return 5300743; } }

/// <summary>
/// Defaults to 0, which is the value Parse leaves when '}' follows the base text.
/// </summary>
public Int64 uid;
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(uid);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	uid = unpacker.ReadInt64();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(uid);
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
		uid = Utility.Parse<Int64>(p, long.Parse, ref offset);
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
