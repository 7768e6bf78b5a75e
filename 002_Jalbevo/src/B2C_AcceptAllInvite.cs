using System;
using System.Text;

namespace Jalbevo 
{
	// 전부 수락
	public class B2C_AcceptAllInvite : ProtocolData
	{
		public UInt32 result = 0;
		/// <summary>
		/// Both arrays start empty, not null, so a reply that carries no records still gives loops
		/// a zero length.
		/// </summary>
		public DB_FRIEND_INVITE_DATA[] removeDatas = new DB_FRIEND_INVITE_DATA[0];
		public DB_FRIEND_DATA[] friendDatas = new DB_FRIEND_DATA[0];

		#region ProtocolData

		// Constructor
		public B2C_AcceptAllInvite() {}
		public B2C_AcceptAllInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_AcceptAllInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 14727083u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (removeDatas);
			packer.Write (friendDatas);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			removeDatas = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA> ();
			friendDatas = unpacker.ReadProtocolArray<DB_FRIEND_DATA> ();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (result);
			builder.Append (",");
			Utility.AppendProtocols<DB_FRIEND_INVITE_DATA> (builder, removeDatas);
			builder.Append (",");
			Utility.AppendProtocols<DB_FRIEND_DATA> (builder, friendDatas);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// Each array is parsed only if offset is not at '}'. Utility.ParseProtocols gives a
		/// collection that ToArray turns into the field's array type. A text that ends after result
		/// leaves both arrays empty.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') removeDatas = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA> (p, ref offset).ToArray();
			if (offset < p.Length && p[offset] != '}') friendDatas = Utility.ParseProtocols<DB_FRIEND_DATA> (p, ref offset).ToArray();
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
