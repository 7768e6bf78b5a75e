/*
 * Carries the reward for sharing a screenshot: the coins added, a share timestamp, lifetime and
 * quest share counts, and a nested DB_COIN_DATA value. Pack and Unpack handle these in declaration
 * order after the ProtocolData base, with the nested value written and read through the packer's
 * protocol methods. Append and Parse mirror that order in text, with the nested value writing and
 * reading its own braced section.
 */
namespace Jalbevo
{

	public class B2C_ShareScreenShot : ProtocolData
	{
		public int add_coin = 0;
		/// <summary>
		/// A fresh DateTime is DateTime.MinValue, which stays in place when the timestamp is absent
		/// from the text.
		/// </summary>
		public System.DateTime share_screen_shot = new System.DateTime();
		public int total_screen_shot = 0;
		public int quest_screen_shot = 0;
		/// <summary>
		/// Starts as a new instance so Append can call coin.Append before any Unpack or Parse has
		/// run.
		/// </summary>
		public DB_COIN_DATA coin = new DB_COIN_DATA();

		public B2C_ShareScreenShot() {}
		public B2C_ShareScreenShot(BinaryUnpacker unpacker)
		{
		    Unpack(unpacker);
		}
		public B2C_ShareScreenShot(string p)
		{
		    Parse(p);
		}

		public override uint Header
		{
		    get { return 0xA1569B; }
		}
		/// <summary>
		/// Nested coin data goes last, after the two counters; Unpack reads it with ReadProtocol at
		/// the same position.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(add_coin);
			packer.Write(share_screen_shot);
			packer.Write(total_screen_shot);
			packer.Write(quest_screen_shot);
			packer.Write(coin);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			add_coin = unpacker.ReadInt32();
			share_screen_shot = unpacker.ReadDateTime();
			total_screen_shot = unpacker.ReadInt32();
			quest_screen_shot = unpacker.ReadInt32();
			coin = unpacker.ReadProtocol<DB_COIN_DATA>();
		}
		/// <summary>
		/// The timestamp text comes from the current culture's DateTime formatting and is read back
		/// with DateTime.Parse, so the round trip depends on both sides using a compatible culture.
		/// </summary>
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(add_coin);
			builder.Append(",");
			builder.Append(share_screen_shot);
			builder.Append(",");
			builder.Append(total_screen_shot);
			builder.Append(",");
			builder.Append(quest_screen_shot);
			builder.Append(",");
			coin.Append(builder);
			builder.Append(",");
			builder.Append("}");
		}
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
				add_coin = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				share_screen_shot = Utility.Parse<System.DateTime>(p, System.DateTime.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				total_screen_shot = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') {
				quest_screen_shot = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			// The nested value is parsed through the overload without a parse delegate, which
			// works on coin's own braced text instead of a single token.
			if (offset < p.Length && p[offset] != '}') {
				coin = Utility.Parse<DB_COIN_DATA>(p, ref offset);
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
