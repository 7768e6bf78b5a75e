/*
 * Message classes whose fields hold tokens, secrets, account ids, version strings, character lists
 * and result codes, each derived from ProtocolData with its own constant Header number. Each class
 * moves its fields in two forms. Pack and Unpack write and read a binary stream through
 * BinaryPacker and BinaryUnpacker. Append and Parse produce and read back a text form delimited by
 * braces. Every method calls its base counterpart before touching the class's own fields, and the
 * order of fields in Pack, Unpack, Append and Parse is the format itself, so a field added,
 * removed or moved in one of the four must be changed the same way in the other three. The
 * unpacker and string constructors simply fill a new instance by running Unpack or Parse.
 */
namespace Jalbevo
{
    #region Protocol Profile
    ///<summary>
    ///C2M_FBLogin
    ///</summary>
    public class C2M_FBLogin : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_FBLogin协议构造
        /// </summary>
        public C2M_FBLogin() { }
        /// <summary>
        /// 顺序反流水化之C2M_FBLogin协议构造
        /// </summary>
        public C2M_FBLogin(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_FBLogin构造
        /// </summary>
        public C2M_FBLogin(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 6023725u; } }
        
        /// <summary>
        /// FaceBook登录TOKEN
        /// </summary>
        public string token = string.Empty;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 流水化之C2M_FBLogin协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // The base part is written before the own fields, and Unpack reads the base first too;
            // if either side changed this order, every later read would start at the wrong place
            // in the stream.
            base.Pack(packer);
            // token and then version, both as strings; Unpack reads them back with ReadString in
            // exactly this order, so swapping two writes here without swapping the reads silently
            // exchanges the values.
            packer.Write(token);
            packer.Write(version);
        }

        /// <summary>
        /// 反流水化之C2M_FBLogin协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Mirrors Pack step for step: base first, then one ReadString per string field in the
            // order Pack wrote them.
            base.Unpack(unpacker);
            token = unpacker.ReadString();
            version = unpacker.ReadString();
        }

        /// <summary>
        /// 转换成字符串的C2M_FBLogin协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For token "abc" and version "1.2" the builder receives "{", the base text, then
            // "abc,1.2,}": every own field is followed by a comma, the last one included, before
            // the closing brace.
            builder.Append('{');
            base.Append(builder);
            builder.Append(token);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_FBLogin协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Skips any text before the opening brace and then steps past it. If no brace exists,
            // offset reaches p.Length and then goes one beyond, so every field guard below is
            // false and the fields keep the values they had.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // Each field is read only while text remains and the closing brace has not been
            // reached, so a string that closes early leaves the later fields untouched; on a newly
            // built object these stay string.Empty.
            if (offset < p.Length && p[offset] != '}') { token = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            // Passes over any text left before the closing brace, such as fields this class does
            // not know, then steps past the brace so offset ends just after this message, where an
            // enclosing parser can carry on.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_TwitterLogin
    ///</summary>
    public class C2M_TwitterLogin : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_TwitterLogin协议构造
        /// </summary>
        public C2M_TwitterLogin() { }
        /// <summary>
        /// 顺序反流水化之C2M_TwitterLogin协议构造
        /// </summary>
        public C2M_TwitterLogin(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_TwitterLogin构造
        /// </summary>
        public C2M_TwitterLogin(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 14779057u; } }
        
        /// <summary>
        /// Twitter登录TOKEN
        /// </summary>
        public string token = string.Empty;
        /// <summary>
        /// Twitter登录SECRET
        /// </summary>
        public string secret = string.Empty;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 流水化之C2M_TwitterLogin协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // Base part first, then token, secret and version as three strings; Unpack must read
            // the same three strings in this same order.
            base.Pack(packer);
            packer.Write(token);
            packer.Write(secret);
            packer.Write(version);
        }

        /// <summary>
        /// 反流水化之C2M_TwitterLogin协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // The reads match Pack one to one; inserting a field on only one side would shift
            // secret into version and leave the stream misaligned for anything after it.
            base.Unpack(unpacker);
            token = unpacker.ReadString();
            secret = unpacker.ReadString();
            version = unpacker.ReadString();
        }

        /// <summary>
        /// 转换成字符串的C2M_TwitterLogin协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // With token "t", secret "s" and version "1.2" the text becomes "{", base text,
            // "t,s,1.2,}", each field closed by a comma before the final brace.
            builder.Append('{');
            base.Append(builder);
            builder.Append(token);
            builder.Append(",");
            builder.Append(secret);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_TwitterLogin协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Moves offset to just past the first opening brace, ignoring anything before it.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // token, secret and version are read in the order Append wrote them; each guard stops
            // reading once the closing brace or the end of p is reached, so missing trailing
            // fields keep their current values.
            if (offset < p.Length && p[offset] != '}') { token = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { secret = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            // Skips whatever remains of this message and consumes the closing brace, leaving
            // offset on the character after it.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_FBBind
    ///</summary>
    public class C2M_FBBind : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_FBBind协议构造
        /// </summary>
        public C2M_FBBind() { }
        /// <summary>
        /// 顺序反流水化之C2M_FBBind协议构造
        /// </summary>
        public C2M_FBBind(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_FBBind构造
        /// </summary>
        public C2M_FBBind(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 3053807u; } }
        
        /// <summary>
        /// FaceBook登录TOKEN
        /// </summary>
        public string token = string.Empty;
        /// <summary>
        /// 账号AID
        /// </summary>
        public long aid = 0;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 流水化之C2M_FBBind协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // aid goes between two strings; packer.Write picks its long overload here, which is
            // why Unpack must use ReadInt64 at the same position.
            base.Pack(packer);
            packer.Write(token);
            packer.Write(aid);
            packer.Write(version);
        }

        /// <summary>
        /// 反流水化之C2M_FBBind协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // The read types follow the written types field by field: string, Int64, string.
            // Reading aid with a narrower reader would misplace version.
            base.Unpack(unpacker);
            token = unpacker.ReadString();
            aid = unpacker.ReadInt64();
            version = unpacker.ReadString();
        }

        /// <summary>
        /// 转换成字符串的C2M_FBBind协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For token "abc", aid 42 and version "1.2" this yields "{", base text,
            // "abc,42,1.2,}"; aid is written as its decimal text.
            builder.Append('{');
            base.Append(builder);
            builder.Append(token);
            builder.Append(",");
            builder.Append(aid);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_FBBind协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Finds and consumes the opening brace before the base part is parsed.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // token is taken as text; the next field needs a conversion, so it is handled
            // differently.
            if (offset < p.Length && p[offset] != '}') { token = Utility.Parse(p, ref offset); }
            // Utility.Parse receives long.Parse as the converter for aid, turning the field text
            // written by Append back into a long.
            if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse(p, long.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            // Skips to and past the closing brace, so offset lands right after this message.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///M2C_FBBind
    ///</summary>
    public class M2C_FBBind : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之M2C_FBBind协议构造
        /// </summary>
        public M2C_FBBind() { }
        /// <summary>
        /// 顺序反流水化之M2C_FBBind协议构造
        /// </summary>
        public M2C_FBBind(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换M2C_FBBind构造
        /// </summary>
        public M2C_FBBind(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 3751716u; } }
        
        /// <summary>
        /// 错误码
        /// </summary>
        public uint result = 0;
        /// <summary>
        /// FaceBook全局ID
        /// </summary>
        public string fb_uid = string.Empty;
        /// <summary>
        /// 角色列表
        /// </summary>
        public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];
        /// <summary>
        /// 流水化之M2C_FBBind协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // result is a uint and goes first after the base; fb_uid follows as a string and
            // charDatas last as an array.
            base.Pack(packer);
            packer.Write(result);
            packer.Write(fb_uid);
            // The whole character array goes through a single Write call; Unpack rebuilds it with
            // ReadProtocolArray of the same element type.
            packer.Write(charDatas);
        }

        /// <summary>
        /// 反流水化之M2C_FBBind协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Reads in Pack's order and types: UInt32 for result, a string for fb_uid, then the
            // DB_CHARACTER_DATA array.
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            fb_uid = unpacker.ReadString();
            // charDatas is replaced by a new array from the unpacker; no earlier element is kept.
            charDatas = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>();
        }

        /// <summary>
        /// 转换成字符串的M2C_FBBind协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // With result 0 and fb_uid "u1" the text starts "{", base text, "0,u1,", then the
            // rendered array, a comma, and "}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            builder.Append(fb_uid);
            builder.Append(",");
            // Utility.AppendProtocols writes the elements of charDatas into the same builder, and
            // Parse reads that text back with Utility.ParseProtocols of the same type.
            Utility.AppendProtocols<DB_CHARACTER_DATA>(builder, charDatas);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之M2C_FBBind协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Steps past the opening brace before anything else is read.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // uint.Parse is the converter here, matching the uint type that Append wrote as
            // decimal text.
            if (offset < p.Length && p[offset] != '}') { result = Utility.Parse(p, uint.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { fb_uid = Utility.Parse(p, ref offset); }
            // ToArray turns the parsed sequence into the array the field needs; if the text closes
            // before this field, charDatas keeps its prior value, which on a new object is the
            // zero-length array and not null.
            if (offset < p.Length && p[offset] != '}') { charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray(); }
            // Ignores any remaining text inside the braces and consumes the closing one.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///M2B_FBBind
    ///</summary>
    public class M2B_FBBind : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之M2B_FBBind协议构造
        /// </summary>
        public M2B_FBBind() { }
        /// <summary>
        /// 顺序反流水化之M2B_FBBind协议构造
        /// </summary>
        public M2B_FBBind(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换M2B_FBBind构造
        /// </summary>
        public M2B_FBBind(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 5832563u; } }
        
        /// <summary>
        /// 账号AID
        /// </summary>
        public long aid = 0;
        /// <summary>
        /// FaceBook全局ID
        /// </summary>
        public string fb_uid = string.Empty;
        /// <summary>
        /// 角色列表
        /// </summary>
        public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];
        /// <summary>
        /// 流水化之M2B_FBBind协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // Same layout as the result-bearing M2C_FBBind except that a long aid replaces the
            // uint result at the front, so the two classes cannot read each other's data.
            base.Pack(packer);
            packer.Write(aid);
            packer.Write(fb_uid);
            packer.Write(charDatas);
        }

        /// <summary>
        /// 反流水化之M2B_FBBind协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // ReadInt64 matches the long written for aid; fb_uid and the character array follow in
            // Pack's order.
            base.Unpack(unpacker);
            aid = unpacker.ReadInt64();
            fb_uid = unpacker.ReadString();
            // The array element type must stay DB_CHARACTER_DATA on both Pack and Unpack sides, or
            // the elements cannot be rebuilt.
            charDatas = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>();
        }

        /// <summary>
        /// 转换成字符串的M2B_FBBind协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For aid 42 and fb_uid "u1" the text begins "{", base text, "42,u1,", then the array
            // text, a comma and "}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(aid);
            builder.Append(",");
            builder.Append(fb_uid);
            builder.Append(",");
            Utility.AppendProtocols<DB_CHARACTER_DATA>(builder, charDatas);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之M2B_FBBind协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Finds the opening brace and moves past it.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // aid is converted with long.Parse; fb_uid and charDatas follow, each read only while
            // the closing brace has not been reached.
            if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse(p, long.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { fb_uid = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray(); }
            // Skips to the closing brace and steps past it so the caller's offset continues after
            // this message.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_TwitterBind
    ///</summary>
    public class C2M_TwitterBind : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_TwitterBind协议构造
        /// </summary>
        public C2M_TwitterBind() { }
        /// <summary>
        /// 顺序反流水化之C2M_TwitterBind协议构造
        /// </summary>
        public C2M_TwitterBind(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_TwitterBind构造
        /// </summary>
        public C2M_TwitterBind(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 8191996u; } }
        
        /// <summary>
        /// Twitter登录TOKEN
        /// </summary>
        public string token = string.Empty;
        /// <summary>
        /// Twitter登录SECRET
        /// </summary>
        public string secret = string.Empty;
        /// <summary>
        /// 账号AID
        /// </summary>
        public long aid = 0;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 流水化之C2M_TwitterBind协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // Four own fields in a fixed order: token, secret, aid, version; the long aid sits in
            // the middle, so Unpack must switch reader types at that exact point.
            base.Pack(packer);
            packer.Write(token);
            packer.Write(secret);
            packer.Write(aid);
            packer.Write(version);
        }

        /// <summary>
        /// 反流水化之C2M_TwitterBind协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Reads string, string, Int64, string, the same sequence Pack wrote.
            base.Unpack(unpacker);
            token = unpacker.ReadString();
            secret = unpacker.ReadString();
            aid = unpacker.ReadInt64();
            version = unpacker.ReadString();
        }

        /// <summary>
        /// 转换成字符串的C2M_TwitterBind协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // With token "t", secret "s", aid 42 and version "1.2" the text is "{", base text,
            // "t,s,42,1.2,}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(token);
            builder.Append(",");
            builder.Append(secret);
            builder.Append(",");
            builder.Append(aid);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_TwitterBind协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Consumes everything up to and including the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // token and secret are plain text fields, aid needs long.Parse, and version is text
            // again; a string that closes after secret leaves aid and version unchanged.
            if (offset < p.Length && p[offset] != '}') { token = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { secret = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse(p, long.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            // Consumes the rest of this message through its closing brace.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///M2C_TwitterBind
    ///</summary>
    public class M2C_TwitterBind : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之M2C_TwitterBind协议构造
        /// </summary>
        public M2C_TwitterBind() { }
        /// <summary>
        /// 顺序反流水化之M2C_TwitterBind协议构造
        /// </summary>
        public M2C_TwitterBind(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换M2C_TwitterBind构造
        /// </summary>
        public M2C_TwitterBind(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 716244u; } }
        
        /// <summary>
        /// 错误码
        /// </summary>
        public uint result = 0;
        /// <summary>
        /// Twitter全局ID
        /// </summary>
        public string twitter_uid = string.Empty;
        /// <summary>
        /// 流水化之M2C_TwitterBind协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // result and twitter_uid only; unlike M2C_FBBind there is no character array after
            // them.
            base.Pack(packer);
            packer.Write(result);
            packer.Write(twitter_uid);
        }

        /// <summary>
        /// 反流水化之M2C_TwitterBind协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // ReadUInt32 then ReadString, matching the two writes in Pack.
            base.Unpack(unpacker);
            result = unpacker.ReadUInt32();
            twitter_uid = unpacker.ReadString();
        }

        /// <summary>
        /// 转换成字符串的M2C_TwitterBind协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For result 0 and twitter_uid "u1" this gives "{", base text, "0,u1,}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(result);
            builder.Append(",");
            builder.Append(twitter_uid);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之M2C_TwitterBind协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Moves past the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // result is converted with uint.Parse, matching its unsigned type; twitter_uid is read
            // as text.
            if (offset < p.Length && p[offset] != '}') { result = Utility.Parse(p, uint.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { twitter_uid = Utility.Parse(p, ref offset); }
            // Skips to and past the closing brace.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///M2B_TwitterBind
    ///</summary>
    public class M2B_TwitterBind : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之M2B_TwitterBind协议构造
        /// </summary>
        public M2B_TwitterBind() { }
        /// <summary>
        /// 顺序反流水化之M2B_TwitterBind协议构造
        /// </summary>
        public M2B_TwitterBind(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换M2B_TwitterBind构造
        /// </summary>
        public M2B_TwitterBind(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 1733475u; } }
        
        /// <summary>
        /// 账号AID
        /// </summary>
        public long aid = 0;
        /// <summary>
        /// Twitter全局ID
        /// </summary>
        public string twitter_uid = string.Empty;
        /// <summary>
        /// 流水化之M2B_TwitterBind协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // aid is written as a long before twitter_uid; the reader must expect Int64 first.
            base.Pack(packer);
            packer.Write(aid);
            packer.Write(twitter_uid);
        }

        /// <summary>
        /// 反流水化之M2B_TwitterBind协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Reads back aid and then twitter_uid, in the order Pack wrote them.
            base.Unpack(unpacker);
            aid = unpacker.ReadInt64();
            twitter_uid = unpacker.ReadString();
        }

        /// <summary>
        /// 转换成字符串的M2B_TwitterBind协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // With aid 42 and twitter_uid "u1" the text is "{", base text, "42,u1,}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(aid);
            builder.Append(",");
            builder.Append(twitter_uid);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之M2B_TwitterBind协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Steps over any leading text and the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // aid uses long.Parse; twitter_uid is read as text only if the closing brace has not
            // yet appeared.
            if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse(p, long.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { twitter_uid = Utility.Parse(p, ref offset); }
            // Finishes on the character after the closing brace.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_Relogin
    ///</summary>
    public class C2M_Relogin : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_Relogin协议构造
        /// </summary>
        public C2M_Relogin() { }
        /// <summary>
        /// 顺序反流水化之C2M_Relogin协议构造
        /// </summary>
        public C2M_Relogin(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_Relogin构造
        /// </summary>
        public C2M_Relogin(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 15959567u; } }
        
        /// <summary>
        /// 账号AID
        /// </summary>
        public long aid = 0;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 客户端外网实际IP
        /// </summary>
        public string ip = string.Empty;
        /// <summary>
        /// 客户端外网实际端口
        /// </summary>
        public int port = 0;
        /// <summary>
        /// 角色待协议ID
        /// </summary>
        public uint protocol_id = 0;
        /// <summary>
        /// 角色待协议参数
        /// </summary>
        public string protocol_param = string.Empty;
        /// <summary>
        /// 流水化之C2M_Relogin协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // Six own fields of mixed types: long aid, strings version and ip, int port, uint
            // protocol_id and string protocol_param; each write picks the overload for its field
            // type.
            base.Pack(packer);
            packer.Write(aid);
            packer.Write(version);
            packer.Write(ip);
            packer.Write(port);
            packer.Write(protocol_id);
            packer.Write(protocol_param);
        }

        /// <summary>
        /// 反流水化之C2M_Relogin协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Each reader matches the writer at the same position: Int64, String, String, Int32,
            // UInt32, String. Changing port or protocol_id to another integer width on one side
            // only would misalign protocol_param.
            base.Unpack(unpacker);
            aid = unpacker.ReadInt64();
            version = unpacker.ReadString();
            ip = unpacker.ReadString();
            port = unpacker.ReadInt32();
            protocol_id = unpacker.ReadUInt32();
            protocol_param = unpacker.ReadString();
        }

        /// <summary>
        /// 转换成字符串的C2M_Relogin协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For aid 42, version "1.0", an empty ip, port 7000, protocol_id 5 and an empty
            // protocol_param the text is "{", base text, "42,1.0,,7000,5,,}"; empty strings still
            // get their comma.
            builder.Append('{');
            base.Append(builder);
            builder.Append(aid);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append(ip);
            builder.Append(",");
            builder.Append(port);
            builder.Append(",");
            builder.Append(protocol_id);
            builder.Append(",");
            builder.Append(protocol_param);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_Relogin协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Finds the opening brace and moves past it.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // The converter passed to Utility.Parse follows each field's type: long.Parse for aid,
            // int.Parse for port, uint.Parse for protocol_id; string fields use the overload with
            // no converter.
            if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse(p, long.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { ip = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { port = Utility.Parse(p, int.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { protocol_id = Utility.Parse(p, uint.Parse, ref offset); }
            // protocol_param is last; if the text closes earlier, this and any fields after the
            // break keep their current values.
            if (offset < p.Length && p[offset] != '}') { protocol_param = Utility.Parse(p, ref offset); }
            // Skips any leftover text and the closing brace, so offset ends just after this
            // message.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_CreateRole
    ///</summary>
    public class C2M_CreateRole : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_CreateRole协议构造
        /// </summary>
        public C2M_CreateRole() { }
        /// <summary>
        /// 顺序反流水化之C2M_CreateRole协议构造
        /// </summary>
        public C2M_CreateRole(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_CreateRole构造
        /// </summary>
        public C2M_CreateRole(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 3148610u; } }
        
        /// <summary>
        /// 账号
        /// </summary>
        public string account = string.Empty;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 角色编号
        /// </summary>
        public uint charXid = 0;
        /// <summary>
        /// 国家编号
        /// </summary>
        public uint countryXid = 0;
        /// <summary>
        /// 流水化之C2M_CreateRole协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // account, version and name are strings; charXid and countryXid follow as uints, and
            // Unpack must read two UInt32 values at the end.
            base.Pack(packer);
            packer.Write(account);
            packer.Write(version);
            packer.Write(name);
            packer.Write(charXid);
            packer.Write(countryXid);
        }

        /// <summary>
        /// 反流水化之C2M_CreateRole协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Reads in the same order and types as Pack: three strings and then two UInt32 values.
            base.Unpack(unpacker);
            account = unpacker.ReadString();
            version = unpacker.ReadString();
            name = unpacker.ReadString();
            charXid = unpacker.ReadUInt32();
            countryXid = unpacker.ReadUInt32();
        }

        /// <summary>
        /// 转换成字符串的C2M_CreateRole协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For account "a", version "1.0", name "n", charXid 3 and countryXid 1 the text is
            // "{", base text, "a,1.0,n,3,1,}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(account);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append(name);
            builder.Append(",");
            builder.Append(charXid);
            builder.Append(",");
            builder.Append(countryXid);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_CreateRole协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Skips to and past the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // Text fields are read first; charXid and countryXid then go through uint.Parse, and
            // each read stops once the closing brace is reached.
            if (offset < p.Length && p[offset] != '}') { account = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { name = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { charXid = Utility.Parse(p, uint.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { countryXid = Utility.Parse(p, uint.Parse, ref offset); }
            // Consumes the remainder and the closing brace.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_FBCreateRole
    ///</summary>
    public class C2M_FBCreateRole : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_FBCreateRole协议构造
        /// </summary>
        public C2M_FBCreateRole() { }
        /// <summary>
        /// 顺序反流水化之C2M_FBCreateRole协议构造
        /// </summary>
        public C2M_FBCreateRole(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_FBCreateRole构造
        /// </summary>
        public C2M_FBCreateRole(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 7490301u; } }
        
        /// <summary>
        /// FaceBook登录TOKEN
        /// </summary>
        public string token = string.Empty;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 角色编号
        /// </summary>
        public uint charXid = 0;
        /// <summary>
        /// 国家编号
        /// </summary>
        public uint countryXid = 0;
        /// <summary>
        /// 流水化之C2M_FBCreateRole协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // Same layout as C2M_CreateRole with token in place of account: three strings, then
            // charXid and countryXid as uints.
            base.Pack(packer);
            packer.Write(token);
            packer.Write(version);
            packer.Write(name);
            packer.Write(charXid);
            packer.Write(countryXid);
        }

        /// <summary>
        /// 反流水化之C2M_FBCreateRole协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Mirrors Pack: three ReadString calls and then two ReadUInt32 calls.
            base.Unpack(unpacker);
            token = unpacker.ReadString();
            version = unpacker.ReadString();
            name = unpacker.ReadString();
            charXid = unpacker.ReadUInt32();
            countryXid = unpacker.ReadUInt32();
        }

        /// <summary>
        /// 转换成字符串的C2M_FBCreateRole协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For token "t", version "1.0", name "n", charXid 3 and countryXid 1 the builder
            // receives "{", base text, "t,1.0,n,3,1,}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(token);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append(name);
            builder.Append(",");
            builder.Append(charXid);
            builder.Append(",");
            builder.Append(countryXid);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_FBCreateRole协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Moves offset past the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // token, version and name are read as text, and the two ids with uint.Parse, in the
            // order Append produced them.
            if (offset < p.Length && p[offset] != '}') { token = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { name = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { charXid = Utility.Parse(p, uint.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { countryXid = Utility.Parse(p, uint.Parse, ref offset); }
            // Finishes just after the closing brace.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_TwitterCreateRole
    ///</summary>
    public class C2M_TwitterCreateRole : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_TwitterCreateRole协议构造
        /// </summary>
        public C2M_TwitterCreateRole() { }
        /// <summary>
        /// 顺序反流水化之C2M_TwitterCreateRole协议构造
        /// </summary>
        public C2M_TwitterCreateRole(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_TwitterCreateRole构造
        /// </summary>
        public C2M_TwitterCreateRole(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 16410428u; } }
        
        /// <summary>
        /// Twitter登录TOKEN
        /// </summary>
        public string token = string.Empty;
        /// <summary>
        /// Twitter登录SECRET
        /// </summary>
        public string secret = string.Empty;
        /// <summary>
        /// 版本号
        /// </summary>
        public string version = string.Empty;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string name = string.Empty;
        /// <summary>
        /// 角色编号
        /// </summary>
        public uint charXid = 0;
        /// <summary>
        /// 国家编号
        /// </summary>
        public uint countryXid = 0;
        /// <summary>
        /// 流水化之C2M_TwitterCreateRole协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // Six own fields: four strings (token, secret, version, name) followed by the uints
            // charXid and countryXid.
            base.Pack(packer);
            packer.Write(token);
            packer.Write(secret);
            packer.Write(version);
            packer.Write(name);
            packer.Write(charXid);
            packer.Write(countryXid);
        }

        /// <summary>
        /// 反流水化之C2M_TwitterCreateRole协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // The reads follow Pack exactly; secret sits between token and version on both sides.
            base.Unpack(unpacker);
            token = unpacker.ReadString();
            secret = unpacker.ReadString();
            version = unpacker.ReadString();
            name = unpacker.ReadString();
            charXid = unpacker.ReadUInt32();
            countryXid = unpacker.ReadUInt32();
        }

        /// <summary>
        /// 转换成字符串的C2M_TwitterCreateRole协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // With token "t", secret "s", version "1.0", name "n", charXid 3 and countryXid 1 the
            // text is "{", base text, "t,s,1.0,n,3,1,}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(token);
            builder.Append(",");
            builder.Append(secret);
            builder.Append(",");
            builder.Append(version);
            builder.Append(",");
            builder.Append(name);
            builder.Append(",");
            builder.Append(charXid);
            builder.Append(",");
            builder.Append(countryXid);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_TwitterCreateRole协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Skips to and past the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // Fields are read in Append's order, four as text and the last two through uint.Parse;
            // a string that closes early leaves the remaining fields as they were.
            if (offset < p.Length && p[offset] != '}') { token = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { secret = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { version = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { name = Utility.Parse(p, ref offset); }
            if (offset < p.Length && p[offset] != '}') { charXid = Utility.Parse(p, uint.Parse, ref offset); }
            if (offset < p.Length && p[offset] != '}') { countryXid = Utility.Parse(p, uint.Parse, ref offset); }
            // Skips the rest and steps past the closing brace.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///C2M_Disconnect
    ///</summary>
    public class C2M_Disconnect : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之C2M_Disconnect协议构造
        /// </summary>
        public C2M_Disconnect() { }
        /// <summary>
        /// 顺序反流水化之C2M_Disconnect协议构造
        /// </summary>
        public C2M_Disconnect(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换C2M_Disconnect构造
        /// </summary>
        public C2M_Disconnect(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 7290319u; } }
        
        /// <summary>
        /// 流水化之C2M_Disconnect协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // No own fields: the packed form holds only what the base part writes.
            base.Pack(packer);
        }

        /// <summary>
        /// 反流水化之C2M_Disconnect协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Only the base part is read, matching Pack.
            base.Unpack(unpacker);
        }

        /// <summary>
        /// 转换成字符串的C2M_Disconnect协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // With no own fields there is no comma after the base text, so the result is just "{",
            // base text, "}".
            builder.Append('{');
            base.Append(builder);
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之C2M_Disconnect协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Finds and consumes the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // There are no own fields, so this goes straight to the closing brace after the base
            // part and steps past it.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///B2C_Disconnect
    ///</summary>
    public class B2C_Disconnect : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之B2C_Disconnect协议构造
        /// </summary>
        public B2C_Disconnect() { }
        /// <summary>
        /// 顺序反流水化之B2C_Disconnect协议构造
        /// </summary>
        public B2C_Disconnect(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换B2C_Disconnect构造
        /// </summary>
        public B2C_Disconnect(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 15903451u; } }
        
        /// <summary>
        /// 流水化之B2C_Disconnect协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // Nothing beyond the base part is written, the same as C2M_Disconnect; only Header
            // differs between the two.
            base.Pack(packer);
        }

        /// <summary>
        /// 反流水化之B2C_Disconnect协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // Reads the base part only.
            base.Unpack(unpacker);
        }

        /// <summary>
        /// 转换成字符串的B2C_Disconnect协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // Produces "{", base text, "}" with no comma, since there are no own fields.
            builder.Append('{');
            base.Append(builder);
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之B2C_Disconnect协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Moves past the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // Skips to the closing brace and past it; nothing of this class's own is read.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion

    #region Protocol Profile
    ///<summary>
    ///M2B_DisconnectClient
    ///</summary>
    public class M2B_DisconnectClient : ProtocolData
    {
        /// <summary>
        /// 顺序流水化之M2B_DisconnectClient协议构造
        /// </summary>
        public M2B_DisconnectClient() { }
        /// <summary>
        /// 顺序反流水化之M2B_DisconnectClient协议构造
        /// </summary>
        public M2B_DisconnectClient(BinaryUnpacker unpacker) { Unpack(unpacker); }
        /// <summary>
        /// 字符串转换M2B_DisconnectClient构造
        /// </summary>
        public M2B_DisconnectClient(string p) { Parse(p); }
        /// <summary>
        /// 报头内容
        /// </summary>
        public override uint Header{ get { return 4768600u; } }
        
        /// <summary>
        /// 账号AID
        /// </summary>
        public long aid = 0;
        /// <summary>
        /// 流水化之M2B_DisconnectClient协议
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            // The single own field aid is written as a long after the base part.
            base.Pack(packer);
            packer.Write(aid);
        }

        /// <summary>
        /// 反流水化之M2B_DisconnectClient协议
        /// </summary>
        public override void Unpack(BinaryUnpacker unpacker)
        {
            // ReadInt64 matches the long written by Pack.
            base.Unpack(unpacker);
            aid = unpacker.ReadInt64();
        }

        /// <summary>
        /// 转换成字符串的M2B_DisconnectClient协议
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            // For aid 42 the text is "{", base text, "42,}".
            builder.Append('{');
            base.Append(builder);
            builder.Append(aid);
            builder.Append(",");
            builder.Append('}');
        }

        /// <summary>
        /// 字符串转换之M2B_DisconnectClient协议
        /// </summary>
        public override void Parse(string p, ref int offset)
        {
            // Skips to and past the opening brace.
            while (offset < p.Length && p[offset] != '{') { ++offset; }
            ++offset;
            base.Parse(p, ref offset);
            // aid is read with long.Parse only when text remains before the closing brace;
            // otherwise it keeps its current value, 0 on a new object.
            if (offset < p.Length && p[offset] != '}') { aid = Utility.Parse(p, long.Parse, ref offset); }
            // Consumes any remaining text and the closing brace, leaving offset just after this
            // message.
            while (offset < p.Length && p[offset] != '}') { ++offset; }
            ++offset;
        }
    }
    #endregion
}
