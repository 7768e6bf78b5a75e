using System.Text;

namespace Jalbevo
{
	// 闘犬完了 => サーバ
	public class B2C_FinishMultipleBattle : B2C_FinishBattle
	{
		/// <summary>
		/// Counters that appear in both the total_ and quest_ groups are listed in the same order
		/// in each group; Pack, Unpack, Append and Parse all follow this declaration order.
		/// </summary>
		public int quest_score;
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

		////////////////////////////////////////////////////////////

		public B2C_FinishMultipleBattle()
		{
		}

		/// <summary>
		/// Builds the message from a binary stream, reading the base fields first and then this
		/// type's fields.
		/// </summary>
		public B2C_FinishMultipleBattle( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		/// <summary>
		/// Builds the message from the text form that Append writes.
		/// </summary>
		public B2C_FinishMultipleBattle( string p )
		{
			Parse( p );
		}

		////////////////////////////////////////////////////////////

		public override uint Header {
			get {
				// The server and client use this number to pick the message type, so it must stay
				// unique among the message types and match the server's value.
				return 10799834;
			}
		}
		/// <summary>
		/// The base fields go first, then the fields below in a fixed order. Unpack must read them
		/// in exactly this order and with the same types, because the stream has no field names.
		/// Inserting, removing or reordering a field moves every later value.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			// This comes first so that the base class fields stay in front in both the binary and
			// the text forms.
			base.Pack(packer);

			packer.Write( quest_score );
			packer.Write( total_as_player );
			packer.Write( total_as_boss );
			packer.Write( total_win_battle );
			packer.Write( total_finish_battle );
			packer.Write( total_advertise );
			packer.Write( total_take_fire );
			packer.Write( total_take_water );
			packer.Write( total_take_leaf );
			packer.Write( total_reviving );
			packer.Write( total_revived );
			packer.Write( total_kill_monster );
			packer.Write( total_kill_boss );
			packer.Write( total_stoning );
			packer.Write( total_stoned );
			packer.Write( quest_as_player );
			packer.Write( quest_as_boss );
			packer.Write( quest_win_battle );
			packer.Write( quest_finish_battle );
			packer.Write( quest_advertise );
			packer.Write( quest_take_fire );
			packer.Write( quest_take_water );
			packer.Write( quest_take_leaf );
			packer.Write( quest_reviving );
			packer.Write( quest_revived );
			packer.Write( quest_kill_monster );
			packer.Write( quest_kill_boss );
			packer.Write( quest_stoning );
			packer.Write( quest_stoned );
		}

		/// <summary>
		/// This mirrors Pack field by field. All 29 values here are read as Int32.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);

			quest_score = unpacker.ReadInt32();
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
		}

		/// <summary>
		/// Writes the fields as "{" then the base text, then each value followed by a comma, then
		/// "}". Parse reads them back by position, so this order must match Parse.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);

			builder.Append( quest_score );
			builder.Append(",");
			builder.Append( total_as_player );
			builder.Append(",");
			builder.Append( total_as_boss );
			builder.Append(",");
			builder.Append( total_win_battle );
			builder.Append(",");
			builder.Append( total_finish_battle );
			builder.Append(",");
			builder.Append( total_advertise );
			builder.Append(",");
			builder.Append( total_take_fire );
			builder.Append(",");
			builder.Append( total_take_water );
			builder.Append(",");
			builder.Append( total_take_leaf );
			builder.Append(",");
			builder.Append( total_reviving );
			builder.Append(",");
			builder.Append( total_revived );
			builder.Append(",");
			builder.Append( total_kill_monster );
			builder.Append(",");
			builder.Append( total_kill_boss );
			builder.Append(",");
			builder.Append( total_stoning );
			builder.Append(",");
			builder.Append( total_stoned );
			builder.Append(",");
			builder.Append( quest_as_player );
			builder.Append(",");
			builder.Append( quest_as_boss );
			builder.Append(",");
			builder.Append( quest_win_battle );
			builder.Append(",");
			builder.Append( quest_finish_battle );
			builder.Append(",");
			builder.Append( quest_advertise );
			builder.Append(",");
			builder.Append( quest_take_fire );
			builder.Append(",");
			builder.Append( quest_take_water );
			builder.Append(",");
			builder.Append( quest_take_leaf );
			builder.Append(",");
			builder.Append( quest_reviving );
			builder.Append(",");
			builder.Append( quest_revived );
			builder.Append(",");
			builder.Append( quest_kill_monster );
			builder.Append(",");
			builder.Append( quest_kill_boss );
			builder.Append(",");
			builder.Append( quest_stoning );
			builder.Append(",");
			builder.Append( quest_stoned );
			// The last value also gets a comma, so every value ends the same way before the
			// closing brace.
			builder.Append(",");

			builder.Append("}");
		}

		/// <summary>
		/// Reads the text from offset and leaves offset just past this object's closing brace. A
		/// field is read only while the next character is not '}'. If the text ends early or holds
		/// fewer values, the remaining fields keep their current values; in a new object those are
		/// the defaults.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
			// This steps past '{'. If no brace was found, offset moves past the end of the string
			// and every field read below is skipped.
			++offset;

			base.Parse(p, ref offset);

			if (offset < p.Length && p[offset] != '}') quest_score = Utility.Parse<int>(p, int.Parse, ref offset);
			if( offset < p.Length && p[offset] != '}' ) total_as_player = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_as_boss = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_win_battle = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_finish_battle = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_advertise = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_take_fire = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_take_water = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_take_leaf = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_reviving = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_revived = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_kill_monster = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_kill_boss = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_stoning = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_stoned = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_as_player = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_as_boss = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_win_battle = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_finish_battle = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_advertise = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_take_fire = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_take_water = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_take_leaf = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_reviving = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_revived = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_kill_monster = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_kill_boss = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_stoning = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_stoned = Utility.Parse<int>( p, int.Parse, ref offset );

			while (offset < p.Length && p[offset] != '}') ++offset;
			// This steps past '}' so the caller can go on to read the next value.
			++offset;
		}
	}
}
