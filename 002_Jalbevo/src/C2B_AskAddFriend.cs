/*
 * Field-less message whose Pack and Unpack delegate to the base class. Append writes '{', the base
 * text and '}' with no trailing comma, and Parse reads through the matching braces.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class C2B_AskAddFriend : ProtocolData 
{
public C2B_AskAddFriend() { }

public C2B_AskAddFriend(BinaryUnpacker unpacker) { Unpack(unpacker); }

public C2B_AskAddFriend(string p) { Parse(p); }

public override UInt32 Header { get { return 12085593; } }

	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append("}");
}

public override void Parse(string p, ref int offset)
{
	while(offset < p.Length && p[offset] != '{')
		++offset;
	++offset;
	
	base.Parse(p, ref offset);
	// With no fields to read, this skips whatever follows the base text up to '}'.
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
