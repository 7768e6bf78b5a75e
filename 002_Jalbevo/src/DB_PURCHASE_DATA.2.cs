/*
 * Holds one row of the game_purchase table: a transaction string, a long, one uint, four int
 * fields and two timestamps after the base DB_DATA part. Pack and Unpack carry it in binary, and
 * Append and Parse in brace-delimited text. Each starts with the base part, then transaction_id,
 * aid, xid, coin, bouns, ticket, platform, purchase_time and log_time.
 */
using UnityEngine;
using System.Text;

namespace Jalbevo
{
	[SQL("game_purchase")]
	public class DB_PURCHASE_DATA : DB_DATA
	{
		/// <summary>
		/// This string is the first field after the base part. It starts empty rather than null.
		/// </summary>
		public string transaction_id = string.Empty;
		public long aid;
		public uint xid;
		public int coin;
		public int bouns;
		public int ticket;
		public int platform;
		public System.DateTime purchase_time;
		public System.DateTime log_time;

		public DB_PURCHASE_DATA()
		{
		}

		public DB_PURCHASE_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public DB_PURCHASE_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// transaction_id goes first, so Unpack must read a string before any number.
			packer.Write(this.transaction_id);
			packer.Write(this.aid);
			packer.Write(this.xid);
			packer.Write(this.coin);
			packer.Write(this.bouns);
			packer.Write(this.ticket);
			packer.Write(this.platform);
			packer.Write(this.purchase_time);
			packer.Write(this.log_time);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.transaction_id = unpacker.ReadString();
			this.aid = unpacker.ReadInt64();
			this.xid = unpacker.ReadUInt32();
			this.coin = unpacker.ReadInt32();
			this.bouns = unpacker.ReadInt32();
			this.ticket = unpacker.ReadInt32();
			this.platform = unpacker.ReadInt32();
			// purchase_time and log_time are read as two separate DateTime values, in the same
			// order Pack writes them.
			this.purchase_time = unpacker.ReadDateTime();
			this.log_time = unpacker.ReadDateTime();
		}

		/// <summary>
		/// Static delegates cover every field except transaction_id, which Parse reads with the
		/// Utility.Parse overload that takes no parser.
		/// </summary>
		static Utility.Parser<long> s_parse_aid = new Utility.Parser<long>(long.Parse);
		static Utility.Parser<uint> s_parse_xid = new Utility.Parser<uint>(uint.Parse);
		static Utility.Parser<int> s_parse_coin = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<int> s_parse_bouns = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<int> s_parse_ticket = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<int> s_parse_platform = new Utility.Parser<int>(int.Parse);
		static Utility.Parser<System.DateTime> s_parse_purchase_time = new Utility.Parser<System.DateTime>(System.DateTime.Parse);
		static Utility.Parser<System.DateTime> s_parse_log_time = new Utility.Parser<System.DateTime>(System.DateTime.Parse);
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.transaction_id);			builder.Append(",");
			builder.Append(this.aid);			builder.Append(",");
			builder.Append(this.xid);			builder.Append(",");
			builder.Append(this.coin);			builder.Append(",");
			builder.Append(this.bouns);			builder.Append(",");
			builder.Append(this.ticket);			builder.Append(",");
			builder.Append(this.platform);			builder.Append(",");
			// Both timestamps use DateTime's default text form, which their delegates read back
			// through DateTime.Parse.
			builder.Append(this.purchase_time);			builder.Append(",");
			builder.Append(this.log_time);			builder.Append(",");
			builder.Append("}");
		}
		
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			// Steps over the '{' found by the loop above. If there was none, offset is already
			// past the end and nothing below is read.
			offset++;
			base.Parse(p, ref offset);
			// Each guard stops field reading once the cursor is at '}' or at the end of p. Fields
			// after an early close keep their current values.
			if (offset < p.Length && p[offset] != '}') this.transaction_id = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse(p, s_parse_aid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid = Utility.Parse(p, s_parse_xid, ref offset);
			if (offset < p.Length && p[offset] != '}') this.coin = Utility.Parse(p, s_parse_coin, ref offset);
			if (offset < p.Length && p[offset] != '}') this.bouns = Utility.Parse(p, s_parse_bouns, ref offset);
			if (offset < p.Length && p[offset] != '}') this.ticket = Utility.Parse(p, s_parse_ticket, ref offset);
			if (offset < p.Length && p[offset] != '}') this.platform = Utility.Parse(p, s_parse_platform, ref offset);
			if (offset < p.Length && p[offset] != '}') this.purchase_time = Utility.Parse(p, s_parse_purchase_time, ref offset);
			if (offset < p.Length && p[offset] != '}') this.log_time = Utility.Parse(p, s_parse_log_time, ref offset);
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
