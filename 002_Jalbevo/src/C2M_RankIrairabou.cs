/*
 * Requests the irairabou leaderboard with only the caller's account id and no week flag. It has
 * the same layout as C2M_RankCollectCoin and differs from it only in its Header value.
 */
namespace Jalbevo
{
	///<summary> いらいらぼーランク情報 </summary>		
	public class C2M_RankIrairabou : ProtocolData
	{
		public long aid;		///< 自分のアカウント
		
		public C2M_RankIrairabou(){}
		
		public C2M_RankIrairabou( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public C2M_RankIrairabou( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 7523098; } }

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
		/// The text form is "{", the base output, the aid and a comma, then "}". For aid 42 the
		/// tail reads "42,}".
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
