/*
 * Bundles two matter counts, two cooldown arrays, coin, score, a bit-flag byte and an array of
 * DB_MarqueeData entries; each entry is itself a ProtocolData holding an xid and string arguments.
 * Both classes follow one pattern: Pack and Unpack write and read the base data and then the
 * fields in declaration order, and Append and Parse do the same with brace-delimited text.
 * DB_MarqueeData.Parse finishes just past its own '}', which lets several entries be read one
 * after another inside StageUIData's braces.
 */
using System;
using System.Text;

namespace Jalbevo
{
	public class StageUIData : ProtocolData
	{
		/// <summary>
		/// These are single-bit masks that are combined in flag; for example, FLAG_TAKE_GOLD |
		/// FLAG_REVIVING gives 2 + 32 = 34, and flag &amp; FLAG_REVIVING is non-zero for it.
		/// </summary>
		public const byte FLAG_TAKE_GOLD    = 2;
		public const byte FLAG_TAKE_WATER   = 4;
		public const byte FLAG_TAKE_LEAF    = 8;
		public const byte FLAG_TAKE_FIRE    = 16;
		public const byte FLAG_REVIVING     = 32;
		public const byte FLAG_REVIVE_COIN  = 64;
		public const byte FLAG_REVIVE_AD    = 128;
		
		public int matterCount0;
		public int matterCount1;
		/// <summary>
		/// Starts empty, like cooldown_times and marquees, so a default instance holds empty arrays
		/// rather than null.
		/// </summary>
		public uint[] cooldown_skills = new uint[] {};
		public DateTime[] cooldown_times = new DateTime[] {};
		public int coin;
		public int score;
		/// <summary>
		/// Append writes it as a decimal number such as 34, which byte.Parse reads back; it can
		/// only hold 0 to 255.
		/// </summary>
		public byte flag;
		public DB_MarqueeData[] marquees = new DB_MarqueeData[] { };
		
		public StageUIData() {}
		public StageUIData(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public StageUIData(string p)   { Parse(p); }
		
		public override uint Header { get { return 13090022u; } }
		
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(matterCount0);
			packer.Write(matterCount1);
			packer.Write(cooldown_skills);
			packer.Write(cooldown_times);
			packer.Write(coin);
			packer.Write(score);
			packer.Write(flag);
			packer.Write(marquees);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			matterCount0 = unpacker.ReadInt32();
			matterCount1 = unpacker.ReadInt32();
			// The two arrays are read at the same positions where Pack writes them, between
			// matterCount1 and coin.
			cooldown_skills = unpacker.ReadUIntArray();
			cooldown_times = unpacker.ReadDateTimeArray();
			coin = unpacker.ReadInt32();
			score = unpacker.ReadInt32();
			flag = unpacker.ReadByte();
			marquees = unpacker.ReadProtocolArray<DB_MarqueeData>();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(matterCount0);
			builder.Append(",");
			builder.Append(matterCount1);
			builder.Append(",");
			Utility.AppendArray(builder, cooldown_skills);
			builder.Append(",");
			Utility.AppendArray(builder, cooldown_times);
			builder.Append(",");
			builder.Append(coin);
			builder.Append(",");
			builder.Append(score);
			builder.Append(",");
			builder.Append(flag);
			builder.Append(",");
			Utility.AppendProtocols(builder, marquees);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				matterCount0 = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				matterCount1 = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				cooldown_skills = Utility.ParseArray(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				cooldown_times = Utility.ParseArray(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				coin = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				score = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				flag = Utility.Parse(p, byte.Parse, ref offset);
			// If the body ends before this slot, marquees keeps its old array.
			if (offset < p.Length && p[offset] != '}')
				marquees = Utility.ParseProtocols<DB_MarqueeData>(p, ref offset).ToArray();
			while (offset < p.Length && p[offset] != '}')           ++offset;
			// Steps past StageUIData's own '}', after the nested marquee braces have been
			// consumed.
			++offset;
		}
	}
	
	public class DB_MarqueeData : ProtocolData
	{
		public uint xid;
		/// <summary>
		/// Starts empty, so a default marquee has no arguments rather than a null array.
		/// </summary>
		public string[] args = new string[] { };
		
		public DB_MarqueeData() {}
		public DB_MarqueeData(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_MarqueeData(string p)   { Parse(p); }
		public override uint Header { get { return 4510660u; } }
		
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(xid);
			packer.Write(args);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			xid = unpacker.ReadUInt32();
			args = unpacker.ReadStringArray();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(xid);
			builder.Append(",");
			// Only the separating comma after the array is added here, and the array's own text
			// comes from Utility.AppendArray.
			Utility.AppendArray(builder, args);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				xid = Utility.Parse(p, uint.Parse, ref offset);
			// Uses the ParseArray overload without an element parser, because the elements are
			// kept as strings.
			if (offset < p.Length && p[offset] != '}')
				args = Utility.ParseArray(p, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			// Leaves offset just past this entry's '}', where the next marquee or StageUIData's
			// closing text begins.
			++offset;
		}
	}
}
