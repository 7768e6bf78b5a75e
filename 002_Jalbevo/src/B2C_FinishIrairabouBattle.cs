using System.Text;

namespace Jalbevo
{
	// 電流爆破 - 完了 => サーバ
	public class B2C_FinishIrairabouBattle : B2C_FinishBattle
	{
		/// <summary>
		/// Boolean flags come first. Append writes them through StringBuilder.Append(bool), and
		/// Parse reads them back with bool.Parse.
		/// </summary>
		public bool perfect;
		public bool achieving_total;
		public bool achieving_best;
		public int old_record;
		public int server_best_irairabou;
		public int total_irairabou;
		public int current_irairabou;
		public int best_irairabou;
		public int total_irairabou_perfect;
		public int quest_irairabou;
		public int quest_irairabou_perfect;

		////////////////////////////////////////////////////////////

		public B2C_FinishIrairabouBattle()
		{
		}

		public B2C_FinishIrairabouBattle( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public B2C_FinishIrairabouBattle( string p )
		{
			Parse( p );
		}

		////////////////////////////////////////////////////////////

		public override uint Header {
			get {
				// This header must be unique among the message types and must match the server's
				// value.
				return 2385362;
			}
		}
		/// <summary>
		/// Base fields first, then three Booleans and eight Int32 values. Unpack must keep the same
		/// order and the same types.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);

			packer.Write( perfect );
			packer.Write( achieving_total );
			packer.Write( achieving_best );
			packer.Write( old_record );
			packer.Write( server_best_irairabou );
			packer.Write( total_irairabou );
			packer.Write( current_irairabou );
			packer.Write( best_irairabou );
			packer.Write( total_irairabou_perfect );
			packer.Write( quest_irairabou );
			packer.Write( quest_irairabou_perfect );
		}

		/// <summary>
		/// The Boolean and Int32 reads must line up with the Write calls in Pack. Reading a Boolean
		/// as an integer would shift every later field.
		/// </summary>
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);

			perfect = unpacker.ReadBoolean();
			achieving_total = unpacker.ReadBoolean();
			achieving_best = unpacker.ReadBoolean();
			old_record = unpacker.ReadInt32();
			server_best_irairabou = unpacker.ReadInt32();
			total_irairabou = unpacker.ReadInt32();
			current_irairabou = unpacker.ReadInt32();
			best_irairabou = unpacker.ReadInt32();
			total_irairabou_perfect = unpacker.ReadInt32();
			quest_irairabou = unpacker.ReadInt32();
			quest_irairabou_perfect = unpacker.ReadInt32();
		}

		/// <summary>
		/// This text order must match Parse. Each value is followed by a comma, including the last
		/// one.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			
			builder.Append( perfect );
			builder.Append(",");
			builder.Append( achieving_total );
			builder.Append(",");
			builder.Append( achieving_best );
			builder.Append(",");
			builder.Append( old_record );
			builder.Append(",");
			builder.Append( server_best_irairabou );
			builder.Append(",");
			builder.Append( total_irairabou );
			builder.Append(",");
			builder.Append( current_irairabou );
			builder.Append(",");
			builder.Append( best_irairabou );
			builder.Append(",");
			builder.Append( total_irairabou_perfect );
			builder.Append(",");
			builder.Append( quest_irairabou );
			builder.Append(",");
			builder.Append( quest_irairabou_perfect );
			builder.Append(",");

			builder.Append("}");
		}

		/// <summary>
		/// Fields stop being read at the first '}'. Any that are not reached keep their current
		/// values.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);

			if (offset < p.Length && p[offset] != '}') perfect = Utility.Parse<bool>(p, bool.Parse, ref offset);
			if( offset < p.Length && p[offset] != '}' ) achieving_total = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) achieving_best = Utility.Parse<bool>( p, bool.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) old_record = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) server_best_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) current_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) best_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) total_irairabou_perfect = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_irairabou = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) quest_irairabou_perfect = Utility.Parse<int>( p, int.Parse, ref offset );

			while (offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
	}
}
