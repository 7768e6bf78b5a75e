/*
 * Record tagged with the SQL name ip2country holding four strings: ip_from, ip_to, country_code
 * and country_name. Pack/Unpack write and read them in that order after the base DB_DATA content,
 * and Append/Parse do the same in brace-delimited text.
 */
using System;
using System.Text;


namespace Jalbevo
{
	[SQL("ip2country")]
	public class DB_IP2COUNTRY_DATA : DB_DATA
	{
		/// <summary>
		/// Both range ends are held as strings, so none of the four methods here does any numeric
		/// conversion on them.
		/// </summary>
		public string	ip_from = String.Empty;
		public string	ip_to = String.Empty;
		public string	country_code = String.Empty;
		public string	country_name = String.Empty;

		public	DB_IP2COUNTRY_DATA()
		{
		}

		public	DB_IP2COUNTRY_DATA(BinaryUnpacker unpacker)
		{
			Unpack(unpacker);
		}

		public	DB_IP2COUNTRY_DATA(string p)
		{
			Parse(p);
		}

		public override void Pack(BinaryPacker packer)
		{
			base.Pack(packer);
			packer.Write(ip_from);
			packer.Write(ip_to);
			packer.Write(country_code);
			packer.Write(country_name);
		}

		public override void Unpack(BinaryUnpacker unpacker)
		{
			base.Unpack(unpacker);
			ip_from = unpacker.ReadString();
			ip_to = unpacker.ReadString();
			country_code = unpacker.ReadString();
			country_name = unpacker.ReadString();
		}

		public override void Append(StringBuilder builder)
		{
			builder.Append('{');
			base.Append(builder);
			builder.Append(ip_from);
			builder.Append(',');
			builder.Append(ip_to);
			builder.Append(',');
			builder.Append(country_code);
			builder.Append(',');
			builder.Append(country_name);
			builder.Append(',');
			builder.Append('}');
		}
			
		/// <summary>
		/// Each of the four strings comes from Utility.Parse without a type converter, unlike
		/// numeric fields that pass a parse delegate. A '}' reached early leaves the remaining
		/// strings at String.Empty on a new object.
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
				this.ip_from = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.ip_to = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.country_code = Utility.Parse(p, ref offset);
			}
			if (offset < p.Length && p[offset] != '}') 
			{
				this.country_name = Utility.Parse(p, ref offset);
			}
			for (; offset < p.Length && p[offset] != '}'; ++offset)
			{
				;
			}
			++offset;
		}
	}
}
