/*
 * Carries a uint stage and a bool boss after the base class's data, with Pack and Unpack for
 * binary and Append and Parse for text. In every form stage comes before boss, and reordering one
 * method alone would swap how the values are read.
 */
using System.Text;

namespace Jalbevo
{
	public class C2B_PartyStage : ProtocolData
	{
		public uint stage;
		public bool boss;
		
		public C2B_PartyStage() {}
		public C2B_PartyStage(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_PartyStage(string p)   { Parse(p); }
		
		public override uint Header { get { return 7797994u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(stage);
			packer.Write(boss);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			stage = unpacker.ReadUInt32();
			boss = unpacker.ReadBoolean();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// For stage 3 and boss true this yields {...3,True,}, with ... standing for the base
			// text.
			builder.Append(stage);
			builder.Append(",");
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
				stage = Utility.Parse(p, uint.Parse, ref offset);
			// Checked again after stage, so a body that stops before boss leaves boss unchanged.
			if (offset < p.Length && p[offset] != '}')
				boss = Utility.Parse(p, bool.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
