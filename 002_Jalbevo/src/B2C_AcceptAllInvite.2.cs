/*
 * Carries a uint result followed by two arrays, one of DB_FRIEND_INVITE_DATA and one of
 * DB_FRIEND_DATA, and converts them to and from a binary stream and a brace-delimited text form.
 * Pack and Unpack handle the base fields first, then result, removeDatas and friendDatas in that
 * order. Append and Parse keep the same order in text, so a field added to one method of a pair
 * must be added to the other at the same position.
 */
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_AcceptAllInvite : ProtocolData
    {
        public uint result; private static Utility.Parser<uint> resultParser;
        /// <summary>
        /// Both arrays start empty rather than null, and Unpack or Parse replaces the whole array
        /// instead of filling it.
        /// </summary>
        public DB_FRIEND_INVITE_DATA[] removeDatas = new DB_FRIEND_INVITE_DATA[0]; public DB_FRIEND_DATA[] friendDatas = new DB_FRIEND_DATA[0];

        public B2C_AcceptAllInvite() { }
        public B2C_AcceptAllInvite(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_AcceptAllInvite(string p) { Parse(p); }

        public override uint Header { get { return 14727083U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(removeDatas);
            packer.Write(friendDatas);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            removeDatas = unpacker.ReadProtocolArray<DB_FRIEND_INVITE_DATA>();
            friendDatas = unpacker.ReadProtocolArray<DB_FRIEND_DATA>();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            Jalbevo.Utility.AppendProtocols(builder, removeDatas);
            builder.Append(",");
            Jalbevo.Utility.AppendProtocols(builder, friendDatas);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // Each field is read only while the text is still open, so a closing brace right after
            // result leaves both arrays as they were.
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') removeDatas = Jalbevo.Utility.ParseProtocols<DB_FRIEND_INVITE_DATA>(p, ref offset).ToArray();
            if (offset < p.Length && p[offset] != '}') friendDatas = Jalbevo.Utility.ParseProtocols<DB_FRIEND_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
