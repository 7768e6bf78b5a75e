/*
 * Defines battle messages, each a ProtocolData subclass with a fixed Header constant and four
 * matching codecs. Pack and Unpack write and read the fields as binary after the base class's own
 * data, both in declaration order, so the two methods must list fields identically. Append renders
 * the same fields as text inside braces, each followed by a comma. Parse reads that text back in
 * the same order through a shared ref offset, so a message can sit inside a larger string. Fields
 * that Parse never reaches keep their initial values, which for arrays and nested records are
 * empty instances.
 */
using System.Linq;
using System.Text;
using UnityEngine;

namespace Jalbevo
{
	/// <summary>
	/// Carries a batch of battle changes: a state byte, two lists of long ids, changed stage
	/// objects, changed player records and a UI record.
	/// </summary>
	public class B2C_UpdateBattle : ProtocolData
	{
		/// <summary>
		/// Members take the C# default values Keep=0, Finish=1, KillBoss=2, MVP=3. A received state
		/// byte of 2 cast to State gives KillBoss, and a byte above 3 casts to an unnamed State
		/// value.
		/// </summary>
		public enum State
		{
			Keep,
			Finish,
			KillBoss,
			MVP
		}

		/// <summary>
		/// Kept as a raw byte, so it packs, unpacks and parses as a byte; cast it to State to
		/// compare against the enum.
		/// </summary>
		public byte state;
		/// <summary>
		/// Starts as a zero-length array, not null, and so does every array field here, so a
		/// default-constructed message, or one parsed from text that closes before this field,
		/// still holds an empty array.
		/// </summary>
		public long[] invisible = new long[0];
		public long[] removed = new long[0];
		public DB_StageObj[] updated = new DB_StageObj[0];
		public DB_StageCharacter[] updated_players = new DB_StageCharacter[0];
		public StageUIData updated_ui = new StageUIData();

		/// <summary>
		/// Each message class in this file returns a different constant; a new class needs one that
		/// is not already used.
		/// </summary>
		public override uint Header { get { return 5658080; } }

		public B2C_UpdateBattle() : base() { }
		/// <summary>
		/// Field initializers run first, then Unpack overwrites every field from the stream.
		/// </summary>
		public B2C_UpdateBattle(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_UpdateBattle(string p) { Parse(p); }

		/// <summary>
		/// Writes the base data first, then the fields in declaration order. Unpack reads purely by
		/// position, so adding or moving a field here without the same change in Unpack shifts
		/// every later read.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(state);
			packer.Write(invisible);
			packer.Write(removed);
			packer.Write(updated);
			packer.Write(updated_players);
			packer.Write(updated_ui);
		}

		/// <summary>
		/// The order mirrors Pack exactly: a byte, two long arrays, two record arrays, then one
		/// record.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			state = unpacker.ReadByte();
			invisible = unpacker.ReadLongArray();
			removed = unpacker.ReadLongArray();
			updated = unpacker.ReadProtocolArray<DB_StageObj>();
			updated_players = unpacker.ReadProtocolArray<DB_StageCharacter>();
			updated_ui = unpacker.ReadProtocol<StageUIData>();
		}

		/// <summary>
		/// The output is '{', the base text, each field followed by a comma, then '}'. Parse
		/// expects this same field order.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(state);
			builder.Append(",");
			Utility.AppendArray(builder, invisible);
			builder.Append(",");
			Utility.AppendArray(builder, removed);
			builder.Append(",");
			Utility.AppendProtocols(builder, updated);
			builder.Append(",");
			Utility.AppendProtocols(builder, updated_players);
			builder.Append(",");
			updated_ui.Append(builder);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			// Steps over the opening brace that the scan above stopped on, so base.Parse starts at
			// the first character inside it.
			offset++;
			base.Parse(p, ref offset);
			// Each field is read only while the current character is not '}'. Text that closes
			// early sets the fields before the brace and leaves the rest at their current values,
			// for example state set and the five later fields untouched.
			if (offset < p.Length && p[offset] != '}') state = Utility.Parse(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') invisible = Utility.ParseArray(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') removed = Utility.ParseArray(p, long.Parse, ref offset);
			// ParseProtocols returns a sequence that LINQ's ToArray turns into the array field;
			// this is the use of System.Linq here.
			if (offset < p.Length && p[offset] != '}') updated = Utility.ParseProtocols<DB_StageObj>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') updated_players = Utility.ParseProtocols<DB_StageCharacter>(p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') updated_ui = Utility.Parse<StageUIData>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			// Steps past the closing brace, after the scan above has skipped any text not
			// consumed. A caller parsing an enclosing message then resumes right after this one.
			offset++;
		}
	}

	/// <summary>
	/// Carries one Vector3 beyond the base data.
	/// </summary>
	public class C2B_BattleAcceleration : ProtocolData
	{
		public Vector3 binormal;

		public override uint Header { get { return 12853697; } }

		public C2B_BattleAcceleration() : base() { }
		public C2B_BattleAcceleration(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_BattleAcceleration(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(binormal);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// Must stay paired with the packer.Write(binormal) in Pack: a Vector3 written there is
			// read back here as a Vector3.
			binormal = unpacker.ReadVector3();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// StringBuilder.Append(object) writes Unity's ToString of the vector, a parenthesised
			// triple whose inner commas belong to the value, not to the field separators.
			builder.Append(binormal);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			// The vector is read with ParseVector, not with a value parser like the other fields.
			if (offset < p.Length && p[offset] != '}') binormal = Utility.ParseVector(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Carries a byte index and a Vector3. Index always comes first, in both the binary and the
	/// text form.
	/// </summary>
	public class C2B_BattleCastSkill : ProtocolData
	{
		public byte index;
		public Vector3 binormal;

		public override uint Header { get { return 9353436; } }

		public C2B_BattleCastSkill() : base() { }
		public C2B_BattleCastSkill(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_BattleCastSkill(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// Swapping these two writes would need the same swap in Unpack, Append and Parse,
			// because each reads by position.
			packer.Write(index);
			packer.Write(binormal);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			index = unpacker.ReadByte();
			binormal = unpacker.ReadVector3();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(index);
			builder.Append(",");
			builder.Append(binormal);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') index = Utility.Parse(p, byte.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') binormal = Utility.ParseVector(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Same layout as C2B_BattleAcceleration, one Vector3, but with its own Header constant.
	/// </summary>
	public class C2B_BattleCast : ProtocolData
	{
		public Vector3 binormal;

		public override uint Header { get { return 9145457; } }

		public C2B_BattleCast() : base() { }
		public C2B_BattleCast(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_BattleCast(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(binormal);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			binormal = unpacker.ReadVector3();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(binormal);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') binormal = Utility.ParseVector(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Carries a single long id.
	/// </summary>
	public class C2B_BattleHighlight : ProtocolData
	{
		public long aid;

		public override uint Header { get { return 9611102; } }

		public C2B_BattleHighlight() : base() { }
		public C2B_BattleHighlight(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_BattleHighlight(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// ReadInt64 matches Write being called with a long field, so the read takes the same
			// width as the write.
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
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') aid = Utility.Parse(p, long.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Has no fields of its own. Every codec only delegates to the base class and adds the
	/// surrounding braces in text.
	/// </summary>
	public class C2B_ReviveCoin : ProtocolData
	{
		public override uint Header { get { return 9226457; } }

		public C2B_ReviveCoin() : base() { }
		public C2B_ReviveCoin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_ReviveCoin(string p) { Parse(p); }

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
			// Yields '{', the base text and '}', with no trailing comma, because no own fields
			// follow the base data.
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Carries one nested DB_MarqueeData record.
	/// </summary>
	public class B2C_ReviveCoin : ProtocolData
	{
		/// <summary>
		/// Starts as a fresh instance, so Append can call data.Append even when Unpack or Parse
		/// never replaced it.
		/// </summary>
		public DB_MarqueeData data = new DB_MarqueeData();

		public override uint Header { get { return 11973296; } }

		public B2C_ReviveCoin() : base() { }
		public B2C_ReviveCoin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_ReviveCoin(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(data);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// ReadProtocol replaces the initial instance with the record read from the stream.
			data = unpacker.ReadProtocol<DB_MarqueeData>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			data.Append(builder);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			// Utility.Parse replaces the record only when the body does not close first; otherwise
			// the initial empty instance stays.
			if (offset < p.Length && p[offset] != '}') data = Utility.Parse<DB_MarqueeData>(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Another fieldless message; only its Header constant tells it apart from C2B_ReviveCoin,
	/// C2B_ReviveSingle and C2B_FinishBattle.
	/// </summary>
	public class C2B_ReviveAD : ProtocolData
	{
		public override uint Header { get { return 16490044; } }

		public C2B_ReviveAD() : base() { }
		public C2B_ReviveAD(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_ReviveAD(string p) { Parse(p); }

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
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Fieldless message, with the same codec shape as C2B_ReviveAD.
	/// </summary>
	public class C2B_ReviveSingle : ProtocolData
	{
		public override uint Header { get { return 16170575; } }

		public C2B_ReviveSingle() : base() { }
		public C2B_ReviveSingle(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_ReviveSingle(string p) { Parse(p); }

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
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Fieldless message, with the same codec shape as C2B_ReviveAD.
	/// </summary>
	public class C2B_FinishBattle : ProtocolData
	{
		public override uint Header { get { return 13774638; } }

		public C2B_FinishBattle() : base() { }
		public C2B_FinishBattle(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_FinishBattle(string p) { Parse(p); }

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
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}

	/// <summary>
	/// Carries the result of a battle: a coin record, a score, four flags, four ints, a list of
	/// player strings and report records.
	/// </summary>
	public class B2C_FinishBattle : ProtocolData
	{
		/// <summary>
		/// Starts as a fresh instance, so Append's coin.Append has an object even before any read.
		/// </summary>
		public DB_COIN_DATA coin = new DB_COIN_DATA();
		public int score;
		public bool win;
		public bool timeUp;
		public bool advertisable;
		public bool mvp;
		public int originCoin;
		public int originScore;
		public int lastBattleCoin;
		public int lastBattleScore;
		/// <summary>
		/// String array, read by ReadStringArray in Unpack and by the string overload of
		/// ParseArray, which takes no element parser, in Parse.
		/// </summary>
		public string[] last_battle_players = new string[0];
		public DB_REPORT_DATA[] reportDatas = new DB_REPORT_DATA[0];

		public override uint Header { get { return 7755037; } }

		public B2C_FinishBattle() : base() { }
		public B2C_FinishBattle(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_FinishBattle(string p) { Parse(p); }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// Fixed order: coin, score, the four bools, the four ints, then the two arrays. Unpack
			// reads the same sequence by position.
			packer.Write(coin);
			packer.Write(score);
			packer.Write(win);
			packer.Write(timeUp);
			packer.Write(advertisable);
			packer.Write(mvp);
			packer.Write(originCoin);
			packer.Write(originScore);
			packer.Write(lastBattleCoin);
			packer.Write(lastBattleScore);
			packer.Write(last_battle_players);
			packer.Write(reportDatas);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			coin = unpacker.ReadProtocol<DB_COIN_DATA>();
			// The four ReadBoolean calls that follow must stay between score and originCoin, just
			// as the four bool writes do in Pack.
			score = unpacker.ReadInt32();
			win = unpacker.ReadBoolean();
			timeUp = unpacker.ReadBoolean();
			advertisable = unpacker.ReadBoolean();
			mvp = unpacker.ReadBoolean();
			originCoin = unpacker.ReadInt32();
			originScore = unpacker.ReadInt32();
			lastBattleCoin = unpacker.ReadInt32();
			lastBattleScore = unpacker.ReadInt32();
			last_battle_players = unpacker.ReadStringArray();
			reportDatas = unpacker.ReadProtocolArray<DB_REPORT_DATA>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			coin.Append(builder);
			builder.Append(",");
			builder.Append(score);
			builder.Append(",");
			// StringBuilder.Append(bool) writes "True" or "False", and bool.Parse in Parse accepts
			// those words regardless of case, so the flags survive a text round trip.
			builder.Append(win);
			builder.Append(",");
			builder.Append(timeUp);
			builder.Append(",");
			builder.Append(advertisable);
			builder.Append(",");
			builder.Append(mvp);
			builder.Append(",");
			builder.Append(originCoin);
			builder.Append(",");
			builder.Append(originScore);
			builder.Append(",");
			builder.Append(lastBattleCoin);
			builder.Append(",");
			builder.Append(lastBattleScore);
			builder.Append(",");
			Utility.AppendArray(builder, last_battle_players);
			builder.Append(",");
			Utility.AppendProtocols(builder, reportDatas);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			// Fields are read strictly in order. Text that reaches '}' after, say, mvp leaves
			// originCoin through reportDatas at their current values.
			if (offset < p.Length && p[offset] != '}') coin = Utility.Parse<DB_COIN_DATA>(p, ref offset);
			if (offset < p.Length && p[offset] != '}') score = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') win = Utility.Parse(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') timeUp = Utility.Parse(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') advertisable = Utility.Parse(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') mvp = Utility.Parse(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') originCoin = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') originScore = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') lastBattleCoin = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') lastBattleScore = Utility.Parse(p, int.Parse, ref offset);
			// This call passes no element parser, unlike the long arrays in B2C_UpdateBattle,
			// because the elements are already strings.
			if (offset < p.Length && p[offset] != '}') last_battle_players = Utility.ParseArray(p, ref offset);
			// The records read back are turned into the reportDatas array with LINQ's ToArray.
			if (offset < p.Length && p[offset] != '}') reportDatas = Utility.ParseProtocols<DB_REPORT_DATA>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}') offset++;
			// Leaves offset just past this message's closing brace, as every Parse here does.
			offset++;
		}
	}
}
