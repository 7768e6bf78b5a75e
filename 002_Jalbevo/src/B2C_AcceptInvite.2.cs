/*
 * Holds a uint result plus one DB_FRIEND_INVITE_DATA and one DB_FRIEND_DATA, and moves them
 * between a binary stream and text. The binary order is base fields, result, removeData,
 * friendData. Append writes the same order with each value followed by a comma and the whole
 * wrapped in braces, and Parse reads it back in that order.
 */
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_AcceptInvite : ProtocolData
    {
        public uint result; private static Utility.Parser<uint> resultParser;
        /// <summary>
        /// Both nested objects start as new instances, which Append relies on because it calls
        /// Append on each without a null check.
        /// </summary>
        public DB_FRIEND_INVITE_DATA removeData = new DB_FRIEND_INVITE_DATA(); public DB_FRIEND_DATA friendData = new DB_FRIEND_DATA();

        public B2C_AcceptInvite() { }
        public B2C_AcceptInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_AcceptInvite(string p) { Parse(p); }

        public override uint Header { get { return 3559050U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(removeData);
            packer.Write(friendData);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            removeData = unpacker.ReadProtocol<DB_FRIEND_INVITE_DATA>();
            friendData = unpacker.ReadProtocol<DB_FRIEND_DATA>();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            removeData.Append(builder);
            builder.Append(",");
            friendData.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            // Guarded like result: text that closes before this point keeps the object from the
            // field initializer or from an earlier load.
            if (offset < p.Length && p[offset] != '}') removeData = Jalbevo.Utility.Parse<DB_FRIEND_INVITE_DATA>(p, ref offset);
            if (offset < p.Length && p[offset] != '}') friendData = Jalbevo.Utility.Parse<DB_FRIEND_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
