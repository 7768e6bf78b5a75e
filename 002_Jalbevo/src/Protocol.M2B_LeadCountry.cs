/*
 * Carries three unsigned values, _1st, _2nd and _3rd, as a message with its own Header, and serves
 * as the base for B2C_LeadCountry. Pack, Unpack, Append and Parse all handle the three values in
 * that order.
 */
using System.Text;

namespace Jalbevo
{
	public class M2B_LeadCountry : ProtocolData
	{
		public uint _1st;
		public uint _2nd;
		public uint _3rd;

		public M2B_LeadCountry()
		{
		}

		public M2B_LeadCountry(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2B_LeadCountry(string p) { Parse(p); }

		public override uint Header { get { return 1354807; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(_1st);
			packer.Write(_2nd);
			packer.Write(_3rd);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			_1st = unpacker.ReadUInt32();
			_2nd = unpacker.ReadUInt32();
			_3rd = unpacker.ReadUInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// This comma-terminated layout lets B2C_LeadCountry wrap the output in an extra pair
			// of braces without changing it.
			builder.Append(_1st); builder.Append(",");
			builder.Append(_2nd); builder.Append(",");
			builder.Append(_3rd); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// Each value goes through uint.Parse, which rejects negatives and values above
			// uint.MaxValue.
			if (offset < p.Length && p[offset] != '}') { _1st = Utility.Parse<uint>(p, uint.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { _2nd = Utility.Parse<uint>(p, uint.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { _3rd = Utility.Parse<uint>(p, uint.Parse, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
