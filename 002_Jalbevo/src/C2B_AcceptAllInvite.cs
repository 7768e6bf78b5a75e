using System;
using System.Text;

namespace Jalbevo 
{
	// 전부 수락
	public class C2B_AcceptAllInvite : ProtocolData
	{

		#region ProtocolData

		// Constructor
		public C2B_AcceptAllInvite() {}
		public C2B_AcceptAllInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_AcceptAllInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 10109462u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);

			builder.Append ("}");
		}

		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			// After the base part, Parse skips straight to the first '}' and steps past it, so any
			// text before that brace is ignored.
			base.Parse (p, ref offset);

	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
