/*
 * Combines ip and port with target_aid, party_aid and manager_name, which covers the fields that
 * B2M_PartyInvite and B2C_PartyInvite carry between them. Pack/Unpack and Append/Parse all handle
 * the base data first and then ip, port, target_aid, party_aid and manager_name in that order.
 */
using System.Text;

namespace Jalbevo
{
	public class M2B_PartyInvite : ProtocolData
	{
		/// <summary>
		/// Only ip is initialised here, so manager_name is null on a default instance.
		/// </summary>
		public string ip = string.Empty;
		public int port;
		public long target_aid;
		public long party_aid;
		public string manager_name;
		
		public M2B_PartyInvite() {}
		public M2B_PartyInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2B_PartyInvite(string p)   { Parse(p); }
		
		public override uint Header { get { return 12472731u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(ip);
			packer.Write(port);
			packer.Write(target_aid);
			packer.Write(party_aid);
			packer.Write(manager_name);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			ip = unpacker.ReadString();
			port = unpacker.ReadInt32();
			target_aid = unpacker.ReadInt64();
			party_aid = unpacker.ReadInt64();
			manager_name = unpacker.ReadString();
		}
		/// <summary>
		/// For ip h, port 7000, target_aid 5, party_aid 42 and manager_name m this writes
		/// {...h,7000,5,42,m,}, with ... standing for the base text.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(ip);
			builder.Append(",");
			builder.Append(port);
			builder.Append(",");
			builder.Append(target_aid);
			builder.Append(",");
			builder.Append(party_aid);
			builder.Append(",");
			builder.Append(manager_name);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			// Each check stops at '}', so missing trailing values leave their fields untouched.
			if (offset < p.Length && p[offset] != '}')
				ip = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				port = Utility.Parse(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				target_aid = Utility.Parse(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				party_aid = Utility.Parse(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				manager_name = Utility.Parse(p, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
