/*
 * Record tagged with the SQL name game_friend holding uid, aid, tar_aid and a send_gift flag.
 * Pack/Unpack convert it to and from binary and Append/Parse to and from text, in that same field
 * order after the base data.
 */
using System.Text;


namespace Jalbevo
{
	[SQL("game_friend")]
	public class DB_FRIEND_DATA : DB_DATA
	{
		public long 	uid;
		public long 	aid;
		public long 	tar_aid;
		public bool 	send_gift;

		public	DB_FRIEND_DATA()
		{
		}

		public	DB_FRIEND_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	DB_FRIEND_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(uid);
			packer.Write(aid);
			packer.Write(tar_aid);
			// Written with the bool overload and read back with ReadBoolean; the two must stay
			// paired.
			packer.Write(send_gift);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			uid = unpacker.ReadInt64();
			aid = unpacker.ReadInt64();
			tar_aid = unpacker.ReadInt64();
			send_gift = unpacker.ReadBoolean();
		}

		/// <summary>
		/// bool appends as 'True' or 'False', which bool.Parse accepts back; uid 5, aid 7, tar_aid
		/// 9 and send_gift true give '5,7,9,True,}' after the base text.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(uid);
			builder.Append(',');
			builder.Append(aid);
			builder.Append(',');
			builder.Append(tar_aid);
			builder.Append(',');
			builder.Append(send_gift);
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
				this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.tar_aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.send_gift = Utility.Parse<bool>(p, bool.Parse, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
