/*
 * A message with no fields of its own: Pack, Unpack and Append only delegate to the base, and its
 * text form is the base text wrapped in braces.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_AcceptAllInvite : ProtocolData
    {

        public C2B_AcceptAllInvite() { }
        public C2B_AcceptAllInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_AcceptAllInvite(string p) { Parse(p); }

        public override uint Header { get { return 10109462U; } }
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
        /// Parse skips past the first '{', hands off to the base, and then skips past the next '}',
        /// so any text the base leaves before that brace is passed over.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
