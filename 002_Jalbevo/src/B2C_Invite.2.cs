/*
 * Carries a uint result, a DB_FRIEND_INVITE_DATA and a DB_FRIEND_INFO_DATA between a binary stream
 * and a brace-delimited text form. Pack writes base fields, result, inviteData and infoData, and
 * Unpack reads them in that order; Append and Parse do the same in text.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_Invite : ProtocolData
    {
        public uint result; private static Utility.Parser<uint> resultParser;
        public DB_FRIEND_INVITE_DATA inviteData = new DB_FRIEND_INVITE_DATA(); public DB_FRIEND_INFO_DATA infoData = new DB_FRIEND_INFO_DATA();

        public B2C_Invite() { }
        public B2C_Invite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_Invite(string p) { Parse(p); }

        /// <summary>
        /// The value is a constant for this type.
        /// </summary>
        public override uint Header { get { return 8557350U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(inviteData);
            packer.Write(infoData);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            inviteData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
            infoData = unpacker.ReadProtocol<DB_FRIEND_INFO_DATA>();
        }
        /// <summary>
        /// The output has the shape '{' + base text + result + ',' + inviteData text + ',' +
        /// infoData text + ',' + '}', so there is a comma after the last value too.
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            inviteData.Append(builder);
            builder.Append(",");
            infoData.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // The parser delegate is cached in a static field on first use.
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') inviteData = Jalbevo.Utility.Parse<DB_FRIEND_INVITE_DATA>(p, ref offset);
            // If the text ends before this point, infoData keeps its previous object.
            if (offset < p.Length && p[offset] != '}') infoData = Jalbevo.Utility.Parse<DB_FRIEND_INFO_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
