/*
 * Carries the end-of-round result of the coin-collecting mode after the B2C_FinishBattle data: a
 * new-best flag, the previous record, the server best and the player's best coin count. Pack and
 * Unpack handle the bool first and then three Int32 values, and Append and Parse use the same
 * order in text.
 */
namespace Jalbevo
{

	public class B2C_FinishCollectCoinBattle : B2C_FinishBattle
	{
		public bool achieving_best = false;
		public int old_record = 0;
		public int server_best_coin = 0;
		public int best_coin = 0;

		public B2C_FinishCollectCoinBattle() {}
		public B2C_FinishCollectCoinBattle(BinaryUnpacker unpacker)
		{
		    Unpack(unpacker);
		}
		public B2C_FinishCollectCoinBattle(string p)
		{
		    Parse(p);
		}

		public override uint Header
		{
		    get { return 0xDAC3C5; }
		}
		/// <summary>
		/// The bool comes before the three ints; Unpack relies on this exact sequence.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(achieving_best);
			packer.Write(old_record);
			packer.Write(server_best_coin);
			packer.Write(best_coin);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			achieving_best = unpacker.ReadBoolean();
			old_record = unpacker.ReadInt32();
			server_best_coin = unpacker.ReadInt32();
			best_coin = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(achieving_best);
			builder.Append(",");
			builder.Append(old_record);
			builder.Append(",");
			builder.Append(server_best_coin);
			builder.Append(",");
			builder.Append(best_coin);
			builder.Append(",");
			builder.Append("}");
		}
		/// <summary>
		/// Skips to '{', lets the base read its part, reads up to four values while no '}' is
		/// reached, then moves past the closing brace.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '{') {
					break;
				}
			}
			++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') {
				achieving_best = Utility.Parse<bool>(p, bool.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				old_record = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				server_best_coin = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				best_coin = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			for (; offset < p.Length; ++offset) {
				if (p[offset] == '}') {
					break;
				}
			}
			++offset;
		}
	}
}
