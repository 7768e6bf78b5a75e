/*
 * Carries one string named name after the base fields, in binary through Pack and Unpack and in
 * brace-delimited text through Append and Parse.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_Invite : ProtocolData
    {
        /// <summary>
        /// name starts as an empty string, so Append on a fresh instance writes just the comma for
        /// it.
        /// </summary>
        public string name = string.Empty;

        public C2B_Invite() { }
        public C2B_Invite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_Invite(string p) { Parse(p); }

        public override uint Header { get { return 754026U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(name);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            name = unpacker.ReadString();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(name);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // This uses the string overload of Utility.Parse, which takes no parser delegate,
            // unlike the numeric fields elsewhere.
            if (offset < p.Length && p[offset] != '}') name = Jalbevo.Utility.Parse(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
