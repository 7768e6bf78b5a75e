/*
 * Requests the friends-only leaderboard, sending the week flag, the caller's account id, a
 * friend-list token and a Facebook user id in that order. The flag comes first here, whereas
 * C2M_RankPlayer sends aid before this_week, so one layout must not be copied onto the other.
 */
namespace Jalbevo
{
	///<summary> ランク情報(友達限定) </summary>		
	public class C2M_RankFriend : ProtocolData
	{
		public bool this_week;		///< 現在ならTrue、確定前ならFalse
		public long aid;		///< 自分のアカウント
		/// <summary>
		/// Both strings start empty rather than null. Parse assigns them through the Utility.Parse
		/// overload that takes no converter, so the text is kept as a string.
		/// </summary>
		public string token = string.Empty;		///< 友達のリストのトークン
		public string fb_uid = string.Empty;		///< Facebook用ユーザーID
		
		public C2M_RankFriend(){}
		
		public C2M_RankFriend( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public C2M_RankFriend( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 11808401; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.this_week);
			packer.Write(this.aid);
			packer.Write(this.token);
			packer.Write(this.fb_uid);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.this_week = unpacker.ReadBoolean();
			this.aid = unpacker.ReadInt64();
			this.token = unpacker.ReadString();
			this.fb_uid = unpacker.ReadString();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.this_week);
			builder.Append(",");
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.token);
			builder.Append(",");
			builder.Append(this.fb_uid);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// The order must match Append's: this_week, aid, token, fb_uid. A text that reaches '}'
		/// after aid leaves token and fb_uid empty on a fresh object.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.this_week = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.token = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.fb_uid = Utility.Parse( p, ref offset );
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
