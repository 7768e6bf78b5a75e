/*
 * Message with a bool cancel flag and an array of DB_FRIEND_INVITE_DATA, handled in binary by Pack
 * and Unpack and in text by Append and Parse. It has the same fields, in the same order, as
 * M2B_InviteRedDot but a different Header value.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2M_InviteRedDot : ProtocolData 
{
public B2M_InviteRedDot() { }

public B2M_InviteRedDot(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2M_InviteRedDot(string p) { Parse(p); }

/// <summary>
/// Constant returned by the Header override; it differs from the value returned by each other class
/// here.
/// </summary>
public override UInt32 Header { get { return 13027827; } }

public bool cancel;
/// <summary>
/// Starts as an empty array, and Parse keeps it that way if '}' follows cancel.
/// </summary>
public DB_FRIEND_INVITE_DATA[] friendInviteDatas = new DB_FRIEND_INVITE_DATA[0];
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(cancel);
	packer.Write(friendInviteDatas);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	cancel = unpacker.ReadBoolean();
	friendInviteDatas = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA>();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(cancel);
	builder.Append(",");
	Utility.AppendProtocols(builder, friendInviteDatas);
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
		friendInviteDatas = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
