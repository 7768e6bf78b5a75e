/*
 * Carries a uint result and one DB_FRIEND_INVITE_DATA between a binary stream and a
 * brace-delimited text form. Both Pack/Unpack and Append/Parse use the order base fields, result,
 * removeData. Append puts a comma after the last value, before the closing brace.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_CancelInvite : ProtocolData
    {
        public uint result; private static Utility.Parser<uint> resultParser;
        public DB_FRIEND_INVITE_DATA removeData = new DB_FRIEND_INVITE_DATA();

        public B2C_CancelInvite() { }
        public B2C_CancelInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_CancelInvite(string p) { Parse(p); }

        public override uint Header { get { return 5901340U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(removeData);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            removeData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            removeData.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }
        /// <summary>
        /// Parse skips to the first '{' and past it, then lets the base consume its part. It reads
        /// each field only while the current character is not '}', and finally skips past the next
        /// '}' so the caller's offset lands after this object.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') removeData = Jalbevo.Utility.Parse<DB_FRIEND_INVITE_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
