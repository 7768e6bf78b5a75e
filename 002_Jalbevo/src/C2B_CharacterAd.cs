using System;
using System.Text;

namespace Jalbevo 
{
	// 광고보고
	public class C2B_CharacterAd : ProtocolData
	{
		public UInt32 xid = 0;

		#region ProtocolData

		// Constructor
		public C2B_CharacterAd() {}
		public C2B_CharacterAd(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_CharacterAd(string p) { Parse (p); }

		public override UInt32 Header { get { return 5829889u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (xid);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			xid = unpacker.ReadUInt32();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (xid);
			builder.Append (",");
			builder.Append ("}");
		}

		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			// If the text closes before this field, xid stays 0. Otherwise uint.Parse reads it, so
			// "{<base>12,}" gives 12.
			if (offset < p.Length && p[offset] != '}') xid = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
