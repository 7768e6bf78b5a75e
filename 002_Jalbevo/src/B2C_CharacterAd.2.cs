/*
 * Holds a uint result, a DateTime, two int counters and two nested objects, DB_CHARACTER_DATA and
 * DB_CHARACTER_AD_DATA, and converts them between a binary stream and a brace-delimited text form.
 * Pack and Unpack use the order base fields, result, character_ad_reset, total_advertise,
 * quest_advertise, charData, AdData. Append and Parse follow the same order in text. The field
 * order differs from B2C_Advertise, which puts its DateTime after the counters, so the two layouts
 * are not interchangeable.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace Jalbevo
{
    public class B2C_CharacterAd : ProtocolData
    {
        /// <summary>
        /// The four static parsers act as per-class caches: each is assigned on first use in Parse
        /// and shared by all instances.
        /// </summary>
        public uint result; public DateTime character_ad_reset; public int total_advertise; public int quest_advertise; private static Utility.Parser<uint> resultParser; private static Utility.Parser<DateTime> adResetParser; private static Utility.Parser<int> totalAdvertiseParser; private static Utility.Parser<int> questAdvertiseParser;
        /// <summary>
        /// Both nested objects start as new instances, so Append can call into them on a fresh
        /// message.
        /// </summary>
        public DB_CHARACTER_DATA charData = new DB_CHARACTER_DATA(); public DB_CHARACTER_AD_DATA AdData = new DB_CHARACTER_AD_DATA();

        public B2C_CharacterAd() { }
        public B2C_CharacterAd(BinaryUnpacker unpacker) { Unpack(unpacker); }
        public B2C_CharacterAd(string p) { Parse(p); }

        public override uint Header { get { return 8902733U; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(character_ad_reset);
            packer.Write(total_advertise);
            packer.Write(quest_advertise);
            packer.Write(charData);
            packer.Write(AdData);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            character_ad_reset = unpacker.ReadDateTime();
            total_advertise = unpacker.ReadInt32();
            quest_advertise = unpacker.ReadInt32();
            charData = unpacker.ReadProtocol<DB_CHARACTER_DATA>();
            AdData = unpacker.ReadProtocol<DB_CHARACTER_AD_DATA>();
        }
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            // The DateTime is formatted with the current culture, and the DateTime.Parse used in
            // Parse also reads with the current culture.
            builder.Append(character_ad_reset);
            builder.Append(",");
            builder.Append(total_advertise);
            builder.Append(",");
            builder.Append(quest_advertise);
            builder.Append(",");
            charData.Append(builder);
            builder.Append(",");
            AdData.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Jalbevo.Utility.Parse(p, resultParser ?? (resultParser = uint.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') character_ad_reset = Jalbevo.Utility.Parse(p, adResetParser ?? (adResetParser = DateTime.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') total_advertise = Jalbevo.Utility.Parse(p, totalAdvertiseParser ?? (totalAdvertiseParser = int.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') quest_advertise = Jalbevo.Utility.Parse(p, questAdvertiseParser ?? (questAdvertiseParser = int.Parse), ref offset);
            if (offset < p.Length && p[offset] != '}') charData = Jalbevo.Utility.Parse<DB_CHARACTER_DATA>(p, ref offset);
            // Text that closes after charData leaves AdData as it was, which on a fresh instance
            // is the object from the initializer.
            if (offset < p.Length && p[offset] != '}') AdData = Jalbevo.Utility.Parse<DB_CHARACTER_AD_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
