using System;
using System.Text;

namespace Jalbevo 
{
	// 파트너 취소 결과
	public class B2C_CancelInvite : ProtocolData
	{
		public UInt32 result = 0;
		/// <summary>
		/// Starts as a fresh instance, so Append has a record to write even before the reply is
		/// read.
		/// </summary>
		public DB_FRIEND_INVITE_DATA removeData = new DB_FRIEND_INVITE_DATA();

		#region ProtocolData

		// Constructor
		public B2C_CancelInvite() {}
		public B2C_CancelInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_CancelInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 5901340u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (removeData);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			removeData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (result);
			builder.Append (",");
			removeData.Append (builder);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// The record is parsed only if the result was not followed directly by '}'. After the
		/// fields, Parse skips to the first remaining '}' and steps past it.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') removeData = Utility.Parse<DB_FRIEND_INVITE_DATA> (p, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
