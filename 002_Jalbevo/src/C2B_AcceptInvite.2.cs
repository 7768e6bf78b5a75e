/*
 * Carries a single long named uid after the base fields, in binary through Pack and Unpack and in
 * text through Append and Parse.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_AcceptInvite : ProtocolData
    {
        /// <summary>
        /// uidParser caches the long.Parse delegate on the first Parse and is shared by all
        /// instances.
        /// </summary>
        public long uid; private static Utility.Parser<long> uidParser;

        public C2B_AcceptInvite() { }
        public C2B_AcceptInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_AcceptInvite(string p) { Parse(p); }

        public override uint Header { get { return 14399956U; } }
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
            // Writes uid in decimal followed by a comma; if the base appends nothing, a uid of 42
            // gives '{42,}'.
            builder.Append(uid);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // If the braces hold nothing after the base text, uid keeps its previous value, which
            // is 0 on a fresh instance.
            if (offset < p.Length && p[offset] != '}') uid = Jalbevo.Utility.Parse(p, uidParser ?? (uidParser = long.Parse), ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
