/*
 * Defines network messages for party, error, tutorial and battle-start traffic, each a
 * ProtocolData subclass with a fixed Header number. Every message has two mirrored encodings: Pack
 * writes fields to a BinaryPacker and Unpack reads them back in the same order, while Append
 * writes a brace-wrapped, comma-terminated text form and Parse walks that text with a shared
 * offset. Each override calls the base type first, so base content always comes before the
 * message's own fields. The three constructors make an empty message, fill one from a binary
 * stream, or fill one from text.
 */
using System;
using System.Text;
namespace Jalbevo
{
	/// <summary>
	/// Carries one slot number. Pack and Unpack must keep the same field order, and so must Append
	/// and Parse, or fields land in the wrong members.
	/// </summary>
	public class C2B_PartySlot : ProtocolData
	{
		public int slot;
		public override uint Header {
			get {
				// Every class in this file returns a distinct value here, and both ends must agree
				// on it for a message to be recognised.
				return 642384;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.slot);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.slot = unpacker.ReadInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			// Each field is followed by a comma, so for slot 5 the message's own part reads 5,
			// just before the closing brace.
			base.Append (builder); builder.Append(this.slot); builder.Append(","); 
			builder.Append("}");
		}
		/// <summary>
		/// Delegate bound to int.Parse, handed to Utility.Parse to turn the slot's text back into a
		/// number.
		/// </summary>
		static Utility.Parser<int> wx = int.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			// Step past the opening brace found by the scan above. If the text has no brace, the
			// scan stops at the end and this moves one past it, so every field check below fails.
			offset++;
			base.Parse (p, ref offset);
			// A field is read only while the cursor is not on the closing brace. Text that ends
			// early leaves slot at its current value, which is 0 on a new object.
			if (offset<p.Length && p [offset] != '}') {
				this.slot = Utility.Parse <int> (p, wx, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			// Step past the closing brace so a caller parsing a list or an outer message resumes
			// at the next character.
			offset++;
		}


		public C2B_PartySlot(){}
		/// <summary>
		/// Reads the fields straight from the stream, so the stream must be positioned at this
		/// message's base content.
		/// </summary>
		public C2B_PartySlot(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		/// <summary>
		/// Uses the one-argument Parse from the base type, which starts the offset-based Parse on
		/// the whole string.
		/// </summary>
		public C2B_PartySlot(string p)
		{
			Parse (p);
		}

	}
	/// <summary>
	/// One party member record, sent nested inside the characters array of B2C_UpdateParty.
	/// </summary>
	public class DB_PartyObj : ProtocolData
	{
		public long aid;
		public string name = string.Empty;
		public uint country;
		/// <summary>
		/// Starts at -1, so a freshly made record reports BossAvailable as false.
		/// </summary>
		public int Class = -1;

        public bool boss;
        public bool manager;
        public uint character;

        /// <summary>
        /// Pack, Unpack, Append and Parse never touch _join, so it never travels with the record
        /// and keeps its default after decoding.
        /// </summary>
        protected DateTime _join;
        public DateTime Join
        {
            get
            {
                return _join;
            }
            set
            {
                _join = value;
            }
        }
        /// <summary>
        /// True for Class 1 or above. The default -1 and 0 give false; 1 and 2 give true.
        /// </summary>
        public bool BossAvailable { get { return this.Class >= 1; } }



		public override uint Header {
			get {
				return 4330517;
			}
		}
		/// <summary>
		/// Wire order is aid, name, country, Class, boss, manager, character. Unpack reads them
		/// back in exactly this order.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.aid);
			packer.Write(this.name);
			packer.Write(this.country);
			packer.Write(this.Class);
            packer.Write(this.boss);
            packer.Write(this.manager);
            packer.Write(this.character);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.aid = unpacker.ReadInt64();
			this.name = unpacker.ReadString();
			this.country = unpacker.ReadUInt32();
			this.Class = unpacker.ReadInt32();
            this.boss = unpacker.ReadBoolean();
            this.manager = unpacker.ReadBoolean();
            this.character = unpacker.ReadUInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			// The name is written between commas with no quoting. Booleans print as True or False,
			// which bool.Parse accepts back.
			base.Append (builder); builder.Append(this.aid); builder.Append(","); builder.Append(this.name); builder.Append(","); builder.Append(this.country); builder.Append(","); builder.Append(this.Class); builder.Append(","); builder.Append(this.boss); builder.Append(","); builder.Append(this.manager); builder.Append(","); builder.Append(this.character); builder.Append(","); 
			builder.Append("}");
		}
		/// <summary>
		/// One parser delegate per numeric or boolean field, in field order. xb and xc both wrap
		/// bool.Parse; wz and xd both wrap uint.Parse.
		/// </summary>
		static Utility.Parser<long> wy = long.Parse;
		static Utility.Parser<uint> wz = uint.Parse;
		static Utility.Parser<int> xa = int.Parse;
		static Utility.Parser<bool> xb = bool.Parse;
		static Utility.Parser<bool> xc = bool.Parse;
		static Utility.Parser<uint> xd = uint.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				this.aid = Utility.Parse <long> (p, wy, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				// The string field uses the Utility.Parse overload that takes no parser delegate.
				this.name = Utility.Parse(p, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.country = Utility.Parse <uint> (p, wz, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.Class = Utility.Parse <int> (p, xa, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.boss = Utility.Parse <bool> (p, xb, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.manager = Utility.Parse <bool> (p, xc, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.character = Utility.Parse <uint> (p, xd, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			// Step past this record's closing brace so the enclosing array parse can continue with
			// the next record.
			offset++;
		}


		public DB_PartyObj(){}
		public DB_PartyObj(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public DB_PartyObj(string p)
		{
			Parse (p);
		}

	}
	/// <summary>
	/// Party roster update. The characters array is packed last even though it is declared second,
	/// and Append and Parse keep that same order.
	/// </summary>
	public class B2C_UpdateParty : ProtocolData
	{
		public uint stage;
		/// <summary>
		/// Starts as an empty array rather than null, so it is never null on a new object. Unpack
		/// and Parse replace it.
		/// </summary>
		public DB_PartyObj[] characters = new DB_PartyObj[0];
		public long aid;
		public int slot;
		public int max_score;
		public override uint Header {
			get {
				return 15315676;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.aid);
			packer.Write(this.slot);
			packer.Write(this.max_score);
			// Array form of Write for protocol objects. Unpack reads it back with
			// ReadProtocolArray<DB_PartyObj>, so the element type must match on both sides.
			packer.Write<DB_PartyObj>(this.characters);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.stage = unpacker.ReadUInt32();
			this.aid = unpacker.ReadInt64();
			this.slot = unpacker.ReadInt32();
			this.max_score = unpacker.ReadInt32();
			this.characters = unpacker.ReadProtocolArray<DB_PartyObj>();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			// Utility.AppendProtocols writes the nested records, and a comma is then added as for
			// the scalar fields, keeping the field layout uniform for Parse.
			base.Append (builder); builder.Append(this.stage); builder.Append(","); builder.Append(this.aid); builder.Append(","); builder.Append(this.slot); builder.Append(","); builder.Append(this.max_score); builder.Append(","); Utility.AppendProtocols<DB_PartyObj>(builder, this.characters); builder.Append(","); 
			builder.Append("}");
		}
		static Utility.Parser<uint> xe = uint.Parse;
		static Utility.Parser<long> xf = long.Parse;
		static Utility.Parser<int> xg = int.Parse;
		static Utility.Parser<int> xh = int.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				this.stage = Utility.Parse <uint> (p, xe, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.aid = Utility.Parse <long> (p, xf, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.slot = Utility.Parse <int> (p, xg, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.max_score = Utility.Parse <int> (p, xh, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				// ParseProtocols returns a collection that is turned into an array. If the text
				// closes before this field, the existing array is kept, which is empty on a new
				// object.
				this.characters = Utility.ParseProtocols<DB_PartyObj>(p, ref offset).ToArray();
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public B2C_UpdateParty(){}
		public B2C_UpdateParty(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public B2C_UpdateParty(string p)
		{
			Parse (p);
		}

	}
	/// <summary>
	/// Server error carrying one unsigned result code.
	/// </summary>
	public class B2C_Error : ProtocolData
	{
		public uint result;
		public override uint Header {
			get {
				return 8575679;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.result);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.result = unpacker.ReadUInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); builder.Append(this.result); builder.Append(","); 
			builder.Append("}");
		}
		static Utility.Parser<uint> xi = uint.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				// Only the code is read. A message with no fields in its text keeps result at 0.
				this.result = Utility.Parse <uint> (p, xi, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public B2C_Error(){}
		public B2C_Error(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public B2C_Error(string p)
		{
			Parse (p);
		}
        
	}
    /// <summary>
    /// Sends a tutorial identifier as a string. The default is string.Empty, not null.
    /// </summary>
    public class C2B_Tutorial : ProtocolData
    {
		public string tutorial = string.Empty;
		public override uint Header {
			get {
                return 13404292;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.tutorial);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.tutorial = unpacker.ReadString();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); builder.Append(this.tutorial); builder.Append(","); 
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				// Read with the delegate-free string overload of Utility.Parse, just like
				// DB_PartyObj.name.
				this.tutorial = Utility.Parse(p, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_Tutorial(){}
		public C2B_Tutorial(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_Tutorial(string p)
		{
			Parse (p);
		}
        
	}
	/// <summary>
	/// Has no fields of its own. Only the base content and the Header tell it apart.
	/// </summary>
	public class C2B_SkipTutorial : ProtocolData
	{
		public override uint Header {
			get {
				return 8253419;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			// Nothing follows the base content, so the text is the base part inside one pair of
			// braces.
			base.Append (builder); 
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			// With no fields of its own, Parse only consumes the base content and then the closing
			// brace.
			base.Parse (p, ref offset);
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_SkipTutorial(){}
		public C2B_SkipTutorial(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_SkipTutorial(string p)
		{
			Parse (p);
		}
        
	}

	/// <summary>
	/// Field-less request. Its encoding matches C2B_SkipTutorial, and only the Header differs.
	/// </summary>
	public class C2B_CreateBattle : ProtocolData
	{
		public override uint Header {
			get {
				return 217807;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); 
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_CreateBattle(){}
		public C2B_CreateBattle(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_CreateBattle(string p)
		{
			Parse (p);
		}
        
	}
	/// <summary>
	/// Another field-less request, identical in layout to C2B_CreateBattle apart from its Header.
	/// </summary>
	public class C2B_CreateTutorialBattle : ProtocolData
	{
		public override uint Header {
			get {
                return 3271182;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); 
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_CreateTutorialBattle(){}
		public C2B_CreateTutorialBattle(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_CreateTutorialBattle(string p)
		{
			Parse (p);
		}
        
	}
    /// <summary>
    /// Requests a battle on a given stage. It is also the parent of the Irairabou and collect-coin
    /// requests, which reuse its stage field.
    /// </summary>
    public class C2B_CreateActivityBattle : ProtocolData
    {
		public uint stage;
		public override uint Header {
			get {
				return 15441809;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.stage = unpacker.ReadUInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); builder.Append(this.stage); builder.Append(","); 
			builder.Append("}");
		}
		static Utility.Parser<uint> xj = uint.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				// Stage text goes through uint.Parse, so a negative or non-numeric value is not
				// accepted as a stage.
				this.stage = Utility.Parse <uint> (p, xj, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_CreateActivityBattle(){}
		public C2B_CreateActivityBattle(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_CreateActivityBattle(string p)
		{
			Parse (p);
		}

	}
    /// <summary>
    /// Adds no fields. Overriding Header alone makes it a separate message that carries the
    /// parent's stage payload.
    /// </summary>
    public class C2B_CreateIrairabouBattle : C2B_CreateActivityBattle
    {
		public override uint Header {
			get {
				return 9165978;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			// Binary form is identical to the parent's, because only the base call is made. The
			// two are told apart by Header.
			base.Pack(packer);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			// Wraps the parent's whole brace group in an outer pair, so the text is an outer brace
			// pair around the parent's own braces holding the stage and its comma.
			base.Append (builder); 
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			// base.Parse scans to the parent's opening brace and consumes through its closing
			// brace. The loop below then finds this class's outer closing brace.
			base.Parse (p, ref offset);
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_CreateIrairabouBattle(){}
		public C2B_CreateIrairabouBattle(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_CreateIrairabouBattle(string p)
		{
			Parse (p);
		}
        
	}

    /// <summary>
    /// Same shape as C2B_CreateIrairabouBattle: no extra fields, a distinct Header, and the
    /// parent's brace group nested inside its own text.
    /// </summary>
    public class C2B_CreateCollectCoinBattle : C2B_CreateActivityBattle
    {
		public override uint Header {
			get {
				return 11478614;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			// Same nesting as the Irairabou request: the parent's brace group sits inside this
			// class's outer braces.
			base.Append (builder); 
			builder.Append("}");
		}
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_CreateCollectCoinBattle(){}
		public C2B_CreateCollectCoinBattle(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_CreateCollectCoinBattle(string p)
		{
			Parse (p);
		}
        
	}

    /// <summary>
    /// Server message carrying one stage number, with the same layout as C2B_CreateActivityBattle.
    /// </summary>
    public class B2C_PrepareStage : ProtocolData
    {
		public uint stage;
		public override uint Header {
			get {
				return 5586820;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.stage = unpacker.ReadUInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); builder.Append(this.stage); builder.Append(","); 
			builder.Append("}");
		}
		static Utility.Parser<uint> xk = uint.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				this.stage = Utility.Parse <uint> (p, xk, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public B2C_PrepareStage(){}
		public B2C_PrepareStage(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public B2C_PrepareStage(string p)
		{
			Parse (p);
		}

	}
    /// <summary>
    /// Requests a solo battle. The stage is written before the character in Pack, Unpack, Append
    /// and Parse.
    /// </summary>
    public class C2B_CreateSingleBattle : ProtocolData
    {
		public uint stage;
		public uint character;
		public override uint Header {
			get {
				return 11593255;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.character);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.stage = unpacker.ReadUInt32();
			this.character = unpacker.ReadUInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); builder.Append(this.stage); builder.Append(","); builder.Append(this.character); builder.Append(","); 
			builder.Append("}");
		}
		static Utility.Parser<uint> xl = uint.Parse;
		static Utility.Parser<uint> xm = uint.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				this.stage = Utility.Parse <uint> (p, xl, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				// Checked only after stage is read, so text holding one value sets stage and
				// leaves character unchanged.
				this.character = Utility.Parse <uint> (p, xm, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_CreateSingleBattle(){}
		public C2B_CreateSingleBattle(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_CreateSingleBattle(string p)
		{
			Parse (p);
		}
        
	}
	/// <summary>
	/// Same fields and encoding as C2B_CreateSingleBattle. The two are told apart only by Header.
	/// </summary>
	public class C2B_CreateSingleBattleAd : ProtocolData
	{
		public uint stage;
		public uint character;
		public override uint Header {
			get {
				return 7350673;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.character);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.stage = unpacker.ReadUInt32();
			this.character = unpacker.ReadUInt32();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			base.Append (builder); builder.Append(this.stage); builder.Append(","); builder.Append(this.character); builder.Append(","); 
			builder.Append("}");
		}
		static Utility.Parser<uint> xn = uint.Parse;
		static Utility.Parser<uint> xo = uint.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				this.stage = Utility.Parse <uint> (p, xn, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.character = Utility.Parse <uint> (p, xo, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		public C2B_CreateSingleBattleAd(){}
		public C2B_CreateSingleBattleAd(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public C2B_CreateSingleBattleAd(string p)
		{
			Parse (p);
		}

	}
    /// <summary>
    /// Server reply that starts a battle. It carries timing, counters, stage contents and UI state,
    /// in one fixed order for the binary form and one for the text form.
    /// </summary>
    public class B2C_CreateBattle : ProtocolData
    {
        /// <summary>
        /// Values run from Tutorial1 = 0 to CollectCoin = 5. They are numbered in declaration
        /// order, so inserting a member shifts every later value.
        /// </summary>
        public enum Mode : int
        {
            Tutorial1,
            Tutorial2,
            Single,
            Multiple,
            Irairabou,
            CollectCoin,
        }
		public uint stage;
		/// <summary>
		/// Stored as a byte rather than as Mode, so comparing it with the enum needs a cast. All
		/// six enum values fit in a byte.
		/// </summary>
		public byte mode;
		public int ticket;
		public int total_advertise;
		public int quest_advertise;
		/// <summary>
		/// PackNow marks this field. Pack writes DateTime.Now in its slot instead of the field's
		/// value.
		/// </summary>
		[PackNow]
		public DateTime server_time;
		public DateTime ready;
		public DateTime dead_line;
		public DB_StageObj[] objs = new DB_StageObj[0];
		public DB_StageCharacter[] players = new DB_StageCharacter[0];
		public DB_StageRealPlayer[] realPlayers = new DB_StageRealPlayer[0];
		/// <summary>
		/// Starts as a new StageUIData, so Append can call updated_ui.Append on a fresh object.
		/// Unpack replaces it with the result of ReadProtocol.
		/// </summary>
		public StageUIData updated_ui = new StageUIData();
		public override uint Header {
			get {
				return 6853054;
			}
		}
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.mode);
			packer.Write(this.ticket);
			packer.Write(this.total_advertise);
			packer.Write(this.quest_advertise);
			// The local clock at packing time, not this.server_time. A message that is unpacked
			// and packed again carries the new packing time.
			packer.Write(DateTime.Now);
			packer.Write(this.ready);
			packer.Write(this.dead_line);
			packer.Write<DB_StageObj>(this.objs);
			packer.Write<DB_StageCharacter>(this.players);
			packer.Write<DB_StageRealPlayer>(this.realPlayers);
			// A single nested protocol object, written with the non-array Write and read back with
			// ReadProtocol<StageUIData>.
			packer.Write(this.updated_ui);
		}
		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			this.stage = unpacker.ReadUInt32();
			this.mode = unpacker.ReadByte();
			this.ticket = unpacker.ReadInt32();
			this.total_advertise = unpacker.ReadInt32();
			this.quest_advertise = unpacker.ReadInt32();
			this.server_time = unpacker.ReadDateTime();
			this.ready = unpacker.ReadDateTime();
			this.dead_line = unpacker.ReadDateTime();
			this.objs = unpacker.ReadProtocolArray<DB_StageObj>();
			this.players = unpacker.ReadProtocolArray<DB_StageCharacter>();
			this.realPlayers = unpacker.ReadProtocolArray<DB_StageRealPlayer>();
			this.updated_ui = unpacker.ReadProtocol<StageUIData>();
		}
		public override void Append(System.Text.StringBuilder builder)
		{
			builder.Append("{");
			// Unlike Pack, Append writes the stored server_time. DateTime values print in the
			// current culture's format, which the DateTime.Parse delegates read back under that
			// same culture.
			base.Append (builder); builder.Append(this.stage); builder.Append(","); builder.Append(this.mode); builder.Append(","); builder.Append(this.ticket); builder.Append(","); builder.Append(this.total_advertise); builder.Append(","); builder.Append(this.quest_advertise); builder.Append(","); builder.Append(this.server_time); builder.Append(","); builder.Append(this.ready); builder.Append(","); builder.Append(this.dead_line); builder.Append(","); Utility.AppendProtocols<DB_StageObj>(builder, this.objs); builder.Append(","); Utility.AppendProtocols<DB_StageCharacter>(builder, this.players); builder.Append(","); Utility.AppendProtocols<DB_StageRealPlayer>(builder, this.realPlayers); builder.Append(","); this.updated_ui.Append(builder); builder.Append(","); 
			builder.Append("}");
		}
		static Utility.Parser<uint> xp = uint.Parse;
		/// <summary>
		/// byte.Parse rejects text values above 255, so the mode field cannot take a larger number
		/// from text.
		/// </summary>
		static Utility.Parser<byte> xq = byte.Parse;
		static Utility.Parser<int> xr = int.Parse;
		static Utility.Parser<int> xs = int.Parse;
		static Utility.Parser<int> xt = int.Parse;
		static Utility.Parser<DateTime> xu = DateTime.Parse;
		static Utility.Parser<DateTime> xv = DateTime.Parse;
		static Utility.Parser<DateTime> xw = DateTime.Parse;
		public override void Parse(string p, ref int offset)
		{
			while(offset<p.Length && p [offset] != '{') offset++;
			offset++;
			base.Parse (p, ref offset);
			if (offset<p.Length && p [offset] != '}') {
				this.stage = Utility.Parse <uint> (p, xp, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.mode = Utility.Parse <byte> (p, xq, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.ticket = Utility.Parse <int> (p, xr, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.total_advertise = Utility.Parse <int> (p, xs, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.quest_advertise = Utility.Parse <int> (p, xt, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				// The three DateTime fields are parsed in the same order Append wrote them:
				// server_time, ready, dead_line.
				this.server_time = Utility.Parse <DateTime> (p, xu, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.ready = Utility.Parse <DateTime> (p, xv, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				this.dead_line = Utility.Parse <DateTime> (p, xw, ref offset);
			}
			if (offset<p.Length && p [offset] != '}') {
				// Each array is replaced only when its text is present. Missing arrays stay as
				// they were, which is empty on a new object.
				this.objs = Utility.ParseProtocols<DB_StageObj>(p, ref offset).ToArray();
			}
			if (offset<p.Length && p [offset] != '}') {
				this.players = Utility.ParseProtocols<DB_StageCharacter>(p, ref offset).ToArray();
			}
			if (offset<p.Length && p [offset] != '}') {
				this.realPlayers = Utility.ParseProtocols<DB_StageRealPlayer>(p, ref offset).ToArray();
			}
			if (offset<p.Length && p [offset] != '}') {
				// The single nested object uses Utility.Parse<StageUIData> with no delegate,
				// unlike the scalar fields.
				this.updated_ui = Utility.Parse<StageUIData>(p, ref offset);
			}
			while(offset<p.Length && p [offset] != '}') offset++;
			offset++;
		}


		/// <summary>
		/// Leaves every array empty and updated_ui as a new StageUIData, so the message can be
		/// filled field by field before packing.
		/// </summary>
		public B2C_CreateBattle(){}
		public B2C_CreateBattle(BinaryUnpacker unpacker)
		{
			Unpack (unpacker);
		}
		public B2C_CreateBattle(string p)
		{
			Parse (p);
		}

	}
}
