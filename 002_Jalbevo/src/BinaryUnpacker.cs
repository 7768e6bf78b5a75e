namespace Jalbevo
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Unity.IO.Compression;

	/// <summary>
	/// use compress data for binary packet reader
	/// </summary>
	public class BinaryUnpacker : BinaryReader
	{
		protected DeflateStream m_Decompressor;

		/// <summary>
		/// content data will prefix by a byte array,
		/// this include original stream size information, useful when allocate memory.
		/// NOTE: only store 3 bytes, so support max length will be 16.7mb
		/// </summary>
		public byte[] Header = new byte[3];

		public BinaryUnpacker()
			: base(new MemoryStream())
		{
			Compressed = new MemoryStream();
			m_Decompressor = new DeflateStream(Compressed, CompressionMode.Decompress, true);
		}

		public MemoryStream Compressed { get; private set; }

		/// <summary>
		/// read data from source, until max count or buffer can contain
		/// <param name="buffer"> make sure it's not null</param>
		/// <param name="source">, stream source to read</param>
		/// <param name="count">, only read #size in one time.</param>
		/// </summary>
		public int ReadFrom(byte[] buffer, Stream source, int count)
		{
			int size = source.Read(buffer, 0, Math.Min(count, buffer.Length));
			Compressed.Write(buffer, 0, size);
			return size;
		}

		/// <summary>
		/// extremly important, call this to set compressed to original,
		/// then can use all read method
		/// <param name = "buffer">, temp buffer to read date from source</param>
		/// <return> original length before compress</return>
		/// </summary>
		public uint Decompress(byte[] buffer)
		{
			try
			{
				//purge stream buffer
				base.BaseStream.SetLength(0);
				//reset position to begin
				base.BaseStream.Position = 0;

				Compressed.Position = 0;
				m_Decompressor.Reset(Compressed);
				int total = 0;
				//first read header (length, 3 bytes = 16 MB)
				while (total < Header.Length)
				{
					int read = m_Decompressor.Read(Header, total, Header.Length - total);
					if (read <= 0)
						throw new EndOfStreamException();
					total += read;
				}

				while ((total = m_Decompressor.Read(buffer, 0, buffer.Length)) > 0)
				{
					BaseStream.Write(buffer, 0, total);
				}
				m_Decompressor.PurgeBuffers();
				BaseStream.Position = 0;

				uint length = (uint)Header[2];
				length = length * 256 + Header[1];
				length = length * 256 + Header[0];
				return length;
			}
			catch (Exception e)
			{
				Utility.WriteException(e);
				return uint.MaxValue;
			}
		}

		public DateTime ReadDateTime()
		{
			return new DateTime(ReadInt64());
		}

		public UnityEngine.Vector3 ReadVector3()
		{
			return new UnityEngine.Vector3(ReadInt16(), ReadInt16(), ReadInt16());
		}

		/// <summary>
		/// read base protocol, user must implement Pack/Unpack method
		/// </summary>
		public T ReadProtocol<T>() where T : ProtocolData, new()
		{
			T p = new T();
			p.Unpack(this);
			return p;
		}

		/// <summary>
		/// read array element count, it must fit in the data left in stream
		/// </summary>
		private int ReadCount(int elementSize)
		{
			int count = ReadInt32();
			long remaining = BaseStream.Length - BaseStream.Position;
			if (count < 0 || (long)count * elementSize > remaining)
				throw new EndOfStreamException();
			return count;
		}

		#region array read / write
		/// <summary>
		/// bool value, default false;
		/// </summary>
		public bool[] ReadBoolArray()
		{
			int _count = ReadCount(1);
			bool[] _array = new bool[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadBoolean();
			return _array;
		}

		/// <summary>
		/// byte value, default 0;
		/// </summary>
		public byte[] ReadByteArray()
		{
			int _count = ReadCount(1);
			byte[] _array = new byte[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadByte();
			return _array;
		}

		/// <summary>
		/// range -128 - 127;
		/// </summary>
		public sbyte[] ReadSByteArray()
		{
			int _count = ReadCount(1);
			sbyte[] _array = new sbyte[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadSByte();
			return _array;
		}

		/// <summary>
		/// ushort == short, range 0 - 65535;
		/// </summary>
		public ushort[] ReadUShortArray()
		{
			int _count = ReadCount(2);
			ushort[] _array = new ushort[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadUInt16();
			return _array;
		}

		/// <summary>
		/// range -32768 - 32767, default 0;
		/// </summary>
		public short[] ReadShortArray()
		{
			int _count = ReadCount(2);
			short[] _array = new short[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadInt16();
			return _array;
		}

		/// <summary>
		/// range 0 - 4294967295;
		/// </summary>
		public uint[] ReadUIntArray()
		{
			int _count = ReadCount(4);
			uint[] _array = new uint[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadUInt32();
			return _array;
		}

		/// <summary>
		/// range -2147483648 - 2147483647;
		/// </summary>
		public int[] ReadIntArray()
		{
			int _count = ReadCount(4);
			int[] _array = new int[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadInt32();
			return _array;
		}

		/// <summary>
		/// range 0 - 18446744073709551615;
		/// </summary>
		public ulong[] ReadULongArray()
		{
			int _count = ReadCount(8);
			ulong[] _array = new ulong[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadUInt64();
			return _array;
		}

		/// <summary>
		///  long type;
		/// </summary>
		public long[] ReadLongArray()
		{
			int _count = ReadCount(8);
			long[] _array = new long[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadInt64();
			return _array;
		}

		/// <summary>
		/// string array
		/// </summary>
		public string[] ReadStringArray()
		{
			int _count = ReadCount(1);
			string[] _array = new string[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadString();
			return _array;
		}

		/// <summary>
		/// DateTime array
		/// </summary>
		public DateTime[] ReadDateTimeArray()
		{
			int _count = ReadCount(8);
			DateTime[] _array = new DateTime[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadDateTime();
			return _array;
		}

		public UnityEngine.Vector3[] ReadVector3Array()
		{
			int _count = ReadCount(6);
			UnityEngine.Vector3[] _array = new UnityEngine.Vector3[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadVector3();
			return _array;
		}

		public decimal[] ReadDecimalArray()
		{
			int _count = ReadCount(16);
			decimal[] _array = new decimal[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadDecimal();
			return _array;
		}

		public float[] ReadFloatArray()
		{
			int _count = ReadCount(4);
			float[] _array = new float[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadSingle();
			return _array;
		}

		/// <summary>
		/// ± 5.0 × 10−324 ~  ± 1.7×10308, 15 to 16 digit precision
		/// </summary>
		public double[] ReadDoubleArray()
		{
			int _count = ReadCount(8);
			double[] _array = new double[_count];
			for (int i = 0; i < _count; i++)
				_array[i] = ReadDouble();
			return _array;
		}
		#endregion

		public T[] ReadProtocolArray<T>() where T : ProtocolData, new()
		{
			int _count = ReadCount(0);
			long remaining = BaseStream.Length - BaseStream.Position;
			List<T> _list = new List<T>((int)Math.Min(_count, remaining));
			for (int i = 0; i < _count; i++)
				_list.Add(ReadProtocol<T>());

			return _list.ToArray();
		}
	}
}
