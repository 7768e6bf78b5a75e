using System;
using System.Text;

namespace Jalbevo 
{
	// 광고보고 결과
	public class B2C_CharacterAd : ProtocolData
	{
		public UInt32 result = 0;
		/// <summary>
		/// Defaults to DateTime.MinValue until Unpack or Parse sets it.
		/// </summary>
		public DateTime character_ad_reset = new DateTime();
		public Int32 total_advertise = 0;
		public Int32 quest_advertise = 0;
		public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();
		/// <summary>
		/// Starts as a fresh instance, as charData does, so both records exist before a reply is
		/// read.
		/// </summary>
		public DB_CHARACTER_AD_DATA AdData = new DB_CHARACTER_AD_DATA();

		#region ProtocolData

		// Constructor
		public B2C_CharacterAd() {}
		public B2C_CharacterAd(BinaryUnpacker unpacker) { Unpack (unpacker); }
		public B2C_CharacterAd(string p) { Parse (p); }

		public override UInt32 Header { get { return 8902733u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack (packer);

			// Write datas...
			packer.Write (result);
			packer.Write (character_ad_reset);
			packer.Write (total_advertise);
			packer.Write (quest_advertise);
			packer.Write (charData);
			packer.Write (AdData);
		}

		// Read datas...
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);

			result = unpacker.ReadUInt32();
			character_ad_reset = unpacker.ReadDateTime();
			total_advertise = unpacker.ReadInt32();
			quest_advertise = unpacker.ReadInt32();
			charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
			AdData = unpacker.ReadProtocol<DB_CHARACTER_AD_DATA>();
		}

		// Text
		public override void Append(StringBuilder builder)
		{
			// For result 0, total_advertise 5 and quest_advertise 2, the text reads "{", the base
			// text, "0,", the timestamp, ",5,2,", then the character record's text, the ad
			// record's text and ",}".
			builder.Append ("{");
			base.Append (builder);
			builder.Append (result);
			builder.Append (",");
			builder.Append (character_ad_reset);
			builder.Append (",");
			builder.Append (total_advertise);
			builder.Append (",");
			builder.Append (quest_advertise);
			builder.Append (",");
			charData.Append (builder);
			builder.Append (",");
			AdData.Append (builder);
			builder.Append (",");
			builder.Append ("}");
		}

		/// <summary>
		/// Each field is read only while offset is not at '}'. A text that closes after
		/// quest_advertise keeps both records as fresh instances, and offset ends one past the
		/// final brace.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse (p, ref offset);
			if (offset < p.Length && p[offset] != '}') result = Utility.Parse<UInt32> (p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') character_ad_reset = Utility.Parse<DateTime> (p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') total_advertise = Utility.Parse<Int32> (p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') quest_advertise = Utility.Parse<Int32> (p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') charData = Utility.Parse<DB_CHARACTER_DATA> (p, ref offset);
			if (offset < p.Length && p[offset] != '}') AdData = Utility.Parse<DB_CHARACTER_AD_DATA> (p, ref offset);
	
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}

		#endregion
	}
}
