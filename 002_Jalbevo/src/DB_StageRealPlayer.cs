/*
 * Describes one entry of the realPlayers array in B2C_UpdateRealPlayer: an aid, two booleans and
 * charXid. Pack and Unpack give it a binary form and Append and Parse a brace-delimited text. Each
 * puts the base class's data first and then aid, isConnected, isStone and charXid, in that order.
 */
using System.Text;

namespace Jalbevo
{
	public class DB_StageRealPlayer : ProtocolData
	{
		public long aid;
		public bool isConnected;
		public bool isStone;
		public uint charXid;
		
		public DB_StageRealPlayer() {}
		public DB_StageRealPlayer(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public DB_StageRealPlayer(string p)   { Parse(p); }
		
		public override uint Header { get { return 15840079u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(isConnected);
			packer.Write(isStone);
			packer.Write(charXid);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			// The two booleans are read back to back, and both have the same type, so swapping
			// them in only Pack or only Unpack would silently exchange their values.
			isConnected = unpacker.ReadBoolean();
			isStone = unpacker.ReadBoolean();
			charXid = unpacker.ReadUInt32();
		}
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			// For aid 42, connected, not stone and charXid 9 the text is {...42,True,False,9,},
			// with ... standing for the base text.
			builder.Append(aid);
			builder.Append(",");
			builder.Append(isConnected);
			builder.Append(",");
			builder.Append(isStone);
			builder.Append(",");
			builder.Append(charXid);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				aid = Utility.Parse(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				isConnected = Utility.Parse(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				isStone = Utility.Parse(p, bool.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				charXid = Utility.Parse(p, uint.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			// Moves offset past the closing '}', after skipping any values that this Parse did not
			// read.
			++offset;
		}
	}
}
