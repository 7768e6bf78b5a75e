/*
 * Wraps one TcpClient connection. Init configures an accepted socket, or Connect opens an outgoing
 * one; Send compresses a ProtocolData through a BinaryPacker; and the ReceiveCo coroutine reads
 * framed messages without blocking and hands each one to the ProtocolHandler. A received frame
 * starts with a 3-byte little-endian length, and its body is then decompressed into a protocol id
 * plus data. Any read, write or handler failure goes through Disconnect and then OnDisconnect,
 * which starts the handler's disconnect coroutine.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using UnityEngine;
using Unity.IO.Compression;
//--------------------------------------------------------
//	Class : Communication
//--------------------------------------------------------
namespace Jalbevo
{
    public class CommunicationBase
    {

        //--------------------------------------------------------
        //	member veriable.
        //--------------------------------------------------------
        public TcpClient m_client;
        protected ProtocolHandler m_Handler;
        protected string m_Address = string.Empty;
        private object m_StreamLocker = new object();
        /// <summary>
        /// Holds the last client that Disconnect closed, so repeated Disconnect calls on the same
        /// client return false.
        /// </summary>
        private TcpClient m_ClosedClient;

        //--------------------------------------------------------
        //	public method.
        //--------------------------------------------------------
        public CommunicationBase()
        {
        }

        public bool Connected
        {
            get
            {
                return (m_client != null && m_client.Connected);
            }
        }

        public virtual bool Valid
        {
            get { return true; }
        }

        /// <summary>
        /// ReceiveCo loops while this is true; derived classes can override it to stop receiving
        /// while the socket stays connected.
        /// </summary>
        protected virtual bool CanReceive
        {
            get { return Connected; }
        }

        public string Address { get { return m_Address; } }

        public virtual void Init(TcpClient client, ProtocolHandler handler)
        {
            m_client = client;
            // Timeouts of 50 ms and 64 KiB buffers apply to each accepted client, and NoDelay
            // turns off Nagle batching so small packets go out at once.
            m_client.SendTimeout = 50;
            m_client.ReceiveTimeout = 50;
            m_client.SendBufferSize = 65536;
            m_client.ReceiveBufferSize = 65536;
            m_client.NoDelay = true;

            m_Handler = handler;
            m_Address = ((IPEndPoint)m_client.Client.RemoteEndPoint).Address.ToString();
        }

        public bool Connect(string ip, int port)
        {
            try
            {
                m_client = new TcpClient(ip, port);
                return true;
            }
            catch
            {
                // Nulling the client on failure makes Connected report false, so later Send calls
                // return false instead of throwing.
                m_client = null;
                return false;
            }
        }

        public virtual NetworkResult Send(ProtocolData protocol)
        {
            return null;
        }

        protected virtual bool Send(ProtocolData protocol, BinaryPacker packer)
        {
            if (!Connected) return false;

            packer.Compressed.SetLength(0);
            packer.Compressed.Position = 0;

            packer.Compressor.Reset(packer.Compressed);
            // The protocol's Header id is split into 3 little-endian bytes and written into the
            // compressor ahead of the packed body; for example, 70000 becomes 112, 17, 1, since
            // 1*65536 + 17*256 + 112 = 70000.
            packer.Header[0] = (byte)(protocol.Header % 256);
            packer.Header[1] = (byte)(protocol.Header / 256 % 256);
            packer.Header[2] = (byte)(protocol.Header / 65536 % 256);
            packer.Compressor.Write(packer.Header, 0, packer.Header.Length);

            protocol.Pack(packer);
            packer.PurgeBuffers();

            try
            {
                NetworkStream ns = m_client.GetStream();
                // The lock keeps writes from different threads from interleaving bytes of two
                // packets on the one NetworkStream.
                lock (m_StreamLocker)
                {
                    packer.FullData.WriteTo(ns);
                }
                return true;
            }
            catch
            {
                if (!(protocol is Ping))
                    Console.WriteLine("Send " + protocol.GetType().Name + " To " + Address + " Failed!");

                Disconnect();
                OnDisconnect();
                return false;
            }
        }

        protected IEnumerator ReceiveCo(byte[] buffer)
        {
            BinaryUnpacker unpacker = new BinaryUnpacker();
            NetworkStream ns;
            try
            {
                ns = m_client.GetStream();
            }
            catch
            {
                if (Disconnect()) OnDisconnect();
                yield break;
            }

            while (CanReceive)
            {
                int read_size = 0;
                // The header is zeroed for each message, and read_size lets a header that arrives
                // in pieces build up across several reads and frames.
                unpacker.Header[0] = unpacker.Header[1] = unpacker.Header[2] = 0;
                while (Connected && read_size < unpacker.Header.Length)
                {
                    bool readable = true;
                    bool closed = false;
                    try
                    {
                        // Reads happen only when DataAvailable is true, so the coroutine never
                        // blocks; otherwise a Poll that reports readable with 0 bytes available
                        // means the peer closed the socket.
                        readable = ns.CanRead && ns.DataAvailable;
                        if (readable)
                            read_size += ns.Read(unpacker.Header, read_size, unpacker.Header.Length - read_size);
                        else
                            closed = m_client.Client.Poll(0, SelectMode.SelectRead) && m_client.Client.Available == 0;
                    }
                    catch
                    {
                        closed = true;
                    }
                    if (closed)
                    {
                        if (Disconnect()) OnDisconnect();
                        yield break;
                    }
                    if (!readable) yield return null;
                }

                if (!Connected) yield break;

                // The size is rebuilt with the same byte order the header uses in Send, low byte
                // first.
                int protocol_size = unpacker.Header[2] * 65536 + unpacker.Header[1] * 256 + unpacker.Header[0];

                unpacker.Compressed.SetLength(0);
                unpacker.Compressed.Position = 0;

                while (Connected && unpacker.Compressed.Length < protocol_size)
                {
                    bool readable = true;
                    try
                    {
                        readable = ns.CanRead && ns.DataAvailable;
                        if (readable)
                            unpacker.ReadFrom(buffer, ns, protocol_size - (int)unpacker.Compressed.Length);
                    }
                    catch
                    {
                        if (Disconnect()) OnDisconnect();
                    }
                    if (!readable) yield return null;
                }

                // The frame is dispatched only once its whole body has arrived; if the connection
                // drops partway through, the loop ends without delivering it.
                if (unpacker.Compressed.Length >= protocol_size)
                {
                    uint protocol_id = unpacker.Decompress(buffer);
                    OnReceived(protocol_id, unpacker);
                }
            }
        }

        protected virtual void OnReceived(uint protocol_id, BinaryUnpacker unpacker)
        {
            // 通信エラーを知らせる
            if (!m_Handler.OnProtocolReceived(this, protocol_id, unpacker))
            {
                Disconnect();
                OnDisconnect();
            }
        }

        /// <summary>
        /// Returns true only the first time it closes the current connection, letting callers fire
        /// OnDisconnect once.
        /// </summary>
        public bool Disconnect()
        {
            // Returns true only for the first close of each client instance, so callers that check
            // the result fire OnDisconnect once.
            if (m_client == null || m_client == m_ClosedClient) return false;
            m_ClosedClient = m_client;

            try { m_client.GetStream().Close(); } catch { }
            m_client.Close();
            return true;
        }

        protected virtual void OnDisconnect()
        {
            if (m_Handler != null)
                m_Handler.StartCoroutine(m_Handler.OnDisconnect(this));
        }
    }
}
