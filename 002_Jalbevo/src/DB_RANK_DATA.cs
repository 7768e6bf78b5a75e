/*
 * Holds one player's ranking record: account, names, rank and score history, minigame bests,
 * country, character, last login and two per-minigame ranks. It converts the fields in one fixed
 * sequence in all four directions. The two SkipSQL fields still travel in both the binary and the
 * text forms.
 */
using System;

namespace Jalbevo
{
	///<summary> ランクデータ </summary>		
	[SQL("account")]
	public class DB_RANK_DATA : DB_DATA
	{
		public long aid;		///< アカウント
		/// <summary>
		/// Both strings start empty rather than null, and they stay empty when a text form ends
		/// before them.
		/// </summary>
		public string fb_uid = string.Empty;		///< Facebook用ID
		public string name = string.Empty;		///< ユーザー名
		public int max_rank;		///< 最高ランク
		public int this_rank;		///< 今週のランク
		public int last_rank;		///< 先週のランク
		public int score;		///< 獲得したスコアの累計
		public int this_score;		///< 今週の現在獲得点
		public int last_score;		///< 先週1週間の獲得点
		public int best_irairabou;		///< いらいらぼーの最高発見数
		public int best_collect_coin;		///< コイン収集数の最高記録
		public uint country;		///< 国籍
		public uint play_character;		///< プレイキャラクター
		public DateTime login_time;		///< 最終ログイン日時
		/// <summary>
		/// irairabou_rank and collect_coin_rank carry SkipSQL, yet Pack, Unpack, Append and Parse
		/// still include them as the last two entries.
		/// </summary>
		[SkipSQL]
		public int irairabou_rank;			///< いらいらぼーランク
		[SkipSQL]
		public int collect_coin_rank;		///< コイン収集ランク

		public DB_RANK_DATA(){}
		
		public DB_RANK_DATA( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}
		
		public DB_RANK_DATA( string p )
		{
			Parse( p );
		}
		
		/// <summary>
		/// Computed on every access from the cumulative score through _ACHIEVE_.FindCurrent with
		/// Type.Score. Nothing is cached, so a change to score shows up on the next read.
		/// </summary>
		public _ACHIEVE_ ClassData{ get{ return _ACHIEVE_.FindCurrent(_ACHIEVE_.Type.Score, score ); } }

		/// <summary>
		/// Writes the sixteen fields in declaration order after the base data. Unpack reads purely
		/// by position, so a new field must go in at the same place in all four methods.
		/// </summary>
		public override void Pack( BinaryPacker packer )
		{
			base.Pack( packer );
			packer.Write(this.aid);
			packer.Write(this.fb_uid);
			packer.Write(this.name);
			packer.Write(this.max_rank);
			packer.Write(this.this_rank);
			packer.Write(this.last_rank);
			packer.Write(this.score);
			packer.Write(this.this_score);
			packer.Write(this.last_score);
			packer.Write(this.best_irairabou);
			packer.Write(this.best_collect_coin);
			packer.Write(this.country);
			packer.Write(this.play_character);
			packer.Write(this.login_time);
			packer.Write(this.irairabou_rank);
			packer.Write(this.collect_coin_rank);
		}

		/// <summary>
		/// Reads fields back in exactly Pack's order, and any mismatch shifts every later field.
		/// For example, if a sender skipped fb_uid, its name would be read into fb_uid.
		/// </summary>
		public override void Unpack( BinaryUnpacker unpacker )
		{
			base.Unpack( unpacker );
			this.aid = unpacker.ReadInt64();
			this.fb_uid = unpacker.ReadString();
			this.name = unpacker.ReadString();
			this.max_rank = unpacker.ReadInt32();
			this.this_rank = unpacker.ReadInt32();
			this.last_rank = unpacker.ReadInt32();
			this.score = unpacker.ReadInt32();
			this.this_score = unpacker.ReadInt32();
			this.last_score = unpacker.ReadInt32();
			this.best_irairabou = unpacker.ReadInt32();
			this.best_collect_coin = unpacker.ReadInt32();
			this.country = unpacker.ReadUInt32();
			this.play_character = unpacker.ReadUInt32();
			this.login_time = unpacker.ReadDateTime();
			this.irairabou_rank = unpacker.ReadInt32();
			this.collect_coin_rank = unpacker.ReadInt32();
		}

		/// <summary>
		/// Every value is followed by a comma, the last one included. With aid 7, an empty fb_uid
		/// and name Bob, the text after the base output begins "7,,Bob," and ends ",}".
		/// </summary>
		public override void Append( System.Text.StringBuilder builder )
		{
			builder.Append("{");
			base.Append( builder );
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.fb_uid);
			builder.Append(",");
			builder.Append(this.name);
			builder.Append(",");
			builder.Append(this.max_rank);
			builder.Append(",");
			builder.Append(this.this_rank);
			builder.Append(",");
			builder.Append(this.last_rank);
			builder.Append(",");
			builder.Append(this.score);
			builder.Append(",");
			builder.Append(this.this_score);
			builder.Append(",");
			builder.Append(this.last_score);
			builder.Append(",");
			builder.Append(this.best_irairabou);
			builder.Append(",");
			builder.Append(this.best_collect_coin);
			builder.Append(",");
			builder.Append(this.country);
			builder.Append(",");
			builder.Append(this.play_character);
			builder.Append(",");
			builder.Append(this.login_time);
			builder.Append(",");
			builder.Append(this.irairabou_rank);
			builder.Append(",");
			builder.Append(this.collect_coin_rank);
			builder.Append(",");
			builder.Append("}");
		}
		
		/// <summary>
		/// Scans to the first '{', steps past it and lets the base consume its part. It then fills
		/// fields in Append's order only while the current character is not '}', so an early '}'
		/// leaves the remaining fields unchanged. The final scan leaves offset after the closing
		/// '}', ready for whatever follows.
		/// </summary>
		public override void Parse( string p, ref int offset )
		{
			while( offset < p.Length && p[offset] != '{' ) ++offset;
			++offset;
			base.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.aid = Utility.Parse<long>( p, long.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.fb_uid = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.name = Utility.Parse( p, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.max_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.this_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.last_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.score = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.this_score = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.last_score = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.best_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.best_collect_coin = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.country = Utility.Parse<uint>( p, uint.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.play_character = Utility.Parse<uint>( p, uint.Parse, ref offset );
			// login_time is read with DateTime.Parse from the text that Append wrote using
			// DateTime's default string form.
			if( offset < p.Length && p[ offset] != '}' ) this.login_time = Utility.Parse<System.DateTime>( p, System.DateTime.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.irairabou_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[ offset] != '}' ) this.collect_coin_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			while( offset < p.Length && p[ offset] != '}' ) ++offset;
			++offset;
		}
	}
}
