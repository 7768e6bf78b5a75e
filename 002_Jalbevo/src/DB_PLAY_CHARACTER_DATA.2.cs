/*
 * Stores an account's play_character and play_boss values in the same two forms as the other
 * record types: binary through Pack and Unpack, and brace-delimited text through Append and Parse.
 * Each form writes base data first, then aid, play_character and play_boss, and the writer and
 * reader must keep that order.
 */
using System;
using System.Text;

namespace Jalbevo
{
	[SQL("account")]
	public class DB_PLAY_CHARACTER_DATA : DB_DATA
	{
		public Int64 aid;				//!< Account ID				
		public UInt32 play_character;
		public UInt32 play_boss;
		/// <summary>
		/// These zeros are what Parse leaves in place when a text record ends before these fields.
		/// </summary>
		public DB_PLAY_CHARACTER_DATA() : base()
		{
			this.play_character = 0;
			this.play_boss = 0;
		}
		public DB_PLAY_CHARACTER_DATA(BinaryUnpacker unpacker) : this()
		{
			this.Unpack(unpacker);
		}
		public DB_PLAY_CHARACTER_DATA(string p) : this()
		{
			this.Parse(p);
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
			packer.Write(this.play_character);
			packer.Write(this.play_boss);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
			this.play_character = unpacker.ReadUInt32();
			this.play_boss = unpacker.ReadUInt32();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.play_character);
			builder.Append(",");
			builder.Append(this.play_boss);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// If a record's text stops before play_boss, the brace check skips that read and play_boss
		/// stays 0 from the constructor.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset]!='}')
			{
				this.aid = Utility.Parse<Int64>(p, Int64.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.play_character = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.play_boss = Utility.Parse<UInt32>(p, UInt32.Parse, ref offset);
			}
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
