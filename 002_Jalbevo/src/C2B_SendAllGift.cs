/*
 * Field-less message: Pack and Unpack only run the base versions, Append produces '{', the base
 * text and '}', and Parse consumes the text through that closing brace.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class C2B_SendAllGift : ProtocolData 
{
public C2B_SendAllGift() { }

public C2B_SendAllGift(BinaryUnpacker unpacker) { Unpack(unpacker); }

public C2B_SendAllGift(string p) { Parse(p); }

/// <summary>
/// Only this constant distinguishes the class from the other field-less messages here.
/// </summary>
public override UInt32 Header { get { return 1240051; } }

	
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
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
