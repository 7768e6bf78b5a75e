/*
 * Record tagged with the SQL name account that links an aid to an account string and to fb_uid and
 * twitter_uid strings. Pack/Unpack give the binary form and Append/Parse the text form, each
 * handling the base DB_DATA content first and then aid, account, fb_uid, twitter_uid in that
 * order.
 */
using System;
using System.Text;


namespace Jalbevo
{
	[SQL("account")]
	public class DB_BIND_DATA : DB_DATA
	{
		public long	aid;
		public string	account = String.Empty;
		/// <summary>
		/// Both of these ids default to String.Empty and stay so when the text record closes before
		/// reaching them.
		/// </summary>
		public string	fb_uid = String.Empty;
		public string	twitter_uid = String.Empty;

		public	DB_BIND_DATA()
		{
		}

		public	DB_BIND_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	DB_BIND_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(account);
			packer.Write(fb_uid);
			packer.Write(twitter_uid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			account = unpacker.ReadString();
			fb_uid = unpacker.ReadString();
			twitter_uid = unpacker.ReadString();
		}

		/// <summary>
		/// For aid 42, account 'a', fb_uid 'f' and an empty twitter_uid this appends, after the
		/// base text, '42,a,f,,}'; the empty field still gets its comma.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(aid);
			builder.Append(',');
			builder.Append(account);
			builder.Append(',');
			builder.Append(fb_uid);
			builder.Append(',');
			builder.Append(twitter_uid);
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
				this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.account = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.fb_uid = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.twitter_uid = Utility.Parse(p, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
