/*
 * Record tagged with the SQL name game_fb_friend pairing an aid with an fb_uid string, serialized
 * to binary through Pack/Unpack and to brace-delimited text through Append/Parse, base data first.
 */
using System;
using System.Text;


namespace Jalbevo
{
	[SQL("game_fb_friend")]
	public class DB_FB_FRIEND_DATA : DB_DATA
	{
		public long	aid;
		public string	fb_uid = String.Empty;

		public	DB_FB_FRIEND_DATA()
		{
		}

		public	DB_FB_FRIEND_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	DB_FB_FRIEND_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(fb_uid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			fb_uid = unpacker.ReadString();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(aid);
			builder.Append(',');
			builder.Append(fb_uid);
			builder.Append(',');
			builder.Append('}');
		}
			
		/// <summary>
		/// If '}' follows the base part directly, aid stays 0 and fb_uid stays String.Empty, and
		/// offset still ends just past that brace.
		/// </summary>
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
				this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.fb_uid = Utility.Parse(p, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
