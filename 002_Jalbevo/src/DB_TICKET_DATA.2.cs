/*
 * Carries an account id and a ticket count and converts them to and from binary and
 * brace-delimited text, with the base class's fields handled first in every direction.
 */
using System;
using System.Text;
using UnityEngine;

namespace Jalbevo
{
    [SQL("account")]
    public class DB_TICKET_DATA : DB_DATA
    {
        public long aid;

        public Int32 ticket;

        #region DB_DATA_FUNC

        public DB_TICKET_DATA() { }

        public DB_TICKET_DATA(BinaryUnpacker unpacker) { Unpack(unpacker); }

        public DB_TICKET_DATA(string p) { Parse(p); }

        /// <summary>
        /// Must match Unpack's order: base fields, then aid as 64 bits, then ticket as 32 bits.
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(aid);
            packer.Write(ticket);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            aid = unpacker.ReadInt64();
            ticket = unpacker.ReadInt32();
        }

        /// <summary>
        /// For aid 7 and ticket 3, the output is '{', the base text and then '7,3,}'.
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(aid);
            builder.Append(",");

            builder.Append(ticket);
            builder.Append(",");

            builder.Append("}");
        }

        private static Utility.Parser<Int64> parse_aid = Int64.Parse;
        private static Utility.Parser<Int32> parse_ticket = Int32.Parse;

        /// <summary>
        /// Reads aid, then ticket, each only if the next character isn't '}', so a text that closes
        /// before ticket keeps its current value. The last loop moves offset past the closing '}'.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;

            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}')
                aid = Utility.Parse(p, parse_aid, ref offset);
            if (offset < p.Length && p[offset] != '}')
                ticket = Utility.Parse(p, parse_ticket, ref offset);

            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
        #endregion
    }
}
