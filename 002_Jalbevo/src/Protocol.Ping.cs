/*
 * Defines a message with no fields, so only its Header tells it apart. Its binary form adds
 * nothing and its text form is {}.
 */
using System.Text;

namespace Jalbevo
{
	public class Ping : ProtocolData
	{
		public Ping()
		{
		}

		public Ping(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public Ping(string p) { Parse(p); }

		public override uint Header { get { return 12081173; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			// Parse skips to the first {, then to the next } and past it, so any content between
			// them is ignored.
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
