/*
 * Holds one account record's fields and moves them between two forms: a binary stream through Pack
 * and Unpack, and a brace-wrapped, comma-separated text through Append and Parse. Each of the four
 * methods hands off to the DB_DATA base first, so the base fields always lead. Each then handles
 * this class's fields in one fixed sequence, which is the declaration order. The writer and reader
 * of each pair must agree on that sequence and on each field's type. Parse accepts text that stops
 * early, leaving the missing trailing fields as they were, and passes over anything extra up to
 * the closing brace.
 */
using System;
using System.Text;

#pragma warning disable 652

namespace Jalbevo
{
	/// <summary>
	/// Field order is shared by Pack, Unpack, Append and Parse. A new field must go in at the same
	/// position in all four methods, or every later field is read into the wrong member in that
	/// format.
	/// </summary>
	[SQL("account")]
	public class DB_ACCOUNT_DATA : DB_DATA
	{
		/// <summary>
		/// Read with ReadInt64 and parsed with long.Parse, so the binary and text forms both keep
		/// the full 64-bit range.
		/// </summary>
		public long aid;
		/// <summary>
		/// The string fields start as string.Empty, so they are non-null on a fresh instance until
		/// Unpack or Parse assign the value they read.
		/// </summary>
		public string account = string.Empty;
		public string fb_uid = string.Empty;
		public string twitter_uid = string.Empty;
		public string name = string.Empty;
		/// <summary>
		/// Like aid, this is a long on every path: ReadInt64 in Unpack and long.Parse in Parse.
		/// </summary>
		public long flag;
		public string tutorial = string.Empty;
		/// <summary>
		/// Append writes this through Boolean.ToString as "True" or "False", and bool.Parse in
		/// Parse reads that text back.
		/// </summary>
		public bool skip_tutorial;
		public int ticket;
		/// <summary>
		/// DateTime fields left unset hold DateTime.MinValue. In text they are written with the
		/// current culture's default format and read with DateTime.Parse under the current culture,
		/// so text should be read under the same culture settings it was written with.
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
		/// This field and the two after it are unsigned. Unpack reads them with ReadUInt32, and
		/// uint.Parse in Parse throws OverflowException on a negative number such as "-1".
		/// </summary>
		public uint country;
		public uint play_character;
		public uint play_boss;
		public DateTime advertise;
		/// <summary>
		/// The only array field. It starts empty rather than null and goes through AppendArray,
		/// ParseArray and ReadStringArray instead of the scalar calls.
		/// </summary>
		public string[] last_battle_players = new string[0];
		public DateTime share_screen_shot;
		public int quest_active;
		public DateTime quest_reset;
		/// <summary>
		/// Marked SkipSQL, yet this field and the next one are still packed, unpacked, appended and
		/// parsed at this spot between quest_reset and total_as_player. Dropping them from only one
		/// method shifts every later field in that format.
		/// </summary>
		[SkipSQL] public int lastBattleCoin;
		[SkipSQL] public int lastBattleScore;

		/// <summary>
		/// Nineteen total_ counters, each with a quest_ field of the same suffix in the block
		/// below. best_irairabou and best_collect_coin sit among them and have no quest_
		/// counterpart.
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

		/// <summary>
		/// Same suffixes in the same relative order as the total_ block, minus the two best_
		/// fields. The serializers write this block last, so it is the first to go missing when
		/// Parse meets shorter text.
		/// </summary>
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
		/// Leaves every field at its initializer or default: empty strings, an empty array, zero
		/// numbers, false, and DateTime.MinValue.
		/// </summary>
		public DB_ACCOUNT_DATA()
		{

		}

		/// <summary>
		/// The unpacker must sit at the start of a record laid out by Pack, base part included.
		/// Unpack reads positionally with no tag or length to realign on.
		/// </summary>
		public DB_ACCOUNT_DATA(BinaryUnpacker unpacker)
		{
			// Unpack runs after the field initializers, so every field is overwritten from the
			// stream.
			Unpack(unpacker);
		}

		/// <summary>
		/// Builds from text; any field the text leaves out keeps the initializer value it already
		/// had.
		/// </summary>
		public DB_ACCOUNT_DATA(string p)
		{
			Parse(p);
		}

		/// <summary>
		/// Writes the base part, then each field with the Write overload picked by its declared
		/// type. Changing a field's type changes what Unpack must read at that position.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			// The base goes first so that Unpack can read the same prefix back before this class's
			// fields.
			base.Pack(packer);

			// From here the writes follow the declaration order exactly; Unpack below mirrors it
			// line for line.
			packer.Write(aid);
			packer.Write(account);
			packer.Write(fb_uid);
			packer.Write(twitter_uid);
			packer.Write(name);
			packer.Write(flag);
			packer.Write(tutorial);
			packer.Write(skip_tutorial);
			packer.Write(ticket);
			packer.Write(ticket_reset);
			packer.Write(point);
			packer.Write(freepoint);
			packer.Write(totalpoint);
			packer.Write(quest_totalpoint);
			packer.Write(total_purchase_point);
			packer.Write(quest_purchase_point);
			packer.Write(costpoint);
			packer.Write(quest_costpoint);
			packer.Write(max_rank);
			packer.Write(this_rank);
			packer.Write(last_rank);
			packer.Write(score);
			packer.Write(quest_score);
			packer.Write(this_score);
			packer.Write(last_score);
			packer.Write(login_time);
			packer.Write(friend_gift_send);
			packer.Write(friend_gift_get);
			packer.Write(friend_gift_reset);
			packer.Write(fb_invite_num);
			packer.Write(fb_invite_reset);
			packer.Write(character_ad_reset);
			packer.Write(store_ad_reset);
			packer.Write(country);
			packer.Write(play_character);
			packer.Write(play_boss);
			packer.Write(advertise);
			// The whole string array is written in one call and read back in one call with
			// ReadStringArray.
			packer.Write(last_battle_players);
			packer.Write(share_screen_shot);
			packer.Write(quest_active);
			packer.Write(quest_reset);
			// These two SkipSQL fields take their place in the binary layout like any other field.
			packer.Write(lastBattleCoin);
			packer.Write(lastBattleScore);
			// The total_ counters, then the best_ values, then the quest_ counters follow,
			// matching the field block order.
			packer.Write(total_as_player);
			packer.Write(total_as_boss);
			packer.Write(total_win_battle);
			packer.Write(total_finish_battle);
			packer.Write(total_advertise);
			packer.Write(total_take_fire);
			packer.Write(total_take_water);
			packer.Write(total_take_leaf);
			packer.Write(total_reviving);
			packer.Write(total_revived);
			packer.Write(total_kill_monster);
			packer.Write(total_kill_boss);
			packer.Write(total_stoning);
			packer.Write(total_stoned);
			packer.Write(total_fb_invite);
			packer.Write(total_screen_shot);
			packer.Write(total_vs_battle);
			packer.Write(total_irairabou);
			packer.Write(best_irairabou);
			packer.Write(total_irairabou_perfect);
			packer.Write(best_collect_coin);
			packer.Write(quest_as_player);
			packer.Write(quest_as_boss);
			packer.Write(quest_win_battle);
			packer.Write(quest_finish_battle);
			packer.Write(quest_advertise);
			packer.Write(quest_take_fire);
			packer.Write(quest_take_water);
			packer.Write(quest_take_leaf);
			packer.Write(quest_reviving);
			packer.Write(quest_revived);
			packer.Write(quest_kill_monster);
			packer.Write(quest_kill_boss);
			packer.Write(quest_stoning);
			packer.Write(quest_stoned);
			packer.Write(quest_fb_invite);
			packer.Write(quest_screen_shot);
			packer.Write(quest_vs_battle);
			packer.Write(quest_irairabou);
			packer.Write(quest_irairabou_perfect);
		}

		/// <summary>
		/// Reads in Pack's order, and each Read matches the Write overload of that field's type.
		/// For example, aid written as a long comes back through ReadInt64 and country as a uint
		/// through ReadUInt32. One mismatch misaligns every field after it.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			// The base consumes its prefix first, leaving the unpacker at aid.
			base.Unpack(unpacker);

			aid = unpacker.ReadInt64();
			account = unpacker.ReadString();
			fb_uid = unpacker.ReadString();
			twitter_uid = unpacker.ReadString();
			name = unpacker.ReadString();
			flag = unpacker.ReadInt64();
			tutorial = unpacker.ReadString();
			skip_tutorial = unpacker.ReadBoolean();
			ticket = unpacker.ReadInt32();
			ticket_reset = unpacker.ReadDateTime();
			point = unpacker.ReadInt32();
			freepoint = unpacker.ReadInt32();
			totalpoint = unpacker.ReadInt32();
			quest_totalpoint = unpacker.ReadInt32();
			total_purchase_point = unpacker.ReadInt32();
			quest_purchase_point = unpacker.ReadInt32();
			costpoint = unpacker.ReadInt32();
			quest_costpoint = unpacker.ReadInt32();
			max_rank = unpacker.ReadInt32();
			this_rank = unpacker.ReadInt32();
			last_rank = unpacker.ReadInt32();
			score = unpacker.ReadInt32();
			quest_score = unpacker.ReadInt32();
			this_score = unpacker.ReadInt32();
			last_score = unpacker.ReadInt32();
			login_time = unpacker.ReadDateTime();
			friend_gift_send = unpacker.ReadInt32();
			friend_gift_get = unpacker.ReadInt32();
			friend_gift_reset = unpacker.ReadDateTime();
			fb_invite_num = unpacker.ReadInt32();
			fb_invite_reset = unpacker.ReadDateTime();
			character_ad_reset = unpacker.ReadDateTime();
			store_ad_reset = unpacker.ReadDateTime();
			country = unpacker.ReadUInt32();
			play_character = unpacker.ReadUInt32();
			play_boss = unpacker.ReadUInt32();
			advertise = unpacker.ReadDateTime();
			// The array read here replaces the empty initial array.
			last_battle_players = unpacker.ReadStringArray();
			share_screen_shot = unpacker.ReadDateTime();
			quest_active = unpacker.ReadInt32();
			quest_reset = unpacker.ReadDateTime();
			// Read back here because Pack writes these two after quest_reset.
			lastBattleCoin = unpacker.ReadInt32();
			lastBattleScore = unpacker.ReadInt32();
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
			// Last field in the layout. Nothing after it is read, so a stream that carries more
			// leaves the unpacker positioned on the excess.
			quest_irairabou_perfect = unpacker.ReadInt32();
		}

		/// <summary>
		/// Produces "{", the base text, then every field followed by a comma, then "}". The record
		/// therefore ends with ",}". After the base part, an instance with aid 7 and account "x"
		/// reads "7,x,".
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			// The brace comes before the base text, so the base fields sit inside this record's
			// braces; Parse searches for this same brace.
			builder.Append("{");
			base.Append(builder);

			// StringBuilder.Append formats numbers with the current culture and DateTime values
			// with the current culture's default pattern.
			builder.Append(aid); builder.Append(",");
			builder.Append(account); builder.Append(",");
			builder.Append(fb_uid); builder.Append(",");
			builder.Append(twitter_uid); builder.Append(",");
			builder.Append(name); builder.Append(",");
			builder.Append(flag); builder.Append(",");
			builder.Append(tutorial); builder.Append(",");
			// Appends "True" or "False", the form bool.Parse accepts.
			builder.Append(skip_tutorial); builder.Append(",");
			builder.Append(ticket); builder.Append(",");
			// The current culture's default format is used here, the same one DateTime.Parse
			// expects when reading the text back.
			builder.Append(ticket_reset); builder.Append(",");
			builder.Append(point); builder.Append(",");
			builder.Append(freepoint); builder.Append(",");
			builder.Append(totalpoint); builder.Append(",");
			builder.Append(quest_totalpoint); builder.Append(",");
			builder.Append(total_purchase_point); builder.Append(",");
			builder.Append(quest_purchase_point); builder.Append(",");
			builder.Append(costpoint); builder.Append(",");
			builder.Append(quest_costpoint); builder.Append(",");
			builder.Append(max_rank); builder.Append(",");
			builder.Append(this_rank); builder.Append(",");
			builder.Append(last_rank); builder.Append(",");
			builder.Append(score); builder.Append(",");
			builder.Append(quest_score); builder.Append(",");
			builder.Append(this_score); builder.Append(",");
			builder.Append(last_score); builder.Append(",");
			builder.Append(login_time); builder.Append(",");
			builder.Append(friend_gift_send); builder.Append(",");
			builder.Append(friend_gift_get); builder.Append(",");
			builder.Append(friend_gift_reset); builder.Append(",");
			builder.Append(fb_invite_num); builder.Append(",");
			builder.Append(fb_invite_reset); builder.Append(",");
			builder.Append(character_ad_reset); builder.Append(",");
			builder.Append(store_ad_reset); builder.Append(",");
			builder.Append(country); builder.Append(",");
			builder.Append(play_character); builder.Append(",");
			builder.Append(play_boss); builder.Append(",");
			builder.Append(advertise); builder.Append(",");
			// Written through AppendArray so that ParseArray can read the element list back as one
			// field.
			Utility.AppendArray(builder, last_battle_players); builder.Append(",");
			builder.Append(share_screen_shot); builder.Append(",");
			builder.Append(quest_active); builder.Append(",");
			builder.Append(quest_reset); builder.Append(",");
			// The SkipSQL fields appear in the text too, between quest_reset and the counters.
			builder.Append(lastBattleCoin); builder.Append(",");
			builder.Append(lastBattleScore); builder.Append(",");
			builder.Append(total_as_player); builder.Append(",");
			builder.Append(total_as_boss); builder.Append(",");
			builder.Append(total_win_battle); builder.Append(",");
			builder.Append(total_finish_battle); builder.Append(",");
			builder.Append(total_advertise); builder.Append(",");
			builder.Append(total_take_fire); builder.Append(",");
			builder.Append(total_take_water); builder.Append(",");
			builder.Append(total_take_leaf); builder.Append(",");
			builder.Append(total_reviving); builder.Append(",");
			builder.Append(total_revived); builder.Append(",");
			builder.Append(total_kill_monster); builder.Append(",");
			builder.Append(total_kill_boss); builder.Append(",");
			builder.Append(total_stoning); builder.Append(",");
			builder.Append(total_stoned); builder.Append(",");
			builder.Append(total_fb_invite); builder.Append(",");
			builder.Append(total_screen_shot); builder.Append(",");
			builder.Append(total_vs_battle); builder.Append(",");
			builder.Append(total_irairabou); builder.Append(",");
			builder.Append(best_irairabou); builder.Append(",");
			builder.Append(total_irairabou_perfect); builder.Append(",");
			builder.Append(best_collect_coin); builder.Append(",");
			builder.Append(quest_as_player); builder.Append(",");
			builder.Append(quest_as_boss); builder.Append(",");
			builder.Append(quest_win_battle); builder.Append(",");
			builder.Append(quest_finish_battle); builder.Append(",");
			builder.Append(quest_advertise); builder.Append(",");
			builder.Append(quest_take_fire); builder.Append(",");
			builder.Append(quest_take_water); builder.Append(",");
			builder.Append(quest_take_leaf); builder.Append(",");
			builder.Append(quest_reviving); builder.Append(",");
			builder.Append(quest_revived); builder.Append(",");
			builder.Append(quest_kill_monster); builder.Append(",");
			builder.Append(quest_kill_boss); builder.Append(",");
			builder.Append(quest_stoning); builder.Append(",");
			builder.Append(quest_stoned); builder.Append(",");
			builder.Append(quest_fb_invite); builder.Append(",");
			builder.Append(quest_screen_shot); builder.Append(",");
			builder.Append(quest_vs_battle); builder.Append(",");
			builder.Append(quest_irairabou); builder.Append(",");
			// A comma follows even the last field, so the text before the closing brace ends with
			// a separator.
			builder.Append(quest_irairabou_perfect); builder.Append(",");

			// Parse's final loop skips ahead to this brace and steps past it.
			builder.Append("}");
		}

		/// <summary>
		/// Works on a shared offset, so several records can be read one after another from one
		/// string. On return the offset sits just past this record's closing brace.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			// Skips any leading text up to the opening brace. If the string has none, offset stops
			// at p.Length, the increment below makes it p.Length + 1, and every field guard after
			// the base call is false.
			while (offset < p.Length && p[offset] != '{')
				++offset;
			++offset;

			// The base reads its own fields and leaves offset at this class's first field.
			base.Parse(p, ref offset);

			// Each field is read only while offset is inside the string and not on '}'. Once that
			// fails, every later field keeps its current value. For example, text that closes
			// right after name leaves flag and all fields after it untouched.
			if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse(p, long.Parse, ref offset); }
			// String fields take the text as it stands, without a converter.
			if (offset < p.Length && p[offset] != '}') { account = Utility.Parse(p, ref offset); }
			if (offset < p.Length && p[offset] != '}') { fb_uid = Utility.Parse(p, ref offset); }
			if (offset < p.Length && p[offset] != '}') { twitter_uid = Utility.Parse(p, ref offset); }
			if (offset < p.Length && p[offset] != '}') { name = Utility.Parse(p, ref offset); }
			if (offset < p.Length && p[offset] != '}') { flag = Utility.Parse(p, long.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { tutorial = Utility.Parse(p, ref offset); }
			// bool.Parse accepts "True" or "False" in any letter case and throws FormatException
			// on other text such as "1".
			if (offset < p.Length && p[offset] != '}') { skip_tutorial = Utility.Parse(p, bool.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { ticket = Utility.Parse(p, int.Parse, ref offset); }
			// DateTime.Parse reads with the current culture, matching what Append wrote under the
			// same culture.
			if (offset < p.Length && p[offset] != '}') { ticket_reset = Utility.Parse(p, DateTime.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { point = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { freepoint = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { totalpoint = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_totalpoint = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_purchase_point = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_purchase_point = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { costpoint = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_costpoint = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { max_rank = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { this_rank = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { last_rank = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { score = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_score = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { this_score = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { last_score = Utility.Parse(p, int.Parse, ref offset); }
			// Same guard and culture rule as ticket_reset above, as for every DateTime field in
			// this list.
			if (offset < p.Length && p[offset] != '}') { login_time = Utility.Parse(p, DateTime.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { friend_gift_send = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { friend_gift_get = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { friend_gift_reset = Utility.Parse(p, DateTime.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { fb_invite_num = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { fb_invite_reset = Utility.Parse(p, DateTime.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { character_ad_reset = Utility.Parse(p, DateTime.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { store_ad_reset = Utility.Parse(p, DateTime.Parse, ref offset); }
			// uint.Parse throws OverflowException for a negative value and for anything above
			// uint.MaxValue.
			if (offset < p.Length && p[offset] != '}') { country = Utility.Parse(p, uint.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { play_character = Utility.Parse(p, uint.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { play_boss = Utility.Parse(p, uint.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { advertise = Utility.Parse(p, DateTime.Parse, ref offset); }
			// ParseArray reads back the list that AppendArray wrote for this field.
			if (offset < p.Length && p[offset] != '}') { last_battle_players = Utility.ParseArray(p, ref offset); }
			if (offset < p.Length && p[offset] != '}') { share_screen_shot = Utility.Parse(p, DateTime.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_active = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_reset = Utility.Parse(p, DateTime.Parse, ref offset); }
			// Parsed at the same position Append writes them, just before the total_ counters.
			if (offset < p.Length && p[offset] != '}') { lastBattleCoin = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { lastBattleScore = Utility.Parse(p, int.Parse, ref offset); }
			// The counters are all int, so int.Parse throws OverflowException on any value outside
			// the int range.
			if (offset < p.Length && p[offset] != '}') { total_as_player = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_as_boss = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_win_battle = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_finish_battle = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_advertise = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_take_fire = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_take_water = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_take_leaf = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_reviving = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_revived = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_kill_monster = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_kill_boss = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_stoning = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_stoned = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_fb_invite = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_screen_shot = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_vs_battle = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_irairabou = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { best_irairabou = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { total_irairabou_perfect = Utility.Parse(p, int.Parse, ref offset); }
			// This is the last of the total_ block; the quest_ counters follow in the same suffix
			// order.
			if (offset < p.Length && p[offset] != '}') { best_collect_coin = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_as_player = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_as_boss = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_win_battle = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_finish_battle = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_advertise = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_take_fire = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_take_water = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_take_leaf = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_reviving = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_revived = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_kill_monster = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_kill_boss = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_stoning = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_stoned = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_fb_invite = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_screen_shot = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_vs_battle = Utility.Parse(p, int.Parse, ref offset); }
			if (offset < p.Length && p[offset] != '}') { quest_irairabou = Utility.Parse(p, int.Parse, ref offset); }
			// Last known field; text for any later field is dealt with by the loop below.
			if (offset < p.Length && p[offset] != '}') { quest_irairabou_perfect = Utility.Parse(p, int.Parse, ref offset); }

			// Passes over whatever is left before the closing brace, such as fields from a longer
			// list. Those fields are dropped rather than causing an error.
			while (offset < p.Length && p[offset] != '}')
				++offset;
			// Steps past '}' so that the next Parse on the same string starts after this record.
			++offset;
		}
	}
}
