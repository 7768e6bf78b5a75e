/*
 * Records which character and boss an account last played, keyed by aid. Pack/Unpack and
 * Append/Parse follow the same field order after the DB_DATA base fields, so either form can be
 * read back into a record.
 */
using System.Text;

namespace Jalbevo {
	[SQL("account")]
	public class DB_PLAY_CHARACTER_DATA : DB_DATA {
		public long aid;
		public uint play_character;
		public uint play_boss;

		private static Utility.Parser<long> aidParser = long.Parse;
		private static Utility.Parser<uint> playCharacterParser = uint.Parse;
		private static Utility.Parser<uint> playBossParser = uint.Parse;

		public DB_PLAY_CHARACTER_DATA() { }
		public DB_PLAY_CHARACTER_DATA(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_PLAY_CHARACTER_DATA(string p) { Parse(p); }
		/// <summary>
		/// The order aid, play_character, play_boss must match Unpack, which reads the two uint
		/// fields back with ReadUInt32.
		/// </summary>
		public override void Pack(BinaryPacker packer) {
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(play_character);
			packer.Write(play_boss);
		}
		public override void Unpack(BinaryUnpacker unpacker) {
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			play_character = unpacker.ReadUInt32();
			play_boss = unpacker.ReadUInt32();
		}
		public override void Append(StringBuilder builder) {
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append(play_character);
			builder.Append(",");
			builder.Append(play_boss);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Text that stops after play_character leaves play_boss at its current value; the final
		/// loop then skips to the closing brace and past it.
		/// </summary>
		public override void Parse(string p, ref int offset) {
			while(offset < p.Length && p[offset] != '{') offset++;
			 offset++;
			base.Parse(p, ref offset);
			if(offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, aidParser, ref offset);
			if(offset < p.Length && p[offset] != '}') play_character = Utility.Parse<uint>(p, playCharacterParser, ref offset);
			if(offset < p.Length && p[offset] != '}') play_boss = Utility.Parse<uint>(p, playBossParser, ref offset);
			while(offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
