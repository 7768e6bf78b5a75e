/*
 * Supplies the base class for the messages and database records: no-op virtual Pack, Unpack,
 * Append and Parse that subclasses override and call through base first, a Header of 0 unless
 * overridden, and text helpers built on Append and Parse. SQLAttribute stores a table name, while
 * SkipSQL and PackNow carry no data.
 */
using System;
using System.Text;

namespace Jalbevo
{
	public class ProtocolData
	{
		public ProtocolData()
		{
		}

		public ProtocolData(BinaryUnpacker unpacker)
		{
		}

		public ProtocolData(string p)
		{
		}

		public virtual uint Header { get { return default; } }

		public virtual void Pack(BinaryPacker packer)
		{
		}

		public virtual void Unpack(BinaryUnpacker unpacker)
		{
		}

		public virtual void Append(StringBuilder builder)
		{
		}

		public override string ToString()
		{
			var builder = new StringBuilder();
			Append(builder);
			return builder.ToString();
		}

		public virtual void Parse(string p, ref int offset)
		{
		}

		public void Parse(string p)
		{
			var offset = 0;
			Parse(p, ref offset);
		}

		/// <summary>
		/// Makes a shallow copy. The as cast gives null when V is neither the runtime type nor one
		/// of its bases.
		/// </summary>
		public V MemberwiseClone<V>() where V : ProtocolData
		{
			return base.MemberwiseClone() as V;
		}
	}

	public class SQLAttribute : Attribute
	{
		public string table;
		public SQLAttribute(string p)
		{
			table = p;
		}
	}

	public class SkipSQL : Attribute
	{
	}

	public class PackNow : Attribute
	{
	}

	public class DB_DATA : ProtocolData
	{
		public DB_DATA()
		{
		}
	}
}
