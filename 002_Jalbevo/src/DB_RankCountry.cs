/*
 * Holds one row of the country leaderboard: a rank position, a country code and a score, converted
 * in that order in every form.
 */
namespace Jalbevo
{
	///<summary> 国別ランクデータ </summary>		
	public class DB_RankCountry : ProtocolData
	{
		public int rank;		///< ランキング
		public uint country;		///< プレイヤーの国籍
		/// <summary>
		/// Here score is a long, read with ReadInt64, while DB_RANK_DATA keeps score as an int. The
		/// sender must pack the same 64-bit width.
		/// </summary>
		public long score;		///< スコア
		
		public DB_RankCountry(){}
		
		public DB_RankCountry( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public DB_RankCountry( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 12486859; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.rank);
			packer.Write(this.country);
			packer.Write(this.score);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.rank = unpacker.ReadInt32();
			this.country = unpacker.ReadUInt32();
			this.score = unpacker.ReadInt64();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.rank);
			builder.Append(",");
			builder.Append(this.country);
			builder.Append(",");
			builder.Append(this.score);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Example: after the base text, "3,5,1200,}" yields rank 3, country 5 and score 1200. If
		/// '}' follows the rank entry, country and score keep their defaults of 0.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.country = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.score = Utility.Parse<long>( p, long.Parse, ref offset );
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
