using System;
using System.Text;

namespace Jalbevo 
{
	// 페이스북 초대 결과
	public class B2C_FBInvite : ProtocolData
	{
		public UInt32 result = 0;
		public DB_ACCOUNT_FBINVITE_DATA data = new DB_ACCOUNT_FBINVITE_DATA();
		/// <summary>
		/// Starts as a fresh instance, as data does, so both records exist before Unpack or Parse
		/// replaces them.
		/// </summary>
		public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();

		#region ProtocolData

		// Constructor
		public B2C_FBInvite() {}
		public B2C_FBInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_FBInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 12755714u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (data);
			packer.Write (charData);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			data = unpacker.ReadProtocol<DB_ACCOUNT_FBINVITE_DATA>();
			charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (result);
			builder.Append (",");
			data.Append (builder);
			builder.Append (",");
			charData.Append (builder);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// A field is read only while offset is not at '}'. For example, text that closes right
		/// after the result keeps both records at their fresh defaults.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') data = Utility.Parse<DB_ACCOUNT_FBINVITE_DATA> (p, ref offset);
			if (offset < p.Length && p[offset] != '}') charData = Utility.Parse<DB_CHARACTER_DATA> (p, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
