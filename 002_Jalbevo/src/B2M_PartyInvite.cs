/*
 * Holds target_aid, party_aid and manager_name and moves them between objects, binary streams
 * (Pack/Unpack) and brace-delimited text (Append/Parse). All four methods handle the base class's
 * data before the fields, which always come in the order target_aid, party_aid, manager_name.
 */
using System.Text;

namespace Jalbevo
{
	public class B2M_PartyInvite : ProtocolData
	{
		public long target_aid;
		public long party_aid;
		/// <summary>
		/// Null on a default instance, so Append leaves an empty slot, e.g. {...7,42,,} with ...
		/// standing for the base text.
		/// </summary>
		public string manager_name;
		
		public B2M_PartyInvite() {}
		public B2M_PartyInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2M_PartyInvite(string p)   { Parse(p); }
		
		public override uint Header { get { return 9131689u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(target_aid);
			packer.Write(party_aid);
			packer.Write(manager_name);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			target_aid = unpacker.ReadInt64();
			party_aid = unpacker.ReadInt64();
			manager_name = unpacker.ReadString();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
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
			// Steps over the '{' the loop found; if there was none, offset ends one past the
			// string's end and every field check below fails.
			++offset;
			
			base.Parse(p, ref offset);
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
