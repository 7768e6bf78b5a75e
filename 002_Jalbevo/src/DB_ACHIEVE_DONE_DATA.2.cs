/*
 * Holds one row of the game_achieve_done table and converts it between object, binary and text
 * forms. Pack and Unpack handle the binary form, and Append and Parse handle a brace-delimited
 * text form. Both pairs write the base DB_DATA part first, then uid, aid, type and xml_index in
 * that order, so a change to one method must be matched in its partner.
 */
using UnityEngine;
using System.Text;

namespace Jalbevo
{
	[SQL("game_achieve_done")]
	public class DB_ACHIEVE_DONE_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		public int type;
		public int xml_index;

		public DB_ACHIEVE_DONE_DATA()
		{
		}

		public DB_ACHIEVE_DONE_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public DB_ACHIEVE_DONE_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.type);
			packer.Write(this.xml_index);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// The read order mirrors Pack exactly. Reading one field out of place would shift
			// every value after it.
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
			// With uid 5, aid 7, type 1 and xml_index 3, this writes "{", then the base text, then
			// "5,7,1,3,}". The last field also gets a trailing comma.
			builder.Append("{");
			base.Append(builder);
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
			// Each field is read only while the cursor is inside p and not on '}'. A record that
			// closes early therefore leaves the remaining fields unchanged.
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse(p, s_parse_uid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse(p, s_parse_aid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.type = Utility.Parse(p, s_parse_type, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xml_index = Utility.Parse(p, s_parse_xml_index, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			// Steps over '}' so that offset ends just after this record.
			offset++;
		}
	}
}
