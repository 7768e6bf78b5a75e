/*
 * Holds one account row as public fields and converts it to and from two forms: a binary stream
 * through Pack and Unpack, and a brace-delimited, comma-separated text through Append and Parse.
 * Each of the four methods handles the base class's fields first and then this class's fields in
 * one fixed sequence, so the four sequences must stay in step with each other. That sequence
 * follows the field declarations, except that last_battle_players sits between advertise and
 * share_screen_shot. The binary and text constructors just run Unpack or Parse on a new object.
 * The text reader accepts records that stop early and skips any remaining text up to the record's
 * closing brace.
 */
using System;
using System.Text;
using Jalbevo;
using SelsabexUtils;

namespace Jalbevo {
    /// <summary>
    /// The two fields marked SkipSQL are still written and read by Pack, Unpack, Append and Parse
    /// like every other field, so the attribute has no effect on the binary or text forms.
    /// </summary>
    [SQL( "account" )]
	public class DB_ACCOUNT_DATA:DB_DATA {
		/// <summary>
		/// This 64-bit value comes first after the base fields in every form, and Unpack reads it
		/// with ReadInt64, so changing its type means changing that read and the long.Parse call in
		/// Parse as well.
		/// </summary>
		public long aid;

		/// <summary>
		/// Strings start as string.Empty rather than null, so a freshly built record already holds
		/// a value for each string field before Pack, Append or Parse touch it.
		/// </summary>
		public string account = string.Empty;

		public string fb_uid = string.Empty;

		public string twitter_uid = string.Empty;

		public string name = string.Empty;

		/// <summary>
		/// Stored as a long and carried as one number in every form; nothing in this class reads or
		/// sets individual bits of it.
		/// </summary>
		public long flag;

		public string tutorial = string.Empty;

		/// <summary>
		/// Append writes this as True or False, which bool.Parse accepts when Parse reads it back.
		/// </summary>
		public bool skip_tutorial;

		public int ticket;

		/// <summary>
		/// DateTime fields hold DateTime.MinValue until Unpack, Parse or another caller assigns
		/// them, and Parse leaves that value in place when the text ends before the field.
		/// </summary>
		public DateTime ticket_reset;

		public int point;

        public int freepoint;

		public int totalpoint;

		public int quest_totalpoint;

        public int total_purchase_point;

        public int quest_purchase_point;

		public int costpoint;

		public int quest_costpoint;

		public int max_rank;

		public int this_rank;

		public int last_rank;

		public int score;
		public int quest_score;

		public int this_score;

		public int last_score;

		public DateTime login_time;

		public int friend_gift_send;

		public int friend_gift_get;

		public DateTime friend_gift_reset;

		public int fb_invite_num;

		public DateTime fb_invite_reset;

		public DateTime character_ad_reset;

		public DateTime store_ad_reset;

		/// <summary>
		/// country, play_character and play_boss are unsigned and are read back with ReadUInt32 and
		/// uint.Parse, so a negative number such as -1 in the text is rejected by uint.Parse.
		/// </summary>
		public uint country;

        public uint play_character;

        public uint play_boss;

        public DateTime advertise;

		public DateTime share_screen_shot;

		public int quest_active;

		public DateTime quest_reset;

		/// <summary>
		/// Although marked SkipSQL, this field and lastBattleScore sit between quest_reset and
		/// total_as_player in all four serialized sequences, so removing either one shifts the
		/// position of every field after it.
		/// </summary>
		[SkipSQL]
		public int lastBattleCoin;

		[SkipSQL]
		public int lastBattleScore;

        /// <summary>
        /// The total_ group runs from here to best_collect_coin. The quest_ group that follows
        /// mirrors it in the same relative order, except that it has no counterpart for
        /// best_irairabou or best_collect_coin.
        /// </summary>
        public int total_as_player;

        public int total_as_boss;

        public int total_win_battle;

        public int total_finish_battle;

        public int total_advertise;

        public int total_take_fire;

        public int total_take_water;

        public int total_take_leaf;

        public int total_reviving;

        public int total_revived;

        public int total_kill_monster;

        public int total_kill_boss;

        public int total_stoning;

        public int total_stoned;

        public int total_fb_invite;

        public int total_screen_shot;

        public int total_vs_battle;

        public int total_irairabou;

        public int best_irairabou;

        public int total_irairabou_perfect;

        public int best_collect_coin;

        public int quest_as_player;

        public int quest_as_boss;

        public int quest_win_battle;

        public int quest_finish_battle;

        public int quest_advertise;

        public int quest_take_fire;

        public int quest_take_water;

        public int quest_take_leaf;

        public int quest_reviving;

        public int quest_revived;

        public int quest_kill_monster;

        public int quest_kill_boss;

        public int quest_stoning;

        public int quest_stoned;

        public int quest_fb_invite;

        public int quest_screen_shot;

        public int quest_vs_battle;

        public int quest_irairabou;

        public int quest_irairabou_perfect;

        /// <summary>
        /// Starts as an empty array rather than null. Although it is declared last, all four
        /// methods place it between advertise and share_screen_shot: Pack uses the string-array
        /// overload, Unpack uses ReadStringArray, Append uses Utility.AppendArray and Parse uses
        /// Utility.ParseArray.
        /// </summary>
        public string[] last_battle_players = new string[0];

		/// <summary>
		/// Leaves every field at its initializer or type default, for callers that fill the fields
		/// directly.
		/// </summary>
		public DB_ACCOUNT_DATA() {
		}

		/// <summary>
		/// Fills the record straight from a binary stream; the unpacker must be positioned at the
		/// start of this record's base fields, because Unpack reads them before aid.
		/// </summary>
		public DB_ACCOUNT_DATA( BinaryUnpacker unpacker ) : base() {
			Unpack( unpacker );
		}

		/// <summary>
		/// Fills the record from text, so any field the text stops short of keeps its declared
		/// default.
		/// </summary>
		public DB_ACCOUNT_DATA( string p ) : base() {
			Parse( p );
		}

		/// <summary>
		/// Writes the base fields, then each field using the packer overload for its type. The
		/// stream carries no field names, so Unpack must read the same types in the same sequence.
		/// Inserting a field here without the matching read in Unpack shifts every later value.
		/// </summary>
		public override void Pack( BinaryPacker packer ) {
			base.Pack( packer );
			packer.Write( aid );
			packer.Write( account );
			packer.Write( fb_uid );
			packer.Write( twitter_uid );
			packer.Write( name );
			packer.Write( flag );
			packer.Write( tutorial );
			packer.Write( skip_tutorial );
			packer.Write( ticket );
			packer.Write( ticket_reset );
            packer.Write( point );
            packer.Write(freepoint);
            packer.Write( totalpoint );
			packer.Write( quest_totalpoint );
            packer.Write( total_purchase_point );
            packer.Write(quest_purchase_point);
            packer.Write( costpoint );
			packer.Write( quest_costpoint );
			packer.Write( max_rank );
			packer.Write( this_rank );
			packer.Write( last_rank );
			packer.Write( score );
            packer.Write( quest_score );
			packer.Write( this_score );
			packer.Write( last_score );
			packer.Write( login_time );
			packer.Write( friend_gift_send );
			packer.Write( friend_gift_get );
			packer.Write( friend_gift_reset );
			packer.Write( fb_invite_num );
			packer.Write( fb_invite_reset );
			packer.Write( character_ad_reset );
			packer.Write( store_ad_reset );
			packer.Write( country );
            packer.Write( play_character );
            packer.Write(play_boss);
            packer.Write( advertise );
            // Written here, out of declaration order, between advertise and share_screen_shot;
            // Unpack, Append and Parse use the same slot.
            packer.Write(last_battle_players);
			packer.Write( share_screen_shot );
			packer.Write( quest_active );
			packer.Write( quest_reset );
			// The SkipSQL fields are part of the binary form, so they must be read back at this
			// point in Unpack.
			packer.Write( lastBattleCoin );
			packer.Write( lastBattleScore );
            packer.Write( total_as_player );
            packer.Write(total_as_boss);
            packer.Write( total_win_battle );
            packer.Write(total_finish_battle);
            packer.Write( total_advertise );
            packer.Write(total_take_fire);
            packer.Write(total_take_water);
            packer.Write(total_take_leaf);
            packer.Write( total_reviving );
            packer.Write(total_revived);
            packer.Write(total_kill_monster);
            packer.Write(total_kill_boss);
            packer.Write(total_stoning);
            packer.Write( total_stoned );
            packer.Write(total_fb_invite);
            packer.Write(total_screen_shot);
            packer.Write(total_vs_battle);
            packer.Write(total_irairabou);
            packer.Write( best_irairabou );
            packer.Write(total_irairabou_perfect);
            packer.Write(best_collect_coin);
            packer.Write( quest_as_player );
            packer.Write( quest_as_boss );
            packer.Write(quest_win_battle);
            packer.Write(quest_finish_battle);
            packer.Write( quest_advertise );
            packer.Write(quest_take_fire);
            packer.Write(quest_take_water);
            packer.Write(quest_take_leaf);
            packer.Write( quest_reviving );
            packer.Write(quest_revived);
            packer.Write(quest_kill_monster);
            packer.Write(quest_kill_boss);
            packer.Write(quest_stoning);
            packer.Write( quest_stoned );
            packer.Write(quest_fb_invite);
            packer.Write(quest_screen_shot);
            packer.Write(quest_vs_battle);
            packer.Write(quest_irairabou);
            packer.Write(quest_irairabou_perfect);
        }

        /// <summary>
        /// Overwrites every field in the sequence Pack wrote them. A stream produced with a
        /// different field list misaligns every field after the first difference, because each read
        /// only takes the next bytes of the expected width.
        /// </summary>
        public override void Unpack( BinaryUnpacker unpacker ) {
			base.Unpack( unpacker );
			// Each read's type must match the type Pack wrote: ReadInt64 for the long aid and
			// flag, ReadUInt32 for country, play_character and play_boss, and ReadInt32 for the
			// int counters.
			aid = unpacker.ReadInt64(  );
			account = unpacker.ReadString(  );
			fb_uid = unpacker.ReadString(  );
			twitter_uid = unpacker.ReadString(  );
			name = unpacker.ReadString(  );
			flag = unpacker.ReadInt64(  );
			tutorial = unpacker.ReadString(  );
			skip_tutorial = unpacker.ReadBoolean(  );
			ticket = unpacker.ReadInt32(  );
			ticket_reset = unpacker.ReadDateTime(  );
			point = unpacker.ReadInt32(  );
            freepoint = unpacker.ReadInt32();
			totalpoint = unpacker.ReadInt32(  );
			quest_totalpoint = unpacker.ReadInt32(  );
            total_purchase_point = unpacker.ReadInt32();
            quest_purchase_point = unpacker.ReadInt32();
            costpoint = unpacker.ReadInt32(  );
			quest_costpoint = unpacker.ReadInt32(  );
			max_rank = unpacker.ReadInt32(  );
			this_rank = unpacker.ReadInt32(  );
			last_rank = unpacker.ReadInt32(  );
			score = unpacker.ReadInt32(  );
			quest_score = unpacker.ReadInt32(  );
			this_score = unpacker.ReadInt32(  );
			last_score = unpacker.ReadInt32(  );
			login_time = unpacker.ReadDateTime(  );
			friend_gift_send = unpacker.ReadInt32(  );
			friend_gift_get = unpacker.ReadInt32(  );
			friend_gift_reset = unpacker.ReadDateTime(  );
			fb_invite_num = unpacker.ReadInt32(  );
			fb_invite_reset = unpacker.ReadDateTime(  );
			character_ad_reset = unpacker.ReadDateTime(  );
			store_ad_reset = unpacker.ReadDateTime(  );
			country = unpacker.ReadUInt32(  );
            play_character = unpacker.ReadUInt32();
            play_boss = unpacker.ReadUInt32();
            advertise = unpacker.ReadDateTime();
            // Reads the string array in the slot where Pack wrote it, right after advertise and
            // before share_screen_shot.
            last_battle_players = unpacker.ReadStringArray();
			share_screen_shot = unpacker.ReadDateTime(  );
			quest_active = unpacker.ReadInt32(  );
			quest_reset = unpacker.ReadDateTime(  );
			lastBattleCoin = unpacker.ReadInt32(  );
			lastBattleScore = unpacker.ReadInt32(  );
            total_as_player = unpacker.ReadInt32();
            total_as_boss = unpacker.ReadInt32();
            total_win_battle = unpacker.ReadInt32();
            total_finish_battle = unpacker.ReadInt32();
            total_advertise = unpacker.ReadInt32();
            total_take_fire = unpacker.ReadInt32();
            total_take_water = unpacker.ReadInt32();
            total_take_leaf = unpacker.ReadInt32();
            total_reviving = unpacker.ReadInt32();
            total_revived = unpacker.ReadInt32();
            total_kill_monster = unpacker.ReadInt32();
            total_kill_boss = unpacker.ReadInt32();
            total_stoning = unpacker.ReadInt32();
            total_stoned = unpacker.ReadInt32();
            total_fb_invite = unpacker.ReadInt32();
            total_screen_shot = unpacker.ReadInt32();
            total_vs_battle = unpacker.ReadInt32();
            total_irairabou = unpacker.ReadInt32();
            best_irairabou = unpacker.ReadInt32();
            total_irairabou_perfect = unpacker.ReadInt32();
            best_collect_coin = unpacker.ReadInt32();
            quest_as_player = unpacker.ReadInt32();
            quest_as_boss = unpacker.ReadInt32();
            quest_win_battle = unpacker.ReadInt32();
            quest_finish_battle = unpacker.ReadInt32();
            quest_advertise = unpacker.ReadInt32();
            quest_take_fire = unpacker.ReadInt32();
            quest_take_water = unpacker.ReadInt32();
            quest_take_leaf = unpacker.ReadInt32();
            quest_reviving = unpacker.ReadInt32();
            quest_revived = unpacker.ReadInt32();
            quest_kill_monster = unpacker.ReadInt32();
            quest_kill_boss = unpacker.ReadInt32();
            quest_stoning = unpacker.ReadInt32();
            quest_stoned = unpacker.ReadInt32();
            quest_fb_invite = unpacker.ReadInt32();
            quest_screen_shot = unpacker.ReadInt32();
            quest_vs_battle = unpacker.ReadInt32();
            quest_irairabou = unpacker.ReadInt32();
            // This is the final read; a caller that packed more data after this record continues
            // from the position that follows it.
            quest_irairabou_perfect = unpacker.ReadInt32();
        }

		/// <summary>
		/// Writes '{', the base part, each field followed by a comma, and then '}', so the text
		/// always ends with ",}". Values use their default string forms: ints as decimal digits,
		/// bools as True or False, and DateTimes in the current culture's default format.
		/// </summary>
		public override void Append( StringBuilder builder ) {
			builder.Append( "{" );
			// No comma is written between the base part and aid. Parse likewise calls base.Parse
			// directly before reading aid, so the two base methods must agree on where the base
			// text ends.
			base.Append( builder );
			builder.Append( aid );
			builder.Append( "," );
			builder.Append( account );
			builder.Append( "," );
			builder.Append( fb_uid );
			builder.Append( "," );
			builder.Append( twitter_uid );
			builder.Append( "," );
			builder.Append( name );
			builder.Append( "," );
			builder.Append( flag );
			builder.Append( "," );
			builder.Append( tutorial );
			builder.Append( "," );
			builder.Append( skip_tutorial );
			builder.Append( "," );
			builder.Append( ticket );
			builder.Append( "," );
			builder.Append( ticket_reset );
			builder.Append( "," );
			builder.Append( point );
			builder.Append( "," );
			builder.Append( freepoint );
			builder.Append( "," );
			builder.Append( totalpoint );
			builder.Append( "," );
			builder.Append( quest_totalpoint );
			builder.Append( "," );
			builder.Append( total_purchase_point );
            builder.Append( "," );
			builder.Append( quest_purchase_point );
            builder.Append( "," );
			builder.Append( costpoint );
			builder.Append( "," );
			builder.Append( quest_costpoint );
			builder.Append( "," );
			builder.Append( max_rank );
			builder.Append( "," );
			builder.Append( this_rank );
			builder.Append( "," );
			builder.Append( last_rank );
			builder.Append( "," );
			builder.Append( score );
			builder.Append( "," );
			builder.Append( quest_score );
			builder.Append( "," );
			builder.Append( this_score );
			builder.Append( "," );
			builder.Append( last_score );
			builder.Append( "," );
			builder.Append( login_time );
			builder.Append( "," );
			builder.Append( friend_gift_send );
			builder.Append( "," );
			builder.Append( friend_gift_get );
			builder.Append( "," );
			builder.Append( friend_gift_reset );
			builder.Append( "," );
			builder.Append( fb_invite_num );
			builder.Append( "," );
			builder.Append( fb_invite_reset );
			builder.Append( "," );
			builder.Append( character_ad_reset );
			builder.Append( "," );
			builder.Append( store_ad_reset );
			builder.Append( "," );
			builder.Append( country );
			builder.Append( "," );
			builder.Append( play_character );
			builder.Append( "," );
			builder.Append( play_boss );
			builder.Append( "," );
			builder.Append( advertise );
			builder.Append( "," );
			// The array goes through Utility.AppendArray, and Parse reads its output with
			// Utility.ParseArray in the same slot.
			Utility.AppendArray( builder, last_battle_players );
			builder.Append( "," );
			builder.Append( share_screen_shot );
			builder.Append( "," );
			builder.Append( quest_active );
			builder.Append( "," );
			builder.Append( quest_reset );
			builder.Append( "," );
			builder.Append( lastBattleCoin );
			builder.Append( "," );
			builder.Append( lastBattleScore );
			builder.Append( "," );
			builder.Append( total_as_player );
			builder.Append( "," );
			builder.Append( total_as_boss );
			builder.Append( "," );
			builder.Append( total_win_battle );
			builder.Append( "," );
			builder.Append( total_finish_battle );
			builder.Append( "," );
			builder.Append( total_advertise );
			builder.Append( "," );
			builder.Append( total_take_fire );
			builder.Append( "," );
			builder.Append( total_take_water );
			builder.Append( "," );
			builder.Append( total_take_leaf );
			builder.Append( "," );
			builder.Append( total_reviving );
			builder.Append( "," );
			builder.Append( total_revived );
			builder.Append( "," );
			builder.Append( total_kill_monster );
			builder.Append( "," );
			builder.Append( total_kill_boss );
			builder.Append( "," );
			builder.Append( total_stoning );
			builder.Append( "," );
			builder.Append( total_stoned );
			builder.Append( "," );
			builder.Append( total_fb_invite );
			builder.Append( "," );
			builder.Append( total_screen_shot );
			builder.Append( "," );
			builder.Append( total_vs_battle );
			builder.Append( "," );
			builder.Append( total_irairabou );
			builder.Append( "," );
			builder.Append( best_irairabou );
			builder.Append( "," );
			builder.Append( total_irairabou_perfect );
			builder.Append( "," );
			builder.Append( best_collect_coin );
			builder.Append( "," );
			builder.Append( quest_as_player );
			builder.Append( "," );
			builder.Append( quest_as_boss );
			builder.Append( "," );
			builder.Append( quest_win_battle );
			builder.Append( "," );
			builder.Append( quest_finish_battle );
			builder.Append( "," );
			builder.Append( quest_advertise );
			builder.Append( "," );
			builder.Append( quest_take_fire );
			builder.Append( "," );
			builder.Append( quest_take_water );
			builder.Append( "," );
			builder.Append( quest_take_leaf );
			builder.Append( "," );
			builder.Append( quest_reviving );
			builder.Append( "," );
			builder.Append( quest_revived );
			builder.Append( "," );
			builder.Append( quest_kill_monster );
			builder.Append( "," );
			builder.Append( quest_kill_boss );
			builder.Append( "," );
			builder.Append( quest_stoning );
			builder.Append( "," );
			builder.Append( quest_stoned );
			builder.Append( "," );
			builder.Append( quest_fb_invite );
			builder.Append( "," );
			builder.Append( quest_screen_shot );
			builder.Append( "," );
			builder.Append( quest_vs_battle );
			builder.Append( "," );
			builder.Append( quest_irairabou );
			builder.Append( "," );
			builder.Append( quest_irairabou_perfect );
			// The comma after the last field comes just before the closing brace; the final skip
			// loop in Parse moves over it and any other text before the '}'.
			builder.Append( "," );
			builder.Append( "}" );
		}

		/// <summary>
		/// Reads one record starting anywhere at or before its opening brace and leaves offset one
		/// past its closing brace. Because offset is shared by reference, a caller can read several
		/// records from one string back to back.
		/// </summary>
		public override void Parse( string p, ref int offset ) {
			// Skips any leading text up to '{'. If there is no '{', offset stops at p.Length, the
			// increment below moves it past the end, and every field guard in this method fails,
			// so this class's fields keep their values.
			while ( offset < p.Length && p[offset] != '{' ) {
				offset++;
			}
			// Steps past the '{' so base.Parse starts on the first base value.
			offset++;
			base.Parse( p, ref offset );
			// Each field is read only while offset is inside the text and not on '}', so a shorter
			// record ends early and the remaining fields keep their existing values. For example,
			// if offset is on '}' right after name is read, the guards for flag through
			// quest_irairabou_perfect all fail, and the final loop finds the '}' at once.
			if ( offset < p.Length && p[offset] != '}' ) {
				aid = Utility.Parse<long>( p, long.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				account = Utility.Parse( p, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				fb_uid = Utility.Parse( p, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				twitter_uid = Utility.Parse( p, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				name = Utility.Parse( p, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				flag = Utility.Parse<long>( p, long.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				tutorial = Utility.Parse( p, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				// bool.Parse accepts the True or False text that Append writes for this field.
				skip_tutorial = Utility.Parse<bool>( p, bool.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				ticket = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				// DateTime.Parse reads the current culture's default date text written by Append,
				// so the writer and the reader of a record need compatible cultures for dates to
				// come back unchanged.
				ticket_reset = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				point = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				freepoint = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				total_purchase_point = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_purchase_point = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				costpoint = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_costpoint = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				max_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				this_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				last_rank = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				score = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_score = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				this_score = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				last_score = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				login_time = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				friend_gift_send = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				friend_gift_get = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				friend_gift_reset = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				fb_invite_num = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				fb_invite_reset = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				character_ad_reset = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				store_ad_reset = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				// uint.Parse rejects a negative number such as -1, so country, play_character and
				// play_boss need non-negative text.
				country = Utility.Parse<uint>( p, uint.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				play_character = Utility.Parse<uint>( p, uint.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				play_boss = Utility.Parse<uint>( p, uint.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				advertise = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				// ParseArray reads the array that Append wrote with AppendArray, in the slot after
				// advertise.
				last_battle_players = Utility.ParseArray( p, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				share_screen_shot = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_active = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_reset = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				// SkipSQL fields are part of the text form too, and they must stay at this
				// position to match Append.
				lastBattleCoin = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				lastBattleScore = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				total_as_player = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_as_boss = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_win_battle = Utility.Parse<int>( p, int.Parse, ref offset );
            }
            if (offset < p.Length && p[offset] != '}')
            {
                total_finish_battle = Utility.Parse<int>(p, int.Parse, ref offset);
            }
            if (offset < p.Length && p[offset] != '}')
            {
				total_advertise = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				total_take_fire = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_take_water = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_take_leaf = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				total_reviving = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				total_revived = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_kill_monster = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_kill_boss = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_stoning = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_stoned = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				total_fb_invite = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_screen_shot = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				total_vs_battle = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				best_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				total_irairabou_perfect = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			// best_collect_coin ends the total_ group in every sequence, and quest_as_player
			// starts the quest_ group right after it.
			if ( offset < p.Length && p[offset] != '}' ) {
				best_collect_coin = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_as_player = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_as_boss = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_win_battle = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_finish_battle = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_advertise = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_take_fire = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_take_water = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_take_leaf = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_reviving = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_revived = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_kill_monster = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_kill_boss = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_stoning = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_stoned = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_fb_invite = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_screen_shot = Utility.Parse<int>( p, int.Parse, ref offset );
			}
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_vs_battle = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			if ( offset < p.Length && p[offset] != '}' ) {
				quest_irairabou_perfect = Utility.Parse<int>( p, int.Parse, ref offset );
            }
			// Skips everything left before '}', such as the trailing comma or values from a record
			// with more fields than this class reads, so those extra values are ignored rather
			// than read into the wrong field.
			while ( offset < p.Length && p[offset] != '}' ) {
				offset++;
			}
			// Moves past the '}' so the caller's offset lands on whatever follows this record.
			offset++;
		}
	}
}
