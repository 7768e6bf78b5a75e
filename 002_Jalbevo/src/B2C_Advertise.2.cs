/*
 * Holds a uint result, two int counters, a DateTime and a DB_COIN_DATA, and converts them between
 * a binary stream and a brace-delimited text form. Pack writes the base fields and then the five
 * values in declaration order, and Unpack reads them back in that same order. Append and Parse
 * mirror that sequence in text, with a comma after every value. All four private static parser
 * fields are filled lazily on the first Parse and then shared by every instance.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_Advertise : ProtocolData
    {
        /// <summary>
        /// coinData starts as an empty instance until Unpack or Parse sets it.
        /// </summary>
        public uint result; public int total_advertise; public int quest_advertise; public DateTime advertise; public DB_COIN_DATA coinData = new DB_COIN_DATA(); private static Utility.Parser<uint> resultParser; private static Utility.Parser<int> totalAdvertiseParser; private static Utility.Parser<int> questAdvertiseParser; private static Utility.Parser<DateTime> advertiseParser;

        public B2C_Advertise() { }
        public B2C_Advertise(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_Advertise(string p) { Parse(p); }

        public override uint Header { get { return 10837856U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(total_advertise);
            packer.Write(quest_advertise);
            // The DateTime sits between the int counters and coinData, so Unpack must read it at
            // the same point.
            packer.Write(advertise);
            packer.Write(coinData);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            total_advertise = unpacker.ReadInt32();
            quest_advertise = unpacker.ReadInt32();
            advertise = unpacker.ReadDateTime();
            coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            builder.Append(total_advertise);
            builder.Append(",");
            builder.Append(quest_advertise);
            builder.Append(",");
            // StringBuilder.Append formats the DateTime with the current culture, and
            // DateTime.Parse reads it with the current culture too, so text written under one
            // culture may not parse under another.
            builder.Append(advertise);
            builder.Append(",");
            // This throws a NullReferenceException if coinData is set to null.
            coinData.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            // The ?? assignment creates the int.Parse delegate once and keeps it in a static
            // field, so repeated Parse calls reuse it.
            if (offset < p.Length && p[offset] != '}') total_advertise = Jalbevo.Utility.Parse(p, totalAdvertiseParser ?? (totalAdvertiseParser = int.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') quest_advertise = Jalbevo.Utility.Parse(p, questAdvertiseParser ?? (questAdvertiseParser = int.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') advertise = Jalbevo.Utility.Parse(p, advertiseParser ?? (advertiseParser = DateTime.Parse), ref offset);
            // If the text closes early, coinData keeps its current value.
            if (offset < p.Length && p[offset] != '}') coinData = Jalbevo.Utility.Parse<DB_COIN_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
