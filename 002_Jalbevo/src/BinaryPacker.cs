namespace Jalbevo
{
	using System;
	using System.IO;
	using Unity.IO.Compression;
	using UnityEngine;

	/// <summary>
	/// pack binary field to binary packet, for network communicating.
	/// </summary>
	public class BinaryPacker : BinaryWriter
	{
		/// <summary>
		/// content data will prefix by a byte array,
		/// this include original stream size information, useful when allocate memory.
		/// NOTE: only store 3 bytes, so support max length will be 16.7mb
		/// </summary>
		public byte[] Header = new byte[3];

		public BinaryPacker()
			: base(new DeflateStream(new MemoryStream(), CompressionMode.Compress, true))
		{
			Compressor = this.BaseStream as DeflateStream;
			Compressed = Compressor.BaseStream as MemoryStream;
			FullData = new MemoryStream();
		}

		/// <summary>
		/// is compress stream, the buffer is compress result.
		/// </summary>
		public DeflateStream Compressor { get; private set; }

		public MemoryStream Compressed { get; private set; }
		/// <summary>
		/// compressed data will into full data stream
		/// </summary>
		public MemoryStream FullData { get; private set; }

		/// <summary>
		/// must call before any operation dependency on compress
		/// </summary>
		public void PurgeBuffers()
		{
			Compressor.PurgeBuffers();
			Header[0] = (byte)(Compressed.Length % 256);
			Header[1] = (byte)(Compressed.Length / 256 % 256);
			Header[2] = (byte)(Compressed.Length / (256 * 256) % 256);
			//reset full data
			FullData.SetLength(0);
			FullData.Seek(0, SeekOrigin.Begin);
			FullData.Write(Header, 0, Header.Length);
			Compressed.WriteTo(FullData);
		}

		/// <summary>
		/// write DateTime
		/// a long value
		/// </summary>
		public void Write(DateTime t)
		{
			Write(t.Ticks);
		}

		/// <summary>
		/// write Vector3, length limit -32768 ~ 32767;
		/// a short value
		/// </summary>
		public void Write(Vector3 p)
		{
			Write((short)p.x);
			Write((short)p.y);
			Write((short)p.z);
		}

		/// <summary>
		/// base not support write null reference.
		/// </summary>
		public override void Write(string p)
		{
			if (p == null)
				base.Write(string.Empty);
			else
				base.Write(p);
		}

		public void Write(ProtocolData protocol)
		{
			protocol.Pack(this);
		}

		/// <summary>
		/// bool value, default false;
		/// </summary>
		public void Write(bool[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// byte value, default 0;
		/// </summary>
		public override void Write(byte[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// range -128 - 127;
		/// </summary>
		public void Write(sbyte[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// ushort == short, range 0 - 65535;
		/// </summary>
		public void Write(ushort[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// range -32768 - 32767, default 0;
		/// </summary>
		public void Write(short[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// range 0 - 4294967295;
		/// </summary>
		public void Write(uint[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// range -2147483648 - 2147483647;
		/// </summary>
		public void Write(int[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// range 0 - 18446744073709551615;
		/// </summary>
		public void Write(ulong[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// long type; default value is 0
		/// </summary>
		public void Write(long[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// string array
		/// </summary>
		public void Write(string[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// DateTime array; using ticks
		/// </summary>
		public void Write(DateTime[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// range -32768 - 32767;
		/// </summary>
		public void Write(Vector3[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		public void Write(decimal[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		public void Write(float[] array)
		{
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}
		/// <summary>
		/// ± 5.0 × 10−324 ~  ± 1.7×10308, 15 to 16 digit precision
		/// </summary>
		public void Write(double[] array)
		{
			if (array == null)
			{
				Write(0);
				return;
			}
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				Write(array[i]);
		}

		/// <summary>
		/// base type must has Write method;
		/// </summary>
		public void Write<T>(T[] array) where T : ProtocolData
		{
			if (array == null)
			{
				Write(0);
				return;
			}
			Write(array.Length);
			for (int i = 0; i < array.Length; i++)
				array[i].Pack(this);
		}

	}

}
