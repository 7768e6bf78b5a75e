/*
 * Record tagged with the SQL name account carrying one friend's profile: aid and fb_uid, name,
 * country, score, three rank values, play_character, login_time, bypass, and fb_name. Pack/Unpack
 * and Append/Parse handle all twelve fields in the same order after the base DB_DATA content.
 * fb_name is included in all of them, so its SkipSQL mark removes it from neither the binary nor
 * the text form. ClassData derives a value from score on each read instead of storing one.
 */
using System;
using System.Text;


namespace Jalbevo
{
	[SQL("account")]
	public class DB_FRIEND_INFO_DATA : DB_DATA
	{
		public long 	aid;
		public string	fb_uid = String.Empty;
		public string	name = String.Empty;
		public uint 	country;
		public int 	score;
		public int 	max_rank;
		public int 	this_rank;
		public int 	last_rank;
		public uint 	play_character;
		public DateTime	login_time = DateTime.MinValue;
		public uint 	bypass;
		/// <summary>
		/// The only field with the SkipSQL attribute, yet it still sits last in Pack, Unpack,
		/// Append and Parse.
		/// </summary>
		[SkipSQL]
		public string	fb_name = String.Empty;

		public	DB_FRIEND_INFO_DATA()
		{
		}

		public	DB_FRIEND_INFO_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	DB_FRIEND_INFO_DATA(string p)
		{
			Parse(p);
		}

		/// <summary>
		/// Not stored and not serialized: each get calls _ACHIEVE_.FindCurrent with the Score type
		/// and the current score. The result therefore follows any change to score at once, and
		/// after Unpack or Parse it reflects the score just read.
		/// </summary>
		public _ACHIEVE_ ClassData
		{
			get
			{
				return _ACHIEVE_.FindCurrent(_ACHIEVE_.Type.Score, score);
			}
		}

		/// <summary>
		/// Field order here fixes the binary layout, and Unpack reads the same twelve fields with
		/// matching Read calls, e.g. country with ReadUInt32 and score with ReadInt32. Changing a
		/// type on one side only shifts every later field.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(fb_uid);
			packer.Write(name);
			packer.Write(country);
			packer.Write(score);
			packer.Write(max_rank);
			packer.Write(this_rank);
			packer.Write(last_rank);
			packer.Write(play_character);
			packer.Write(login_time);
			packer.Write(bypass);
			packer.Write(fb_name);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			fb_uid = unpacker.ReadString();
			name = unpacker.ReadString();
			country = unpacker.ReadUInt32();
			score = unpacker.ReadInt32();
			max_rank = unpacker.ReadInt32();
			this_rank = unpacker.ReadInt32();
			last_rank = unpacker.ReadInt32();
			play_character = unpacker.ReadUInt32();
			login_time = unpacker.ReadDateTime();
			bypass = unpacker.ReadUInt32();
			fb_name = unpacker.ReadString();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(aid);
			builder.Append(',');
			builder.Append(fb_uid);
			builder.Append(',');
			builder.Append(name);
			builder.Append(',');
			builder.Append(country);
			builder.Append(',');
			builder.Append(score);
			builder.Append(',');
			builder.Append(max_rank);
			builder.Append(',');
			builder.Append(this_rank);
			builder.Append(',');
			builder.Append(last_rank);
			builder.Append(',');
			builder.Append(play_character);
			builder.Append(',');
			builder.Append(login_time);
			builder.Append(',');
			builder.Append(bypass);
			builder.Append(',');
			builder.Append(fb_name);
			builder.Append(',');
			builder.Append('}');
		}
			
		/// <summary>
		/// Twelve guarded reads run in Append's order. A record cut short after score, for
		/// instance, leaves the three ranks, play_character, login_time, bypass and fb_name at
		/// their current values.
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
			if (offset < p.Length && p[offset] != '}') 
			{
				this.name = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.country = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.score = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.max_rank = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.this_rank = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.last_rank = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.play_character = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.login_time = Utility.Parse<DateTime>(p, DateTime.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.bypass = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.fb_name = Utility.Parse(p, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
