/*
 * Holds one account's ad-reward counters and converts them to and from two forms: a binary stream
 * through Pack and Unpack, and a brace-delimited text record through Append and Parse. Each form
 * writes the base class's data first and then the seven fields in declaration order. Writer and
 * reader must stay in step whenever a field is added or moved.
 */
using System;
using System.Text;

namespace Jalbevo
{
	[SQL("account")]
	public class DB_AD_STORE_DATA : DB_DATA
	{
		public Int64 aid;				//!< Account ID				
		public System.DateTime store_ad_reset;				//!< ストア広告をクリックしてポイントをもらえる周期の次のリセット時刻
		public Int32 freepoint;				//!< 無料で配る予定でストックしているポイント（お知らせ報酬やイベント報酬で配る予定のポイントなど）
		public Int32 totalpoint;				//!< ユーザーが広告経由でゲットしたトータルポイント（無料配布分も含む）
		public Int32 quest_totalpoint;				//!< 広告経由でアイテムに交換した（ユーザーがクエストで手に入れたポイントに手をつけた）トータルポイント ※アイテムというのはガチャチケとか
		public Int32 total_advertise;				//!< ユーザーが閲覧した広告の回数
		public Int32 quest_advertise;				//!< アイテムだったりクエストに使った広告の回数
		public DB_AD_STORE_DATA() : base()
		{
		}
		public DB_AD_STORE_DATA(BinaryUnpacker unpacker) : this()
		{
			this.Unpack(unpacker);
		}
		public DB_AD_STORE_DATA(string p) : this()
		{
			this.Parse(p);
		}
		/// <summary>
		/// The stream carries no field names, so this order must match Unpack exactly or every
		/// later value shifts.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
			packer.Write(this.store_ad_reset);
			packer.Write(this.freepoint);
			packer.Write(this.totalpoint);
			packer.Write(this.quest_totalpoint);
			packer.Write(this.total_advertise);
			packer.Write(this.quest_advertise);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
			this.store_ad_reset = unpacker.ReadDateTime();
			this.freepoint = unpacker.ReadInt32();
			this.totalpoint = unpacker.ReadInt32();
			this.quest_totalpoint = unpacker.ReadInt32();
			this.total_advertise = unpacker.ReadInt32();
			this.quest_advertise = unpacker.ReadInt32();
		}
		/// <summary>
		/// With aid 12, freepoint 0, totalpoint 5, quest_totalpoint 3, total_advertise 7 and
		/// quest_advertise 2, this writes "{", the base text, then "12,&lt;reset
		/// time&gt;,0,5,3,7,2,}", so even the last field is followed by a comma.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.store_ad_reset);
			builder.Append(",");
			builder.Append(this.freepoint);
			builder.Append(",");
			builder.Append(this.totalpoint);
			builder.Append(",");
			builder.Append(this.quest_totalpoint);
			builder.Append(",");
			builder.Append(this.total_advertise);
			builder.Append(",");
			builder.Append(this.quest_advertise);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// A field is read only while the cursor is not on the closing brace, so a record that ends
		/// early leaves its later fields at their default values.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') offset++;
			offset++;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset]!='}')
			{
				this.aid = Utility.Parse<Int64>(p, Int64.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.store_ad_reset = Utility.Parse<System.DateTime>(p, DateTime.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.freepoint = Utility.Parse<Int32>(p, Int32.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.totalpoint = Utility.Parse<Int32>(p, Int32.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.quest_totalpoint = Utility.Parse<Int32>(p, Int32.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.total_advertise = Utility.Parse<Int32>(p, Int32.Parse, ref offset);
			}
			if (offset < p.Length && p[offset]!='}')
			{
				this.quest_advertise = Utility.Parse<Int32>(p, Int32.Parse, ref offset);
			}
			while (offset < p.Length && p[offset] != '}') offset++;
			offset++;
		}
	}
}
