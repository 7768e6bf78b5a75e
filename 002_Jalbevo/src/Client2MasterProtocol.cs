/*
 * Defines one message class per request or reply, each derived from ProtocolData and each
 * returning a fixed Header number that identifies it. Every class converts the same fields in two
 * ways: Pack and Unpack write and read a binary stream, while Append and Parse build and read a
 * brace-delimited text form. All four methods handle the base-class fields first and then the
 * class's own fields in declaration order, so a change to the field order in one method must be
 * matched in its partner. Three constructors build a message empty, from a binary unpacker, or
 * from text, and the last two fill the fields at once.
 */
using System;
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// Reply carrying a numeric result and one reward record; rewardData starts as a fresh
	/// instance, so Append on a default-built message has an object to call Append on.
	/// </summary>
	public class B2C_AddBattleReward : ProtocolData
	{
		public uint result = 0;
		public DB_REWARD_DATA rewardData = new DB_REWARD_DATA();

		public B2C_AddBattleReward()
		{
		}

		/// <summary>
		/// Fills the fields at once through Unpack, so the unpacker must stand at this message's
		/// base-class data, laid out in the order Pack wrote it.
		/// </summary>
		public B2C_AddBattleReward(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		/// <summary>
		/// Reads the fields from the text form through Parse; the two-argument Parse below shows
		/// how the text is scanned.
		/// </summary>
		public B2C_AddBattleReward(string p)
		{
			Parse(p);
		}

		/// <summary>
		/// Fixed number that tells this message apart from the others; each class here returns its
		/// own distinct constant.
		/// </summary>
		public override uint Header { get { return 0xE866CB; } }

		/// <summary>
		/// Writes the base-class fields, then result, then the reward record; Unpack reads them
		/// back in exactly this order, so inserting or reordering a field here without the same
		/// change there shifts every later read.
		/// </summary>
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

		/// <summary>
		/// Produces "{", the base text, each own field followed by a comma (the last one included),
		/// then "}". For example, with result 3 the text is "{" + base text + "3," + reward text +
		/// ",}".
		/// </summary>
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

		/// <summary>
		/// Moves offset past the first '{' at or after it, reads the base fields, then reads each
		/// own field only while the current character is not '}'. It then skips to the next '}' and
		/// steps past it, leaving offset just after this message so that an enclosing Parse can
		/// carry on from there.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			// Example: if '}' follows the base fields straight away, neither guard passes, so
			// result keeps 0 and rewardData keeps its current instance.
			if (offset < p.Length && p[offset] != '}') this.result = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			// Nested records use the Utility.Parse<T> overload that takes no converter, unlike
			// numeric fields, which pass UInt32.Parse or Int64.Parse.
			if (offset < p.Length && p[offset] != '}') this.rewardData = Utility.Parse<DB_REWARD_DATA>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			// Steps over the closing brace, so the caller's offset points at whatever follows this
			// message.
			offset++;
		}
	}

	/// <summary>
	/// Request carrying a single token string; FBToken starts as string.Empty rather than null, so
	/// a default-built message has a non-null value to pack and print.
	/// </summary>
	public class C2B_AskFriend : ProtocolData
	{
		public string FBToken = string.Empty;

		public C2B_AskFriend()
		{
		}

		public C2B_AskFriend(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public C2B_AskFriend(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x14B34E; } }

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
			// The token goes into the text as its plain characters, followed by the field's comma.
			builder.Append(FBToken);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			// Uses the Utility.Parse overload with neither a type argument nor a converter, which
			// returns the field's text directly.
			if (offset < p.Length && p[offset] != '}') this.FBToken = Utility.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Reply with a result, a list of long ids and two lists of records; all three arrays start
	/// empty rather than null, so a default-built message has lists to pack and print.
	/// </summary>
	public class B2C_AskFriend : ProtocolData
	{
		public uint result = 0;
		public long[] fbFriendAids = new long[0];
		public DB_FRIEND_DATA[] friendData = new DB_FRIEND_DATA[0];
		public DB_FRIEND_INFO_DATA[] infoData = new DB_FRIEND_INFO_DATA[0];

		public B2C_AskFriend()
		{
		}

		public B2C_AskFriend(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2C_AskFriend(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x1823C7; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			// Each array is written as a whole by the packer; Unpack pairs it with the matching
			// reader, ReadLongArray for long[] and ReadProtocolArray<T> for record arrays.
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
			// Primitive arrays go through AppendArray and record arrays through AppendProtocols;
			// Parse mirrors these with ParseArray and ParseProtocols for the same fields, in the
			// same order.
			Utility.AppendArray(builder, fbFriendAids);
			builder.Append(",");
			Utility.AppendProtocols(builder, friendData);
			builder.Append(",");
			Utility.AppendProtocols(builder, infoData);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.result = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			// Each list is read only if the text has not closed yet, so for a reply whose text
			// ends after result all three arrays keep their empty defaults.
			if (offset < p.Length && p[offset] != '}') this.fbFriendAids = Utility.ParseArray<Int64>(p, Int64.Parse, ref offset);
			// ParseProtocols returns a collection, which ToArray turns into the array type of the
			// field.
			if (offset < p.Length && p[offset] != '}') this.friendData = Utility.ParseProtocols<DB_FRIEND_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') this.infoData = Utility.ParseProtocols<DB_FRIEND_INFO_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Request naming one target by tar_aid, a 64-bit value written with Write(long) and read back
	/// with ReadInt64.
	/// </summary>
	public class C2B_SendGift : ProtocolData
	{
		public long tar_aid = 0;

		public C2B_SendGift()
		{
		}

		public C2B_SendGift(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public C2B_SendGift(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0xB2D0A0; } }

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

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			// Int64.Parse is the converter that Utility.Parse applies to the field's text,
			// matching the decimal text that Append writes for the long.
			if (offset < p.Length && p[offset] != '}') this.tar_aid = Utility.Parse<Int64>(p, Int64.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Reply that pairs a result with one gift record and one friend record; both records start as
	/// fresh instances and are written and read in full after result.
	/// </summary>
	public class B2C_SendGift : ProtocolData
	{
		public uint result = 0;
		public DB_FRIEND_GIFT_DATA friendGiftData = new DB_FRIEND_GIFT_DATA();
		public DB_FRIEND_DATA friendData = new DB_FRIEND_DATA();

		public B2C_SendGift()
		{
		}

		public B2C_SendGift(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2C_SendGift(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0xC85AAF; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(friendGiftData);
			packer.Write(friendData);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// result is read first because Pack wrote it before both records; the gift record must
			// come before the friend record.
			result = unpacker.ReadUInt32();
			friendGiftData = unpacker.ReadProtocol<DB_FRIEND_GIFT_DATA>();
			friendData = unpacker.ReadProtocol<DB_FRIEND_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			// Each nested record writes its own text form here, and Parse later reads it back
			// through Utility.Parse<T> in the same position.
			friendGiftData.Append(builder);
			builder.Append(",");
			friendData.Append(builder);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.result = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friendGiftData = Utility.Parse<DB_FRIEND_GIFT_DATA>(p, ref offset);
			// friendData is read only if the gift record did not leave offset at this message's
			// closing brace.
			if (offset < p.Length && p[offset] != '}') this.friendData = Utility.Parse<DB_FRIEND_DATA>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Request with no fields of its own: Pack and Unpack handle only base-class data, and the text
	/// is "{" + base text + "}" with no comma.
	/// </summary>
	public class C2B_SendAllGift : ProtocolData
	{
		public C2B_SendAllGift()
		{
		}

		public C2B_SendAllGift(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public C2B_SendAllGift(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x12EBF3; } }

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
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			// With no own fields, Parse goes straight from the base fields to the scan for the
			// closing brace.
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Reply with a result, one gift record and an array of friend records, where B2C_SendGift
	/// carries a single friend record.
	/// </summary>
	public class B2C_SendAllGift : ProtocolData
	{
		public uint result = 0;
		public DB_FRIEND_GIFT_DATA friendGiftData = new DB_FRIEND_GIFT_DATA();
		public DB_FRIEND_DATA[] friendDatas = new DB_FRIEND_DATA[0];

		public B2C_SendAllGift()
		{
		}

		public B2C_SendAllGift(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2C_SendAllGift(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0xE17458; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(friendGiftData);
			// The friend array is written last, after the single gift record, and Unpack reads it
			// last with ReadProtocolArray.
			packer.Write(friendDatas);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			friendGiftData = unpacker.ReadProtocol<DB_FRIEND_GIFT_DATA>();
			friendDatas = unpacker.ReadProtocolArray<DB_FRIEND_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			friendGiftData.Append(builder);
			builder.Append(",");
			Utility.AppendProtocols(builder, friendDatas);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.result = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friendGiftData = Utility.Parse<DB_FRIEND_GIFT_DATA>(p, ref offset);
			// If the text closes before this field, friendDatas keeps its empty default rather
			// than becoming null.
			if (offset < p.Length && p[offset] != '}') this.friendDatas = Utility.ParseProtocols<DB_FRIEND_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Request with no fields of its own; only base-class data is packed, and the text form holds
	/// just the braces around the base text.
	/// </summary>
	public class C2B_AskInvite : ProtocolData
	{
		public C2B_AskInvite()
		{
		}

		public C2B_AskInvite(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public C2B_AskInvite(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x59E0DF; } }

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
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Reply with a result and two record arrays, handled in every path in the order inviteData
	/// then infoData; nothing here ties the lengths of the two arrays together.
	/// </summary>
	public class B2C_AskInvite : ProtocolData
	{
		public uint result = 0;
		public DB_FRIEND_INVITE_DATA[] inviteData = new DB_FRIEND_INVITE_DATA[0];
		public DB_FRIEND_INFO_DATA[] infoData = new DB_FRIEND_INFO_DATA[0];

		public B2C_AskInvite()
		{
		}

		public B2C_AskInvite(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2C_AskInvite(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x30F12F; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			// Both arrays go out after result; Unpack reads them back with ReadProtocolArray in
			// this same order.
			packer.Write(inviteData);
			packer.Write(infoData);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			inviteData = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA>();
			infoData = unpacker.ReadProtocolArray<DB_FRIEND_INFO_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			Utility.AppendProtocols(builder, inviteData);
			builder.Append(",");
			Utility.AppendProtocols(builder, infoData);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.result = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			// Each array is parsed only while the text is still open, so a reply text that ends
			// after inviteData leaves infoData empty.
			if (offset < p.Length && p[offset] != '}') this.inviteData = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') this.infoData = Utility.ParseProtocols<DB_FRIEND_INFO_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Request with no fields of its own; Pack, Unpack, Append and Parse deal only with base-class
	/// data and braces.
	/// </summary>
	public class C2B_AskAddFriend : ProtocolData
	{
		public C2B_AskAddFriend()
		{
		}

		public C2B_AskAddFriend(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public C2B_AskAddFriend(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0xB86959; } }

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
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Reply with a result and one array of info records; the array starts empty, so a message
	/// parsed from text that ends after result still has a non-null array.
	/// </summary>
	public class B2C_AskAddFriend : ProtocolData
	{
		public uint result = 0;
		public DB_FRIEND_INFO_DATA[] infoData = new DB_FRIEND_INFO_DATA[0];

		public B2C_AskAddFriend()
		{
		}

		public B2C_AskAddFriend(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2C_AskAddFriend(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x41EFBF; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(infoData);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			infoData = unpacker.ReadProtocolArray<DB_FRIEND_INFO_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			Utility.AppendProtocols(builder, infoData);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.result = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			// Same guard as the other fields: infoData is read only if the current character is
			// not the closing brace.
			if (offset < p.Length && p[offset] != '}') this.infoData = Utility.ParseProtocols<DB_FRIEND_INFO_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Request carrying a single uid, written with Write(long) and read back with ReadInt64.
	/// </summary>
	public class C2B_RemoveFriend : ProtocolData
	{
		public long uid = 0;

		public C2B_RemoveFriend()
		{
		}

		public C2B_RemoveFriend(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public C2B_RemoveFriend(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x50E207; } }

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
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			// Int64.Parse turns the field's text back into uid; if the text closes first, uid
			// keeps 0.
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse<Int64>(p, Int64.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Reply pairing a result with one friend record, removeData, which is written and read in full
	/// after result.
	/// </summary>
	public class B2C_RemoveFriend : ProtocolData
	{
		public uint result = 0;
		public DB_FRIEND_DATA removeData = new DB_FRIEND_DATA();

		public B2C_RemoveFriend()
		{
		}

		public B2C_RemoveFriend(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2C_RemoveFriend(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x24159B; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(removeData);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			removeData = unpacker.ReadProtocol<DB_FRIEND_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			removeData.Append(builder);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.result = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			// removeData keeps its current instance if the text closes right after result.
			if (offset < p.Length && p[offset] != '}') this.removeData = Utility.Parse<DB_FRIEND_DATA>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Message with a cancel flag and one invite record; the flag comes before the record in every
	/// path.
	/// </summary>
	public class B2C_InviteRedDot : ProtocolData
	{
		public bool cancel = false;
		public DB_FRIEND_INVITE_DATA friendInviteData = new DB_FRIEND_INVITE_DATA();

		public B2C_InviteRedDot()
		{
		}

		public B2C_InviteRedDot(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2C_InviteRedDot(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0xF56A37; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(cancel);
			packer.Write(friendInviteData);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// ReadBoolean matches the Write(bool) that Pack uses for the flag; the record follows
			// it.
			cancel = unpacker.ReadBoolean();
			friendInviteData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// StringBuilder.Append(bool) writes True or False, which bool.Parse accepts when Parse
			// reads the text back, so the flag round-trips through text.
			builder.Append(cancel);
			builder.Append(",");
			friendInviteData.Append(builder);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.cancel = Utility.Parse<bool>(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friendInviteData = Utility.Parse<DB_FRIEND_INVITE_DATA>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Has the same fields in the same order as M2B_InviteRedDot, a cancel flag followed by an
	/// array of invite records, and differs only in its Header value.
	/// </summary>
	public class B2M_InviteRedDot : ProtocolData
	{
		public bool cancel = false;
		public DB_FRIEND_INVITE_DATA[] friendInviteDatas = new DB_FRIEND_INVITE_DATA[0];

		public B2M_InviteRedDot()
		{
		}

		public B2M_InviteRedDot(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public B2M_InviteRedDot(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0xC6C9F3; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(cancel);
			// Unlike B2C_InviteRedDot, which carries one record, the invite data here is an array,
			// written after the flag.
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
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.cancel = Utility.Parse<bool>(p, bool.Parse, ref offset);
			// The array is read only if the text is still open after the flag; otherwise
			// friendInviteDatas keeps its empty default.
			if (offset < p.Length && p[offset] != '}') this.friendInviteDatas = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Field for field the same as B2M_InviteRedDot; only the Header constant tells the two apart.
	/// </summary>
	public class M2B_InviteRedDot : ProtocolData
	{
		public bool cancel = false;
		public DB_FRIEND_INVITE_DATA[] friendInviteDatas = new DB_FRIEND_INVITE_DATA[0];

		public M2B_InviteRedDot()
		{
		}

		public M2B_InviteRedDot(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public M2B_InviteRedDot(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x17AA92; } }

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
			// Reads the flag and then the array, in the order Pack wrote them.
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
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.cancel = Utility.Parse<bool>(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.friendInviteDatas = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Request with no fields of its own; it moves only base-class data, and its text form is the
	/// base text wrapped in braces.
	/// </summary>
	public class C2B_AllInvite : ProtocolData
	{
		public C2B_AllInvite()
		{
		}

		public C2B_AllInvite(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public C2B_AllInvite(string p)
		{
			Parse(p);
		}

		public override uint Header { get { return 0x85130F; } }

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
			//IGNORE
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			// With no own fields, Parse goes straight from the base fields to the scan for the
			// closing brace and steps past it.
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
