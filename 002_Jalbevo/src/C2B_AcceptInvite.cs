using System;
using System.Text;

namespace Jalbevo 
{
	// 파트너 수락
	public class C2B_AcceptInvite : ProtocolData
	{
		public Int64 uid = 0;

		#region ProtocolData

		// Constructor
		public C2B_AcceptInvite() {}
		public C2B_AcceptInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_AcceptInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 14399956u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (uid);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			uid = unpacker.ReadInt64();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			// For a uid of 42 the text becomes "{", the base text, then "42,}". Parse reads the
			// number back with long.Parse.
			builder.Append (uid);
			builder.Append (",");
			builder.Append ("}");
		}

		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') uid = Utility.Parse<Int64> (p, long.Parse, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
