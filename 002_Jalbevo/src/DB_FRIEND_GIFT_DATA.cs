/*
 * Holds an account's friend-gift bookkeeping: a score, counts of gifts sent and received, and the
 * time they were last reset. The record converts to and from a binary stream through Pack/Unpack
 * and brace-delimited text through Append/Parse. Both forms handle the base record's fields first
 * and then the five fields in one fixed order. The constructors either leave the defaults or fill
 * the fields at once from a stream or a string.
 */
using System.Text;

namespace Jalbevo
{
    [SQL("account")]
    public class DB_FRIEND_GIFT_DATA : DB_DATA
    {
        /// <summary>
        /// Unpack reads the stream in this same order, so the two methods must change together: aid
        /// (64 bits), score, sent, got (32 bits each), then the reset time.
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(aid);
            packer.Write(score);
            packer.Write(friend_gift_send);
            packer.Write(friend_gift_get);
            packer.Write(friend_gift_reset);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            aid           = unpacker.ReadInt64();
            score         = unpacker.ReadInt32();
            friend_gift_send = unpacker.ReadInt32();
            friend_gift_get = unpacker.ReadInt32();
            friend_gift_reset = unpacker.ReadDateTime();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(aid                                                                                ); builder.Append(",");
            builder.Append(score                                                                              ); builder.Append(",");
            builder.Append(friend_gift_send                                                                   ); builder.Append(",");
            builder.Append(friend_gift_get                                                                    ); builder.Append(",");
            // StringBuilder.Append formats the DateTime with the current culture, and Parse reads
            // it back with DateTime.Parse in the current culture, so the text round-trips only
            // when both ends share one culture.
            builder.Append(friend_gift_reset                                                                  ); builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            // Scans forward to the opening brace, and the increment below steps past it, so the
            // base fields are parsed from the first character inside the record.
            while(offset < p.Length)
            {
                if(p[offset] == '{') break;
                ++offset;
            }
            ++offset;
            base.Parse(p, ref offset);
            // Each guard stops reading once the closing brace is reached, so a shorter record
            // fills only its leading fields and leaves the rest as they were.
            if(offset < p.Length && p[offset] != '}') aid            = Utility.Parse<long>(p, long.Parse, ref offset);
            if(offset < p.Length && p[offset] != '}') score          = Utility.Parse<int>(p, int.Parse, ref offset);
            if(offset < p.Length && p[offset] != '}') friend_gift_send = Utility.Parse<int>(p, int.Parse, ref offset);
            if(offset < p.Length && p[offset] != '}') friend_gift_get = Utility.Parse<int>(p, int.Parse, ref offset);
            if(offset < p.Length && p[offset] != '}') friend_gift_reset = Utility.Parse<System.DateTime>(p, System.DateTime.Parse, ref offset);
            // Skips whatever is left before the closing brace, then steps past that brace, so the
            // caller's offset lands on the text that follows this record.
            while(offset < p.Length)
            {
                if(p[offset] == '}') break;
                ++offset;
            }
            ++offset;
        }
        public DB_FRIEND_GIFT_DATA()
        {
        }
        public DB_FRIEND_GIFT_DATA(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }
        public DB_FRIEND_GIFT_DATA(string p)
        {
            Parse(p);
        }
        public long aid;
        public int score;
        public int friend_gift_send;
        public int friend_gift_get;
        public System.DateTime friend_gift_reset;
        static Utility.Parser<long> aidParser;
        static Utility.Parser<int> scoreParser;
        static Utility.Parser<int> giftSendParser;
        static Utility.Parser<int> giftGetParser;
        static Utility.Parser<System.DateTime> giftResetParser;
    }
}
