/*
 * Wraps an array of DB_StageRealPlayer records in one message, with the base class's data first.
 * Pack, Unpack, Append and Parse pass the whole array to the packer, unpacker and Utility array
 * helpers instead of handling records one at a time.
 */
using System.Text;

namespace Jalbevo
{
	public class B2C_UpdateRealPlayer : ProtocolData
	{
		/// <summary>
		/// Starts as an empty array, so a default instance has no records rather than a null array.
		/// </summary>
		public DB_StageRealPlayer[] realPlayers = new DB_StageRealPlayer[] {};
		
		public B2C_UpdateRealPlayer() {}
		public B2C_UpdateRealPlayer(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_UpdateRealPlayer(string p)   { Parse(p); }
		
		public override uint Header { get { return 6609895u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(realPlayers);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			realPlayers = unpacker.ReadProtocolArray<DB_StageRealPlayer>();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			Utility.AppendProtocols(builder, realPlayers);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			
			// If the text closes or ends right after the base part, realPlayers keeps its current
			// value instead of being replaced.
			if (offset < p.Length && p[offset] != '}')
				realPlayers = Utility.ParseProtocols<DB_StageRealPlayer>(p, ref offset).ToArray();
			
			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
