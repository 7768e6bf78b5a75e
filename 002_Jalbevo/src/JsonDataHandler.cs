/*
 * Defines message types that each carry a fixed set of fields and move them in two forms: a binary
 * form through Pack and Unpack, and a brace-delimited text form through Append and Parse. Every
 * class first lets ProtocolData handle its own part, then handles its own fields in one fixed
 * order. All four methods of a class must use that same order, because fields are read back by
 * position and nothing in either form names them. Nested records such as DB_COIN_DATA, and arrays
 * of them, are passed on to their own Append, to packer.Write, to ReadProtocol or
 * ReadProtocolArray, and to the Utility helpers. Each class also reports a constant Header, and
 * the values differ among the classes here. Constructors build an empty message or fill one from a
 * BinaryUnpacker or a string.
 */
using System.Text;
using UnityEngine;
namespace Jalbevo
{
    /// <summary>
    /// Carries result, transaction_id, coinData and ticket, in that order, on both the binary and
    /// the text paths. The field initializers give a message that was never filled a non-null
    /// string and a non-null coinData, so Pack and Append can run on it directly.
    /// </summary>
    public class B2C_BuyStoreIOS : ProtocolData
    {
        public uint result;
        public string transaction_id = string.Empty;
        public DB_COIN_DATA coinData = new DB_COIN_DATA();
        public int ticket;
        /// <summary>
        /// Leaves every field at its initializer: zero for the numbers, an empty transaction_id and
        /// a new DB_COIN_DATA.
        /// </summary>
        public B2C_BuyStoreIOS() : base() { }
        /// <summary>
        /// Field initializers run before this body, so Unpack overwrites them and the message holds
        /// whatever the unpacker supplies. Any exception thrown inside Unpack propagates out of the
        /// constructor.
        /// </summary>
        public B2C_BuyStoreIOS(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        /// <summary>
        /// Hands the text to the single-argument Parse from the base class rather than the offset
        /// overload defined below.
        /// </summary>
        public B2C_BuyStoreIOS(string p) : base() { Parse(p); }
        /// <summary>
        /// A fixed constant per class. All the classes shown return different values, so changing
        /// one here can make it equal another's.
        /// </summary>
        public override uint Header { get { return 15113863u; } }
        /// <summary>
        /// Writes the base data first, then the four fields. Unpack reads them back in exactly this
        /// order, so adding, removing or reordering a Write here without the same change in Unpack
        /// shifts every later field.
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(transaction_id);
            // The nested record is written at this position, and Unpack reads it back with
            // ReadProtocol<DB_COIN_DATA> at the same position.
            packer.Write(coinData);
            packer.Write(ticket);
        }
        /// <summary>
        /// Each read type matches the written type: uint, string, nested DB_COIN_DATA, then int.
        /// Reading ticket with a different width would change where the data after this message
        /// starts.
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            transaction_id = unpacker.ReadString();
            coinData = unpacker.ReadProtocol<DB_COIN_DATA>();
            ticket = unpacker.ReadInt32();
        }
        /// <summary>
        /// Emits '{', then whatever base.Append writes, then each field followed by a comma, then
        /// '}'. The last field carries a trailing comma too. With result 0, transaction_id "t1" and
        /// ticket 3, the text reads '{' + base text + '0,t1,' + coinData text + ',3,}'.
        /// </summary>
        public override void Append(StringBuilder builder)
        {
            builder.Append("{");
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            builder.Append(transaction_id);
            builder.Append(",");
            // The nested record's own text is written inline between the two surrounding commas,
            // and Parse hands this position to Utility.Parse<DB_COIN_DATA>.
            coinData.Append(builder);
            builder.Append(",");
            builder.Append(ticket);
            builder.Append(",");
            builder.Append("}");
        }
        /// <summary>
        /// Skips to the next '{' and past it, lets the base class read its part, then reads each
        /// field only while the current character is not '}'. A text that closes early therefore
        /// leaves the remaining fields at their prior values. Finally it skips any leftover
        /// characters up to '}' and steps past that brace, so offset ends just after this object.
        /// If the text holds no '{', offset becomes p.Length + 1 and every guard in this method
        /// fails.
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // Each guard looks at whatever character the previous step left offset on. The four
            // reads must stay in the same order that Append writes them.
            if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
            if (offset < p.Length && p[offset] != '}') transaction_id = Utility.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
            if (offset < p.Length && p[offset] != '}') ticket = Utility.Parse<int>(p, int.Parse, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Holds one uint, xid, after the base part. With xid 7, Append produces '{' + base text +
    /// '7,}'. Parse passes the position after the base part to Utility.Parse&lt;uint&gt; only if
    /// the character there is not '}'.
    /// </summary>
    public class C2B_SetPlayCharacter : ProtocolData
    {
        public uint xid;
        public C2B_SetPlayCharacter() : base() { }
        public C2B_SetPlayCharacter(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public C2B_SetPlayCharacter(string p) : base() { Parse(p); }
        public override uint Header { get { return 1774793u; } }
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Pairs a uint result with a nested DB_PLAY_CHARACTER_DATA. The nested record is written by
    /// packer.Write and read with ReadProtocol. In text form, its Append output sits between the
    /// comma after result and a trailing comma.
    /// </summary>
    public class B2C_SetPlayCharacter : ProtocolData
    {
        public uint result;
        /// <summary>
        /// Starts non-null so that Append can call data.Append on a message that has not been
        /// filled.
        /// </summary>
        public DB_PLAY_CHARACTER_DATA data = new DB_PLAY_CHARACTER_DATA();
        public B2C_SetPlayCharacter() : base() { }
        public B2C_SetPlayCharacter(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public B2C_SetPlayCharacter(string p) : base() { Parse(p); }
        public override uint Header { get { return 5375317u; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
            // When the text reaches '}' right after result, this read is skipped and data keeps
            // the object it already had.
            if (offset < p.Length && p[offset] != '}') data = Utility.Parse<DB_PLAY_CHARACTER_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Same layout as C2B_SetPlayCharacter, a single uint xid; the two classes differ only in their
    /// Header constant.
    /// </summary>
    public class C2B_SetPlayBoss : ProtocolData
    {
        public uint xid;
        public C2B_SetPlayBoss() : base() { }
        public C2B_SetPlayBoss(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public C2B_SetPlayBoss(string p) : base() { Parse(p); }
        public override uint Header { get { return 5791034u; } }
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') xid = Utility.Parse<uint>(p, uint.Parse, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Same field layout as B2C_SetPlayCharacter, reusing DB_PLAY_CHARACTER_DATA for its payload;
    /// only Header differs.
    /// </summary>
    public class B2C_SetPlayBoss : ProtocolData
    {
        public uint result;
        public DB_PLAY_CHARACTER_DATA data = new DB_PLAY_CHARACTER_DATA();
        public B2C_SetPlayBoss() : base() { }
        public B2C_SetPlayBoss(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public B2C_SetPlayBoss(string p) : base() { Parse(p); }
        public override uint Header { get { return 1268713u; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
            if (offset < p.Length && p[offset] != '}') data = Utility.Parse<DB_PLAY_CHARACTER_DATA>(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Carries one 64-bit uid after the base part.
    /// </summary>
    public class C2B_GetGift : ProtocolData
    {
        public long uid;
        public C2B_GetGift() : base() { }
        public C2B_GetGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public C2B_GetGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 9342427u; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(uid);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            // ReadInt64 here and long.Parse in Parse must match the long that Pack and Append
            // write. A 32-bit read would take only part of the value and shift what follows.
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') uid = Utility.Parse<long>(p, long.Parse, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// The wire and text order is result, ticket, removeData, coinData, charDatas, which differs
    /// from the order the fields are declared in. Pack, Unpack, Append and Parse all follow the
    /// wire order, so any change must keep those four in step with each other rather than with the
    /// declarations.
    /// </summary>
    public class B2C_GetGift : ProtocolData
    {
        public uint result;
        public DB_GIFT_DATA removeData = new DB_GIFT_DATA();
        public DB_COIN_DATA coinData = new DB_COIN_DATA();
        /// <summary>
        /// Starts as an empty array, not null, so Pack and Utility.AppendProtocols receive a real
        /// array when no character data was set.
        /// </summary>
        public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];
        public int ticket;
        public B2C_GetGift() : base() { }
        public B2C_GetGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public B2C_GetGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 9288405u; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(result);
            packer.Write(ticket);
            packer.Write(removeData);
            packer.Write(coinData);
            // The array is written in one call and read back by a single ReadProtocolArray call.
            // In both methods it is the last item.
            packer.Write(charDatas);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            // ticket is read second, right after result, to match Pack, even though it is the last
            // field declared.
            ticket = unpacker.ReadInt32();
            removeData = unpacker.ReadProtocol<DB_GIFT_DATA>();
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
            removeData.Append(builder);
            builder.Append(",");
            coinData.Append(builder);
            builder.Append(",");
            // AppendProtocols writes the whole array, and the single comma after it separates the
            // array from the closing brace like any scalar field.
            Utility.AppendProtocols(builder, charDatas);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
            if (offset < p.Length && p[offset] != '}') ticket = Utility.Parse<int>(p, int.Parse, ref offset);
            if (offset < p.Length && p[offset] != '}') removeData = Utility.Parse<DB_GIFT_DATA>(p, ref offset);
            if (offset < p.Length && p[offset] != '}') coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
            // The collection returned by ParseProtocols is turned into an array here. If the text
            // closes before this field, charDatas keeps its previous array.
            if (offset < p.Length && p[offset] != '}') charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Has no fields of its own, so each method only forwards to the base class. Its text form is
    /// '{' + base text + '}' with no trailing comma, and Parse simply skips to the closing brace
    /// after the base part.
    /// </summary>
    public class C2B_AllGetGift : ProtocolData
    {
        public C2B_AllGetGift() : base() { }
        public C2B_AllGetGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public C2B_AllGetGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 5034277u; } }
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Like B2C_GetGift, except that removeDatas is an array of DB_GIFT_DATA rather than a single
    /// record. The order is result, ticket, removeDatas, coinData, charDatas on every path, again
    /// unlike the declaration order.
    /// </summary>
    public class B2C_AllGetGift : ProtocolData
    {
        public uint result;
        public DB_GIFT_DATA[] removeDatas = new DB_GIFT_DATA[0];
        public DB_COIN_DATA coinData = new DB_COIN_DATA();
        public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];
        public int ticket;
        public B2C_AllGetGift() : base() { }
        public B2C_AllGetGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public B2C_AllGetGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 1237245u; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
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
            // Two arrays surround a single record here, so ReadProtocolArray and ReadProtocol must
            // keep exactly this alternation to match Pack.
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
            Utility.AppendProtocols(builder, removeDatas);
            builder.Append(",");
            coinData.Append(builder);
            builder.Append(",");
            Utility.AppendProtocols(builder, charDatas);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') result = Utility.Parse<uint>(p, uint.Parse, ref offset);
            if (offset < p.Length && p[offset] != '}') ticket = Utility.Parse<int>(p, int.Parse, ref offset);
            // Array fields are guarded like scalars. If '}' follows ticket, offset stays on that
            // brace, so removeDatas, coinData and charDatas are all skipped and keep their current
            // values.
            if (offset < p.Length && p[offset] != '}') removeDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            if (offset < p.Length && p[offset] != '}') coinData = Utility.Parse<DB_COIN_DATA>(p, ref offset);
            if (offset < p.Length && p[offset] != '}') charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Carries only an array of DB_GIFT_DATA, which defaults to empty. In text form, the
    /// AppendProtocols output is followed by ',' and then '}'.
    /// </summary>
    public class B2C_UpdateGift : ProtocolData
    {
        public DB_GIFT_DATA[] giftDatas = new DB_GIFT_DATA[0];
        public B2C_UpdateGift() : base() { }
        public B2C_UpdateGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public B2C_UpdateGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 8725273u; } }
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
            Utility.AppendProtocols(builder, giftDatas);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') giftDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Same single-array layout as B2C_UpdateGift and M2B_NoticeUpdateGift; the three differ only
    /// in Header, so each must keep its own constant.
    /// </summary>
    public class B2M_NoticeUpdateGift : ProtocolData
    {
        public DB_GIFT_DATA[] giftDatas = new DB_GIFT_DATA[0];
        public B2M_NoticeUpdateGift() : base() { }
        public B2M_NoticeUpdateGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public B2M_NoticeUpdateGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 3890976u; } }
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
            Utility.AppendProtocols(builder, giftDatas);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') giftDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Mirrors B2M_NoticeUpdateGift field for field. Each class declares and handles its own
    /// giftDatas, so editing one leaves the others unchanged.
    /// </summary>
    public class M2B_NoticeUpdateGift : ProtocolData
    {
        public DB_GIFT_DATA[] giftDatas = new DB_GIFT_DATA[0];
        public M2B_NoticeUpdateGift() : base() { }
        public M2B_NoticeUpdateGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public M2B_NoticeUpdateGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 12684448u; } }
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
            Utility.AppendProtocols(builder, giftDatas);
            builder.Append(",");
            builder.Append("}");
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') giftDatas = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Carries one long, backend_id. The ReadInt64 in Unpack and long.Parse in Parse match the long
    /// written by Pack and Append.
    /// </summary>
    public class M2B_ServerGift : ProtocolData
    {
        public long backend_id;
        public M2B_ServerGift() : base() { }
        public M2B_ServerGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public M2B_ServerGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 11188475u; } }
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            if (offset < p.Length && p[offset] != '}') backend_id = Utility.Parse<long>(p, long.Parse, ref offset);
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
    /// <summary>
    /// Carries backend_id followed by an array of DB_GIFT_DATA named giftData. The long comes first
    /// in every method, and Unpack reads it before calling ReadProtocolArray, so the two cannot
    /// swap places in one method alone.
    /// </summary>
    public class M2B_TargetGift : ProtocolData
    {
        public long backend_id;
        public DB_GIFT_DATA[] giftData = new DB_GIFT_DATA[0];
        public M2B_TargetGift() : base() { }
        public M2B_TargetGift(BinaryUnpacker unpacker) : base() { Unpack(unpacker); }
        public M2B_TargetGift(string p) : base() { Parse(p); }
        public override uint Header { get { return 6032047u; } }
        public override void Pack(BinaryPacker packer)
        {
            base.Pack(packer);
            packer.Write(backend_id);
            packer.Write(giftData);
        }
        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack(unpacker);
            backend_id = unpacker.ReadInt64();
            giftData = unpacker.ReadProtocolArray<DB_GIFT_DATA>();
        }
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
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset; ++offset;
            base.Parse(p, ref offset);
            // For a freshly built message whose text closes right after the base part, both fields
            // keep their defaults: zero and an empty array.
            if (offset < p.Length && p[offset] != '}') backend_id = Utility.Parse<long>(p, long.Parse, ref offset);
            if (offset < p.Length && p[offset] != '}') giftData = Utility.ParseProtocols<DB_GIFT_DATA>(p, ref offset).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset; ++offset;
        }
    }
}
