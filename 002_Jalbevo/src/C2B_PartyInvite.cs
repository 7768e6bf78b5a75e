/*
 * Carries one long, aid, after the base class's data, both in the binary form that Pack writes and
 * Unpack reads and in the text form that Append writes and Parse reads.
 */
using System.Text;

namespace Jalbevo
{
	public class C2B_PartyInvite : ProtocolData
	{
		public long aid;
		
		public C2B_PartyInvite() {}
		public C2B_PartyInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_PartyInvite(string p)   { Parse(p); }
		
		public override uint Header { get { return 11126851u; } }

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
			// For aid 42 the text is {...42,}, with ... standing for the base text.
			builder.Append(aid);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			// A body that closes right after the base part leaves aid unchanged.
			if (offset < p.Length && p[offset] != '}')
				aid = Utility.Parse(p, long.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
