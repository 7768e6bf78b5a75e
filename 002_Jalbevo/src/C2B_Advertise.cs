using System;
using System.Text;

namespace Jalbevo 
{
	// 광고보고 코인받기
	public class C2B_Advertise : ProtocolData
	{

		#region ProtocolData

		// Constructor
		public C2B_Advertise() {}
		public C2B_Advertise(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_Advertise(string p) { Parse (p); }

		public override UInt32 Header { get { return 2844356u; } }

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
			// Parse lets the base read its part, then skips to the next '}' and steps past it.
			base.Parse (p, ref offset);

	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
