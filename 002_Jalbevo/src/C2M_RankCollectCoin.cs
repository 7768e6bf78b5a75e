/*
 * Requests the coin-collection leaderboard with only the caller's account id. Its fields and their
 * order match C2M_RankIrairabou exactly, so the Header value is what tells the two apart.
 */
namespace Jalbevo
{
	///<summary> コイン収集ランク情報 </summary>		
	public class C2M_RankCollectCoin : ProtocolData
	{
		public long aid;		///< 自分のアカウント
		
		public C2M_RankCollectCoin(){}
		
		public C2M_RankCollectCoin( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public C2M_RankCollectCoin( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 6981854; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.aid);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.aid = unpacker.ReadInt64();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// If '}' comes right after the base data, aid is not parsed and keeps its current value,
		/// which is 0 on a freshly constructed object.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.aid = Utility.Parse<long>( p, long.Parse, ref offset );
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
