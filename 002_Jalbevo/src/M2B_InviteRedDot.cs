/*
 * Message with a bool cancel flag and an array of DB_FRIEND_INVITE_DATA, converted to binary by
 * Pack and Unpack and to text by Append and Parse. Its layout matches B2M_InviteRedDot field for
 * field, and only the Header value differs. Both the binary and text paths put the base fields
 * first, then cancel, then the array.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class M2B_InviteRedDot : ProtocolData 
{
public M2B_InviteRedDot() { }

public M2B_InviteRedDot(BinaryUnpacker unpacker) { Unpack(unpacker); }

public M2B_InviteRedDot(string p) { Parse(p); }

public override UInt32 Header { get { return 1550994; } }

public bool cancel;
/// <summary>
/// Starts empty, so a message built with only cancel set still has an array to pack and append.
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
	// Replaces the empty default only when a field remains before the closing brace.
	if(offset < p.Length && p[offset] != '}')
		friendInviteDatas = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
