/*
 * Defines the login, reconnect and reset messages exchanged between client and servers, plus the
 * per-object and per-character records used to sync a stage. Every class writes its fields to a
 * BinaryPacker in a fixed order and reads them back from a BinaryUnpacker in the same order. The
 * base class always goes first, so derived classes and nested records extend the stream rather
 * than replace it. The same order drives a text form: each object is wrapped in braces, every
 * field is followed by a comma, and Parse walks the text with one shared offset. B2C_Reconnect
 * builds on B2C_Reset and DB_StageCharacter on DB_StageObj, so their streams and texts begin with
 * the parent's fields.
 */
using System;
using System.Text;

using UnityEngine;

namespace Jalbevo
{
	// M(aster) -> B(illing)
	// 마스터서버에 클라이언트 로그인함.
	public class M2B_ClientLogin : ProtocolData
	{
		public string login_country = string.Empty;
		/// <summary>
		/// account has no initializer, so it is null until assigned or unpacked. Append calls
		/// account.Append directly, so account must be set before the text form is built.
		/// </summary>
		public DB_ACCOUNT_DATA account;
		public uint protocol_id;
		/// <summary>
		/// Strings default to empty rather than null, so Pack and Append have something to write
		/// even when the caller sets nothing.
		/// </summary>
		public string protocol_param = string.Empty;

		public M2B_ClientLogin() {}
		/// <summary>
		/// Field initializers run before this body, so the defaults are overwritten by whatever
		/// Unpack reads from the current stream position.
		/// </summary>
		public M2B_ClientLogin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2B_ClientLogin(string p) { Parse(p); }

		/// <summary>
		/// Each class in this file returns its own fixed number; B2C_Reconnect overrides the value
		/// it would otherwise inherit from B2C_Reset.
		/// </summary>
		public override uint Header { get { return 13289398; } }

		/// <summary>
		/// account is written before login_country, which is not declaration order. Unpack, Append
		/// and Parse keep this same order, so a new field must go at the same position in all four
		/// methods or the reader falls out of step.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write((ProtocolData)account);
			packer.Write((string)login_country);
			packer.Write((uint)protocol_id);
			packer.Write((string)protocol_param);
		}

		/// <summary>
		/// Reads exactly what Pack wrote, in the same sequence: base data, account, login_country,
		/// protocol_id, protocol_param.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			account = unpacker.ReadProtocol<DB_ACCOUNT_DATA>();
			login_country = unpacker.ReadString();
			protocol_id = unpacker.ReadUInt32();
			protocol_param = unpacker.ReadString();
		}

		/// <summary>
		/// Each field is followed by a comma, including the last, and the closing brace comes after
		/// that. For example, protocol_id 7 appears as "7,".
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			account.Append(builder);
			builder.Append(",");
			builder.Append(login_country);
			builder.Append(",");
			builder.Append(protocol_id);
			builder.Append(",");
			builder.Append(protocol_param);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// After skipping past the first '{', fields are read in order only while the current
		/// character is not '}'. Fields missing from a text that closes early keep their current
		/// values. The final loop skips to the next '}' and one past it, leaving offset just after
		/// this object so an enclosing Parse can continue.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// Utility.Parse takes offset by reference, so each read moves the shared position
			// forward before the next guard is tested.
			if (offset < p.Length && p[offset] != '}') account = Utility.Parse<DB_ACCOUNT_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') login_country = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') protocol_id = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') protocol_param = Utility.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}

	// C(lient) -> B(illing)
	// 유저서버에 클라이언트가 로그인함.
	public class C2B_Login : ProtocolData
	{
		/// <summary>
		/// aid is the only field after the base data and travels as a 64-bit signed integer.
		/// </summary>
		public long aid;

		public C2B_Login() {}
		public C2B_Login(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_Login(string p) { Parse(p); }

		public override uint Header { get { return 14336333; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// The packer overload is picked by aid's static type, long, which matches ReadInt64 in
			// Unpack. Changing the field's type means changing both methods.
			packer.Write(aid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// If the text after the base part is "42,}", aid becomes 42 through long.Parse. If '}'
		/// comes first, aid keeps its previous value, which is 0 for a new instance.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, long.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}

	// B(illing) -> C(lient)
	// 로그인 결과를 보냄.
	// 로그인 성공시 캐릭터 정보를 보냄.
	public class B2C_Login : ProtocolData
	{
	/// <summary>
	/// server_time is filled only by Unpack or Parse. Pack never reads it and writes DateTime.Now
	/// in its place, so on the receiving side it holds the sender's clock at packing time.
	/// </summary>
	[PackNow]
		public DateTime server_time;
		/// <summary>
		/// lead_country and the arrays start as non-null instances, but account starts null.
		/// </summary>
		public B2C_LeadCountry lead_country = new B2C_LeadCountry();
		public DB_ACCOUNT_DATA account;
	
		/// <summary>
		/// The arrays default to empty so Pack and Append always have an array to write. They go
		/// out in number order, data1 through data7.
		/// </summary>
		public DB_CHARACTER_DATA[] data1 = new DB_CHARACTER_DATA[0];
		public DB_CHARACTER_AD_DATA[] data2 = new DB_CHARACTER_AD_DATA[0];
		public DB_ACHIEVE_DONE_DATA[] data3 = new DB_ACHIEVE_DONE_DATA[0];
		public DB_GIFT_DATA[] data4 = new DB_GIFT_DATA[0];
		public DB_FRIEND_DATA[] data5 = new DB_FRIEND_DATA[0];
		public DB_FRIEND_INVITE_DATA[] data6 = new DB_FRIEND_INVITE_DATA[0];
		public DB_QUEST_DONE_DATA[] data7 = new DB_QUEST_DONE_DATA[0];


		public B2C_Login() {}
		public B2C_Login(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_Login(string p) { Parse(p); }

		public override uint Header { get { return 817145; } }

		/// <summary>
		/// The stream sequence is: base data, packing-time clock, lead_country, account, data1 to
		/// data7. Unpack reads this exact sequence, so moving any line here misaligns every field
		/// after it.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(DateTime.Now);
			packer.Write((ProtocolData)lead_country);
			packer.Write((ProtocolData)account);
			packer.Write(data1);
			packer.Write(data2);
			packer.Write(data3);
			packer.Write(data4);
			packer.Write(data5);
			packer.Write(data6);
			packer.Write(data7);
		}

		/// <summary>
		/// Each array field is replaced by whatever ReadProtocolArray returns for its position in
		/// the stream.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			server_time = unpacker.ReadDateTime();
			lead_country = unpacker.ReadProtocol<B2C_LeadCountry>();
			account = unpacker.ReadProtocol<DB_ACCOUNT_DATA>();
			data1 = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>();
			data2 = unpacker.ReadProtocolArray<DB_CHARACTER_AD_DATA>();
			data3 = unpacker.ReadProtocolArray<DB_ACHIEVE_DONE_DATA>();
			data4 = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
			data5 = unpacker.ReadProtocolArray<DB_FRIEND_DATA>();
			data6 = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA>();
			data7 = unpacker.ReadProtocolArray<DB_QUEST_DONE_DATA>();
		}

		/// <summary>
		/// Both DateTime appends use the builder's default formatting, which follows the current
		/// culture, and Parse reads them back with DateTime.Parse. Both ends must share a culture
		/// for the text to round-trip.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(server_time);
			builder.Append(",");
			lead_country.Append(builder);
			builder.Append(",");
			account.Append(builder);
			builder.Append(",");
			// AppendProtocols writes a whole array as one item, so exactly one comma follows each
			// array regardless of its length.
			Utility.AppendProtocols(builder, data1);
			builder.Append(",");
			Utility.AppendProtocols(builder, data2);
			builder.Append(",");
			Utility.AppendProtocols(builder, data3);
			builder.Append(",");
			Utility.AppendProtocols(builder, data4);
			builder.Append(",");
			Utility.AppendProtocols(builder, data5);
			builder.Append(",");
			Utility.AppendProtocols(builder, data6);
			builder.Append(",");
			Utility.AppendProtocols(builder, data7);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') server_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') lead_country = Utility.Parse<B2C_LeadCountry>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') account = Utility.Parse<DB_ACCOUNT_DATA>(p, ref offset);
			// The arrays are read in order data1 to data7. If the text closes early, the remaining
			// arrays keep their empty defaults.
			if (offset < p.Length && p[offset] != '}') data1 = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') data2 = Utility.ParseProtocols<DB_CHARACTER_AD_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') data3 = Utility.ParseProtocols<DB_ACHIEVE_DONE_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') data4 = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') data5 = Utility.ParseProtocols<DB_FRIEND_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') data6 = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') data7 = Utility.ParseProtocols<DB_QUEST_DONE_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}

	// B(illing) -> C(lient)
	// 접속성공후 서버 리셋을 적용시킨 유저 데이타.
	public class B2C_Reset : ProtocolData
	{
		/// <summary>
		/// Unlike account in the login messages, resetdata starts as a fresh instance, so Append
		/// works without setting it first.
		/// </summary>
		public DB_ACCOUNT_RESET_DATA resetdata = new DB_ACCOUNT_RESET_DATA();
		/// <summary>
		/// Packed as a boolean. In text it is written as "True" or "False", which bool.Parse
		/// accepts.
		/// </summary>
		public bool quest;
		/// <summary>
		/// Both id lists default to empty. They are packed as long arrays and read back with
		/// ReadLongArray.
		/// </summary>
		public long[] removed_gifts = new long[0];
		public long[] removed_friend_invites = new long[0];

		public B2C_Reset() {}
		public B2C_Reset(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_Reset(string p) { Parse(p); }

		public override uint Header { get { return 8468345; } }

		public override void Pack(BinaryPacker packer)
		{
			// B2C_Reconnect reaches this method through base.Pack. A field added here also shifts
			// where every B2C_Reconnect field begins in the stream.
			base.Pack(packer);
			packer.Write((ProtocolData)resetdata);
			packer.Write((bool)quest);
			packer.Write(removed_gifts);
			packer.Write(removed_friend_invites);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			resetdata = unpacker.ReadProtocol<DB_ACCOUNT_RESET_DATA>();
			quest = unpacker.ReadBoolean();
			removed_gifts = unpacker.ReadLongArray();
			removed_friend_invites = unpacker.ReadLongArray();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			resetdata.Append(builder);
			builder.Append(",");
			builder.Append(quest);
			builder.Append(",");
			// AppendArray writes all the values as one item, and ParseArray with long.Parse reads
			// them back.
			Utility.AppendArray<long>(builder, removed_gifts);
			builder.Append(",");
			Utility.AppendArray<long>(builder, removed_friend_invites);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') resetdata = Utility.Parse<DB_ACCOUNT_RESET_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') quest = Utility.Parse<bool>(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') removed_gifts = Utility.ParseArray<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') removed_friend_invites = Utility.ParseArray<long>(p, long.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}

	// C(lient) -> B(illing)
	// 유저서버에 클라이언트가 로그인함.
	public class C2B_Reconnect : ProtocolData
	{
		/// <summary>
		/// Same field layout and methods as C2B_Login; the two classes differ only in their Header
		/// value.
		/// </summary>
		public long aid;

		public C2B_Reconnect() {}
		public C2B_Reconnect(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_Reconnect(string p) { Parse(p); }

		public override uint Header { get { return 183968; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, long.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}

	// B(illing) -> C(lient)
	// 로그인 결과를 보냄.
	// 로그인 성공시 캐릭터 정보를 보냄.
	public class B2C_Reconnect : B2C_Reset
	{
		/// <summary>
		/// result is the first value after the inherited reset data, in both the stream and the
		/// text.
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

		public B2C_Reconnect() {}
		public B2C_Reconnect(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_Reconnect(string p) { Parse(p); }

		/// <summary>
		/// Overrides B2C_Reset's Header, so a reconnect message reports its own number even though
		/// it carries all the reset fields.
		/// </summary>
		public override uint Header { get { return 1985800; } }

		public override void Pack(BinaryPacker packer)
		{
			// base is B2C_Reset, so the stream holds the whole reset payload first. Then come
			// result, the packing clock, lead_country, dead_line, the three stage arrays,
			// updated_ui and giftData.
			base.Pack(packer);
			packer.Write((uint)result);
			// As in B2C_Login, the server_time field is not read here; the current clock is
			// written in its place.
			packer.Write(DateTime.Now);
			packer.Write((ProtocolData)lead_country);
			// Unlike server_time, dead_line is written from the field, so an unset value goes out
			// as default(DateTime).
			packer.Write(dead_line);
			packer.Write(objs);
			packer.Write(players);
			packer.Write(realPlayers);
			packer.Write((ProtocolData)updated_ui);
			packer.Write(giftData);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			// B2C_Reset.Unpack fills resetdata, quest and both removed lists before this method
			// reads result.
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			server_time = unpacker.ReadDateTime();
			lead_country = unpacker.ReadProtocol<B2C_LeadCountry>();
			dead_line = unpacker.ReadDateTime();
			objs = unpacker.ReadProtocolArray<DB_StageObj>();
			players = unpacker.ReadProtocolArray<DB_StageCharacter>();
			realPlayers = unpacker.ReadProtocolArray<DB_StageRealPlayer>();
			updated_ui = unpacker.ReadProtocol<StageUIData>();
			giftData = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			// B2C_Reset.Append writes its own braces, so the output is an outer "{", a complete
			// inner "{...}" for the reset part, then this class's fields.
			base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			builder.Append(server_time);
			builder.Append(",");
			lead_country.Append(builder);
			builder.Append(",");
			builder.Append(dead_line);
			builder.Append(",");
			Utility.AppendProtocols(builder, objs);
			builder.Append(",");
			Utility.AppendProtocols(builder, players);
			builder.Append(",");
			Utility.AppendProtocols(builder, realPlayers);
			builder.Append(",");
			updated_ui.Append(builder);
			builder.Append(",");
			Utility.AppendProtocols(builder, giftData);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			// After skipping the outer '{', B2C_Reset.Parse finds the inner '{', reads the reset
			// fields and stops just past the inner '}'. The reads below therefore start at result.
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') server_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') lead_country = Utility.Parse<B2C_LeadCountry>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') dead_line = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') objs = Utility.ParseProtocols<DB_StageObj>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') players = Utility.ParseProtocols<DB_StageCharacter>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') realPlayers = Utility.ParseProtocols<DB_StageRealPlayer>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') updated_ui = Utility.Parse<StageUIData>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') giftData = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}

	// P(layer) -> P(layer)
	// 플레이어 동기화..
	public class DB_StageObj : ProtocolData
	{
	//color
		public enum Color
		{
			/// <summary>
			/// Values count up by one from None = 0, so StonePlayer is 21 and Num is 22, the number
			/// of entries before it.
			/// </summary>
			None = 0,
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

		public long aid;
		/// <summary>
		/// Holds a Color value as a plain byte, so a cast is needed in each direction. Parse
		/// accepts any number from 0 to 255, not only defined colors.
		/// </summary>
		public byte color;
		//물고기나 투명한 마법이 주변 플레이어의 마법에 영향을 받는 경우. <-동기화 가능?
		public int triangle;
		public float t0;
		/// <summary>
		/// Packed with the packer's Vector3 overload and read back with ReadVector3. In text,
		/// Vector3's own formatting is written and Utility.ParseVector reads it back.
		/// </summary>
		public Vector3 position;
		public Vector3 tangent;
	//occur
		public int cast_skill;
	//hit
		public int param;

		public DB_StageObj() {}
		public DB_StageObj(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_StageObj(string p) { Parse(p); }

		public override uint Header { get { return 11034446; } }

		public override void Pack(BinaryPacker packer)
		{
			// The sequence is base data, aid, color, triangle, t0, position, tangent, cast_skill,
			// param. DB_StageCharacter appends its fields after this through base.Pack, so
			// reordering here also moves every character field.
			base.Pack(packer);
			packer.Write(aid);
			// color is a byte, so the byte overload writes one byte, matching ReadByte in Unpack.
			packer.Write(color);
			packer.Write(triangle);
			packer.Write(t0);
			packer.Write(position);
			packer.Write(tangent);
			packer.Write(cast_skill);
			packer.Write(param);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			color = unpacker.ReadByte();
			triangle = unpacker.ReadInt32();
			t0 = unpacker.ReadSingle();
			position = unpacker.ReadVector3();
			tangent = unpacker.ReadVector3();
			cast_skill = unpacker.ReadInt32();
			param = unpacker.ReadInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append(color);
			builder.Append(",");
			builder.Append(triangle);
			builder.Append(",");
			builder.Append(t0);
			builder.Append(",");
			builder.Append(position);
			builder.Append(",");
			builder.Append(tangent);
			builder.Append(",");
			builder.Append(cast_skill);
			builder.Append(",");
			builder.Append(param);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			// For a DB_StageCharacter, this same method runs as the inner part, inside the
			// character's outer braces.
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') color = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') triangle = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') t0 = Utility.Parse<float>(p, float.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') position = Utility.ParseVector(p, ref offset);
			if (offset < p.Length && p[offset] != '}') tangent = Utility.ParseVector(p, ref offset);
			if (offset < p.Length && p[offset] != '}') cast_skill = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') param = Utility.Parse<int>(p, int.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}

	// B(illing) -> C(lient)
	public class DB_StageCharacter : DB_StageObj
	{
		//혼 / 드라마 : 애니메이션 바뀜..
	//animation
		public enum Animation
		{
			/// <summary>
			/// Wait is 0 through Die at 4. The value is stored in the byte field animation, not as
			/// the enum type.
			/// </summary>
			Wait,
			Walk,
			Run,
			Hurt,
			Die
		}

		//조건식 배열..
		public const int BUFF_SWAMP = 1;
		/// <summary>
		/// Together with BUFF_SWAMP above, each constant is a distinct power of two, so they
		/// combine in buff_flag with bitwise OR and are tested with AND. For example, BUFF_SWAMP |
		/// BUFF_AIR is 5, and 5 &amp; BUFF_GRASS is 0, so grass is not set.
		/// </summary>
		public const int BUFF_GRASS = 2;
		public const int BUFF_AIR = 4;
		public const int BUFF_CONFUSE = 8;
		public const int BUFF_BLIND = 16;
		public const int BUFF_DIZZY = 32;
		public const int BUFF_HIGHLIGHT = 64;
		public const int BUFF_HELP = 128;
		public const int BUFF_TELEPORT = 256;
		public const int BUFF_BOOK = 512;
		public const int BUFF_PARALYSIS = 1024;

		public uint character;
		public string name = string.Empty;
		public uint country;
		public byte animation;
		/// <summary>
		/// Holds a combination of the BUFF_ bits. The highest, BUFF_PARALYSIS at 1024, keeps all
		/// flags in the low eleven bits. For example, BUFF_BLIND | BUFF_HELP gives 144.
		/// </summary>
		public int buff_flag;
		/// <summary>
		/// A signed byte, so only values from -128 to 127 survive packing and ReadSByte.
		/// </summary>
		public sbyte cast_angle;
		public uint hit_skill;
		public byte matter0;
		public byte matter1;

		public DB_StageCharacter() {}
		public DB_StageCharacter(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_StageCharacter(string p) { Parse(p); }

		public override uint Header { get { return 6333980; } }

		public override void Pack(BinaryPacker packer)
		{
			// base.Pack writes the full DB_StageObj record first, so a character on the wire is an
			// object record followed by these nine fields.
			base.Pack(packer);
			packer.Write(character);
			packer.Write(name);
			packer.Write(country);
			packer.Write(animation);
			packer.Write(buff_flag);
			packer.Write(cast_angle);
			packer.Write(hit_skill);
			packer.Write(matter0);
			packer.Write(matter1);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			character = unpacker.ReadUInt32();
			name = unpacker.ReadString();
			country = unpacker.ReadUInt32();
			animation = unpacker.ReadByte();
			buff_flag = unpacker.ReadInt32();
			cast_angle = unpacker.ReadSByte();
			hit_skill = unpacker.ReadUInt32();
			matter0 = unpacker.ReadByte();
			matter1 = unpacker.ReadByte();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(character);
			builder.Append(",");
			builder.Append(name);
			builder.Append(",");
			builder.Append(country);
			builder.Append(",");
			builder.Append(animation);
			builder.Append(",");
			builder.Append(buff_flag);
			builder.Append(",");
			builder.Append(cast_angle);
			builder.Append(",");
			builder.Append(hit_skill);
			builder.Append(",");
			builder.Append(matter0);
			builder.Append(",");
			builder.Append(matter1);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			// As with B2C_Reconnect, the inner DB_StageObj text is parsed inside this object's
			// braces. Reading resumes at character just past the inner '}'.
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') character = Utility.Parse<uint>(p, uint.Parse, ref offset);
			// Without a converter, Utility.Parse stores the field's text as the name.
			if (offset < p.Length && p[offset] != '}') name = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') country = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') animation = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') buff_flag = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') cast_angle = Utility.Parse<sbyte>(p, sbyte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') hit_skill = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') matter0 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') matter1 = Utility.Parse<byte>(p, byte.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
