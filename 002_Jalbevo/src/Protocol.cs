#pragma warning disable 1591
using System;
using System.Text;

namespace Jalbevo
{
    /// <summary>
    /// Base of every message. It has no fields and each virtual step does nothing, so the base
    /// calls at the top of every override add no bytes or text. Those calls still keep the chain in
    /// order for deeper subclasses such as B2C_LeadCountry.
    /// </summary>
    public class ProtocolData
    {
        public ProtocolData() { }
        /// <summary>
        /// These two constructors ignore their argument. Subclasses do not chain to them; they call
        /// Unpack or Parse themselves in their own constructor bodies.
        /// </summary>
        public ProtocolData(BinaryUnpacker unpacker) { }
        public ProtocolData(String p) { }

        /// <summary>
        /// Any type that does not override this returns zero. That includes DB_DATA and every
        /// record class below, so all those records share one header value.
        /// </summary>
        public virtual uint Header { get { return 0U; } }
        public virtual void Pack(BinaryPacker packer) { }
        public virtual void Unpack(BinaryUnpacker unpacker) { }

        public virtual void Append(System.Text.StringBuilder builder) { }

        /// <summary>
        /// Builds the text form by running the most derived Append, so ToString on a B2M_Login
        /// whose uServerID is 7 gives "{7,}".
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            Append( builder );
            return builder.ToString();
        }

        /// <summary>
        /// Moves offset forward past what it reads. Callers that chain parses pass the same offset
        /// on, so each nested message starts where the previous one ended.
        /// </summary>
        public virtual void Parse(string p,ref int offset) { }

        public void Parse(string p)
        {
            // Starting at zero works because every override first skips forward to its opening
            // brace, so any text before it is passed over.
            int offset = 0;
            Parse( p, ref offset );
        }

        /// <summary>
        /// Shallow copy: arrays such as server_values and nested message objects are shared between
        /// the copy and the original, so changing an element through one changes the other. The as
        /// cast gives null when the object is not a V.
        /// </summary>
        public V MemberwiseClone<V>() where V:ProtocolData
        {
            return MemberwiseClone() as V;
        }
    }

    //프로토콜 데이타 클래스의 컬럼 이름과 디비 테이블이름이 다를때
    //아래 어트리뷰트를 이용해 테이블을 명시 해줌
    public class SQLAttribute : Attribute
    {
        /// <summary>
        /// Holds the table name given as [SQL("account")] or [SQL("server_value")]. C# lets the
        /// Attribute suffix be left off when the attribute is applied.
        /// </summary>
        public string table;
        public SQLAttribute(string p)
        {
            this.table = p;
        }
    }

    //프로토콜 데이타는 멤버 이름과 sql 컬럼 이름이 같아야함
    //그렇지 않은 경우 해당 데이터 클래서의 멤버중 제외 할 곳을 아래 어트리뷰트 사용해서 명시
    public class SkipSQL : Attribute
    {

    }

    /// <summary>
    /// Marker with no data; only its presence on a member can carry meaning.
    /// </summary>
    public class PackNow : Attribute
    {

    }

    /// <summary>
/// Database에 저장하는 데이터
/// </summary>
public class DB_DATA : ProtocolData
    {
        /// <summary>
        /// Adds no fields and does not override Header, so every record derived from it reports
        /// zero from Header.
        /// </summary>
        public DB_DATA() { }
    }





    /// <summary>
    /// Carries no fields. Pack and Unpack move no bytes and the text form is just "{}", so only its
    /// Header tells it apart from other messages.
    /// </summary>
    public class Ping : ProtocolData
    {
        public Ping() { }
        public Ping(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public Ping(string p) { this.Parse( p ); }

        public override uint Header { get { return 0xb85815U; } }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            // This increments even when no brace was found. For an empty string, offset goes to 1
            // here and to 2 after the closing step, and nothing is read.
            ++offset;
            base.Parse( p, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            // Steps past the closing brace so that a containing message's Parse continues with its
            // next field.
            ++offset;
        }
    }
    public class B2M_Login : ProtocolData 
    {
        /// <summary>
        /// Single byte: it is packed with the byte overload, read back with ReadByte and parsed
        /// from text with byte.Parse.
        /// </summary>
        public byte uServerID;

        public B2M_Login() { }
        /// <summary>
        /// Unpack is a virtual call made from the constructor. The field initializers have already
        /// run by then, so the values it reads overwrite them.
        /// </summary>
        public B2M_Login(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public B2M_Login(string p) { this.Parse( p ); }

        public override uint Header { get { return 0x957D69U; } }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( uServerID );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            uServerID = unpacker.ReadByte();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( uServerID );
            builder.Append( ',' );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            // The field is read only when the next character is not the closing brace. Text such
            // as "{}" therefore leaves uServerID at its current value instead of failing.
            if (offset < p.Length && p[offset] != '}')
                uServerID = Utility.Parse<byte>( p, byte.Parse, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    public class M2B_Login : ProtocolData 
    {
        /// <summary>
        /// The fields start as empty objects and an empty array, so Append and Pack can run on a
        /// freshly built message with no null checks. Unpack and Parse replace these objects rather
        /// than filling them.
        /// </summary>
        public M2B_LeadCountry  lead_country = new M2B_LeadCountry();
        public DB_SERVER_VALUE[] server_values = new DB_SERVER_VALUE[] { };
        public M2B_BestIrairabou best_irairabou = new M2B_BestIrairabou();
        public M2B_BestCollectCoin best_collect_coin = new M2B_BestCollectCoin();

        public M2B_Login() { }
        public M2B_Login(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public M2B_Login(string p) { this.Parse( p ); }

        public override uint Header { get { return 0xE140F7U; } }

        /// <summary>
        /// This order is the byte layout, since the bytes carry no field names. Unpack must read
        /// lead_country, server_values, best_irairabou and best_collect_coin in this same order,
        /// and a new field must go at the same place in all four methods.
        /// </summary>
        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( lead_country );
            packer.Write( server_values );
			packer.Write( best_irairabou );
            packer.Write( best_collect_coin );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            lead_country = unpacker.ReadProtocol<M2B_LeadCountry>();
            server_values = unpacker.ReadProtocolArray<DB_SERVER_VALUE>();
			best_irairabou = unpacker.ReadProtocol<M2B_BestIrairabou>();
			best_collect_coin = unpacker.ReadProtocol<M2B_BestCollectCoin>();
        }

        /// <summary>
        /// Each nested message writes its own braces, and a comma separates it from the next. For
        /// example, lead_country values 3, 1 and 2 start the text with "{{3,1,2,},", followed by
        /// what AppendProtocols writes for server_values.
        /// </summary>
        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            lead_country.Append( builder );
            builder.Append( ',' );
            Utility.AppendProtocols( builder, server_values );
            builder.Append( ',' );
            best_irairabou.Append( builder );
            builder.Append( ',' );
            best_collect_coin.Append( builder );
            builder.Append( ',' );
            builder.Append( '}' );
        }

        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            // Each check stops at this message's own closing brace. A text that ends early leaves
            // the later nested messages as they were, either the empty defaults or values from an
            // earlier read.
            if (offset < p.Length && p[offset] != '}')
                lead_country = Utility.Parse<M2B_LeadCountry>( p, ref offset );
            if (offset < p.Length && p[offset] != '}')
                server_values = Utility.ParseProtocols<DB_SERVER_VALUE>( p, ref offset ).ToArray();
            if (offset < p.Length && p[offset] != '}')
                best_irairabou = Utility.Parse<M2B_BestIrairabou>( p, ref offset );
            if (offset < p.Length && p[offset] != '}')
                best_collect_coin = Utility.Parse<M2B_BestCollectCoin>( p, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            // Consumes this message's closing brace, so the next sibling in an enclosing message
            // starts right after it.
            ++offset;
        }
    }

    public class B2M_CountOnline : ProtocolData
    {
        /// <summary>
        /// Packed as an int and read back with ReadInt32. A count of 42 appears in text as "{42,}".
        /// </summary>
        public int count;

        public B2M_CountOnline() { }
        public B2M_CountOnline(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public B2M_CountOnline(string p) { this.Parse( p ); }

        public override uint Header { get { return 0x57A374U; } }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( count );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            count = unpacker.ReadInt32();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( count );
            builder.Append( ',' );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            if (offset < p.Length && p[offset] != '}')
                count = Utility.Parse<int>( p, int.Parse, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    public class M2B_UpdateServerValue : ProtocolData 
    {
        /// <summary>
        /// This is the same kind of server value list that M2B_Login carries, sent on its own under
        /// a different Header.
        /// </summary>
        public DB_SERVER_VALUE[] server_values = new DB_SERVER_VALUE[] { };

        public M2B_UpdateServerValue() { }
        public M2B_UpdateServerValue(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public M2B_UpdateServerValue(string p) { this.Parse( p ); }

        public override uint Header { get { return 0x482DA8U; } }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( server_values );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            server_values = unpacker.ReadProtocolArray<DB_SERVER_VALUE>();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            Utility.AppendProtocols( builder, server_values );
            builder.Append( ',' );
            builder.Append( '}' );
        }

        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            if (offset < p.Length && p[offset] != '}')
                server_values = Utility.ParseProtocols<DB_SERVER_VALUE>( p, ref offset ).ToArray();
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    public class M2B_LeadCountry : ProtocolData 
    {
        /// <summary>
        /// The three values are packed and read back with ReadUInt32 in the order _1st, _2nd, _3rd,
        /// and Append and Parse keep that order too.
        /// </summary>
        public uint _1st;
        public uint _2nd;
        public uint _3rd;

        public M2B_LeadCountry() { }
        public M2B_LeadCountry(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public M2B_LeadCountry(string p) { this.Parse( p ); }

        public override uint Header { get { return 0x14AC37U; } }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( _1st );
            packer.Write( _2nd );
            packer.Write( _3rd );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            _1st = unpacker.ReadUInt32();
            _2nd = unpacker.ReadUInt32();
            _3rd = unpacker.ReadUInt32();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( _1st );
            builder.Append( ',' );
            builder.Append( _2nd );
            builder.Append( ',' );
            builder.Append( _3rd );
            builder.Append( ',' );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            if (offset < p.Length && p[offset] != '}')
                _1st = Utility.Parse<uint>( p, uint.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                _2nd = Utility.Parse<uint>( p, uint.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                _3rd = Utility.Parse<uint>( p, uint.Parse, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    /// <summary>
    /// Holds the same three values as M2B_LeadCountry and produces the same bytes, since its Pack
    /// adds nothing; only Header differs. Its text gains an extra brace pair, so 3, 1, 2 becomes
    /// "{{3,1,2,}}".
    /// </summary>
    public class B2C_LeadCountry : M2B_LeadCountry 
    {
        public B2C_LeadCountry() { }
        public B2C_LeadCountry(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public B2C_LeadCountry(string p) { this.Parse( p ); }

        public override uint Header { get { return 0x560D57U; } }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            // The outer brace was consumed just above. The base Parse then skips to the inner
            // brace, reads the three values and consumes the inner closing brace, and the loop
            // below finds the outer one.
            base.Parse( p, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    [SQL("server_value")]
    public class DB_SERVER_VALUE : DB_DATA 
    {
        /// <summary>
        /// The type field below is an int, not this enum, so a comparison needs a cast such as
        /// (int)Type.RankExpire, which is 1.
        /// </summary>
        public enum Type
        {
			RankExpire = 1,
        }

        public int type;
        /// <summary>
        /// Read back with ReadInt64 and parsed from text with long.Parse, so it holds the full
        /// 64-bit range, while type is read as a 32-bit int.
        /// </summary>
        public long value;

        public DB_SERVER_VALUE() { }
        public DB_SERVER_VALUE(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public DB_SERVER_VALUE(string p) { this.Parse( p ); }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( type );
            packer.Write( value );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            type = unpacker.ReadInt32();
            value = unpacker.ReadInt64();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( type );
            builder.Append( ',' );
            builder.Append( value );
            builder.Append( ',' );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            if (offset < p.Length && p[offset] != '}')
                type = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                value = Utility.Parse<long>( p, long.Parse, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    /// <summary>
    /// DB_COIN_DATA, DB_REWARD_DATA and DB_ACCOUNT_FBINVITE_DATA all name the account table, each
    /// with a different set of fields. All three report zero from Header, so their bytes can only
    /// be read by code that already knows which record to expect.
    /// </summary>
    [SQL("account")]
    public class DB_COIN_DATA : DB_DATA
    {
        public long aid;
        public int point;
        public int freepoint;
        public int totalpoint;
        public int total_purchase_point;
		public int costpoint;
        public int quest_totalpoint;
        public int quest_purchase_point;
		public int quest_costpoint;

        public DB_COIN_DATA() { }
        public DB_COIN_DATA(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public DB_COIN_DATA(string p) { this.Parse( p ); }

        public override void Pack(BinaryPacker packer)
        {
            // Unpack reads aid with ReadInt64 and the other eight fields with ReadInt32, in this
            // exact order. Inserting or moving a field must be done at the same position in Pack,
            // Unpack, Append and Parse, or every later value shifts.
            base.Pack( packer );
            packer.Write( aid );
            packer.Write( point );
            packer.Write( freepoint );
            packer.Write( totalpoint );
            packer.Write( total_purchase_point );
			packer.Write( costpoint );
            packer.Write( quest_totalpoint );
            packer.Write( quest_purchase_point );
            packer.Write( quest_costpoint );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            aid = unpacker.ReadInt64();
            point = unpacker.ReadInt32();
            freepoint = unpacker.ReadInt32();
            totalpoint = unpacker.ReadInt32();
			total_purchase_point = unpacker.ReadInt32();
			costpoint = unpacker.ReadInt32();
            quest_totalpoint = unpacker.ReadInt32();
            quest_purchase_point = unpacker.ReadInt32();
            quest_costpoint = unpacker.ReadInt32();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( aid );
            builder.Append( ',' );
            builder.Append( point );
            builder.Append( ',' );
            builder.Append( freepoint );
            builder.Append( ',' );
            builder.Append( totalpoint );
			builder.Append( ',' );
            builder.Append( total_purchase_point );
            builder.Append( ',' );
            builder.Append( costpoint );
            builder.Append( ',' );
            builder.Append( quest_totalpoint );
            builder.Append( ',' );
            builder.Append( quest_purchase_point );
			builder.Append( ',' );
            builder.Append( quest_costpoint );
            builder.Append( ',' );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            // Fields are read in the order Append wrote them. If the text reaches the closing
            // brace after only aid and point, the other seven fields keep their current values.
            if (offset < p.Length && p[offset] != '}')
                aid = Utility.Parse<long>( p, long.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                point = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                freepoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                total_purchase_point = Utility.Parse<int>( p, int.Parse, ref offset );
			if (offset < p.Length && p[offset] != '}')
                costpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_purchase_point = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_costpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    /// <summary>
    /// Shares aid, point, freepoint, totalpoint, costpoint and the two quest totals with
    /// DB_COIN_DATA. It drops both purchase fields and adds score and two advertise counts, so the
    /// two layouts differ from the fifth value onward.
    /// </summary>
    [SQL("account")]
    public class DB_REWARD_DATA : DB_DATA
    {
        public long aid;
        public int point;
        public int freepoint;
        public int totalpoint;
		public int costpoint;
        public int quest_totalpoint;
		public int quest_costpoint;
        public int score;
        public int total_advertise;
        public int quest_advertise;

        public DB_REWARD_DATA() { }
        public DB_REWARD_DATA(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public DB_REWARD_DATA(string p) { this.Parse( p ); }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( aid );
            packer.Write( point );
            packer.Write( freepoint );
            packer.Write( totalpoint );
			packer.Write( costpoint );
            packer.Write( quest_totalpoint );
			packer.Write( quest_costpoint );
            // score, total_advertise and quest_advertise follow the shared fields here, and
            // Unpack, Append and Parse keep that same order.
            packer.Write( score );
            packer.Write( total_advertise );
            packer.Write( quest_advertise );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            aid = unpacker.ReadInt64();
            point = unpacker.ReadInt32();
            freepoint = unpacker.ReadInt32();
            totalpoint = unpacker.ReadInt32();
			costpoint = unpacker.ReadInt32();
            quest_totalpoint = unpacker.ReadInt32();
			quest_costpoint = unpacker.ReadInt32();
            score = unpacker.ReadInt32();
            total_advertise = unpacker.ReadInt32();
            quest_advertise = unpacker.ReadInt32();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( aid );
            builder.Append( ',' );
            builder.Append( point );
            builder.Append( ',' );
            builder.Append( freepoint );
            builder.Append( ',' );
            builder.Append( totalpoint );
			builder.Append( ',' );
            builder.Append( costpoint );
            builder.Append( ',' );
            builder.Append( quest_totalpoint );
			builder.Append( ',' );
            builder.Append( quest_costpoint );
            builder.Append( ',' );
            builder.Append( score );
            builder.Append( ',' );
            builder.Append( total_advertise );
            builder.Append( ',' );
            builder.Append( quest_advertise );
            builder.Append( ',' );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            // As in the other records, each field is read only while the closing brace has not
            // been reached, so shorter text leaves the trailing counts unchanged.
            if (offset < p.Length && p[offset] != '}')
                aid = Utility.Parse<long>( p, long.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                point = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                freepoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                costpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_costpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                score = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                total_advertise = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_advertise = Utility.Parse<int>( p, int.Parse, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

    [SQL("account")]
    public class DB_ACCOUNT_FBINVITE_DATA : DB_DATA
    {
        public long aid;
        public int freepoint;
        public int totalpoint;
        public int quest_totalpoint;
        public int fb_invite_num;
        /// <summary>
        /// The only DateTime field in these classes. It is packed with the packer's DateTime
        /// overload and read back with ReadDateTime, between the two groups of int fields.
        /// </summary>
        public DateTime fb_invite_reset;
        public int total_fb_invite;
        public int quest_fb_invite;

        public DB_ACCOUNT_FBINVITE_DATA() { }
        public DB_ACCOUNT_FBINVITE_DATA(BinaryUnpacker unpacker) { this.Unpack( unpacker ); }
        public DB_ACCOUNT_FBINVITE_DATA(string p) { this.Parse( p ); }

        public override void Pack(BinaryPacker packer)
        {
            base.Pack( packer );
            packer.Write( aid );
            packer.Write( freepoint );
            packer.Write( totalpoint );
            packer.Write( quest_totalpoint );
            packer.Write( fb_invite_num );
            packer.Write( fb_invite_reset );
            packer.Write( total_fb_invite );
            packer.Write( quest_fb_invite );
        }

        public override void Unpack(BinaryUnpacker unpacker)
        {
            base.Unpack( unpacker );
            aid = unpacker.ReadInt64();
            freepoint = unpacker.ReadInt32();
            totalpoint = unpacker.ReadInt32();
            quest_totalpoint = unpacker.ReadInt32();
            fb_invite_num = unpacker.ReadInt32();
            fb_invite_reset = unpacker.ReadDateTime();
            total_fb_invite = unpacker.ReadInt32();
            quest_fb_invite = unpacker.ReadInt32();
        }

        public override void Append(System.Text.StringBuilder builder)
        {
            builder.Append( '{' );
            base.Append( builder );
            builder.Append( aid );
            builder.Append( ',' );
            builder.Append( freepoint );
            builder.Append( ',' );
            builder.Append( totalpoint );
            builder.Append( ',' );
            builder.Append( quest_totalpoint );
            builder.Append( ',' );
            builder.Append( fb_invite_num );
            builder.Append( ',' );
            // StringBuilder.Append formats the DateTime with the current culture's default
            // pattern, and Parse reads it back with DateTime.Parse, which also uses the current
            // culture. Text written under one culture may therefore not read back under another.
            builder.Append( fb_invite_reset );
            builder.Append( ',' );
            builder.Append( total_fb_invite );
            builder.Append( ',' );
            builder.Append( quest_fb_invite );
            builder.Append( ',' );
            builder.Append( '}' );
        }
        public override void Parse(string p, ref int offset)
        {
            while (offset < p.Length && p[offset] != '{') ++offset;
            ++offset;
            base.Parse( p, ref offset );
            // Reads the eight fields in Append's order. The DateTime comes sixth, after
            // fb_invite_num, and a text that closes early leaves the later invite counts as they
            // were.
            if (offset < p.Length && p[offset] != '}')
                aid = Utility.Parse<long>( p, long.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                freepoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_totalpoint = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                fb_invite_num = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                fb_invite_reset = Utility.Parse<DateTime>( p, DateTime.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                total_fb_invite = Utility.Parse<int>( p, int.Parse, ref offset );
            if (offset < p.Length && p[offset] != '}')
                quest_fb_invite = Utility.Parse<int>( p, int.Parse, ref offset );
            while (offset < p.Length && p[offset] != '}') ++offset;
            ++offset;
        }
    }

}
#pragma warning restore 1591
