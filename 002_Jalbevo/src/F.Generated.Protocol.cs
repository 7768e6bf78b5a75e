/*
 * Defines network message and record types. Each one converts itself to a binary stream and to a
 * text form wrapped in braces. Every type handles its parent's fields first, through base.Pack,
 * base.Unpack, base.Append and base.Parse, and then its own fields in one fixed order that all
 * four methods share. A reader therefore consumes exactly what the writer produced. B2C_Reconnect
 * extends B2C_Reset and DB_StageCharacter extends DB_StageObj, so their output carries the
 * parent's fields ahead of their own. Nested records and arrays are handed to their own methods
 * through the packer, the unpacker and the Utility helpers.
 */
using UnityEngine;
using UnityEngine.Profiling;
using System.Text;
using System;
using System.Linq;

namespace Jalbevo
{
	/// <summary>
	/// Carries an account record plus country, id and parameter values. Adding or moving a field
	/// means editing Pack, Unpack, Append and Parse at the same position, or binary and text
	/// round-trips fall out of step.
	/// </summary>
	public class M2B_ClientLogin : ProtocolData
	{
		public M2B_ClientLogin(){}
		/// <summary>
		/// Fills the new object straight from the unpacker's current position, reading the base
		/// fields and then this class's four fields in Pack's order.
		/// </summary>
		public M2B_ClientLogin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		/// <summary>
		/// Hands the whole string to the one-argument Parse overload on the base type, which leads
		/// into the offset-based Parse override below.
		/// </summary>
		public M2B_ClientLogin(string p) { Parse(p); }
		/// <summary>
		/// Fixed per class. Subclasses here override their parent's value, so B2C_Reconnect and
		/// DB_StageCharacter each report their own number rather than the inherited one.
		/// </summary>
		public override uint Header { get { return 0xCAC7B6;}}
		/// <summary>
		/// The write order must mirror Unpack exactly: base fields, then account, login_country,
		/// protocol_id, protocol_param. The binary form carries no field names, so position alone
		/// tells the reader which value is which.
		/// </summary>
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(account); packer.Write(login_country); packer.Write(protocol_id); packer.Write(protocol_param); }
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); account = unpacker.ReadProtocol<DB_ACCOUNT_DATA>(); login_country = unpacker.ReadString(); protocol_id = unpacker.ReadUInt32(); protocol_param = unpacker.ReadString(); }
		/// <summary>
		/// Every field, including the last, is followed by a comma before the closing brace. With a
		/// base that writes nothing, a C2B_Login whose aid is 42 appends "{42,}".
		/// </summary>
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); account.Append(builder); builder.Append(','); builder.Append(login_country); builder.Append(','); builder.Append(protocol_id); builder.Append(','); builder.Append(protocol_param); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// Each field is read only while the cursor is not on a closing brace. Text that closes
			// early leaves the remaining fields at their initial or previous values instead of
			// failing.
			if(offset < p.Length && p[offset] != '}') account = Utility.Parse<DB_ACCOUNT_DATA>(p, ref offset);
			if(offset < p.Length && p[offset] != '}') login_country = Utility.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') protocol_id = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') protocol_param = Utility.Parse(p, ref offset);
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		/// <summary>
		/// Stays null until Unpack or Parse supplies an account record.
		/// </summary>
		public DB_ACCOUNT_DATA account = null;
		public string login_country = String.Empty;
		public uint protocol_id;
		public string protocol_param = String.Empty;
	}

	/// <summary>
	/// Carries only the 64-bit aid after the base fields. C2B_Reconnect has the same layout but a
	/// different Header value.
	/// </summary>
	public class C2B_Login : ProtocolData
	{
		public C2B_Login(){}
		public C2B_Login(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_Login(string p) { Parse(p); }
		public override uint Header { get { return 0xDAC14D;}}
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(aid); }
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); aid = unpacker.ReadInt64(); }
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); builder.Append(aid); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// long.Parse covers the full signed 64-bit range written by Pack's Write(aid).
			if(offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, long.Parse, ref offset);
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		public long aid;
	}

	/// <summary>
	/// Bundles server time, a lead-country record, an account record and seven record arrays, in
	/// that order.
	/// </summary>
	public class B2C_Login : ProtocolData
	{
		public B2C_Login(){}
		public B2C_Login(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_Login(string p) { Parse(p); }
		public override uint Header { get { return 0xC77F9;}}
		/// <summary>
		/// The time slot is filled with DateTime.Now at the moment of packing, not with the
		/// server_time field. Whatever server_time held locally is never sent in binary form.
		/// </summary>
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(DateTime.Now); packer.Write(lead_country); packer.Write(account); packer.Write(data1); packer.Write(data2); packer.Write(data3); packer.Write(data4); packer.Write(data5); packer.Write(data6); packer.Write(data7); }
		/// <summary>
		/// server_time receives the sender's clock as it was when Pack ran. Arrays are read with
		/// ReadProtocolArray in the same data1..data7 order that Pack wrote them.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); server_time = unpacker.ReadDateTime(); lead_country = unpacker.ReadProtocol<B2C_LeadCountry>(); account = unpacker.ReadProtocol<DB_ACCOUNT_DATA>(); data1 = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>(); data2 = unpacker.ReadProtocolArray<DB_CHARACTER_AD_DATA>(); data3 = unpacker.ReadProtocolArray<DB_ACHIEVE_DONE_DATA>(); data4 = unpacker.ReadProtocolArray<DB_GIFT_DATA>(); data5 = unpacker.ReadProtocolArray<DB_FRIEND_DATA>(); data6 = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA>(); data7 = unpacker.ReadProtocolArray<DB_QUEST_DONE_DATA>(); }
		/// <summary>
		/// Unlike Pack, the text form prints the stored server_time field, so binary and text
		/// output of the same object can show different times.
		/// </summary>
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); builder.Append(server_time); builder.Append(','); lead_country.Append(builder); builder.Append(','); account.Append(builder); builder.Append(','); Utility.AppendProtocols(builder, data1); builder.Append(','); Utility.AppendProtocols(builder, data2); builder.Append(','); Utility.AppendProtocols(builder, data3); builder.Append(','); Utility.AppendProtocols(builder, data4); builder.Append(','); Utility.AppendProtocols(builder, data5); builder.Append(','); Utility.AppendProtocols(builder, data6); builder.Append(','); Utility.AppendProtocols(builder, data7); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// builder.Append(DateTime) and DateTime.Parse both use the current culture by default,
			// so a text round-trip relies on both ends sharing a culture.
			if(offset < p.Length && p[offset] != '}') server_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') lead_country = Utility.Parse<B2C_LeadCountry>(p, ref offset);
			if(offset < p.Length && p[offset] != '}') account = Utility.Parse<DB_ACCOUNT_DATA>(p, ref offset);
			// ParseProtocols yields a sequence of parsed records. ToArray turns it into the array
			// type the field holds.
			if(offset < p.Length && p[offset] != '}') data1 = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') data2 = Utility.ParseProtocols<DB_CHARACTER_AD_DATA>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') data3 = Utility.ParseProtocols<DB_ACHIEVE_DONE_DATA>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') data4 = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') data5 = Utility.ParseProtocols<DB_FRIEND_DATA>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') data6 = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') data7 = Utility.ParseProtocols<DB_QUEST_DONE_DATA>(p, ref offset).ToArray();
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		/// <summary>
		/// The [PackNow] attribute marks the one field whose binary slot Pack fills with
		/// DateTime.Now.
		/// </summary>
		[PackNow]
		public DateTime server_time;
		public B2C_LeadCountry lead_country = new B2C_LeadCountry();
		public DB_ACCOUNT_DATA account = null;
		/// <summary>
		/// Arrays start empty rather than null, so a message built without data still packs and
		/// appends a zero-length list for each.
		/// </summary>
		public DB_CHARACTER_DATA[] data1 = new DB_CHARACTER_DATA[0];
		public DB_CHARACTER_AD_DATA[] data2 = new DB_CHARACTER_AD_DATA[0];
		public DB_ACHIEVE_DONE_DATA[] data3 = new DB_ACHIEVE_DONE_DATA[0];
		public DB_GIFT_DATA[] data4 = new DB_GIFT_DATA[0];
		public DB_FRIEND_DATA[] data5 = new DB_FRIEND_DATA[0];
		public DB_FRIEND_INVITE_DATA[] data6 = new DB_FRIEND_INVITE_DATA[0];
		public DB_QUEST_DONE_DATA[] data7 = new DB_QUEST_DONE_DATA[0];
	}

	/// <summary>
	/// Carries reset data, a quest flag and two lists of removed ids. B2C_Reconnect builds on this
	/// layout.
	/// </summary>
	public class B2C_Reset : ProtocolData
	{
		public B2C_Reset(){}
		public B2C_Reset(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_Reset(string p) { Parse(p); }
		public override uint Header { get { return 0x813779;}}
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(resetdata); packer.Write(quest); packer.Write(removed_gifts); packer.Write(removed_friend_invites); }
		/// <summary>
		/// quest is read with ReadBoolean, and both id lists with ReadLongArray, to match Pack's
		/// Write calls for bool and long[].
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); resetdata = unpacker.ReadProtocol<DB_ACCOUNT_RESET_DATA>(); quest = unpacker.ReadBoolean(); removed_gifts = unpacker.ReadLongArray(); removed_friend_invites = unpacker.ReadLongArray(); }
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); resetdata.Append(builder); builder.Append(','); builder.Append(quest); builder.Append(','); Utility.AppendArray(builder, removed_gifts); builder.Append(','); Utility.AppendArray(builder, removed_friend_invites); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') resetdata = Utility.Parse<DB_ACCOUNT_RESET_DATA>(p, ref offset);
			if(offset < p.Length && p[offset] != '}') quest = Utility.Parse<bool>(p, bool.Parse, ref offset);
			// ParseArray applies long.Parse to each element of the text list written by
			// Utility.AppendArray.
			if(offset < p.Length && p[offset] != '}') removed_gifts = Utility.ParseArray<long>(p, long.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') removed_friend_invites = Utility.ParseArray<long>(p, long.Parse, ref offset);
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		/// <summary>
		/// Starts as an empty record rather than null, unlike the account fields elsewhere in this
		/// file.
		/// </summary>
		public DB_ACCOUNT_RESET_DATA resetdata = new DB_ACCOUNT_RESET_DATA();
		public bool quest;
		public long[] removed_gifts = new long[0];
		public long[] removed_friend_invites = new long[0];
	}

	public class C2B_Reconnect : ProtocolData
	{
		public C2B_Reconnect(){}
		public C2B_Reconnect(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_Reconnect(string p) { Parse(p); }
		public override uint Header { get { return 0x2CEA0;}}
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(aid); }
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); aid = unpacker.ReadInt64(); }
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); builder.Append(aid); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, long.Parse, ref offset);
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		public long aid;
	}

	/// <summary>
	/// Extends B2C_Reset, so a reconnect message begins with every reset field before its own
	/// result, time and stage data.
	/// </summary>
	public class B2C_Reconnect : B2C_Reset
	{
		public B2C_Reconnect(){}
		public B2C_Reconnect(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_Reconnect(string p) { Parse(p); }
		public override uint Header { get { return 0x1E4D08;}}
		/// <summary>
		/// base.Pack writes the reset fields first. The time slot again receives DateTime.Now
		/// rather than server_time, as in B2C_Login.
		/// </summary>
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(result); packer.Write(DateTime.Now); packer.Write(lead_country); packer.Write(dead_line); packer.Write(objs); packer.Write(players); packer.Write(realPlayers); packer.Write(updated_ui); packer.Write(giftData); }
		/// <summary>
		/// The base read must come first, because the reset fields sit ahead of result in the
		/// stream.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); result = unpacker.ReadUInt32(); server_time = unpacker.ReadDateTime(); lead_country = unpacker.ReadProtocol<B2C_LeadCountry>(); dead_line = unpacker.ReadDateTime(); objs = unpacker.ReadProtocolArray<DB_StageObj>(); players = unpacker.ReadProtocolArray<DB_StageCharacter>(); realPlayers = unpacker.ReadProtocolArray<DB_StageRealPlayer>(); updated_ui = unpacker.ReadProtocol<StageUIData>(); giftData = unpacker.ReadProtocolArray<DB_GIFT_DATA>(); }
		/// <summary>
		/// base.Append emits a complete braced B2C_Reset block inside this object's braces. result
		/// follows it directly with no comma, giving a shape like "{{...},result,...,}".
		/// </summary>
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); builder.Append(result); builder.Append(','); builder.Append(server_time); builder.Append(','); lead_country.Append(builder); builder.Append(','); builder.Append(dead_line); builder.Append(','); Utility.AppendProtocols(builder, objs); builder.Append(','); Utility.AppendProtocols(builder, players); builder.Append(','); Utility.AppendProtocols(builder, realPlayers); builder.Append(','); updated_ui.Append(builder); builder.Append(','); Utility.AppendProtocols(builder, giftData); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			// B2C_Reset.Parse consumes the nested block through its own closing brace, leaving the
			// cursor at the start of result.
			base.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') server_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') lead_country = Utility.Parse<B2C_LeadCountry>(p, ref offset);
			if(offset < p.Length && p[offset] != '}') dead_line = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') objs = Utility.ParseProtocols<DB_StageObj>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') players = Utility.ParseProtocols<DB_StageCharacter>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') realPlayers = Utility.ParseProtocols<DB_StageRealPlayer>(p, ref offset).ToArray();
			if(offset < p.Length && p[offset] != '}') updated_ui = Utility.Parse<StageUIData>(p, ref offset);
			if(offset < p.Length && p[offset] != '}') giftData = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		/// <summary>
		/// A uint read with ReadUInt32 and parsed with uint.Parse.
		/// </summary>
		public uint result;
		[PackNow]
		public DateTime server_time;
		public B2C_LeadCountry lead_country = new B2C_LeadCountry();
		public DateTime dead_line;
		public DB_StageObj[] objs = new DB_StageObj[0];
		public DB_StageCharacter[] players = new DB_StageCharacter[0];
		public DB_StageRealPlayer[] realPlayers = new DB_StageRealPlayer[0];
		public StageUIData updated_ui = new StageUIData();
		public DB_GIFT_DATA[] giftData = new DB_GIFT_DATA[0];
	}

	/// <summary>
	/// A positioned stage object: an id, a colour byte, a triangle index, a float, two vectors and
	/// two ints.
	/// </summary>
	public class DB_StageObj : ProtocolData
	{
		/// <summary>
		/// Runs from None = 0 to Num = 21, so every member fits in the byte color field.
		/// </summary>
		public enum Color
		{
			None,
			Fire,
			Water,
			Leaf,
			Gold,
			Air,
			Teleport,
			PlayerBullet,
			BossBullet,
			PlayerCannon,
			BossCannon,
			Bomb,
			HideBomb,
			TriggeredBomb,
			Electric,
			TransparentBoss,
			Boss,
			TransparentMonster,
			Monster,
			TransparentPlayer,
			NormalPlayer,
			StonePlayer,
			Num
		}

		public DB_StageObj(){}
		public DB_StageObj(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_StageObj(string p) { Parse(p); }
		public override uint Header { get { return 0xA85F4E;}}
		/// <summary>
		/// position and tangent are Vector3 values written by the packer's Vector3 overload and
		/// read back with ReadVector3.
		/// </summary>
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(aid); packer.Write(color); packer.Write(triangle); packer.Write(t0); packer.Write(position); packer.Write(tangent); packer.Write(cast_skill); packer.Write(param); }
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); aid = unpacker.ReadInt64(); color = unpacker.ReadByte(); triangle = unpacker.ReadInt32(); t0 = unpacker.ReadSingle(); position = unpacker.ReadVector3(); tangent = unpacker.ReadVector3(); cast_skill = unpacker.ReadInt32(); param = unpacker.ReadInt32(); }
		/// <summary>
		/// Vector3 is appended through its ToString form, and ParseVector reads the text back from
		/// that form.
		/// </summary>
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); builder.Append(aid); builder.Append(','); builder.Append(color); builder.Append(','); builder.Append(triangle); builder.Append(','); builder.Append(t0); builder.Append(','); builder.Append(position); builder.Append(','); builder.Append(tangent); builder.Append(','); builder.Append(cast_skill); builder.Append(','); builder.Append(param); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') color = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') triangle = Utility.Parse<int>(p, int.Parse, ref offset);
			// float.Parse with the default culture reads back what builder.Append(float) wrote
			// under the same culture.
			if(offset < p.Length && p[offset] != '}') t0 = Utility.Parse<float>(p, float.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') position = Utility.ParseVector(p, ref offset);
			if(offset < p.Length && p[offset] != '}') tangent = Utility.ParseVector(p, ref offset);
			if(offset < p.Length && p[offset] != '}') cast_skill = Utility.Parse<int>(p, int.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') param = Utility.Parse<int>(p, int.Parse, ref offset);
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		public long aid;
		public byte color;
		public int triangle;
		public float t0;
		public Vector3 position;
		public Vector3 tangent;
		public int cast_skill;
		public int param;
	}

	/// <summary>
	/// Extends DB_StageObj, so its output carries all stage-object fields before the character
	/// fields.
	/// </summary>
	public class DB_StageCharacter : DB_StageObj
	{
		/// <summary>
		/// Each constant is a single distinct bit, from 0x1 to 0x400, so any set of them fits in
		/// one int without overlap. For example, BUFF_SWAMP | BUFF_BLIND = 0x11 and BUFF_AIR |
		/// BUFF_DIZZY = 0x24.
		/// </summary>
		public const int BUFF_SWAMP = 0x1;
		public const int BUFF_GRASS = 0x2;
		public const int BUFF_AIR = 0x4;
		public const int BUFF_CONFUSE = 0x8;
		public const int BUFF_BLIND = 0x10;
		public const int BUFF_DIZZY = 0x20;
		public const int BUFF_HIGHLIGHT = 0x40;
		public const int BUFF_HELP = 0x80;
		public const int BUFF_TELEPORT = 0x100;
		public const int BUFF_BOOK = 0x200;
		public const int BUFF_PARALYSIS = 0x400;

		/// <summary>
		/// Numbered Wait = 0 through Die = 4, so every value fits in the byte animation field.
		/// </summary>
		public enum Animation
		{
			Wait,
			Walk,
			Run,
			Hurt,
			Die
		}

		public DB_StageCharacter(){}
		public DB_StageCharacter(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_StageCharacter(string p) { Parse(p); }
		public override uint Header { get { return 0x60A61C;}}
		/// <summary>
		/// base.Pack writes every DB_StageObj field first. The nine character fields then follow in
		/// the order Unpack expects.
		/// </summary>
		public override void Pack(BinaryPacker packer) { base.Pack(packer); packer.Write(character); packer.Write(name); packer.Write(country); packer.Write(animation); packer.Write(buff_flag); packer.Write(cast_angle); packer.Write(hit_skill); packer.Write(matter0); packer.Write(matter1); }
		/// <summary>
		/// cast_angle is read as a signed byte and matter0/matter1 as unsigned bytes, each matching
		/// the width Pack wrote.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker) { base.Unpack(unpacker); character = unpacker.ReadUInt32(); name = unpacker.ReadString(); country = unpacker.ReadUInt32(); animation = unpacker.ReadByte(); buff_flag = unpacker.ReadInt32(); cast_angle = unpacker.ReadSByte(); hit_skill = unpacker.ReadUInt32(); matter0 = unpacker.ReadByte(); matter1 = unpacker.ReadByte(); }
		public override void Append(StringBuilder builder) { builder.Append('{'); base.Append(builder); builder.Append(character); builder.Append(','); builder.Append(name); builder.Append(','); builder.Append(country); builder.Append(','); builder.Append(animation); builder.Append(','); builder.Append(buff_flag); builder.Append(','); builder.Append(cast_angle); builder.Append(','); builder.Append(hit_skill); builder.Append(','); builder.Append(matter0); builder.Append(','); builder.Append(matter1); builder.Append(','); builder.Append('}'); }
		public override void Parse(string p, ref int offset)
		{
			while(offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') character = Utility.Parse<uint>(p, uint.Parse, ref offset);
			// The non-generic Utility.Parse overload is used for strings, as for login_country
			// above.
			if(offset < p.Length && p[offset] != '}') name = Utility.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') country = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') animation = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') buff_flag = Utility.Parse<int>(p, int.Parse, ref offset);
			// sbyte.Parse accepts only -128 through 127, the same range the field holds in binary
			// form.
			if(offset < p.Length && p[offset] != '}') cast_angle = Utility.Parse<sbyte>(p, sbyte.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') hit_skill = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') matter0 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if(offset < p.Length && p[offset] != '}') matter1 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			while(offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		public uint character;
		public string name = String.Empty;
		public uint country;
		public byte animation;
		/// <summary>
		/// A 32-bit field holding the BUFF_ bit constants above, which use bits 0 through 10.
		/// </summary>
		public int buff_flag;
		public sbyte cast_angle;
		public uint hit_skill;
		public byte matter0;
		public byte matter1;
	}
}
