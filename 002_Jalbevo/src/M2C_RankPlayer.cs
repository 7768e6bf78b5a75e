/*
 * Reply to C2M_RankPlayer, carrying a list of DB_RANK_DATA, the week flag, an expiry time and the
 * caller's own rank. The scalars come first and the array last, both on the wire and in text,
 * although ranks is declared first.
 */
using System;

namespace Jalbevo
{
	///<summary> ランク情報返信 </summary>		
	public class M2C_RankPlayer : ProtocolData
	{
		/// <summary>
		/// Starts as an empty array rather than null, and keeps that value if the text form ends
		/// before the ranks entry.
		/// </summary>
		public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];		///<ランクデータ
		public bool this_week;		///< 現在ならTrue、確定前ならFalse
		public DateTime expire;		///< 確定前のランクリストの有効期限
		public int rank;		///< 自分のランク
		
		public M2C_RankPlayer(){}
		
		public M2C_RankPlayer( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public M2C_RankPlayer( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 2465589; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.this_week);
			packer.Write(this.expire);
			packer.Write(this.rank);
			// The array goes last, and Unpack reads it with ReadProtocolArray only after rank.
			// Moving it in one method alone would misalign the scalars.
			packer.Write<DB_RANK_DATA>(this.ranks);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.this_week = unpacker.ReadBoolean();
			this.expire = unpacker.ReadDateTime();
			this.rank = unpacker.ReadInt32();
			this.ranks = unpacker.ReadProtocolArray<DB_RANK_DATA>();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.this_week);
			builder.Append(",");
			builder.Append(this.expire);
			builder.Append(",");
			builder.Append(this.rank);
			builder.Append(",");
			Utility.AppendProtocols<DB_RANK_DATA>(builder, this.ranks);
			builder.Append(",");
			builder.Append("}");
		}
		
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.expire = Utility.Parse<System.DateTime>( p, System.DateTime.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.rank = Utility.Parse<int>( p, int.Parse, ref offset );
			// ParseProtocols yields a collection that ToArray turns into the stored array. This
			// runs only when the text has not already reached '}'.
			if( offset < p.Length && p[ offset] != '}' ) this.ranks = Utility.ParseProtocols<DB_RANK_DATA>( p, ref offset).ToArray();
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
