/*
 * Login message carrying an account string and a version string, converted to and from binary by
 * Pack/Unpack and to and from brace-delimited text by Append/Parse, with the base ProtocolData
 * part first in every form.
 */
using System;
using System.Text;


namespace Jalbevo
{
	public class C2M_Login : ProtocolData
	{
		public string	account = String.Empty;
		public string	version = String.Empty;

		/// <summary>
		/// Fixed constant, the same for every instance whatever the field values.
		/// </summary>
		public override uint Header
		{
			get
			{
				return 13079568;
			}
		}

		public	C2M_Login()
		{
		}

		public	C2M_Login(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	C2M_Login(string p)
		{
			Parse(p);
		}

		/// <summary>
		/// account is written before version and Unpack reads them in the same order; swapping
		/// either side swaps the values.
		/// </summary>
		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(account);
			packer.Write(version);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			account = unpacker.ReadString();
			version = unpacker.ReadString();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(account);
			builder.Append(',');
			builder.Append(version);
			builder.Append(',');
			builder.Append('}');
		}
			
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
				this.account = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.version = Utility.Parse(p, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
