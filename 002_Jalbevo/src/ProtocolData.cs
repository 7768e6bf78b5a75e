/*
 * Defines fixed-code messages that each carry a few public fields and convert them both ways,
 * between a binary stream and a brace-delimited text form. Every class follows the same pattern:
 * Pack and Unpack call the base first and then write or read the fields in one fixed order, and
 * Append and Parse do the same for text. The BinaryUnpacker and string constructors run Unpack or
 * Parse on a fresh object, so the field initializers supply the value of anything not read. These
 * methods write only values in sequence, with no field names, so both sides must agree on the
 * Header code and the field order.
 */
using System.Text;

namespace Jalbevo
{
    #region PROTOCOLS

    /// <summary>
    /// Carries token and then version, in that order in all four conversion methods.
    /// </summary>
    public class C2M_FBLogin : ProtocolData
    {
		/// <summary>
		/// Defaults to an empty string rather than null, so a message packed or appended before
		/// being filled still has a string to write.
		/// </summary>
		public string token = string.Empty;
		public string version = string.Empty;

		// constructors
		public C2M_FBLogin(){}
		/// <summary>
		/// Field initializers run before this body, so Unpack overwrites token and version with
		/// whatever the stream holds.
		/// </summary>
		public C2M_FBLogin(BinaryUnpacker unpacker){ Unpack(unpacker); }
		/// <summary>
		/// Parse(p) is the one-argument overload, which this class does not declare, so it is
		/// inherited from ProtocolData.
		/// </summary>
		public C2M_FBLogin(string p){ Parse(p); }

		/// <summary>
		/// Type code for this message, a constant distinct from every other class here; changing it
		/// makes the message unrecognisable to any peer still using the old value.
		/// </summary>
		public override uint Header { get{ return 6023725; } }
		/// <summary>
		/// Base data goes first, then token and version. Unpack must read in exactly this order,
		/// because only the values are written.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(token);
			packer.Write(version);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			token = unpacker.ReadString();
			version = unpacker.ReadString();
		}
		
        /// <summary>
        /// Produces "{", the base text, each field followed by a comma, and then "}". With token
        /// "abc" and version "1.2", the part after the base text is "abc,1.2,}".
        /// </summary>
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(token);
			builder.Append(",");
			builder.Append(version);
			builder.Append(",");
			builder.Append("}");
		}

		/// <summary>
		/// Reads one message starting at offset and leaves offset just past its closing brace, so a
		/// caller can read several messages from one string in turn.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			// Steps over the '{'. If none was found, offset ends at p.Length + 1, every field
			// guard below fails, and the fields keep their defaults.
			++offset;

			base.Parse(p, ref offset);
			// parse token
			if(offset < p.Length && p[offset] != '}')
			{
			 // A field is read only while the closing brace hasn't been reached, so text with
			 // fewer fields leaves the trailing ones at their defaults. Each guard depends on the
			 // previous parse having moved offset past its value.
			 token = Utility.Parse(p, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			// Skips any extra text before the brace and then steps past it, so the caller's offset
			// points at whatever follows this message.
			++offset;
		}
    }

    /// <summary>
    /// Like C2M_FBLogin, but with a secret string between token and version.
    /// </summary>
    public class C2M_TwitterLogin : ProtocolData
    {
		public string token = string.Empty;
		public string secret = string.Empty;
		public string version = string.Empty;

		// constructors
		public C2M_TwitterLogin(){}
		public C2M_TwitterLogin(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_TwitterLogin(string p){ Parse(p); }

		public override uint Header { get{ return 14779057; } }
		public override void Pack(BinaryPacker packer)
		{
			// The secret sits between token and version here and in Unpack, Append and Parse.
			// Adding a field means inserting it at the same position in all four methods.
			base.Pack(packer);
			packer.Write(token);
			packer.Write(secret);
			packer.Write(version);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			token = unpacker.ReadString();
			secret = unpacker.ReadString();
			version = unpacker.ReadString();
		}
		
        /// <summary>
        /// With token "t", secret "s" and version "2", the text after the base part is "t,s,2,}".
        /// </summary>
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(token);
			builder.Append(",");
			builder.Append(secret);
			builder.Append(",");
			builder.Append(version);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse token
			if(offset < p.Length && p[offset] != '}')
			{
			 token = Utility.Parse(p, ref offset);
			}
			// parse secret
			if(offset < p.Length && p[offset] != '}')
			{
			 // If the text ends after the token, for example the base text followed by "t,}", this
			 // guard fails and secret and version stay empty strings.
			 secret = Utility.Parse(p, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Adds the long aid between token and version.
    /// </summary>
    public class C2M_FBBind : ProtocolData
    {
		public string token = string.Empty;
		/// <summary>
		/// Has no initializer, so it is 0 until Unpack or Parse sets it.
		/// </summary>
		public long aid;
		public string version = string.Empty;

		// constructors
		public C2M_FBBind(){}
		public C2M_FBBind(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_FBBind(string p){ Parse(p); }

		public override uint Header { get{ return 3053807; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(token);
			// aid is written as a long between two strings. Unpack reads it back with ReadInt64,
			// and the two must stay the same width or every later field shifts.
			packer.Write(aid);
			packer.Write(version);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			token = unpacker.ReadString();
			aid = unpacker.ReadInt64();
			version = unpacker.ReadString();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(token);
			builder.Append(",");
			// StringBuilder.Append(long) writes the number as decimal digits, which Parse turns
			// back into a long with long.Parse.
			builder.Append(aid);
			builder.Append(",");
			builder.Append(version);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse token
			if(offset < p.Length && p[offset] != '}')
			{
			 token = Utility.Parse(p, ref offset);
			}
			// parse aid
			if(offset < p.Length && p[offset] != '}')
			{
			 // long.Parse is the converter passed in. It rejects text that isn't a whole number
			 // within long's range, such as "9223372036854775808".
			 aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Reply carrying a uint result, fb_uid and an array of DB_CHARACTER_DATA.
    /// </summary>
    public class M2C_FBBind : ProtocolData
    {
		public uint result;
		public string fb_uid = string.Empty;
		/// <summary>
		/// Starts as an empty array rather than null, so a reply built without characters still
		/// hands an array to Pack and AppendProtocols.
		/// </summary>
		public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];

		// constructors
		public M2C_FBBind(){}
		public M2C_FBBind(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public M2C_FBBind(string p){ Parse(p); }

		public override uint Header { get{ return 3751716; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(fb_uid);
			// The whole array goes through one Write call, and Unpack reads it back with
			// ReadProtocolArray at the same position.
			packer.Write(charDatas);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			fb_uid = unpacker.ReadString();
			charDatas = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			builder.Append(fb_uid);
			builder.Append(",");
			// The element text comes from AppendProtocols, and a single comma follows the whole
			// list rather than each element.
			Utility.AppendProtocols<DB_CHARACTER_DATA>(builder, charDatas);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse result
			if(offset < p.Length && p[offset] != '}')
			{
			 // uint.Parse rejects negative text such as "-1" and values above 4294967295.
			 result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			// parse fb_uid
			if(offset < p.Length && p[offset] != '}')
			{
			 fb_uid = Utility.Parse(p, ref offset);
			}
			// parse charDatas
			if(offset < p.Length && p[offset] != '}')
			{
				// ParseProtocols returns a collection that ToArray copies into a new array. The
				// default empty array is replaced only when this field is present in the text.
				charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Same fields as M2C_FBBind except that a long aid takes the place of the uint result.
    /// </summary>
    public class M2B_FBBind : ProtocolData
    {
		public long aid;
		public string fb_uid = string.Empty;
		public DB_CHARACTER_DATA[] charDatas = new DB_CHARACTER_DATA[0];

		// constructors
		public M2B_FBBind(){}
		public M2B_FBBind(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public M2B_FBBind(string p){ Parse(p); }

		public override uint Header { get{ return 5832563; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// aid leads here, while M2C_FBBind leads with a uint result, so neither layout can be
			// read with the other class's Unpack even though the remaining fields match.
			packer.Write(aid);
			packer.Write(fb_uid);
			packer.Write(charDatas);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			fb_uid = unpacker.ReadString();
			charDatas = unpacker.ReadProtocolArray<DB_CHARACTER_DATA>();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append(fb_uid);
			builder.Append(",");
			Utility.AppendProtocols<DB_CHARACTER_DATA>(builder, charDatas);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse aid
			if(offset < p.Length && p[offset] != '}')
			{
			 aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			// parse fb_uid
			if(offset < p.Length && p[offset] != '}')
			{
			 fb_uid = Utility.Parse(p, ref offset);
			}
			// parse charDatas
			if(offset < p.Length && p[offset] != '}')
			{
				// As in M2C_FBBind, an absent list leaves charDatas as the empty default, never
				// null.
				charDatas = Utility.ParseProtocols<DB_CHARACTER_DATA>(p, ref offset).ToArray();
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Combines the Twitter token and secret with aid and version.
    /// </summary>
    public class C2M_TwitterBind : ProtocolData
    {
		public string token = string.Empty;
		public string secret = string.Empty;
		public long aid;
		public string version = string.Empty;

		// constructors
		public C2M_TwitterBind(){}
		public C2M_TwitterBind(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_TwitterBind(string p){ Parse(p); }

		public override uint Header { get{ return 8191996; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(token);
			packer.Write(secret);
			// aid is third here, after both strings, unlike C2M_FBBind where it comes second; each
			// class's Unpack follows its own Pack.
			packer.Write(aid);
			packer.Write(version);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			token = unpacker.ReadString();
			secret = unpacker.ReadString();
			aid = unpacker.ReadInt64();
			version = unpacker.ReadString();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(token);
			builder.Append(",");
			builder.Append(secret);
			builder.Append(",");
			builder.Append(aid);
			builder.Append(",");
			builder.Append(version);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse token
			if(offset < p.Length && p[offset] != '}')
			{
			 token = Utility.Parse(p, ref offset);
			}
			// parse secret
			if(offset < p.Length && p[offset] != '}')
			{
			 secret = Utility.Parse(p, ref offset);
			}
			// parse aid
			if(offset < p.Length && p[offset] != '}')
			{
			 // Text such as "t,s,12,v,}" after the base part sets aid to 12 and version to "v".
			 aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Reply with a uint result and twitter_uid, without the character list that M2C_FBBind
    /// carries.
    /// </summary>
    public class M2C_TwitterBind : ProtocolData
    {
		public uint result;
		public string twitter_uid = string.Empty;

		// constructors
		public M2C_TwitterBind(){}
		public M2C_TwitterBind(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public M2C_TwitterBind(string p){ Parse(p); }

		public override uint Header { get{ return 716244; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(twitter_uid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// ReadUInt32 pairs with Pack's Write(result) on a uint, so both sides use four bytes
			// for this field.
			result = unpacker.ReadUInt32();
			twitter_uid = unpacker.ReadString();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(result);
			builder.Append(",");
			builder.Append(twitter_uid);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse result
			if(offset < p.Length && p[offset] != '}')
			{
			 // uint.Parse rejects a negative result written as text.
			 result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			// parse twitter_uid
			if(offset < p.Length && p[offset] != '}')
			{
			 twitter_uid = Utility.Parse(p, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Holds aid and twitter_uid, in that order in all four methods.
    /// </summary>
    public class M2B_TwitterBind : ProtocolData
    {
		public long aid;
		public string twitter_uid = string.Empty;

		// constructors
		public M2B_TwitterBind(){}
		public M2B_TwitterBind(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public M2B_TwitterBind(string p){ Parse(p); }

		public override uint Header { get{ return 1733475; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// aid is packed as a long and read back with ReadInt64.
			packer.Write(aid);
			packer.Write(twitter_uid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			twitter_uid = unpacker.ReadString();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(aid);
			builder.Append(",");
			builder.Append(twitter_uid);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse aid
			if(offset < p.Length && p[offset] != '}')
			{
			 aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			// parse twitter_uid
			if(offset < p.Length && p[offset] != '}')
			{
			 // Text that ends after aid leaves twitter_uid as an empty string.
			 twitter_uid = Utility.Parse(p, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Six fields: aid, version, ip, port, protocol_id and protocol_param.
    /// </summary>
    public class C2M_Relogin : ProtocolData
    {
		public long aid;
		public string version = string.Empty;
		public string ip = string.Empty;
		/// <summary>
		/// port and protocol_id have no initializer and start at 0.
		/// </summary>
		public int port;
		public uint protocol_id;
		public string protocol_param = string.Empty;

		// constructors
		public C2M_Relogin(){}
		public C2M_Relogin(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_Relogin(string p){ Parse(p); }

		public override uint Header { get{ return 15959567; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(aid);
			packer.Write(version);
			packer.Write(ip);
			// port is written as an int and protocol_id as a uint, and Unpack reads them with
			// ReadInt32 and ReadUInt32 in the same order.
			packer.Write(port);
			packer.Write(protocol_id);
			packer.Write(protocol_param);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
			version = unpacker.ReadString();
			ip = unpacker.ReadString();
			port = unpacker.ReadInt32();
			protocol_id = unpacker.ReadUInt32();
			protocol_param = unpacker.ReadString();
		}
		
        /// <summary>
        /// With aid 42, version "1", ip "host", port 8080, protocol_id 3 and an empty
        /// protocol_param, the text after the base part is "42,1,host,8080,3,,}", where the empty
        /// string leaves two commas side by side.
        /// </summary>
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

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
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse aid
			if(offset < p.Length && p[offset] != '}')
			{
			 aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}
			// parse ip
			if(offset < p.Length && p[offset] != '}')
			{
			 ip = Utility.Parse(p, ref offset);
			}
			// parse port
			if(offset < p.Length && p[offset] != '}')
			{
			 // int.Parse accepts a leading minus sign, so negative port text is read as given,
			 // while protocol_id below goes through uint.Parse.
			 port = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			// parse protocol_id
			if(offset < p.Length && p[offset] != '}')
			{
			 protocol_id = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			// parse protocol_param
			if(offset < p.Length && p[offset] != '}')
			{
			 // protocol_param is the last field, so text that stops after protocol_id leaves it
			 // empty.
			 protocol_param = Utility.Parse(p, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Five fields: three strings (account, version, name) followed by two uints (charXid,
    /// countryXid).
    /// </summary>
    public class C2M_CreateRole : ProtocolData
    {
		public string account = string.Empty;
		public string version = string.Empty;
		public string name = string.Empty;
		public uint charXid;
		public uint countryXid;

		// constructors
		public C2M_CreateRole(){}
		public C2M_CreateRole(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_CreateRole(string p){ Parse(p); }

		public override uint Header { get{ return 3148610; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(account);
			packer.Write(version);
			packer.Write(name);
			packer.Write(charXid);
			packer.Write(countryXid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			// The three strings come before the two uints here, matching the order Pack writes
			// them in.
			account = unpacker.ReadString();
			version = unpacker.ReadString();
			name = unpacker.ReadString();
			charXid = unpacker.ReadUInt32();
			countryXid = unpacker.ReadUInt32();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			builder.Append(account);
			builder.Append(",");
			builder.Append(version);
			builder.Append(",");
			builder.Append(name);
			builder.Append(",");
			// Each uint is written as decimal text and read back with uint.Parse in Parse.
			builder.Append(charXid);
			builder.Append(",");
			builder.Append(countryXid);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse account
			if(offset < p.Length && p[offset] != '}')
			{
			 account = Utility.Parse(p, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}
			// parse name
			if(offset < p.Length && p[offset] != '}')
			{
			 name = Utility.Parse(p, ref offset);
			}
			// parse charXid
			if(offset < p.Length && p[offset] != '}')
			{
			 charXid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			// parse countryXid
			if(offset < p.Length && p[offset] != '}')
			{
			 // countryXid is read only if the text still has a field before the brace; otherwise
			 // it stays 0.
			 countryXid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Same layout as C2M_CreateRole with token in account's place. Only the Header code tells the
    /// two apart, since both pack three strings and two uints.
    /// </summary>
    public class C2M_FBCreateRole : ProtocolData
    {
		public string token = string.Empty;
		public string version = string.Empty;
		public string name = string.Empty;
		public uint charXid;
		public uint countryXid;

		// constructors
		public C2M_FBCreateRole(){}
		public C2M_FBCreateRole(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_FBCreateRole(string p){ Parse(p); }

		/// <summary>
		/// Distinct from C2M_CreateRole's code; since the binary layouts are identical, this value
		/// alone tells the two apart.
		/// </summary>
		public override uint Header { get{ return 7490301; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(token);
			packer.Write(version);
			packer.Write(name);
			packer.Write(charXid);
			packer.Write(countryXid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			token = unpacker.ReadString();
			version = unpacker.ReadString();
			name = unpacker.ReadString();
			charXid = unpacker.ReadUInt32();
			countryXid = unpacker.ReadUInt32();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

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
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse token
			if(offset < p.Length && p[offset] != '}')
			{
			 token = Utility.Parse(p, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}
			// parse name
			if(offset < p.Length && p[offset] != '}')
			{
			 name = Utility.Parse(p, ref offset);
			}
			// parse charXid
			if(offset < p.Length && p[offset] != '}')
			{
			 charXid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			// parse countryXid
			if(offset < p.Length && p[offset] != '}')
			{
			 countryXid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Same as C2M_FBCreateRole with secret inserted second, so charXid and countryXid move one
    /// position later.
    /// </summary>
    public class C2M_TwitterCreateRole : ProtocolData
    {
		public string token = string.Empty;
		public string secret = string.Empty;
		public string version = string.Empty;
		public string name = string.Empty;
		public uint charXid;
		public uint countryXid;

		// constructors
		public C2M_TwitterCreateRole(){}
		public C2M_TwitterCreateRole(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_TwitterCreateRole(string p){ Parse(p); }

		public override uint Header { get{ return 16410428; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(token);
			packer.Write(secret);
			packer.Write(version);
			packer.Write(name);
			packer.Write(charXid);
			packer.Write(countryXid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			token = unpacker.ReadString();
			secret = unpacker.ReadString();
			version = unpacker.ReadString();
			name = unpacker.ReadString();
			charXid = unpacker.ReadUInt32();
			countryXid = unpacker.ReadUInt32();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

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
			// With token "t", secret "s", version "1", name "n", charXid 5 and countryXid 7, the
			// text after the base part is "t,s,1,n,5,7,}".
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse token
			if(offset < p.Length && p[offset] != '}')
			{
			 token = Utility.Parse(p, ref offset);
			}
			// parse secret
			if(offset < p.Length && p[offset] != '}')
			{
			 secret = Utility.Parse(p, ref offset);
			}
			// parse version
			if(offset < p.Length && p[offset] != '}')
			{
			 version = Utility.Parse(p, ref offset);
			}
			// parse name
			if(offset < p.Length && p[offset] != '}')
			{
			 name = Utility.Parse(p, ref offset);
			}
			// parse charXid
			if(offset < p.Length && p[offset] != '}')
			{
			 charXid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			// parse countryXid
			if(offset < p.Length && p[offset] != '}')
			{
			 countryXid = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Carries nothing beyond the base data.
    /// </summary>
    public class C2M_Disconnect : ProtocolData
    {

		// constructors
		public C2M_Disconnect(){}
		public C2M_Disconnect(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public C2M_Disconnect(string p){ Parse(p); }

		/// <summary>
		/// Because the message has no fields of its own, this code is the only thing that sets it
		/// apart from other base-only messages such as B2C_Disconnect.
		/// </summary>
		public override uint Header { get{ return 7290319; } }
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
			// With no fields there is no comma, so the text is "{", the base text and "}".
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			// Leaves offset just past the '}', as in the classes with fields.
			++offset;
		}
    }

    /// <summary>
    /// Same shape as C2M_Disconnect, with no fields of its own; only the Header value differs.
    /// </summary>
    public class B2C_Disconnect : ProtocolData
    {

		// constructors
		public B2C_Disconnect(){}
		public B2C_Disconnect(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public B2C_Disconnect(string p){ Parse(p); }

		/// <summary>
		/// The code that sets this message apart from C2M_Disconnect, whose packed form is
		/// otherwise built the same way.
		/// </summary>
		public override uint Header { get{ return 15903451; } }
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
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			++offset;
		}
    }

    /// <summary>
    /// Carries a single long aid after the base data.
    /// </summary>
    public class M2B_DisconnectClient : ProtocolData
    {
		public long aid;

		// constructors
		public M2B_DisconnectClient(){}
		public M2B_DisconnectClient(BinaryUnpacker unpacker){ Unpack(unpacker); }
		public M2B_DisconnectClient(string p){ Parse(p); }

		public override uint Header { get{ return 4768600; } }
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			// aid is written as a long, matching the ReadInt64 in Unpack.
			packer.Write(aid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			aid = unpacker.ReadInt64();
		}
		
        public override void Append(StringBuilder builder)
		{
			builder.Append("{");

            base.Append(builder);
			// With aid 7, the text after the base part is "7,}".
			builder.Append(aid);
			builder.Append(",");
			builder.Append("}");
		}

		public override void Parse(string p, ref int offset)
		{
            // find start marker
			while(offset < p.Length && p[offset] != '{') ++offset;
			++offset;

			base.Parse(p, ref offset);
			// parse aid
			if(offset < p.Length && p[offset] != '}')
			{
			 // long.Parse turns the digits back into aid. If the text has no field before the
			 // brace, aid stays 0.
			 aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}

            // find end of message
			while(offset < p.Length && p[offset] != '}') ++offset;
			// Steps past the closing brace, leaving offset where the next message in the string
			// would begin.
			++offset;
		}
    }
    #endregion
}
