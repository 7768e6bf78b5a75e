using System;
using System.Text;

namespace Jalbevo 
{
	// 보유하지 않는 캐릭터 구매
	public class C2B_BuyCharacter : ProtocolData
	{
		public UInt32 xid = 0;

		#region ProtocolData

		// Constructor
		public C2B_BuyCharacter() {}
		public C2B_BuyCharacter(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_BuyCharacter(string p) { Parse (p); }

		public override UInt32 Header { get { return 16544965u; } }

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
			// The xid is read with uint.Parse only if '}' has not been reached, so a text without
			// it leaves xid at 0. Offset ends one past the closing brace.
			if (offset < p.Length && p[offset] != '}') xid = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
