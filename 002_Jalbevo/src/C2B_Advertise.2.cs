/*
 * A message with no fields of its own: Pack, Unpack, Append and Parse only call the base, and
 * Append and Parse add the surrounding braces.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_Advertise : ProtocolData
    {

        public C2B_Advertise() { }
        public C2B_Advertise(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_Advertise(string p) { Parse(p); }

        public override uint Header { get { return 2844356U; } }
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
        /// Parse steps past the first '{' and, after the base returns, past the next '}', so the
        /// caller's offset ends just after this object.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
