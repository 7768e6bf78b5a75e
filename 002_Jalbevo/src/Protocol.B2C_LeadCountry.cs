/*
 * Defines a message that reuses M2B_LeadCountry's three fields and binary layout unchanged, but
 * reports its own Header and wraps the base text in one more pair of braces.
 */
using System.Text;

namespace Jalbevo
{
	public class B2C_LeadCountry : M2B_LeadCountry
	{
		public B2C_LeadCountry()
		{
		}

		public B2C_LeadCountry(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_LeadCountry(string p) { Parse(p); }

		public override uint Header { get { return 5639511; } }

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
			// The extra brace nests the base text, so the values 1, 2 and 3 print as {{1,2,3,}}.
			builder.Append("{");
			base.Append(builder);
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
