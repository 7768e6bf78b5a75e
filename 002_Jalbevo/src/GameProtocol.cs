/*
 * Defines message classes that each convert themselves to a binary stream and back (Pack and
 * Unpack through BinaryPacker and BinaryUnpacker) and to a brace-delimited text form and back
 * (Append and Parse). Every override calls the base implementation first and then handles its own
 * fields in one fixed order. That order must be the same in Pack and Unpack, and the same in
 * Append and Parse, or values land in the wrong members. Nested objects, such as the DB_PartyObj
 * entries inside B2C_UpdateParty and the stage arrays and StageUIData inside B2C_CreateBattle, go
 * through the generic array and protocol helpers. Each of the fifteen classes returns its own
 * fixed Header number, and no two are equal.
 */
using UnityEngine;
using System;
using System.Text;

namespace Jalbevo
{
	/// <summary>
	/// Carries a single int slot; in both forms it comes after whatever the base class writes.
	/// </summary>
	public class C2B_PartySlot : ProtocolData
	{
        public int slot = 0;
		
		public C2B_PartySlot() {}
		
		/// <summary>
		/// Fills fields from a binary stream. Unpack is virtual, so an instance of a subclass runs
		/// the subclass override here.
		/// </summary>
		public C2B_PartySlot(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		/// <summary>
		/// Fills fields from text in the shape that Append produces.
		/// </summary>
		public C2B_PartySlot(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 642384;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// Must stay in step with Unpack, which reads exactly one Int32 after the base data.
			packer.Write(this.slot);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.slot = unpacker.ReadInt32();
		}

		/// <summary>
		/// The text form is '{', then the base text, then each field followed by a comma, then '}'.
		/// For example, slot 3 gives '{' plus the base text plus '3,}'.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.slot);
			builder.Append(",");
			builder.Append ("}");
		}
		
		/// <summary>
		/// Scans to the first '{' and steps past it, so any characters before it are ignored. It
		/// then reads the base fields and then its own fields. Finally it skips any leftover text
		/// up to the closing '}' and steps past that too, so offset ends just after this object and
		/// an enclosing Parse can continue from there. If no '}' is found, the final increment
		/// leaves offset at p.Length + 1, and later offset &lt; p.Length checks then stop any
		/// further reads.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            // When the text has ended or the next character is '}', the field counts as absent and
            // keeps its initializer value of 0.
            if (offset < p.Length && p[offset] != '}')
			{
                this.slot = Utility.Parse(p, int.Parse, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// One party member record, used as the element type of B2C_UpdateParty.characters. The fields
	/// aid through character appear in both forms; _join appears in neither.
	/// </summary>
	public class DB_PartyObj : ProtocolData
	{
        public long aid = 0;
        public string name = string.Empty;
        public uint country = 0;
        /// <summary>
        /// Starts at -1, which makes BossAvailable false until a value of 1 or more is assigned,
        /// unpacked or parsed.
        /// </summary>
        public int Class = -1;
        public bool boss = false;
        public bool manager = false;
        public uint character = 0;
        /// <summary>
        /// Pack, Unpack, Append and Parse never touch _join. It therefore holds only what is set
        /// locally through Join, and otherwise the default DateTime.
        /// </summary>
        protected DateTime _join = new DateTime();
		
		public DB_PartyObj() {}
		
		public DB_PartyObj(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public DB_PartyObj(string p)
		{
			Parse(p);
		}
		
		public DateTime Join
		{
			get
			{
				return this._join;
			}
			
			set
			{
				this._join = value;
			}		
		}
		
		/// <summary>
		/// True only when Class is 1 or more. Class 0 or the default -1 gives false; Class 2 gives
		/// true.
		/// </summary>
		public bool BossAvailable
		{
			get
			{
				return this.Class >= 1;
			}
		}
		public override uint Header
		{
			get
			{
				return 4330517;
			}
		}

		/// <summary>
		/// The wire layout is aid, name, country, Class, boss, manager, character. Unpack must read
		/// in exactly this order with matching types: Int64, String, UInt32, Int32, Boolean,
		/// Boolean, UInt32.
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
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.aid = unpacker.ReadInt64();
			this.name = unpacker.ReadString();
			this.country = unpacker.ReadUInt32();
			this.Class = unpacker.ReadInt32();
			this.boss = unpacker.ReadBoolean();
			this.manager = unpacker.ReadBoolean();
			this.character = unpacker.ReadUInt32();
		}

		/// <summary>
		/// Bools append as 'True' or 'False', which bool.Parse reads back without regard to case.
		/// The name is appended as it is, with no quoting or escaping done here.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.name);
			builder.Append(",");
			builder.Append(this.country);
			builder.Append(",");
			builder.Append(this.Class);
			builder.Append(",");
			builder.Append(this.boss);
			builder.Append(",");
			builder.Append(this.manager);
			builder.Append(",");
			builder.Append(this.character);
			builder.Append(",");
			builder.Append ("}");
		}
		
		/// <summary>
		/// Each field is read only while text remains and '}' has not been reached. A record
		/// holding only aid and name therefore leaves country, Class, boss, manager and character
		/// at their initializers.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.aid = Utility.Parse(p, long.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.name = Utility.Parse(p, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.country = Utility.Parse(p, uint.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.Class = Utility.Parse(p, int.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.boss = Utility.Parse(p, bool.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.manager = Utility.Parse(p, bool.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.character = Utility.Parse(p, uint.Parse, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Party update message: stage, aid, slot and max_score, plus the member records as DB_PartyObj
	/// entries.
	/// </summary>
	public class B2C_UpdateParty : ProtocolData
	{
        public uint stage = 0;
        public long aid = 0;
        /// <summary>
        /// Starts as an empty array rather than null, so code that reads characters before any
        /// Unpack or Parse sees a Length of 0.
        /// </summary>
        public DB_PartyObj[] characters = new DB_PartyObj[0];
        public int slot = 0;
        public int max_score = 0;
		
		public B2C_UpdateParty() {}
		
		public B2C_UpdateParty(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public B2C_UpdateParty(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 15315676;
			}
		}

		/// <summary>
		/// The wire order is stage, aid, slot, max_score, characters, which differs from the
		/// declaration order. characters goes last through the generic array writer, and Unpack,
		/// Append and Parse all follow the same order.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.aid);
			packer.Write(this.slot);
			packer.Write(this.max_score);
			packer.Write<DB_PartyObj>(this.characters);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.stage = unpacker.ReadUInt32();
			this.aid = unpacker.ReadInt64();
			this.slot = unpacker.ReadInt32();
			this.max_score = unpacker.ReadInt32();
			// Read last, matching the final generic Write in Pack.
			this.characters = unpacker.ReadProtocolArray<DB_PartyObj>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.stage);
			builder.Append(",");
			builder.Append(this.aid);
			builder.Append(",");
			builder.Append(this.slot);
			builder.Append(",");
			builder.Append(this.max_score);
			builder.Append(",");
			// The array is the fifth item in the text, after max_score, matching where Parse calls
			// ParseProtocols.
			Utility.AppendProtocols<DB_PartyObj>(builder, this.characters);
			builder.Append(",");
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.stage = Utility.Parse(p, uint.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.aid = Utility.Parse(p, long.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.slot = Utility.Parse(p, int.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.max_score = Utility.Parse(p, int.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
            {
                // The result is turned into an array with ToArray. If the text ends or reaches '}'
                // before this point, the empty array from the initializer stays.
                this.characters = Utility.ParseProtocols<DB_PartyObj>(p, ref offset).ToArray();
            }
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Carries one uint result code; this class does not define what the values mean.
	/// </summary>
	public class B2C_Error : ProtocolData
	{
        public uint result = 0;
		
		public B2C_Error() {}
		
		public B2C_Error(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public B2C_Error(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 8575679;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.result);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.result = unpacker.ReadUInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.result);
			builder.Append(",");
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.result = Utility.Parse(p, uint.Parse, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Carries one string, tutorial, which defaults to empty rather than null.
	/// </summary>
	public class C2B_Tutorial : ProtocolData
	{
        public string tutorial = string.Empty;
		
		public C2B_Tutorial() {}
		
		public C2B_Tutorial(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_Tutorial(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 13404292;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// Must match the single ReadString in Unpack.
			packer.Write(this.tutorial);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.tutorial = unpacker.ReadString();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.tutorial);
			builder.Append(",");
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.tutorial = Utility.Parse(p, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Has no fields of its own, so both forms contain only the base data. The text form is '{'
	/// plus the base text plus '}'.
	/// </summary>
	public class C2B_SkipTutorial : ProtocolData
	{
		
		public C2B_SkipTutorial() {}
		
		public C2B_SkipTutorial(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_SkipTutorial(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 8253419;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			// Even with no own fields, both scans are needed so offset ends just past this
			// object's closing brace.
			base.Parse (p, ref offset);
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Same shape as C2B_SkipTutorial, with no fields of its own; only Header distinguishes it.
	/// </summary>
	public class C2B_CreateBattle : ProtocolData
	{
		
		public C2B_CreateBattle() {}
		
		public C2B_CreateBattle(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_CreateBattle(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 217807;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Also field-less; only its Header value sets it apart from C2B_CreateBattle and
	/// C2B_SkipTutorial.
	/// </summary>
	public class C2B_CreateTutorialBattle : ProtocolData
	{
		
		public C2B_CreateTutorialBattle() {}
		
		public C2B_CreateTutorialBattle(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_CreateTutorialBattle(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 3271182;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Carries a stage number. C2B_CreateIrairabouBattle and C2B_CreateCollectCoinBattle derive
	/// from it and add no fields.
	/// </summary>
	public class C2B_CreateActivityBattle : ProtocolData
	{
        public uint stage = 0;
		
		public C2B_CreateActivityBattle() {}
		
		public C2B_CreateActivityBattle(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_CreateActivityBattle(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 15441809;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.stage = unpacker.ReadUInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.stage);
			builder.Append(",");
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.stage = Utility.Parse(p, uint.Parse, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Inherits stage. Pack and Unpack only call the parent, so the binary form is identical to
	/// C2B_CreateActivityBattle and only Header differs.
	/// </summary>
	public class C2B_CreateIrairabouBattle : C2B_CreateActivityBattle
	{
		
		public C2B_CreateIrairabouBattle() {}
		
		public C2B_CreateIrairabouBattle(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_CreateIrairabouBattle(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 9165978;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
		}

		/// <summary>
		/// The parent Append writes its own braces, so the text is nested. For example, stage 7
		/// gives '{{' plus the base text plus '7,}}'.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append ("}");
		}
		
		/// <summary>
		/// Mirrors the nested text. The first scan steps past the outer '{', the parent Parse
		/// consumes the inner '{...}' including stage, and the final scan steps past the outer '}'.
		/// Removing either scan would leave offset one brace off for an enclosing parser.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Same layout as C2B_CreateIrairabouBattle, an inherited stage and nothing else; only Header
	/// differs.
	/// </summary>
	public class C2B_CreateCollectCoinBattle : C2B_CreateActivityBattle
	{
		
		public C2B_CreateCollectCoinBattle() {}
		
		public C2B_CreateCollectCoinBattle(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_CreateCollectCoinBattle(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 11478614;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			// This also yields nested braces, '{{' plus the base text plus stage plus ',}}', which
			// the Parse below expects.
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Carries one stage number, laid out just like C2B_CreateActivityBattle but not derived from
	/// it.
	/// </summary>
	public class B2C_PrepareStage : ProtocolData
	{
        public uint stage = 0;
		
		public B2C_PrepareStage() {}
		
		public B2C_PrepareStage(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public B2C_PrepareStage(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 5586820;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.stage = unpacker.ReadUInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.stage);
			builder.Append(",");
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.stage = Utility.Parse(p, uint.Parse, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Carries stage and then character, in that order in every form.
	/// </summary>
	public class C2B_CreateSingleBattle : ProtocolData
	{
        public uint stage = 0;
        public uint character = 0;
		
		public C2B_CreateSingleBattle() {}
		
		public C2B_CreateSingleBattle(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_CreateSingleBattle(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 11593255;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.character);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.stage = unpacker.ReadUInt32();
			this.character = unpacker.ReadUInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.stage);
			builder.Append(",");
			builder.Append(this.character);
			builder.Append(",");
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.stage = Utility.Parse(p, uint.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.character = Utility.Parse(p, uint.Parse, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// Has the same fields, binary layout and text layout as C2B_CreateSingleBattle; only the
	/// Header value differs.
	/// </summary>
	public class C2B_CreateSingleBattleAd : ProtocolData
	{
        public uint stage = 0;
        public uint character = 0;
		
		public C2B_CreateSingleBattleAd() {}
		
		public C2B_CreateSingleBattleAd(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public C2B_CreateSingleBattleAd(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 7350673;
			}
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.character);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.stage = unpacker.ReadUInt32();
			this.character = unpacker.ReadUInt32();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.stage);
			builder.Append(",");
			builder.Append(this.character);
			builder.Append(",");
			builder.Append ("}");
		}
		
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.stage = Utility.Parse(p, uint.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.character = Utility.Parse(p, uint.Parse, ref offset);
			}
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
	/// <summary>
	/// The largest message here: scalar settings, three timestamps, three arrays of stage records
	/// and one nested StageUIData, serialized in that order.
	/// </summary>
	public class B2C_CreateBattle : ProtocolData
	{
        /// <summary>
        /// Members count up from Tutorial1 = 0, so Tutorial2 is 1, Single is 2, Multiple is 3,
        /// Irairabou is 4 and CollectCoin is 5. All of them fit in a byte.
        /// </summary>
        public enum Mode
        {
            Tutorial1 = 0,
            Tutorial2,
            Single,
            Multiple,
            Irairabou,
            CollectCoin
        };
        public uint stage = 0;
        public byte mode = 0;
        public int ticket = 0;
        public int total_advertise = 0;
        public int quest_advertise = 0;
        /// <summary>
        /// Pack does not send the stored value of server_time. It writes DateTime.Now into this
        /// slot at packing time, and Unpack stores whatever it reads there into server_time.
        /// </summary>
        [PackNow]
        public DateTime server_time = new DateTime();
        public DateTime ready = new DateTime();
        public DateTime dead_line = new DateTime();
        /// <summary>
        /// The three arrays start empty rather than null, so the generic array writers and
        /// AppendProtocols receive an array even on a freshly built object.
        /// </summary>
        public DB_StageObj[] objs = new DB_StageObj[0];
        public DB_StageCharacter[] players = new DB_StageCharacter[0];
        public DB_StageRealPlayer[] realPlayers = new DB_StageRealPlayer[0];
        /// <summary>
        /// Starts as a fresh StageUIData, so the direct updated_ui.Append call works on a new
        /// object. Assigning null would make that call throw a NullReferenceException.
        /// </summary>
        public StageUIData updated_ui = new StageUIData();
		
		public B2C_CreateBattle() {}
		
		public B2C_CreateBattle(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}
		
		public B2C_CreateBattle(string p)
		{
			Parse(p);
		}
		public override uint Header
		{
			get
			{
				return 6853054;
			}
		}

		/// <summary>
		/// The wire order is stage, mode, ticket, total_advertise, quest_advertise, the three
		/// DateTimes, objs, players, realPlayers, updated_ui. Unpack reads exactly this sequence.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(this.stage);
			packer.Write(this.mode);
			packer.Write(this.ticket);
			packer.Write(this.total_advertise);
			packer.Write(this.quest_advertise);
			// This is local time at the moment of packing, so packing the same object twice sends
			// two different times.
			packer.Write(DateTime.Now);
			packer.Write(this.ready);
			packer.Write(this.dead_line);
			packer.Write<DB_StageObj>(this.objs);
			packer.Write<DB_StageCharacter>(this.players);
			packer.Write<DB_StageRealPlayer>(this.realPlayers);
			packer.Write(this.updated_ui);
		}
		
		public override void Unpack (BinaryUnpacker unpacker)
		{
			base.Unpack (unpacker);
			this.stage = unpacker.ReadUInt32();
			this.mode = unpacker.ReadByte();
			this.ticket = unpacker.ReadInt32();
			this.total_advertise = unpacker.ReadInt32();
			this.quest_advertise = unpacker.ReadInt32();
			// Here server_time receives the time the sender wrote during Pack.
			this.server_time = unpacker.ReadDateTime();
			this.ready = unpacker.ReadDateTime();
			this.dead_line = unpacker.ReadDateTime();
			this.objs = unpacker.ReadProtocolArray<DB_StageObj>();
			this.players = unpacker.ReadProtocolArray<DB_StageCharacter>();
			this.realPlayers = unpacker.ReadProtocolArray<DB_StageRealPlayer>();
			// Read last, matching the final Write of updated_ui in Pack.
			this.updated_ui = unpacker.ReadProtocol<StageUIData>();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append ("{");
			base.Append (builder);
			builder.Append(this.stage);
			builder.Append(",");
			builder.Append(this.mode);
			builder.Append(",");
			builder.Append(this.ticket);
			builder.Append(",");
			builder.Append(this.total_advertise);
			builder.Append(",");
			builder.Append(this.quest_advertise);
			builder.Append(",");
			// Unlike Pack, Append writes the stored server_time, so the text shows the last value
			// held rather than the current time.
			builder.Append(this.server_time);
			builder.Append(",");
			builder.Append(this.ready);
			builder.Append(",");
			builder.Append(this.dead_line);
			builder.Append(",");
			Utility.AppendProtocols<DB_StageObj>(builder, this.objs);
			builder.Append(",");
			Utility.AppendProtocols<DB_StageCharacter>(builder, this.players);
			builder.Append(",");
			Utility.AppendProtocols<DB_StageRealPlayer>(builder, this.realPlayers);
			builder.Append(",");
			// StageUIData writes its own text directly, and the comma that follows keeps the
			// per-field separator pattern.
			this.updated_ui.Append(builder);
			builder.Append(",");
			builder.Append ("}");
		}
		
		/// <summary>
		/// Reads the twelve items in the same order Append writes them. Any trailing items missing
		/// before '}' keep their initializers, for example empty arrays and the fresh StageUIData.
		/// </summary>
		public override void Parse (string p, ref int offset)
		{
		    while (offset < p.Length && p[offset] != '{' ) ++offset; ++offset;
			base.Parse (p, ref offset);
            if (offset < p.Length && p[offset] != '}')
			{
                this.stage = Utility.Parse(p, uint.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                // mode is parsed with byte.Parse, matching the byte that Append writes as a plain
                // number.
                this.mode = Utility.Parse(p, byte.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.ticket = Utility.Parse(p, int.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.total_advertise = Utility.Parse(p, int.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.quest_advertise = Utility.Parse(p, int.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                // DateTime.Parse uses the current culture, and Append formats DateTime with the
                // current culture too. Text written under one culture is therefore read back under
                // the same rules only if the culture matches.
                this.server_time = Utility.Parse(p, DateTime.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.ready = Utility.Parse(p, DateTime.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
			{
                this.dead_line = Utility.Parse(p, DateTime.Parse, ref offset);
			}
            if (offset < p.Length && p[offset] != '}')
            {
                this.objs = Utility.ParseProtocols<DB_StageObj>(p, ref offset).ToArray();
            }
            if (offset < p.Length && p[offset] != '}')
            {
                this.players = Utility.ParseProtocols<DB_StageCharacter>(p, ref offset).ToArray();
            }
            if (offset < p.Length && p[offset] != '}')
            {
                this.realPlayers = Utility.ParseProtocols<DB_StageRealPlayer>(p, ref offset).ToArray();
            }
            if (offset < p.Length && p[offset] != '}')
            {
                // Replaces the default StageUIData only when text remains and the next character
                // is not '}'.
                this.updated_ui = Utility.Parse<StageUIData>(p, ref offset);
            }
		    while (offset < p.Length && p[offset] != '}' ) ++offset; ++offset;
		}
	}
}
