/*
 * Carries one uint named xid after the base fields, written and read in that order both in binary
 * and in a brace-delimited text form.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_BuyCharacter : ProtocolData
    {
        /// <summary>
        /// xidParser is a static cache for the uint.Parse delegate, set the first time Parse runs.
        /// </summary>
        public uint xid; private static Utility.Parser<uint> xidParser;

        public C2B_BuyCharacter() { }
        public C2B_BuyCharacter(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_BuyCharacter(string p) { Parse(p); }

        public override uint Header { get { return 16544965U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(xid);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            xid = unpacker.ReadUInt32();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            // uint values are written as decimal digits, so an xid of 7 becomes '7,' inside the
            // braces.
            builder.Append(xid);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // A '}' right after the base text leaves xid unchanged.
            if (offset < p.Length && p[offset] != '}') xid = Jalbevo.Utility.Parse(p, xidParser ?? (xidParser = uint.Parse), ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
