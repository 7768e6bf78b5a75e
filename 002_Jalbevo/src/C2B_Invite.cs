using System;
using System.Text;

namespace Jalbevo 
{
	// 파트너 초대
	public class C2B_Invite : ProtocolData
	{
		public string name = string.Empty;

		#region ProtocolData

		// Constructor
		public C2B_Invite() {}
		public C2B_Invite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_Invite(string p) { Parse (p); }

		public override UInt32 Header { get { return 754026u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (name);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			name = unpacker.ReadString();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (name);
			builder.Append (",");
			builder.Append ("}");
		}

		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;

			base.Parse (p, ref offset);
			// The name is read only if the closing brace has not been reached yet, so a text form
			// with no field here leaves name as the empty string.
			if (offset < p.Length && p[offset] != '}') name = Utility.Parse (p, ref offset);

			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
