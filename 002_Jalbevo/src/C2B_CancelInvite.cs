using System;
using System.Text;

namespace Jalbevo 
{
	// 파트너 취소
	public class C2B_CancelInvite : ProtocolData
	{
		public Int64 uid = 0;

		#region ProtocolData

		// Constructor
		public C2B_CancelInvite() {}
		public C2B_CancelInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_CancelInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 3265208u; } }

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
			builder.Append (uid);
			builder.Append (",");
			builder.Append ("}");
		}

		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			// If the text reaches '}' before the uid, the uid stays 0. Otherwise long.Parse reads
			// it, so for "{<base>7,}" the uid becomes 7.
			if (offset < p.Length && p[offset] != '}') uid = Utility.Parse<Int64> (p, long.Parse, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
