/*
 * Requests the country leaderboard with only the week flag. Unlike the player and friend requests,
 * it sends no account id.
 */
namespace Jalbevo
{
	///<summary> 国別ランク情報 </summary>		
	public class C2M_RankCountry : ProtocolData
	{
		public bool this_week;		///< 現在ならTrue、確定前ならFalse
		
		public C2M_RankCountry(){}
		
		public C2M_RankCountry( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public C2M_RankCountry( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 13711216; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.this_week);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.this_week = unpacker.ReadBoolean();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.this_week);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Append writes the flag and a comma after the base text, as in "False,}", and Parse reads
		/// it back with bool.Parse. A '}' straight after the base data leaves this_week unchanged.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
