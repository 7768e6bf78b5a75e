/*
 * Login reply carrying a uint result, an ip string, an int port, the account string and an aid.
 * Pack/Unpack give its binary form and Append/Parse its brace-delimited text form. Each starts
 * with the base ProtocolData content and then handles result, ip, port, account, aid in that
 * order.
 */
using System;
using System.Text;


namespace Jalbevo
{
	public class M2C_Login : ProtocolData
	{
		public uint 	result;
		public string	ip = String.Empty;
		public int 	port;
		public string	account = String.Empty;
		public long 	aid;

		/// <summary>
		/// Fixed constant for this message class, returned unchanged for every instance.
		/// </summary>
		public override uint Header
		{
			get
			{
				return 16100519;
			}
		}

		public	M2C_Login()
		{
		}

		public	M2C_Login(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	M2C_Login(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(result);
			packer.Write(ip);
			packer.Write(port);
			packer.Write(account);
			packer.Write(aid);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			result = unpacker.ReadUInt32();
			ip = unpacker.ReadString();
			port = unpacker.ReadInt32();
			account = unpacker.ReadString();
			aid = unpacker.ReadInt64();
		}

		/// <summary>
		/// With result 1, ip 'h', port 7000, account 'a' and aid 3 this appends, after the base
		/// text, '1,h,7000,a,3,}'.
		/// </summary>
		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(result);
			builder.Append(',');
			builder.Append(ip);
			builder.Append(',');
			builder.Append(port);
			builder.Append(',');
			builder.Append(account);
			builder.Append(',');
			builder.Append(aid);
			builder.Append(',');
			builder.Append('}');
		}
			
		/// <summary>
		/// result is parsed with uint.Parse and port with int.Parse, matching their declared types,
		/// so text produced by Append reads back to the same values.
		/// </summary>
		public override void Parse(string p, ref int offset)
		{
			for (; offset < p.Length && p[offset] != '{'; ++offset)
			{
				;
			}
			++offset;
			base.Parse(p, ref offset);
			if (offset < p.Length && p[offset] != '}') 
			{
				this.result = Utility.Parse<uint>(p, uint.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.ip = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.port = Utility.Parse<int>(p, int.Parse, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.account = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.aid = Utility.Parse<long>(p, long.Parse, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
