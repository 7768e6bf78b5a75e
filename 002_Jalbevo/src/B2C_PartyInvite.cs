/*
 * Holds an ip, port, party_aid and manager_name, and converts them to and from a binary stream
 * with Pack and Unpack and to and from a brace-delimited text with Append and Parse. Each form
 * puts the base class's data first and the four fields after it, always in the same order, so the
 * writer and the reader of each form must change together.
 */
using System.Text;

namespace Jalbevo
{
	public class B2C_PartyInvite : ProtocolData
	{
		/// <summary>
		/// Defaults to empty, while manager_name has no initializer and stays null until it is
		/// assigned or read.
		/// </summary>
		public string ip = string.Empty;
		public int port;
		public long party_aid;
		public string manager_name;
		
		public B2C_PartyInvite() {}
		public B2C_PartyInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_PartyInvite(string p)   { Parse(p); }
		
		public override uint Header { get { return 11042635u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(ip);
			packer.Write(port);
			packer.Write(party_aid);
			packer.Write(manager_name);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			ip = unpacker.ReadString();
			port = unpacker.ReadInt32();
			party_aid = unpacker.ReadInt64();
			manager_name = unpacker.ReadString();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(ip);
			builder.Append(",");
			builder.Append(port);
			builder.Append(",");
			builder.Append(party_aid);
			builder.Append(",");
			builder.Append(manager_name);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Fields are read only while the next character is not '}', so a text with fewer values
		/// leaves the later fields as they were.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				ip = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				port = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				party_aid = Utility.Parse(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				manager_name = Utility.Parse(p, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
