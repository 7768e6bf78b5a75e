/*
 * Carries a uint result, a DB_ACCOUNT_FBINVITE_DATA and a DB_CHARACTER_DATA between a binary
 * stream and a brace-delimited text form. Pack and Unpack use the order base fields, result, data,
 * charData. Append writes the same order with a comma after each value, and Parse reads it back.
 * The pairs must stay in step, or values land in the wrong fields.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_FBInvite : ProtocolData
    {
        public uint result; private static Utility.Parser<uint> resultParser;
        /// <summary>
        /// Unpack and Parse assign whatever ReadProtocol or Utility.Parse returns, rather than
        /// filling the instances created here.
        /// </summary>
        public DB_ACCOUNT_FBINVITE_DATA data = new DB_ACCOUNT_FBINVITE_DATA(); public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA();

        public B2C_FBInvite() { }
        public B2C_FBInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_FBInvite(string p) { Parse(p); }

        public override uint Header { get { return 12755714U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(data);
            packer.Write(charData);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            data = unpacker.ReadProtocol<DB_ACCOUNT_FBINVITE_DATA>();
            charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            data.Append(builder);
            builder.Append(",");
            charData.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // Each guard checks the character at the current offset, so the fields are read
            // strictly left to right and reading stops at the first '}'.
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') data = Jalbevo.Utility.Parse<DB_ACCOUNT_FBINVITE_DATA>(p, ref offset);
            if (offset < p.Length && p[offset] != '}') charData = Jalbevo.Utility.Parse<DB_CHARACTER_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
