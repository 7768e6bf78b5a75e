/*
 * Bundles the login payload: three nested protocol objects and an array of DB_SERVER_VALUE
 * records, sent under its own Header. Each method hands nested objects to their own conversion
 * through the packer, the unpacker or the Utility helpers, so the outer braces enclose the nested
 * brace groups in field order.
 */
using System.Text;

namespace Jalbevo
{
	public class M2B_Login : ProtocolData
	{
		/// <summary>
		/// The initializers give a default-constructed instance non-null members and an empty
		/// array, so Append can run before any data is set.
		/// </summary>
		public M2B_LeadCountry lead_country = new M2B_LeadCountry();
		public DB_SERVER_VALUE[] server_values = new DB_SERVER_VALUE[0];
		public M2B_BestIrairabou best_irairabou = new M2B_BestIrairabou();
		public M2B_BestCollectCoin best_collect_coin = new M2B_BestCollectCoin();

		public M2B_Login()
		{
		}

		public M2B_Login(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public M2B_Login(string p) { Parse(p); }

		public override uint Header { get { return 14762231; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(lead_country);
			packer.Write(server_values);
			packer.Write(best_irairabou);
			packer.Write(best_collect_coin);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			lead_country = unpacker.ReadProtocol<M2B_LeadCountry>();
			// Reads in the order Pack wrote: lead country, server values, then the two best
			// records.
			server_values = unpacker.ReadProtocolArray<DB_SERVER_VALUE>();
			best_irairabou = unpacker.ReadProtocol<M2B_BestIrairabou>();
			best_collect_coin = unpacker.ReadProtocol<M2B_BestCollectCoin>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			lead_country.Append(builder); builder.Append(",");
			Utility.AppendProtocols(builder, server_values); builder.Append(",");
			best_irairabou.Append(builder); builder.Append(",");
			best_collect_coin.Append(builder); builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') { lead_country = Utility.Parse<M2B_LeadCountry>(p, ref offset); }
			// ToArray turns the collection from ParseProtocols into the array. The field is
			// replaced only when text for it is present.
			if (offset < p.Length && p[offset] != '}') { server_values = Utility.ParseProtocols<DB_SERVER_VALUE>(p, ref offset).ToArray(); }
			if (offset < p.Length && p[offset] != '}') { best_irairabou = Utility.Parse<M2B_BestIrairabou>(p, ref offset); }
			if (offset < p.Length && p[offset] != '}') { best_collect_coin = Utility.Parse<M2B_BestCollectCoin>(p, ref offset); }
			while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
		}
	}
}
