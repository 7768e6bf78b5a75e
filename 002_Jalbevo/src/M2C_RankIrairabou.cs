/*
 * Reply to the irairabou leaderboard request, carrying an expiry, the caller's own position and a
 * list of DB_RANK_DATA in that order in all forms. There is no week flag, so the layout starts
 * with expire rather than the boolean the other replies lead with.
 */
using System;

namespace Jalbevo
{
	///<summary> いらいらぼーランク返信情報 </summary>		
	public class M2C_RankIrairabou : ProtocolData
	{
		/// <summary>
		/// Empty by default. It is declared first but packed and appended last.
		/// </summary>
		public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];		///< ランキングデータ
		public DateTime expire;		///< 確定前のランクリストの有効期限
		public int rank;		///< 自分の順位
		
		public M2C_RankIrairabou(){}
		
		public M2C_RankIrairabou( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public M2C_RankIrairabou( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 10374493; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.expire);
			packer.Write(this.rank);
			packer.Write<DB_RANK_DATA>(this.ranks);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.expire = unpacker.ReadDateTime();
			this.rank = unpacker.ReadInt32();
			this.ranks = unpacker.ReadProtocolArray<DB_RANK_DATA>();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.expire);
			builder.Append(",");
			builder.Append(this.rank);
			builder.Append(",");
			Utility.AppendProtocols<DB_RANK_DATA>(builder, this.ranks);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Reads expire, then rank, then the list, each only if '}' has not been reached. The final
		/// scan and increment leave offset just past this message's closing brace.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.expire = Utility.Parse<System.DateTime>( p, System.DateTime.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.ranks = Utility.ParseProtocols<DB_RANK_DATA>( p, ref offset).ToArray();
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
