/*
 * Message with a UInt32 result and three arrays: Int64 values in fbFriendAids, DB_FRIEND_DATA
 * entries and DB_FRIEND_INFO_DATA entries. Pack, Unpack, Append and Parse all walk the fields in
 * that same order after the base fields. Adding or reordering a field therefore has to be done in
 * all four methods at once.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_AskFriend : ProtocolData 
{
public B2C_AskFriend() { }

public B2C_AskFriend(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_AskFriend(string p) { Parse(p); }

public override UInt32 Header { get { return 1582023; } }

public UInt32 result;
/// <summary>
/// All three arrays start empty, so a message that only carries a result still packs and prints
/// without null arrays.
/// </summary>
public Int64[] fbFriendAids = new Int64[0];
public DB_FRIEND_DATA[] friendData = new DB_FRIEND_DATA[0];
public DB_FRIEND_INFO_DATA[] infoData = new DB_FRIEND_INFO_DATA[0];
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(result);
	packer.Write(fbFriendAids);
	packer.Write(friendData);
	packer.Write(infoData);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	result = unpacker.ReadUInt32();
	fbFriendAids = unpacker.ReadLongArray();
	friendData = unpacker.ReadProtocolArray<DB_FRIEND_DATA>();
	infoData = unpacker.ReadProtocolArray<DB_FRIEND_INFO_DATA>();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(result);
	builder.Append(",");
	Utility.AppendArray(builder, fbFriendAids);
	builder.Append(",");
	Utility.AppendProtocols(builder, friendData);
	builder.Append(",");
	Utility.AppendProtocols(builder, infoData);
	builder.Append(",");
	builder.Append("}");
}

/// <summary>
/// Each field is read only while the current character is not '}'. If the closing brace is reached
/// right after result, the three arrays keep their empty defaults.
/// </summary>
public override void Parse(string p, ref int offset)
{
	while(offset < p.Length && p[offset] != '{')
		++offset;
	++offset;
	
	base.Parse(p, ref offset);
	if(offset < p.Length && p[offset] != '}')
		result = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
	if(offset < p.Length && p[offset] != '}')
		fbFriendAids = Utility.ParseArray<Int64>(p, long.Parse, ref offset);
	if(offset < p.Length && p[offset] != '}')
		friendData = Utility.ParseProtocols<DB_FRIEND_DATA>(p, ref offset).ToArray();
	if(offset < p.Length && p[offset] != '}')
		infoData = Utility.ParseProtocols<DB_FRIEND_INFO_DATA>(p, ref offset).ToArray();
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
