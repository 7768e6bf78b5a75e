/*
 * Carries one long, aid, after the base class's data. Pack and Unpack handle the binary form, and
 * Append and Parse handle the text form.
 */
using System.Text;

namespace Jalbevo
{
	public class C2B_PartyKick : ProtocolData
	{
		public long aid;
		
		public C2B_PartyKick() {}
		public C2B_PartyKick(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_PartyKick(string p)   { Parse(p); }
		
		public override uint Header { get { return 4419369u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// Reads an Int64 to match the long that Pack writes, so changing aid's type means
			// changing both calls together.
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
			++offset;
			
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				aid = Utility.Parse(p, long.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			// Leaves offset just after this object's closing brace.
			++offset;
		}
	}
}
