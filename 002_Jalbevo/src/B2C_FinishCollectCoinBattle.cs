using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// The field order here is the order used in Pack, Unpack, Append and Parse.
	/// </summary>
	public class B2C_FinishCollectCoinBattle : B2C_FinishBattle
	{
		public bool achieving_best;
		public int old_record;
		public int server_best_coin;
		public int best_coin;

		////////////////////////////////////////////////////////////

		public B2C_FinishCollectCoinBattle()
		{
		}

		public B2C_FinishCollectCoinBattle( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public B2C_FinishCollectCoinBattle( string p )
		{
			Parse( p );
		}

		////////////////////////////////////////////////////////////

		public override uint Header {
			get {
				// This header must be unique among the message types and must match the server's
				// value.
				return 14336965;
			}
		}
		/// <summary>
		/// This writes one Boolean and three Int32 values after the base fields. Unpack reads them
		/// in this same order.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);

			packer.Write( achieving_best );
			packer.Write( old_record );
			packer.Write( server_best_coin );
			packer.Write( best_coin );
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);

			achieving_best = unpacker.ReadBoolean();
			old_record = unpacker.ReadInt32();
			server_best_coin = unpacker.ReadInt32();
			best_coin = unpacker.ReadInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			
			builder.Append( achieving_best );
			builder.Append(",");
			builder.Append( old_record );
			builder.Append(",");
			builder.Append( server_best_coin );
			builder.Append(",");
			builder.Append( best_coin );
			builder.Append(",");

			builder.Append("}");
		}

		/// <summary>
		/// Values missing from the text leave their fields unchanged. Extra values before the
		/// closing brace are skipped.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);

			if (offset < p.Length && p[offset] != '}') achieving_best = Utility.Parse<bool>(p, bool.Parse, ref offset);
			if( offset < p.Length && p[offset] != '}' ) old_record = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) server_best_coin = Utility.Parse<int>( p, int.Parse, ref offset );
			if( offset < p.Length && p[offset] != '}' ) best_coin = Utility.Parse<int>( p, int.Parse, ref offset );

			while (offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
	}
}
