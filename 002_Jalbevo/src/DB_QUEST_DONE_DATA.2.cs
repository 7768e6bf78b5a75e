/*
 * Holds one row of the game_quest_done table with the same layout as the achievement row: uid,
 * aid, type and xml_index after the base DB_DATA part. Pack and Unpack convert it to and from
 * binary, and Append and Parse convert it to and from brace-delimited text. The base part comes
 * first in every form.
 */
using UnityEngine;
using System.Text;

namespace Jalbevo
{
	[SQL("game_quest_done")]
	public class DB_QUEST_DONE_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public int type;
		public int xml_index;

		public DB_QUEST_DONE_DATA()
		{
		}

		public DB_QUEST_DONE_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public DB_QUEST_DONE_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			// type and xml_index follow the two longs, and Unpack reads them as Int32 in the same
			// order.
			packer.Write(this.type);
			packer.Write(this.xml_index);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			this.type = unpacker.ReadInt32();
			this.xml_index = unpacker.ReadInt32();
		}

		static Utility.Parser<long> s_parse_uid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<long> s_parse_aid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<int> s_parse_type = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<int> s_parse_xml_index = new Utility.Parser<int>(int.Parse);
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// For uid 5, aid 7, type 1 and xml_index 3, the text after the base part is "5,7,1,3,"
			// followed by the closing brace.
			builder.Append(this.uid);			builder.Append(",");
			builder.Append(this.aid);			builder.Append(",");
			builder.Append(this.type);			builder.Append(",");
			builder.Append(this.xml_index);			builder.Append(",");
			builder.Append("}");
		}
		
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse(p, s_parse_uid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse(p, s_parse_aid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type = Utility.Parse(p, s_parse_type, ref offset);
			// This read is skipped if '}' or the end of p was already reached, which leaves
			// xml_index unchanged.
			if (offset < p.Length && p[offset] != '}') this.xml_index = Utility.Parse(p, s_parse_xml_index, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			// Passes the closing brace, so a caller parsing several records from one string
			// resumes at the next one.
			offset++;
		}
	}
}
