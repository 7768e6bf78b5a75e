/*
 * Carries one long named uid after the base fields, in binary through Pack and Unpack and in
 * brace-delimited text through Append and Parse, both in the same order.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_CancelInvite : ProtocolData
    {
        /// <summary>
        /// The static uidParser keeps the long.Parse delegate once the first Parse has set it.
        /// </summary>
        public long uid; private static Utility.Parser<long> uidParser;

        public C2B_CancelInvite() { }
        public C2B_CancelInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_CancelInvite(string p) { Parse(p); }

        public override uint Header { get { return 3265208U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(uid);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            uid = unpacker.ReadInt64();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            // uid is written without quotes and followed by a comma.
            builder.Append(uid);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // The guard skips the read when the text closes right after the base part, so uid
            // keeps its value.
            if (offset < p.Length && p[offset] != '}') uid = Jalbevo.Utility.Parse(p, uidParser ?? (uidParser = long.Parse), ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
