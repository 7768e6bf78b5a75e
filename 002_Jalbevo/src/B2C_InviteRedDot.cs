/*
 * Message carrying a bool cancel flag and a single DB_FRIEND_INVITE_DATA, read and written in
 * binary by Pack and Unpack and in text by Append and Parse. Field order is the same in all four
 * methods: base fields, cancel, then friendInviteData.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_InviteRedDot : ProtocolData 
{
public B2C_InviteRedDot() { }

public B2C_InviteRedDot(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_InviteRedDot(string p) { Parse(p); }

public override UInt32 Header { get { return 16083511; } }

public bool cancel;
public DB_FRIEND_INVITE_DATA friendInviteData = new DB_FRIEND_INVITE_DATA();
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(cancel);
	packer.Write(friendInviteData);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	cancel = unpacker.ReadBoolean();
	friendInviteData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(cancel);
	builder.Append(",");
	friendInviteData.Append(builder);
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
		cancel = Utility.Parse<bool>(p, bool.Parse, ref offset);
	if(offset < p.Length && p[offset] != '}')
		friendInviteData = Utility.Parse<DB_FRIEND_INVITE_DATA>(p, ref offset);
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
