/*
 * Carries result, aid, ip and port as a ProtocolData message. Pack and Unpack give it a binary
 * form and Append and Parse a brace-delimited text form, and all four put the base data first and
 * then the fields in declaration order.
 */
using System.Text;

namespace Jalbevo
{
	public class B2C_PartyJoinable : ProtocolData
	{
		public uint result;
		public long aid;
		/// <summary>
		/// Has no initializer, so ip is null on a default instance until it is set or read;
		/// StringBuilder.Append writes nothing for a null string.
		/// </summary>
		public string ip;
		public int port;
		
		public B2C_PartyJoinable() {}
		public B2C_PartyJoinable(BinaryUnpacker unpacker) { Unpack(unpacker); }
		public B2C_PartyJoinable(string p)   { Parse(p); }
		
		public override uint Header { get { return 10323118u; } }

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(aid);
			packer.Write(ip);
			packer.Write(port);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			aid = unpacker.ReadInt64();
			ip = unpacker.ReadString();
			port = unpacker.ReadInt32();
		}
		/// <summary>
		/// For result 0, aid 42, ip h and port 7000 this writes {...0,42,h,7000,}, where ... is the
		/// base class's text; the comma before '}' belongs to the format.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append("{");
			base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			builder.Append(aid);
			builder.Append(",");
			builder.Append(ip);
			builder.Append(",");
			builder.Append(port);
			builder.Append(",");
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while (offset < p.Length && p[offset] != '{')   ++offset;
			++offset;
			
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				result = Utility.Parse(p, uint.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				aid = Utility.Parse(p, long.Parse, ref offset);
			if (offset < p.Length && p[offset] != '}')
				ip = Utility.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}')
				port = Utility.Parse(p, int.Parse, ref offset);

			while (offset < p.Length && p[offset] != '}')           ++offset;
			++offset;
		}
	}
}
