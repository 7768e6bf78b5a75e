/*
 * Message carrying one Int64 tar_aid after the base fields. Pack and Unpack handle it in binary,
 * and Append and Parse handle it as text, in the same order.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class C2B_SendGift : ProtocolData 
{
public C2B_SendGift() { }

public C2B_SendGift(BinaryUnpacker unpacker) { Unpack(unpacker); }

public C2B_SendGift(string p) { Parse(p); }

public override UInt32 Header { get { return 11718816; } }

public Int64 tar_aid;
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(tar_aid);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	tar_aid = unpacker.ReadInt64();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(tar_aid);
	builder.Append(",");
	builder.Append("}");
}

/// <summary>
/// Leading text before '{' is skipped. tar_aid is read with long.Parse only when the next character
/// is not '}', so otherwise it stays 0.
/// </summary>
public override void Parse(string p, ref int offset)
{
	while(offset < p.Length && p[offset] != '{')
		++offset;
	++offset;
	
	base.Parse(p, ref offset);
	if(offset < p.Length && p[offset] != '}')
		tar_aid = Utility.Parse<Int64>(p, long.Parse, ref offset);
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
