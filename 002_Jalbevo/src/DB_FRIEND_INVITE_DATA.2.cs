/*
 * Record tagged with the SQL name game_friend_invite holding uid, send_aid, get_aid and a time.
 * Pack/Unpack move it to and from binary and Append/Parse to and from brace-delimited text, always
 * base content first.
 */
using System;
using System.Text;


namespace Jalbevo
{
	[SQL("game_friend_invite")]
	public class DB_FRIEND_INVITE_DATA : DB_DATA
	{
		public long 	uid;
		public long 	send_aid;
		public long 	get_aid;
		/// <summary>
		/// Starts at DateTime.MinValue and keeps it when Parse meets '}' before reaching this last
		/// field.
		/// </summary>
		public DateTime	time = DateTime.MinValue;

		public	DB_FRIEND_INVITE_DATA()
		{
		}

		public	DB_FRIEND_INVITE_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	DB_FRIEND_INVITE_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(uid);
			packer.Write(send_aid);
			packer.Write(get_aid);
			packer.Write(time);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			uid = unpacker.ReadInt64();
			send_aid = unpacker.ReadInt64();
			get_aid = unpacker.ReadInt64();
			time = unpacker.ReadDateTime();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(uid);
			builder.Append(',');
			builder.Append(send_aid);
			builder.Append(',');
			builder.Append(get_aid);
			builder.Append(',');
			// DateTime appends in the current culture's default format and Parse reads it with
			// DateTime.Parse, so the text round trip depends on both sides using the same culture.
			builder.Append(time);
			builder.Append(',');
			builder.Append('}');
		}
			
		public override void Parse(string p, ref int offset)
		{
			for (; offset < p.Length && p[offset] != '{'; ++offset)
			{
				;
			}
			++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') 
			{
				this.uid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.send_aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.get_aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
