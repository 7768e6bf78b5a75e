using System;
using System.Text;

namespace Jalbevo 
{
	// 파트너 초대요청 결과
	public class B2C_Invite : ProtocolData
	{
		public UInt32 result = 0;
		/// <summary>
		/// Both records start as fresh instances, so Append has an object to call before any Unpack
		/// or Parse has run.
		/// </summary>
		public DB_FRIEND_INVITE_DATA inviteData = new DB_FRIEND_INVITE_DATA();
		public DB_FRIEND_INFO_DATA infoData = new DB_FRIEND_INFO_DATA();

		#region ProtocolData

		// Constructor
		public B2C_Invite() {}
		public B2C_Invite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_Invite(string p) { Parse (p); }

		public override UInt32 Header { get { return 8557350u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (inviteData);
			packer.Write (infoData);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			inviteData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
			infoData = unpacker.ReadProtocol<DB_FRIEND_INFO_DATA>();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (result);
			builder.Append (",");
			inviteData.Append (builder);
			builder.Append (",");
			infoData.Append (builder);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// A field is parsed only if offset is not yet at '}', so a shorter text keeps the defaults
		/// for its missing trailing fields. Offset always ends one past the final '}' that is
		/// found.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') inviteData = Utility.Parse<DB_FRIEND_INVITE_DATA> (p, ref offset);
			if (offset < p.Length && p[offset] != '}') infoData = Utility.Parse<DB_FRIEND_INFO_DATA> (p, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
