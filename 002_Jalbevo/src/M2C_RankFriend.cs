/*
 * Reply to C2M_RankFriend, carrying the week flag, an expiry and a list of DB_RANK_DATA. Apart
 * from the element type it has the same layout as M2C_RankCountry, and unlike M2C_RankPlayer it
 * has no own-rank field.
 */
using System;

namespace Jalbevo
{
	///<summary> ランク情報返信(友達限定) </summary>		
	public class M2C_RankFriend : ProtocolData
	{
		/// <summary>
		/// Stays an empty array when the text form ends before the list.
		/// </summary>
		public DB_RANK_DATA[] ranks = new DB_RANK_DATA[0];		///<ランクデータ
		public bool this_week;		///< 現在ならTrue、確定前ならFalse
		public DateTime expire;		///< 確定前のランクリストの有効期限
		
		public M2C_RankFriend(){}
		
		public M2C_RankFriend( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public M2C_RankFriend( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 16609277; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.this_week);
			packer.Write(this.expire);
			packer.Write<DB_RANK_DATA>(this.ranks);
		}

		/// <summary>
		/// Reads the flag, the expiry and then the array, exactly in Pack's order. Each
		/// DB_RANK_DATA element brings its own sixteen fields after its base data.
		/// </summary>
		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.this_week = unpacker.ReadBoolean();
			this.expire = unpacker.ReadDateTime();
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
			if( offset < p.Length && p[ offset] != '}' ) this.ranks = Utility.ParseProtocols<DB_RANK_DATA>( p, ref offset).ToArray();
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
