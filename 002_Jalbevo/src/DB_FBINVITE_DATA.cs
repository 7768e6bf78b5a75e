/*
 * Holds a record of two longs, a string and a DateTime and converts it to and from a binary stream
 * and a brace-delimited text. The base class goes first in both directions, and the fields follow
 * one shared order.
 */
using System;
using Jalbevo;

namespace Jalbevo 
{
    [SQL("game_fbinvite")]
	public class DB_FBINVITE_DATA : DB_DATA
	{
		public long uid;
		public long aid;
		/// <summary>
		/// Starts as an empty string rather than null, so a record built with the parameterless
		/// constructor still has a value here for Pack and Append to write.
		/// </summary>
		public string fb_uid = string.Empty;
		public DateTime time;
		
		public DB_FBINVITE_DATA()
		{
		}
		
		public DB_FBINVITE_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}
		
		public DB_FBINVITE_DATA(string p)
		{
			this.Parse(p);
		}
		
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.uid);
			packer.Write(this.aid);
			packer.Write(this.fb_uid);
			packer.Write(this.time);
		}
		
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.uid = unpacker.ReadInt64();
			this.aid = unpacker.ReadInt64();
			this.fb_uid = unpacker.ReadString();
			this.time = unpacker.ReadDateTime();
		}
		
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.uid);
			builder.Append(",");
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.fb_uid);
			builder.Append(",");
			builder.Append(this.time);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Text that stops before time leaves time at its current value, which is DateTime's
		/// default on a new record. After the fields, offset is moved just past '}'.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.uid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.fb_uid = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') this.time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
