using System;
using System.IO;

namespace Unity.IO.Compression
{
    public enum CompressionMode
    {
        Decompress = 0,
        Compress = 1,
    }

    /// <summary>
    /// A deflate stream over BaseStream that can be pointed at a new base (Reset) and reused, one
    /// whole deflate stream at a time: PurgeBuffers ends the current one. System.IO.Compression
    /// does the deflate work.
    /// </summary>
    public class DeflateStream : Stream
    {
        readonly CompressionMode m_Mode;
        System.IO.Compression.DeflateStream m_Inner;

        public DeflateStream(Stream stream, CompressionMode mode, bool leaveOpen)
        {
            BaseStream = stream;
            m_Mode = mode;
        }

        public Stream BaseStream { get; private set; }

        System.IO.Compression.DeflateStream Inner
        {
            get
            {
                if (m_Inner == null)
                    m_Inner = new System.IO.Compression.DeflateStream(BaseStream,
                        m_Mode == CompressionMode.Compress ? System.IO.Compression.CompressionMode.Compress : System.IO.Compression.CompressionMode.Decompress, true);
                return m_Inner;
            }
        }

        /// <summary>
        /// Drops the stream in progress unfinished and works on stream from now on.
        /// </summary>
        public void Reset(Stream stream)
        {
            m_Inner = null;
            BaseStream = stream;
        }

        /// <summary>
        /// Ends the stream in progress: when compressing, all of it is written to BaseStream.
        /// </summary>
        public void PurgeBuffers()
        {
            if (m_Inner != null) m_Inner.Dispose();
            m_Inner = null;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return Inner.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            Inner.Write(buffer, offset, count);
        }

        public override bool CanRead { get { return m_Mode == CompressionMode.Decompress; } }
        public override bool CanWrite { get { return m_Mode == CompressionMode.Compress; } }
        public override bool CanSeek { get { return false; } }
        public override void Flush() { }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
