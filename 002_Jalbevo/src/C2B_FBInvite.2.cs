/*
 * Carries a string requestID and a string array toIDs after the base fields, in binary through
 * Pack and Unpack and in brace-delimited text through Append and Parse, in that order.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class C2B_FBInvite : ProtocolData
    {
        /// <summary>
        /// Both fields start non-null, so on a fresh instance Append writes an empty requestID
        /// before its comma.
        /// </summary>
        public string requestID = string.Empty; public string[] toIDs = new string[0];

        public C2B_FBInvite() { }
        public C2B_FBInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public C2B_FBInvite(string p) { Parse(p); }

        public override uint Header { get { return 16631330U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(requestID);
            packer.Write(toIDs);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            requestID = unpacker.ReadString();
            toIDs = unpacker.ReadStringArray();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            // requestID goes into the text as is, with no quoting added here.
            builder.Append(requestID);
            builder.Append(",");
            Jalbevo.Utility.AppendArray(builder, toIDs);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') requestID = Jalbevo.Utility.Parse(p, ref offset);
            // toIDs is replaced by the array ParseArray returns, not filled in place.
            if (offset < p.Length && p[offset] != '}') toIDs = Jalbevo.Utility.ParseArray(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
