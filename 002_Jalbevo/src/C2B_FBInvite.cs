using System;
using System.Text;

namespace Jalbevo 
{
	// 페이스북 초대
	public class C2B_FBInvite : ProtocolData
	{
		public String requestID = string.Empty;
		/// <summary>
		/// Starts empty, so a request with no recipients sends an empty array rather than null.
		/// </summary>
		public string[] toIDs = new string[0];

		#region ProtocolData

		// Constructor
		public C2B_FBInvite() {}
		public C2B_FBInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public C2B_FBInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 16631330u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (requestID);
			packer.Write (toIDs);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			requestID = unpacker.ReadString();
			toIDs = unpacker.ReadStringArray();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (requestID);
			builder.Append (",");
			Utility.AppendArray (builder, toIDs);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// Parse reads requestID with the plain string overload and toIDs with Utility.ParseArray.
		/// Each is skipped once '}' is reached, which leaves its empty default.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') requestID = Utility.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') toIDs = Utility.ParseArray (p, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
