/*
 * Holds one account's advertisement-store state: reward point totals, ad view counts and when the
 * store's ad counters were last reset. The record converts between its fields, a binary stream
 * (Pack and Unpack) and brace-delimited text (Append and Parse). Each path runs the DB_DATA base
 * first, so base fields come before these. All four methods walk the fields in the same order,
 * which is what lets a packed or appended record be read back.
 */
using System;
using System.Text;

namespace Jalbevo {
	[SQL("account")]
	public class DB_AD_STORE_DATA : DB_DATA {
		public long aid;
		public DateTime store_ad_reset;
		public int freepoint;
		public int totalpoint;
		public int quest_totalpoint;
		public int total_advertise;
		public int quest_advertise;

		/// <summary>
		/// One static delegate per field is handed to Utility.Parse, so each text field is
		/// converted by its type's own Parse; DateTime.Parse reads the current culture's format,
		/// the same one Append writes.
		/// </summary>
		private static Utility.Parser<long> aidParser = long.Parse;
		private static Utility.Parser<DateTime> storeAdResetParser = DateTime.Parse;
		private static Utility.Parser<int> freepointParser = int.Parse;
		private static Utility.Parser<int> totalpointParser = int.Parse;
		private static Utility.Parser<int> questTotalpointParser = int.Parse;
		private static Utility.Parser<int> totalAdvertiseParser = int.Parse;
		private static Utility.Parser<int> questAdvertiseParser = int.Parse;

		public DB_AD_STORE_DATA() { }
		public DB_AD_STORE_DATA(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_AD_STORE_DATA(string p) { Parse(p); }
		/// <summary>
		/// Field order here must match Unpack exactly, since the binary stream carries no field
		/// names.
		/// </summary>
		public override void Pack(BinaryPacker packer) {
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(store_ad_reset);
			packer.Write(freepoint);
			packer.Write(totalpoint);
			packer.Write(quest_totalpoint);
			packer.Write(total_advertise);
			packer.Write(quest_advertise);
		}
		public override void Unpack(BinaryUnpacker unpacker) {
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			store_ad_reset = unpacker.ReadDateTime();
			freepoint = unpacker.ReadInt32();
			totalpoint = unpacker.ReadInt32();
			quest_totalpoint = unpacker.ReadInt32();
			total_advertise = unpacker.ReadInt32();
			quest_advertise = unpacker.ReadInt32();
		}
		public override void Append(StringBuilder builder) {
			builder.Append("{");
			base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append(store_ad_reset);
			builder.Append(",");
			builder.Append(freepoint);
			builder.Append(",");
			builder.Append(totalpoint);
			builder.Append(",");
			builder.Append(quest_totalpoint);
			builder.Append(",");
			builder.Append(total_advertise);
			builder.Append(",");
			builder.Append(quest_advertise);
			// Every field, the last included, is followed by a comma, so the text ends in ",}".
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset) {
			while(offset < p.Length && p[offset] != '{') offset++;
			 offset++;
			base.Parse(p, ref offset);
			// Each field is read only while the closing brace has not been reached, so text with
			// fewer fields leaves the rest at their current values.
			if(offset < p.Length && p[offset] != '}') aid = Utility.Parse<long>(p, aidParser, ref offset);
			if(offset < p.Length && p[offset] != '}') store_ad_reset = Utility.Parse<DateTime>(p, storeAdResetParser, ref offset);
			if(offset < p.Length && p[offset] != '}') freepoint = Utility.Parse<int>(p, freepointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') totalpoint = Utility.Parse<int>(p, totalpointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_totalpoint = Utility.Parse<int>(p, questTotalpointParser, ref offset);
			if(offset < p.Length && p[offset] != '}') total_advertise = Utility.Parse<int>(p, totalAdvertiseParser, ref offset);
			if(offset < p.Length && p[offset] != '}') quest_advertise = Utility.Parse<int>(p, questAdvertiseParser, ref offset);
			while(offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
