/*
 * Carries one bool, boss, as a ProtocolData message with a binary form (Pack/Unpack) and a text
 * form (Append/Parse), and places the base class's data before it in each.
 */
using System.Text;

namespace Jalbevo
{
	public class C2B_PartyBoss : ProtocolData
	{
		public bool boss;
		
		public C2B_PartyBoss() {}
		public C2B_PartyBoss(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_PartyBoss(string p)   { Parse(p); }
		
		public override uint Header { get { return 16483272u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(boss);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			boss = unpacker.ReadBoolean();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// Writes True or False, which bool.Parse in Parse reads back regardless of case.
			builder.Append(boss);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				boss = Utility.Parse(p, bool.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			// Steps past the closing '}', so a caller reading several objects resumes after this
			// one.
			++offset;
		}
	}
}
