/*
 * Message carrying a UInt32 result and one DB_REWARD_DATA. It converts to and from a binary stream
 * through Pack and Unpack, and to and from a brace-delimited text form through Append and Parse.
 * Every path handles the base fields first, then result, then rewardData, and each reader must
 * keep that order to stay compatible with its writer.
 */
using System;
using System.Text;


namespace Jalbevo
{
public class B2C_AddBattleReward : ProtocolData 
{
public B2C_AddBattleReward() { }

public B2C_AddBattleReward(BinaryUnpacker unpacker) { Unpack(unpacker); }

public B2C_AddBattleReward(string p) { Parse(p); }

public override UInt32 Header { get { return 15230667; } }

public UInt32 result;
/// <summary>
/// Starts as a fresh instance, so Append can call into it even when nothing was unpacked or parsed.
/// </summary>
public DB_REWARD_DATA rewardData = new DB_REWARD_DATA();
	
public override void Pack(BinaryPacker packer)
{
	base.Pack(packer);
	packer.Write(result);
	packer.Write(rewardData);
}

public override void Unpack(BinaryUnpacker unpacker)
{
	base.Unpack(unpacker);
	result = unpacker.ReadUInt32();
	rewardData = unpacker.ReadProtocol<DB_REWARD_DATA>();
}

public override void Append(StringBuilder builder)
{
	builder.Append("{");
	base.Append(builder);
	builder.Append(result);
	builder.Append(",");
	rewardData.Append(builder);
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
		result = Utility.Parse<UInt32>(p, uint.Parse, ref offset);
	if(offset < p.Length && p[offset] != '}')
		rewardData = Utility.Parse<DB_REWARD_DATA>(p, ref offset);
	while(offset < p.Length && p[offset] != '}')
		++offset;
	++offset;
}
}
}
