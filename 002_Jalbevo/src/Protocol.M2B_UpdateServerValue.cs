/*
 * Sends a batch of DB_SERVER_VALUE records as one message with its own Header, using the same
 * array helpers as M2B_Login for binary and text.
 */
using System.Text;

namespace Jalbevo
{
	public class M2B_UpdateServerValue : ProtocolData
	{
		/// <summary>
		/// Starts as an empty array rather than null, so AppendProtocols receives an array on a new
		/// instance.
		/// </summary>
		public DB_SERVER_VALUE[] server_values = new DB_SERVER_VALUE[0];

		public M2B_UpdateServerValue()
		{
		}

		public M2B_UpdateServerValue(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2B_UpdateServerValue(string p) { Parse(p); }

		public override uint Header { get { return 4730280; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(server_values);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			server_values = unpacker.ReadProtocolArray<DB_SERVER_VALUE>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// The array text from AppendProtocols is followed by a comma inside this message's own
			// braces.
			Utility.AppendProtocols(builder, server_values); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') { server_values = Utility.ParseProtocols<DB_SERVER_VALUE>(p, ref offset).ToArray(); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
