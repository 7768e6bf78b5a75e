/*
 * Defines B2M_Login, a message with its own Header that carries a single byte server id in binary
 * and text form.
 */
using System.Text;

namespace Jalbevo
{
	public class B2M_Login : ProtocolData
	{
		/// <summary>
		/// Written and read as one byte, so it holds 0 to 255.
		/// </summary>
		public byte uServerID;

		public B2M_Login()
		{
		}

		public B2M_Login(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2M_Login(string p) { Parse(p); }

		public override uint Header { get { return 9796969; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(uServerID);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			uServerID = unpacker.ReadByte();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(uServerID); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			// byte.Parse rejects values above 255 and negative values. Empty braces leave
			// uServerID at its current value.
			if (offset < p.Length && p[offset] != '}') { uServerID = Utility.Parse<byte>(p, byte.Parse, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
