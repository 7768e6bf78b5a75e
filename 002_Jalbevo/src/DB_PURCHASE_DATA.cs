/*
 * Holds one record made of a transaction string, ids, several integer amounts and two timestamps.
 * It converts the record to and from a binary stream and a brace-delimited text. Pack and Unpack,
 * and Append and Parse, each give the base class its turn first and then handle these nine fields
 * in one fixed order. Adding a field therefore means changing all four methods at the same place
 * in that order.
 */
using System;
using Jalbevo;

namespace Jalbevo 
{
    [SQL("game_purchase")]
	public class DB_PURCHASE_DATA : DB_DATA
	{
		/// <summary>
		/// Begins as an empty string rather than null so a new record has a value to write. Unlike
		/// the other records here, this one leads with a string, not a long.
		/// </summary>
		public string transaction_id = string.Empty;
		public long aid;
		public uint xid;
		public int coin;
		public int bouns;
		public int ticket;
		public int platform;
		public DateTime purchase_time;
		public DateTime log_time;
		
		public DB_PURCHASE_DATA()
		{
		}
		
		public DB_PURCHASE_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		
		public DB_PURCHASE_DATA(string p)
		{
			this.Parse(p);
		}
		
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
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
		
		/// <summary>
		/// Reads in Pack's order: the string, a long, a 4-byte unsigned xid, four 4-byte ints, then
		/// two DateTimes. A mismatch shifts every later field.
		/// </summary>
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
			this.purchase_time = unpacker.ReadDateTime();
			this.log_time = unpacker.ReadDateTime();
		}
		
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.transaction_id);
			builder.Append(",");
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.xid);
			builder.Append(",");
			builder.Append(this.coin);
			builder.Append(",");
			builder.Append(this.bouns);
			builder.Append(",");
			builder.Append(this.ticket);
			builder.Append(",");
			builder.Append(this.platform);
			builder.Append(",");
			builder.Append(this.purchase_time);
			builder.Append(",");
			builder.Append(this.log_time);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Once the cursor reaches '}', the remaining fields keep their current values. So a
		/// shorter text holding only transaction_id and aid leaves xid through log_time unchanged.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.transaction_id = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.coin = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.bouns = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.ticket = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.platform = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.purchase_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.log_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
