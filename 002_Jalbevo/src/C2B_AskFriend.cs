/*
 * Message carrying a single string, FBToken, after the base fields. Pack and Unpack write and read
 * it in binary, and Append and Parse do so in text.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class C2B_AskFriend : ProtocolData 
{
public C2B_AskFriend() { }

public C2B_AskFriend(BinaryUnpacker unpacker) { Unpack(unpacker); }

public C2B_AskFriend(string p) { Parse(p); }

public override UInt32 Header { get { return 1356622; } }

/// <summary>
/// Starts as an empty string rather than null, and stays empty when Parse finds '}' right after the
/// base text.
/// </summary>
public string FBToken = string.Empty;
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(FBToken);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	FBToken = unpacker.ReadString();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	// Appended as-is, with no quoting or escaping applied in this method.
	builder.Append(FBToken);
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
		FBToken = Utility.Parse(p, ref offset);
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
