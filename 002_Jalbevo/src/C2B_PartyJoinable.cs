/*
 * Uses the same layout as C2B_PartyInvite, C2B_PartyJoin and C2B_PartyKick: the base data and then
 * one long, aid, in binary through Pack and Unpack and in text through Append and Parse. Only its
 * class name and Header value differ from theirs.
 */
using System.Text;

namespace Jalbevo
{
	public class C2B_PartyJoinable : ProtocolData
	{
		public long aid;
		
		public C2B_PartyJoinable() {}
		public C2B_PartyJoinable(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public C2B_PartyJoinable(string p)   { Parse(p); }
		
		/// <summary>
		/// This constant differs from every other Header value in these files.
		/// </summary>
		public override uint Header { get { return 3878616u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			// Leaves aid as it was if the body ends right after the base part.
			if (offset < p.Length && p[offset] != '}')
				aid = Utility.Parse(p, long.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
