using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// This message carries no fields of its own. Only the header and the base data identify it.
	/// </summary>
	public class C2B_AddBattleReward : ProtocolData
	{
		public C2B_AddBattleReward()
		{
		}

		public C2B_AddBattleReward( BinaryUnpacker unpacker )
		{
			Unpack( unpacker );
		}

		public C2B_AddBattleReward( string p )
		{
			Parse( p );
		}

		////////////////////////////////////////////////////////////

		public override uint Header {
			get {
				// This header must be unique among the message types and must match the server's
				// value.
				return 5618325;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			
			builder.Append("}");
		}

		/// <summary>
		/// This consumes this object's braces so that parsing can go on after it in the same
		/// string.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);

			while (offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
	}
}
