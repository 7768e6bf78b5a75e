/*
 * Holds an account's ticket count and converts it to and from two forms: a binary stream through
 * Pack/Unpack and brace-delimited text through Append/Parse. Every form handles the base record's
 * fields first and then aid and ticket. The constructors either leave the fields at their defaults
 * or fill them at once from a stream or a string.
 */
using System.Text;

namespace Jalbevo
{
    [SQL("account")]
    public class DB_TICKET_DATA : DB_DATA
    {
        /// <summary>
        /// Field order here must match Unpack exactly: base fields, then aid as 64 bits, then
        /// ticket as 32 bits.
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
            aid           = unpacker.ReadInt64();
            ticket        = unpacker.ReadInt32();
        }
        /// <summary>
        /// Every field is followed by a comma, including the last, so aid 7 and ticket 3 end in
        /// "...7,3,}".
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(aid                                                                                ); builder.Append(",");
            builder.Append(ticket                                                                              ); builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length)
            {
                if(p[offset] == '{') break;
                ++offset;
            }
            ++offset;
            base.Parse(p, ref offset);
            // Each field is read only while the cursor is not on the closing brace, so text that
            // ends early leaves the later fields at their current values.
            if(offset < p.Length && p[offset] != '}') aid            = Utility.Parse<long>(p, long.Parse, ref offset);
            if(offset < p.Length && p[offset] != '}') ticket         = Utility.Parse<int>(p, int.Parse, ref offset);
            while(offset < p.Length)
            {
                if(p[offset] == '}') break;
                ++offset;
            }
            ++offset;
        }
        public DB_TICKET_DATA()
        {
        }
        public DB_TICKET_DATA(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }
        public DB_TICKET_DATA(string p)
        {
            Parse(p);
        }
        public long aid;
        public int ticket;
        static Utility.Parser<long> aidParser;
        static Utility.Parser<int> ticketParser;
    }
}
