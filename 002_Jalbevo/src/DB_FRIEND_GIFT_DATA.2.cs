/*
 * Holds one account's friend-gift counters and converts them to and from a binary stream and a
 * brace-delimited text form. Pack and Unpack handle the base class's fields first and then these
 * five in one fixed order, and Append and Parse do the same for text, so each pair must change
 * together when a field is added, removed or reordered.
 */
using System;
using System.Text;
using UnityEngine;

namespace Jalbevo
{
    [SQL("account")]
    public class DB_FRIEND_GIFT_DATA : DB_DATA
    {

        public Int64 aid;

        /// <summary>
        /// 친구포인트
        /// </summary>
        public Int32 score;

        /// <summary>
        /// 일별 친구선물발송횟수
        /// </summary>
        public Int32 friend_gift_send;

        /// <summary>
        /// 일별 친구선물받은횟수
        /// </summary>
        public Int32 friend_gift_get;

        /// <summary>
        /// 친구선물데이터초기화(수신)
        /// </summary>
        public DateTime friend_gift_reset;



        #region DB_DATA_FUNC

        public DB_FRIEND_GIFT_DATA() { }

        public DB_FRIEND_GIFT_DATA(BinaryUnpacker unpacker) { Unpack(unpacker); }

        public DB_FRIEND_GIFT_DATA(string p) { Parse(p); }

        /// <summary>
        /// Writes aid as 64 bits, the three 32-bit counters and the reset time after the base
        /// fields. Unpack reads in exactly this order, so a change here without the same change
        /// there makes every later value come from the wrong bytes.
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
            aid = unpacker.ReadInt64();
            score = unpacker.ReadInt32();
            friend_gift_send = unpacker.ReadInt32();
            friend_gift_get = unpacker.ReadInt32();
            friend_gift_reset = unpacker.ReadDateTime();
        }

        /// <summary>
        /// For aid 5, score 10, two sent and one received, the output is '{', the base text,
        /// '5,10,2,1,', the reset time, a comma and '}'. The time uses the current culture's
        /// default format, so text should be parsed under the same culture.
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(aid);
            builder.Append(",");

            builder.Append(score);
            builder.Append(",");

            builder.Append(friend_gift_send);
            builder.Append(",");

            builder.Append(friend_gift_get);
            builder.Append(",");

            builder.Append(friend_gift_reset);
            builder.Append(",");

            builder.Append("}");
        }

        /// <summary>
        /// Kept as static delegates so each Parse call hands the same parser instances to
        /// Utility.Parse.
        /// </summary>
        private static Utility.Parser<Int64> parse_aid = Int64.Parse;
        private static Utility.Parser<Int32> parse_score = Int32.Parse;
        private static Utility.Parser<Int32> parse_friend_gift_send = Int32.Parse;
        private static Utility.Parser<Int32> parse_friend_gift_get = Int32.Parse;
        private static Utility.Parser<DateTime> parse_friend_gift_reset = DateTime.Parse;

        /// <summary>
        /// Skips to the first '{' and past it, and lets the base read its part. Each field is then
        /// read only while the current character is not '}', so a text that closes early leaves the
        /// later fields unchanged. The final loop passes over anything unread and the closing '}',
        /// leaving offset just after this object.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;

            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}')
                aid = Utility.Parse(p, parse_aid, ref offset);
            if (offset < p.Length && p[offset] != '}')
                score = Utility.Parse(p, parse_score, ref offset);
            if (offset < p.Length && p[offset] != '}')
                friend_gift_send = Utility.Parse(p, parse_friend_gift_send, ref offset);
            if (offset < p.Length && p[offset] != '}')
                friend_gift_get = Utility.Parse(p, parse_friend_gift_get, ref offset);
            if (offset < p.Length && p[offset] != '}')
                friend_gift_reset = Utility.Parse(p, parse_friend_gift_reset, ref offset);

            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
        #endregion
    }
}
