/*
 * Writes one deflate stored (uncompressed) block: a 3-bit header whose first bit marks the final
 * block, byte alignment, a 16-bit length and its ones' complement, and then the raw bytes taken
 * from the input.
 */
using System;
namespace Unity.IO.Compression
{
    internal class CopyEncoder
    {
        private const int PaddingSize = 5;
        private const int MaxUncompressedBlockSize = 65536;
        public CopyEncoder()
        {
        }
        public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
        {
            int num = 0;
            if (input != null)
            {
                // The length is limited by the input count and by free output space minus 5
                // padding bytes and pending bits, then capped at 65531; for example, 70000 pending
                // bytes become 65531, with 4 as the complement.
                num = Math.Min(input.Count, output.FreeBytes - 5 - output.BitsInBuffer);
                if (num > 65531)
                {
                    num = 65531;
                }
            }
            if (isFinal)
            {
                output.WriteBits(3, 1u);
            }
            else
            {
                output.WriteBits(3, 0u);
            }
            output.FlushBits();
            this.WriteLenNLen((ushort)num, output);
            if (input != null && num > 0)
            {
                output.WriteBytes(input.Buffer, input.StartIndex, num);
                input.ConsumeBytes(num);
            }
        }
        private void WriteLenNLen(ushort len, OutputBuffer output)
        {
            output.WriteUInt16(len);
            ushort value = (ushort)(~len);
            output.WriteUInt16(value);
        }
    }
}
