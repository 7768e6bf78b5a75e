using System;
using System.Text;

namespace Jalbevo 
{
	// 파트너 수락 결과
	public class B2C_AcceptInvite : ProtocolData
	{
		public UInt32 result = 0;
		/// <summary>
		/// Starts as a fresh instance, as friendData does, so the object fields are never null
		/// before Unpack or Parse replaces them.
		/// </summary>
		public DB_FRIEND_INVITE_DATA removeData = new DB_FRIEND_INVITE_DATA();
		public DB_FRIEND_DATA friendData = new DB_FRIEND_DATA();

		#region ProtocolData

		// Constructor
		public B2C_AcceptInvite() {}
		public B2C_AcceptInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_AcceptInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 3559050u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (removeData);
			packer.Write (friendData);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			removeData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
			friendData = unpacker.ReadProtocol<DB_FRIEND_DATA>();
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
			friendData.Append (builder);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// Each of the three fields is read only while offset is not at '}', so a text that ends
		/// early leaves the remaining fields at their initial values.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') removeData = Utility.Parse<DB_FRIEND_INVITE_DATA> (p, ref offset);
			if (offset < p.Length && p[offset] != '}') friendData = Utility.Parse<DB_FRIEND_DATA> (p, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
