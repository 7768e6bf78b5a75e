/*
 * Defines request and reply messages for choosing the played character or boss, claiming one gift
 * or all gifts, and passing gift lists and backend ids between servers. Every class derives from
 * ProtocolData and overrides the same members in matching pairs. Pack and Unpack write and read
 * the base content and then the class's own fields as binary. Append and Parse produce and consume
 * a brace-delimited text form. In both pairs the base class goes first, and the writer's field
 * order must equal the reader's, which is not always the order the fields are declared in.
 */
using System;
using System.Text;

namespace Jalbevo
{
    /// <summary>
    /// Carries the base content plus one unsigned id, xid.
    /// </summary>
    public class C2B_SetPlayCharacter : ProtocolData
    {
        public UInt32 xid;

        /// <summary>
        /// Leaves xid at 0, so the caller sets it before calling Pack.
        /// </summary>
        public C2B_SetPlayCharacter()
        {	}

        /// <summary>
        /// Field initializers and the base constructor have already run when Unpack is called here,
        /// so the virtual call reaches this class's override and fills xid from the stream.
        /// </summary>
        public C2B_SetPlayCharacter(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public C2B_SetPlayCharacter(string p)
        {
            Parse(p);
        }

        /// <summary>
        /// Each class returns its own constant, and no two classes here share one, so a message
        /// added to this file needs a value none of the others use.
        /// </summary>
        public override uint Header
        {
            get{ return 1774793; }
        }

        public override void Pack(BinaryPacker packer)
        {
            // Base content is written before xid, and Unpack reads in that same order, so the two
            // methods must change together or every later read is shifted.
            base.Pack(packer);
            packer.Write(xid);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            xid = unpacker.ReadUInt32();
        }

        /// <summary>
        /// With xid = 7 the text is "{", then whatever the base writes, then "7," and "}". Every
        /// field is followed by a comma, including the last.
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(xid);
            builder.Append(",");
            builder.Append("}");
        }

        /// <summary>
        /// A static field, so one delegate is shared by all instances of this class instead of
        /// being created on each Parse.
        /// </summary>
        static Utility.Parser<UInt32> xidParser = UInt32.Parse;
        /// <summary>
        /// Skips any text before the first '{' and steps past it, lets the base consume its part,
        /// and reads xid only if the next character is not '}'. It then skips to the next '}' and
        /// steps past it, so offset ends just after this message. If there is no '{', offset
        /// reaches p.Length and moves one beyond it, every field check fails, and xid keeps its
        /// previous value.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            // A '}' here means the field is absent from the text, so xid is left untouched rather
            // than reset to 0.
            if(offset < p.Length && p[offset] != '}')
                xid = Utility.Parse<UInt32>(p, xidParser, ref offset);
            // Skips whatever plain text remains before the closing brace, so extra trailing values
            // in the input are ignored rather than rejected.
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Reply holding an unsigned result and one DB_PLAY_CHARACTER_DATA record.
    /// </summary>
    public class B2C_SetPlayCharacter : ProtocolData
    {
        /// <summary>
        /// Starts as an empty record rather than null, so Append can call data.Append on a freshly
        /// built message.
        /// </summary>
        public DB_PLAY_CHARACTER_DATA data = new DB_PLAY_CHARACTER_DATA();
        public UInt32 result;

        public B2C_SetPlayCharacter()
        {	}

        public B2C_SetPlayCharacter(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public B2C_SetPlayCharacter(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 5375317; }
        }

        public override void Pack(BinaryPacker packer)
        {
            // Wire order is result then data, the reverse of the declaration order. Unpack and
            // Parse follow this wire order, so reordering the declarations changes nothing, but
            // reordering these writes breaks every reader.
            base.Pack(packer);
            packer.Write(result);
            packer.Write(data);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            // Replaces the default record built by the field initializer with one read from the
            // stream.
            data = unpacker.ReadProtocol<DB_PLAY_CHARACTER_DATA>();
        }

        /// <summary>
        /// The record writes its own text inside this message's braces, so the output nests. For
        /// example: "{", base text, "0,", the record's text, ",", "}".
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            data.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }

        static Utility.Parser<UInt32> resultParser = UInt32.Parse;
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                result = Utility.Parse<UInt32>(p, resultParser, ref offset);
            // The record is read only if the text continues past result. Input that ends after
            // result leaves data as it was.
            if(offset < p.Length && p[offset] != '}')
                data = Utility.Parse<DB_PLAY_CHARACTER_DATA>(p, ref offset);
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Same layout as C2B_SetPlayCharacter, base content plus one unsigned xid, but under a
    /// different Header.
    /// </summary>
    public class C2B_SetPlayBoss : ProtocolData
    {
        public UInt32 xid;

        public C2B_SetPlayBoss()
        {	}

        public C2B_SetPlayBoss(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public C2B_SetPlayBoss(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            // Must differ from C2B_SetPlayCharacter's value, since the two messages are otherwise
            // identical on the wire.
            get{ return 5791034; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(xid);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            xid = unpacker.ReadUInt32();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(xid);
            builder.Append(",");
            builder.Append("}");
        }

        static Utility.Parser<UInt32> xidParser = UInt32.Parse;
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                xid = Utility.Parse<UInt32>(p, xidParser, ref offset);
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Same fields and wire order as B2C_SetPlayCharacter, so only the Header value tells the two
    /// replies apart.
    /// </summary>
    public class B2C_SetPlayBoss : ProtocolData
    {
        public DB_PLAY_CHARACTER_DATA data = new DB_PLAY_CHARACTER_DATA();
        public UInt32 result;

        public B2C_SetPlayBoss()
        {	}

        public B2C_SetPlayBoss(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public B2C_SetPlayBoss(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 1268713; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            // result precedes data here as well, matching the reads in Unpack below.
            packer.Write(result);
            packer.Write(data);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            data = unpacker.ReadProtocol<DB_PLAY_CHARACTER_DATA>();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            data.Append(builder);
            builder.Append(",");
            builder.Append("}");
        }

        static Utility.Parser<UInt32> resultParser = UInt32.Parse;
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            // Same order as Pack: result first, then the record, each read only while no '}' has
            // been reached.
            if(offset < p.Length && p[offset] != '}')
                result = Utility.Parse<UInt32>(p, resultParser, ref offset);
            if(offset < p.Length && p[offset] != '}')
                data = Utility.Parse<DB_PLAY_CHARACTER_DATA>(p, ref offset);
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }

    /// <summary>
    /// Carries one signed 64-bit uid, written and read with the Int64 overloads, unlike the UInt32
    /// xid of the messages above.
    /// </summary>
    public class C2B_GetGift : ProtocolData
    {
        public Int64 uid;

        public C2B_GetGift()
        {	}

        public C2B_GetGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public C2B_GetGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 9342427; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(uid);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            // Must stay ReadInt64 to match the Int64 Write overload chosen by Pack for uid.
            uid = unpacker.ReadInt64();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(uid);
            builder.Append(",");
            builder.Append("}");
        }

        /// <summary>
        /// Int64.Parse accepts a leading minus sign, matching the signed type of uid.
        /// </summary>
        static Utility.Parser<Int64> uidParser = Int64.Parse;
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                uid = Utility.Parse<Int64>(p, uidParser, ref offset);
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Reply with an unsigned result, a signed ticket, one removed gift record, one coin record and
    /// a possibly empty array of character records.
    /// </summary>
    public class B2C_GetGift : ProtocolData
    {
        public DB_GIFT_DATA removeData = new DB_GIFT_DATA();
        public DB_COIN_DATA coinData = new DB_COIN_DATA();
        /// <summary>
        /// Empty array by default, so a new message holds zero character records instead of null.
        /// </summary>
        public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];
        public UInt32 result;
        public Int32 ticket;

        public B2C_GetGift()
        {	}

        public B2C_GetGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public B2C_GetGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 9288405; }
        }

        public override void Pack(BinaryPacker packer)
        {
            // Wire order is result, ticket, removeData, coinData, charDatas, which differs from
            // the declaration order. Unpack reads the same sequence, and moving one item in either
            // method misaligns every field after it.
            base.Pack(packer);
            packer.Write(result);
            packer.Write(ticket);
            packer.Write(removeData);
            packer.Write(coinData);
            packer.Write(charDatas);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            ticket = unpacker.ReadInt32();
            removeData = unpacker.ReadProtocol<DB_GIFT_DATA>();
            coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
            // The array reader is used here, while the two single records above use ReadProtocol,
            // matching the different Write overloads in Pack.
            charDatas = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            builder.Append(ticket);
            builder.Append(",");
            removeData.Append(builder);
            builder.Append(",");
            coinData.Append(builder);
            builder.Append(",");
            // Arrays go through Utility.AppendProtocols, while single records call their own
            // Append.
            Utility.AppendProtocols(builder, charDatas);
            builder.Append(",");
            builder.Append("}");
        }

        static Utility.Parser<UInt32> resultParser = UInt32.Parse;
        static Utility.Parser<Int32> ticketParser = Int32.Parse;
        /// <summary>
        /// Parses fields in the wire order. Each is read only while the next character is not '}',
        /// so text cut short after ticket leaves removeData, coinData and charDatas as they were.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                result = Utility.Parse<UInt32>(p, resultParser, ref offset);
            if(offset < p.Length && p[offset] != '}')
                ticket = Utility.Parse<Int32>(p, ticketParser, ref offset);
            if(offset < p.Length && p[offset] != '}')
                removeData = Utility.Parse<DB_GIFT_DATA>(p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Has no fields of its own. Everything written or read comes from the base class, so the text
    /// is just "{", the base text and "}", with no comma.
    /// </summary>
    public class C2B_AllGetGift : ProtocolData
    {
        public C2B_AllGetGift()
        {	}

        public C2B_AllGetGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public C2B_AllGetGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 5034277; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append("}");
        }

        /// <summary>
        /// With no fields to read, the loop after the base part skips straight to the next '}'.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }

    }

    /// <summary>
    /// Like B2C_GetGift, except removeDatas is an array, so several removed gift records travel in
    /// one reply.
    /// </summary>
    public class B2C_AllGetGift : ProtocolData
    {
        public DB_GIFT_DATA[] removeDatas = new DB_GIFT_DATA[0];
        public DB_COIN_DATA coinData = new DB_COIN_DATA();
        public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];
        public UInt32 result;
        public Int32 ticket;

        public B2C_AllGetGift()
        {	}

        public B2C_AllGetGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public B2C_AllGetGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 1237245; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            // Same order as B2C_GetGift: result, ticket, removed gifts, coins, characters. Only
            // the third item changes from one record to an array, which changes the binary form,
            // so the two replies are not interchangeable.
            packer.Write(result);
            packer.Write(ticket);
            packer.Write(removeDatas);
            packer.Write(coinData);
            packer.Write(charDatas);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            ticket = unpacker.ReadInt32();
            // Read as an array here, where B2C_GetGift uses ReadProtocol for its single
            // removeData.
            removeDatas = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
            coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
            charDatas = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            builder.Append(ticket);
            builder.Append(",");
            // Both arrays are written by AppendProtocols, while the coin record between them
            // appends itself.
            Utility.AppendProtocols(builder, removeDatas);
            builder.Append(",");
            coinData.Append(builder);
            builder.Append(",");
            Utility.AppendProtocols(builder, charDatas);
            builder.Append(",");
            builder.Append("}");
        }

        static Utility.Parser<UInt32> resultParser = UInt32.Parse;
        static Utility.Parser<Int32> ticketParser = Int32.Parse;
        /// <summary>
        /// Parses in the wire order used by Pack. Each field is read only while no '}' has been
        /// met, so missing trailing fields keep their current values.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                result = Utility.Parse<UInt32>(p, resultParser, ref offset);
            if(offset < p.Length && p[offset] != '}')
                ticket = Utility.Parse<Int32>(p, ticketParser, ref offset);
            if(offset < p.Length && p[offset] != '}')
                removeDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            if(offset < p.Length && p[offset] != '}')
                coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }

    /// <summary>
    /// Carries one array of gift records and nothing else besides the base content.
    /// </summary>
    public class B2C_UpdateGift : ProtocolData
    {
        /// <summary>
        /// Empty by default, so Pack writes an empty array for a new message rather than receiving
        /// null.
        /// </summary>
        public DB_GIFT_DATA[] giftDatas = new DB_GIFT_DATA[0];

        public B2C_UpdateGift()
        {	}

        public B2C_UpdateGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public B2C_UpdateGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 8725273; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(giftDatas);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            giftDatas = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            // With an empty array the text is "{", the base text, whatever AppendProtocols writes
            // for no elements, "," and "}".
            Utility.AppendProtocols(builder, giftDatas);
            builder.Append(",");
            builder.Append("}");
        }

        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            // A '}' right after the base part leaves giftDatas as it was, which is the empty
            // default for a newly built message.
            if(offset < p.Length && p[offset] != '}')
                giftDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Same layout as B2C_UpdateGift and M2B_NoticeUpdateGift, one gift array, so only Header
    /// separates the three on the wire.
    /// </summary>
    public class B2M_NoticeUpdateGift : ProtocolData
    {
        public DB_GIFT_DATA[] giftDatas = new DB_GIFT_DATA[0];

        public B2M_NoticeUpdateGift()
        {	}

        public B2M_NoticeUpdateGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public B2M_NoticeUpdateGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 3890976; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            // Written with the same array overload that Unpack mirrors through ReadProtocolArray.
            packer.Write(giftDatas);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            giftDatas = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            Utility.AppendProtocols(builder, giftDatas);
            builder.Append(",");
            builder.Append("}");
        }

        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                giftDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Same single gift array as B2M_NoticeUpdateGift, but with its own Header, so each direction
    /// is identified separately.
    /// </summary>
    public class M2B_NoticeUpdateGift : ProtocolData
    {
        public DB_GIFT_DATA[] giftDatas = new DB_GIFT_DATA[0];

        public M2B_NoticeUpdateGift()
        {	}

        public M2B_NoticeUpdateGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public M2B_NoticeUpdateGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 12684448; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(giftDatas);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            // Replaces the default empty array with the one read from the stream.
            giftDatas = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            Utility.AppendProtocols(builder, giftDatas);
            builder.Append(",");
            builder.Append("}");
        }

        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                giftDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Carries one signed 64-bit backend_id and no gift records.
    /// </summary>
    public class M2B_ServerGift : ProtocolData
    {
        public Int64 backend_id;

        public M2B_ServerGift()
        {	}

        public M2B_ServerGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public M2B_ServerGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 11188475; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(backend_id);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            backend_id = unpacker.ReadInt64();
        }

        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(backend_id);
            builder.Append(",");
            builder.Append("}");
        }

        /// <summary>
        /// Holds the same Int64.Parse delegate used for uid in C2B_GetGift, since the two fields
        /// share a type.
        /// </summary>
        static Utility.Parser<Int64> backendIdParser = Int64.Parse;
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                backend_id = Utility.Parse<Int64>(p, backendIdParser, ref offset);
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }


    /// <summary>
    /// Pairs one signed backend_id with an array of gift records.
    /// </summary>
    public class M2B_TargetGift : ProtocolData
    {
        public DB_GIFT_DATA[] giftData = new DB_GIFT_DATA[0];
        public Int64 backend_id;

        public M2B_TargetGift()
        {	}

        public M2B_TargetGift(BinaryUnpacker unpacker)
        {
            Unpack(unpacker);
        }

        public M2B_TargetGift(string p)
        {
            Parse(p);
        }

        public override uint Header
        {
            get{ return 6032047; }
        }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            // backend_id goes first even though giftData is declared first. Unpack, Append and
            // Parse all use this same order.
            packer.Write(backend_id);
            packer.Write(giftData);
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            backend_id = unpacker.ReadInt64();
            giftData = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
        }

        /// <summary>
        /// With backend_id = 5 the text is "{", base text, "5,", the gift list, "," and "}".
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(backend_id);
            builder.Append(",");
            Utility.AppendProtocols(builder, giftData);
            builder.Append(",");
            builder.Append("}");
        }

        static Utility.Parser<Int64> backendIdParser = Int64.Parse;
        /// <summary>
        /// Reads backend_id and then the gift list, each only if no '}' has been reached. Text
        /// holding only backend_id therefore keeps the existing giftData.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while(offset < p.Length && p[offset] != '{')
                ++offset;
            ++offset;
            base.Parse (p, ref offset);
            if(offset < p.Length && p[offset] != '}')
                backend_id = Utility.Parse<Int64>(p, backendIdParser, ref offset);
            if(offset < p.Length && p[offset] != '}')
                giftData = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while(offset < p.Length && p[offset] != '}')
                ++offset;
            ++offset;
        }
    }
}
