/*
 * Transports a single long, aid, after the base class's data, in binary through Pack and Unpack
 * and in text such as {...42,} through Append and Parse.
 */
using System.Text;

namespace Jalbevo
{
	public class C2B_PartyJoin : ProtocolData
	{
		public long aid;
		
		public C2B_PartyJoin() {}
		public C2B_PartyJoin(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_PartyJoin(string p)   { Parse(p); }
		
		public override uint Header { get { return 6687935u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// Mirrors Pack, with the base data first and then exactly one Int64.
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
			while (offset < p.Length && p[offset] != '{')   ++offset;
			// Steps over the '{' found above; when none was found this moves offset past the end,
			// and the later checks then skip every field.
			++offset;
			
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				aid = Utility.Parse(p, long.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
