/*
 * Holds one account's coin balances and achievement counters and converts them between fields, a
 * binary packer stream and a brace-wrapped comma-separated text. Pack and Unpack form one pair,
 * and Append and Parse form another. Each method handles the inherited DB_DATA part first and then
 * the fields in one fixed order, so the members of a pair must list the fields in the same order.
 * A new field has to be added at the same position in all four methods. The two non-default
 * constructors fill a new object by handing their input to Unpack or to a Parse overload.
 */
namespace Jalbevo
{
	[SQL("account")]
	public class DB_ACHIEVE_AND_COIN_DATA : DB_DATA
	{
		/// <summary>
		/// aid is the only 64-bit value. It is written with the long overload and read back with
		/// ReadInt64, so both sides must agree on its width as well as its position.
		/// </summary>
		public long	aid;
		/// <summary>
		/// Every field from here to best_collect_coin is a 32-bit int, and each format carries them
		/// in exactly this declaration order.
		/// </summary>
		public int	point;
		public int	freepoint;
		public int	totalpoint;
		public int	total_purchase_point;
		public int	costpoint;
		public int	quest_totalpoint;
		public int	quest_purchase_point;
		public int	quest_costpoint;
		public int	score;
		public int	total_as_player;
		public int	total_as_boss;
		public int	total_win_battle;
		public int	total_finish_battle;
		public int	total_advertise;
		public int	total_take_fire;
		public int	total_take_water;
		public int	total_take_leaf;
		public int	total_reviving;
		public int	total_revived;
		public int	total_kill_monster;
		public int	total_kill_boss;
		public int	total_stoning;
		public int	total_stoned;
		public int	total_fb_invite;
		public int	total_screen_shot;
		public int	total_vs_battle;
		public int	total_irairabou;
		public int	best_irairabou;
		public int	total_irairabou_perfect;
		public int	best_collect_coin;

		/// <summary>
		/// Leaves every counter at zero until it is assigned directly or filled by Unpack or Parse.
		/// </summary>
		public DB_ACHIEVE_AND_COIN_DATA()
		{
		}

		/// <summary>
		/// Reads from wherever the unpacker currently stands and advances it past this record, so
		/// several records can be read back to back from one stream.
		/// </summary>
		public DB_ACHIEVE_AND_COIN_DATA(BinaryUnpacker unpacker)
		{
			this.Unpack(unpacker);
		}

		public DB_ACHIEVE_AND_COIN_DATA(string p)
		{
			this.Parse(p);
		}

		/// <summary>
		/// The stream carries no field names or tags, only values in sequence. Unpack recovers each
		/// field purely by its position, so reordering, inserting or removing a Write here without
		/// the matching change in Unpack shifts every later value into the wrong field.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
			packer.Write(this.point);
			packer.Write(this.freepoint);
			packer.Write(this.totalpoint);
			packer.Write(this.total_purchase_point);
			packer.Write(this.costpoint);
			packer.Write(this.quest_totalpoint);
			packer.Write(this.quest_purchase_point);
			packer.Write(this.quest_costpoint);
			packer.Write(this.score);
			packer.Write(this.total_as_player);
			packer.Write(this.total_as_boss);
			packer.Write(this.total_win_battle);
			packer.Write(this.total_finish_battle);
			packer.Write(this.total_advertise);
			packer.Write(this.total_take_fire);
			packer.Write(this.total_take_water);
			packer.Write(this.total_take_leaf);
			packer.Write(this.total_reviving);
			packer.Write(this.total_revived);
			packer.Write(this.total_kill_monster);
			packer.Write(this.total_kill_boss);
			packer.Write(this.total_stoning);
			packer.Write(this.total_stoned);
			packer.Write(this.total_fb_invite);
			packer.Write(this.total_screen_shot);
			packer.Write(this.total_vs_battle);
			packer.Write(this.total_irairabou);
			packer.Write(this.best_irairabou);
			packer.Write(this.total_irairabou_perfect);
			packer.Write(this.best_collect_coin);
		}

		/// <summary>
		/// Mirrors Pack read for read, with the base data first, then ReadInt64 for aid and
		/// ReadInt32 for each remaining field in declaration order.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
			this.point = unpacker.ReadInt32();
			this.freepoint = unpacker.ReadInt32();
			this.totalpoint = unpacker.ReadInt32();
			this.total_purchase_point = unpacker.ReadInt32();
			this.costpoint = unpacker.ReadInt32();
			this.quest_totalpoint = unpacker.ReadInt32();
			this.quest_purchase_point = unpacker.ReadInt32();
			this.quest_costpoint = unpacker.ReadInt32();
			this.score = unpacker.ReadInt32();
			this.total_as_player = unpacker.ReadInt32();
			this.total_as_boss = unpacker.ReadInt32();
			this.total_win_battle = unpacker.ReadInt32();
			this.total_finish_battle = unpacker.ReadInt32();
			this.total_advertise = unpacker.ReadInt32();
			this.total_take_fire = unpacker.ReadInt32();
			this.total_take_water = unpacker.ReadInt32();
			this.total_take_leaf = unpacker.ReadInt32();
			this.total_reviving = unpacker.ReadInt32();
			this.total_revived = unpacker.ReadInt32();
			this.total_kill_monster = unpacker.ReadInt32();
			this.total_kill_boss = unpacker.ReadInt32();
			this.total_stoning = unpacker.ReadInt32();
			this.total_stoned = unpacker.ReadInt32();
			this.total_fb_invite = unpacker.ReadInt32();
			this.total_screen_shot = unpacker.ReadInt32();
			this.total_vs_battle = unpacker.ReadInt32();
			this.total_irairabou = unpacker.ReadInt32();
			this.best_irairabou = unpacker.ReadInt32();
			this.total_irairabou_perfect = unpacker.ReadInt32();
			this.best_collect_coin = unpacker.ReadInt32();
		}

		/// <summary>
		/// Produces one record as an opening brace, the base text, every value followed by a comma,
		/// and a closing brace. For example, with aid 7, all other fields zero and a base that
		/// appends nothing, the output is "{7,0,0,...,0,}" with thirty values after aid.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append('{');
			// Nothing is inserted between the base text and aid here, so any separation between
			// them has to come from base.Append itself.
			base.Append(builder);
			builder.Append(aid);
			builder.Append(',');
			builder.Append(point);
			builder.Append(',');
			builder.Append(freepoint);
			builder.Append(',');
			builder.Append(totalpoint);
			builder.Append(',');
			builder.Append(total_purchase_point);
			builder.Append(',');
			builder.Append(costpoint);
			builder.Append(',');
			builder.Append(quest_totalpoint);
			builder.Append(',');
			builder.Append(quest_purchase_point);
			builder.Append(',');
			builder.Append(quest_costpoint);
			builder.Append(',');
			builder.Append(score);
			builder.Append(',');
			builder.Append(total_as_player);
			builder.Append(',');
			builder.Append(total_as_boss);
			builder.Append(',');
			builder.Append(total_win_battle);
			builder.Append(',');
			builder.Append(total_finish_battle);
			builder.Append(',');
			builder.Append(total_advertise);
			builder.Append(',');
			builder.Append(total_take_fire);
			builder.Append(',');
			builder.Append(total_take_water);
			builder.Append(',');
			builder.Append(total_take_leaf);
			builder.Append(',');
			builder.Append(total_reviving);
			builder.Append(',');
			builder.Append(total_revived);
			builder.Append(',');
			builder.Append(total_kill_monster);
			builder.Append(',');
			builder.Append(total_kill_boss);
			builder.Append(',');
			builder.Append(total_stoning);
			builder.Append(',');
			builder.Append(total_stoned);
			builder.Append(',');
			builder.Append(total_fb_invite);
			builder.Append(',');
			builder.Append(total_screen_shot);
			builder.Append(',');
			builder.Append(total_vs_battle);
			builder.Append(',');
			builder.Append(total_irairabou);
			builder.Append(',');
			builder.Append(best_irairabou);
			builder.Append(',');
			builder.Append(total_irairabou_perfect);
			builder.Append(',');
			builder.Append(best_collect_coin);
			// The last value also gets a comma, so the closing brace always follows a comma rather
			// than a digit.
			builder.Append(',');
			builder.Append('}');
		}

		/// <summary>
		/// Reads one record starting at offset and leaves offset just after that record's closing
		/// brace, so a caller can parse several records from one string in sequence.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
            while (offset < p.Length && p[offset] != '{') ++offset;
            // Steps over the opening brace. If no brace was found, offset ends one past the end of
            // the string and none of the field reads below assigns anything.
            ++offset;

			base.Parse(p, ref offset);

			// Each field is read only while text remains and the current character is not the
			// closing brace. A shorter record therefore leaves its missing trailing fields
			// untouched, keeping zero on a new object or the earlier values on a reused one. For
			// example, if the text reaches '}' right after point, freepoint through
			// best_collect_coin all keep their prior values.
			if (offset < p.Length && p[offset] != '}') this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.point = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.freepoint = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.totalpoint = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_purchase_point = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.costpoint = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_totalpoint = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_purchase_point = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.quest_costpoint = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.score = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_as_player = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_as_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_win_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_finish_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_advertise = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_take_fire = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_take_water = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_take_leaf = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_reviving = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_revived = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_kill_monster = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_kill_boss = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_stoning = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_stoned = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_fb_invite = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_screen_shot = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_vs_battle = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.best_irairabou = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.total_irairabou_perfect = Utility.Parse<int>(p, int.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}') this.best_collect_coin = Utility.Parse<int>(p, int.Parse, ref offset);

            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
		}
	}
}
