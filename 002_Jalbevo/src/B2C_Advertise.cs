using System;
using System.Text;

namespace Jalbevo 
{
	// 광고보고 코인받기
	public class B2C_Advertise : ProtocolData
	{
		public UInt32 result = 0;
		public Int32 total_advertise = 0;
		public Int32 quest_advertise = 0;
		/// <summary>
		/// Defaults to DateTime's default value, DateTime.MinValue, until Unpack or Parse sets it.
		/// </summary>
		public DateTime advertise = new DateTime();
		/// <summary>
		/// Starts as an empty record, like the object fields in the other replies here, and is
		/// replaced by Unpack or Parse.
		/// </summary>
		public DB_COIN_DATA coinData = new DB_COIN_DATA();

		#region ProtocolData

		// Constructor
		public B2C_Advertise() {}
		public B2C_Advertise(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_Advertise(string p) { Parse (p); }

		public override UInt32 Header { get { return 10837856u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (total_advertise);
			packer.Write (quest_advertise);
			packer.Write (advertise);
			packer.Write (coinData);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			total_advertise = unpacker.ReadInt32();
			quest_advertise = unpacker.ReadInt32();
			advertise = unpacker.ReadDateTime();
			coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			// For result 0, total_advertise 3 and quest_advertise 1, the text starts "{", the base
			// text, "0,3,1,", then the timestamp, the coin record's own text and ",}".
			builder.Append ("{");
			base.Append (builder);
			builder.Append (result);
			builder.Append (",");
			builder.Append (total_advertise);
			builder.Append (",");
			builder.Append (quest_advertise);
			builder.Append (",");
			builder.Append (advertise);
			builder.Append (",");
			coinData.Append (builder);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// The integers are read with uint.Parse and int.Parse and the timestamp with
		/// DateTime.Parse. Each field is skipped once '}' is reached, so a short text keeps the
		/// remaining defaults.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') total_advertise = Utility.Parse<Int32> (p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') quest_advertise = Utility.Parse<Int32> (p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') advertise = Utility.Parse<DateTime> (p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') coinData = Utility.Parse<DB_COIN_DATA> (p, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
