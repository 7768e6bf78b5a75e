/*
 * Carries a uint result and an array of DB_FRIEND_INVITE_DATA between a binary stream and a
 * brace-delimited text form. Pack and Unpack keep the order base fields, result, inviteDatas, and
 * Append and Parse use the same order in text, so the two pairs must change together.
 */
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_AllInvite : ProtocolData
    {
        public uint result; private static Utility.Parser<uint> resultParser;
        public DB_FRIEND_INVITE_DATA[] inviteDatas = new DB_FRIEND_INVITE_DATA[0];

        public B2C_AllInvite() { }
        public B2C_AllInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_AllInvite(string p) { Parse(p); }

        /// <summary>
        /// The value is fixed for this type, and every instance returns the same constant.
        /// </summary>
        public override uint Header { get { return 4405973U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(inviteDatas);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            inviteDatas = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA>();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            Jalbevo.Utility.AppendProtocols(builder, inviteDatas);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            // ToArray turns the sequence from ParseProtocols into a new array that replaces the
            // initial empty one; if the text closes before this field, inviteDatas keeps the array
            // it had.
            if (offset < p.Length && p[offset] != '}') inviteDatas = Jalbevo.Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
