/*
 * Carries one integer count as a message with its own Header, in both binary and brace text form.
 */
using System.Text;

namespace Jalbevo
{
	public class B2M_CountOnline : ProtocolData
	{
		public int count;

		public B2M_CountOnline()
		{
		}

		public B2M_CountOnline(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2M_CountOnline(string p) { Parse(p); }

		public override uint Header { get { return 5743476; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(count);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			count = unpacker.ReadInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(count); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// When the text ends or reaches } before a value, count keeps its current value, so {}
			// leaves count at 0 on a new instance. The loop that follows then steps past the
			// closing brace.
			if (offset < p.Length && p[offset] != '}') { count = Utility.Parse<int>(p, int.Parse, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
