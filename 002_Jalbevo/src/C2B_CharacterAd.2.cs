/*
 * Carries one uint named xid after the base fields; Pack and Unpack use this order in binary, and
 * Append and Parse use it in brace-delimited text.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_CharacterAd : ProtocolData
    {
        /// <summary>
        /// The static xidParser holds the uint.Parse delegate after the first Parse call, so later
        /// calls do not create a new one.
        /// </summary>
        public uint xid; private static Utility.Parser<uint> xidParser;

        public C2B_CharacterAd() { }
        public C2B_CharacterAd(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_CharacterAd(string p) { Parse(p); }

        public override uint Header { get { return 5829889U; } }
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
            builder.Append(xid);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // If the text ends or closes before xid, the field keeps its earlier value, which is 0
            // on a fresh instance.
            if (offset < p.Length && p[offset] != '}') xid = Jalbevo.Utility.Parse(p, xidParser ?? (xidParser = uint.Parse), ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
