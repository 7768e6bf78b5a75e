/*
 * Reads and writes the server's reply listing invites, which holds a result code and an array of
 * invite records. Pack and Unpack move these two fields after the base part in the same order.
 * Append and Parse do the same for the braced text form. A field added here must go into all four
 * methods at the same position.
 */
using System;
using System.Text;

namespace Jalbevo 
{
	public class B2C_AllInvite : ProtocolData
	{
		public UInt32 result = 0;
		/// <summary>
		/// Starts as an empty array rather than null, so a text reply that stops before this field
		/// still reads as zero invites.
		/// </summary>
		public DB_FRIEND_INVITE_DATA[] inviteDatas = new DB_FRIEND_INVITE_DATA[0];

		#region ProtocolData

		// Constructor
		public B2C_AllInvite() {}
		public B2C_AllInvite(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_AllInvite(string p) { Parse (p); }

		public override UInt32 Header { get { return 4405973u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (inviteDatas);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			inviteDatas = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA> ();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append (result);
			builder.Append (",");
			Utility.AppendProtocols<DB_FRIEND_INVITE_DATA> (builder, inviteDatas);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// Parse skips to the first '{' and steps past it, then lets the base read its part. Each
		/// field is read only while the next character is not '}'. Offset ends one past the closing
		/// brace.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') inviteDatas = Utility.ParseProtocols<DB_FRIEND_INVITE_DATA> (p, ref offset).ToArray();
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
