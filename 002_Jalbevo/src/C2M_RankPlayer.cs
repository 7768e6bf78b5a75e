/*
 * Requests the player leaderboard with the caller's account id and the week flag, converted as aid
 * then this_week in both the binary and the text forms.
 */
namespace Jalbevo
{
	///<summary> ランク情報 </summary>		
	public class C2M_RankPlayer : ProtocolData
	{
		public long aid;		///< 自分のアカウント
		public bool this_week;		///< 現在ならTrue、確定前ならFalse
		
		public C2M_RankPlayer(){}
		
		public C2M_RankPlayer( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public C2M_RankPlayer( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 11609697; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.aid);
			packer.Write(this.this_week);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.aid = unpacker.ReadInt64();
			this.this_week = unpacker.ReadBoolean();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.this_week);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Example: after the base text, "42,True,}" sets aid to 42 and this_week to true, because
		/// bool.Parse accepts the "True" that Append writes. If a '}' comes first, both fields keep
		/// their current values.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
