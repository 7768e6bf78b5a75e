/*
 * Reply to C2M_RankCountry, carrying the week flag, an expiry and a list of DB_RankCountry rows in
 * that order in every form. It has no own-rank field, so its layout differs from M2C_RankPlayer
 * after expire.
 */
using System;

namespace Jalbevo
{
	///<summary> ランク情報返信 </summary>		
	public class M2C_RankCountry : ProtocolData
	{
		/// <summary>
		/// Empty by default, so a reply built or parsed without rows still has ranks with a Length
		/// of 0.
		/// </summary>
		public DB_RankCountry[] ranks = new DB_RankCountry[0];		///<ランクデータ
		public bool this_week;		///< 現在ならTrue、確定前ならFalse
		public DateTime expire;		///< 確定前のランクリストの有効期限
		
		public M2C_RankCountry(){}
		
		public M2C_RankCountry( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public M2C_RankCountry( string p )
		{
			Parse( p );
		}
		
		public override uint Header { get{ return 816514; } }

		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.this_week);
			packer.Write(this.expire);
			packer.Write<DB_RankCountry>(this.ranks);
		}

		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.this_week = unpacker.ReadBoolean();
			this.expire = unpacker.ReadDateTime();
			this.ranks = unpacker.ReadProtocolArray<DB_RankCountry>();
		}

		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.this_week);
			builder.Append(",");
			builder.Append(this.expire);
			builder.Append(",");
			// AppendProtocols writes the rows between the expire entry and the trailing comma, and
			// Parse expects the list at that same position.
			Utility.AppendProtocols<DB_RankCountry>(builder, this.ranks);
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
			if( offset < p.Length && p[ offset] != '}' ) this.ranks = Utility.ParseProtocols<DB_RankCountry>( p, ref offset).ToArray();
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
