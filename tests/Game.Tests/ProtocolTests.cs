using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Jalbevo;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProtocolTests
{
    static B2C_CreateBattle Battle()
    {
        var battle = new B2C_CreateBattle { stage = 7, mode = 3, ticket = -2, ready = new DateTime(2026, 1, 2, 3, 4, 5) };
        battle.players = new[]
        {
            new DB_StageCharacter { aid = 11, name = "Aki", country = 5, position = new Vector3(1, -2, 3), buff_flag = 0x11, cast_angle = -5 },
            new DB_StageCharacter { aid = 12, name = "Bo", character = 302 },
        };
        battle.updated_ui.flag = 6;
        return battle;
    }

    static void AssertSameBattle(B2C_CreateBattle expected, B2C_CreateBattle actual)
    {
        Assert.Equal(expected.stage, actual.stage);
        Assert.Equal(expected.mode, actual.mode);
        Assert.Equal(expected.ticket, actual.ticket);
        Assert.Equal(expected.ready, actual.ready);
        Assert.Equal(expected.players.Length, actual.players.Length);
        for (int i = 0; i < expected.players.Length; ++i)
        {
            Assert.Equal(expected.players[i].aid, actual.players[i].aid);
            Assert.Equal(expected.players[i].name, actual.players[i].name);
            Assert.Equal(expected.players[i].character, actual.players[i].character);
            Assert.Equal(expected.players[i].country, actual.players[i].country);
            Assert.Equal(expected.players[i].position, actual.players[i].position);
            Assert.Equal(expected.players[i].buff_flag, actual.players[i].buff_flag);
            Assert.Equal(expected.players[i].cast_angle, actual.players[i].cast_angle);
        }
        Assert.Empty(actual.objs);
        Assert.Equal(expected.updated_ui.flag, actual.updated_ui.flag);
    }

    [Fact]
    public void FramePacksAndUnpacksMessage()
    {
        var sent = Battle();
        var packer = new BinaryPacker();
        // As CommunicationBase.Send writes a frame: the header id, then the message, compressed.
        packer.Compressed.SetLength(0);
        packer.Compressor.Reset(packer.Compressed);
        packer.Compressor.Write(new byte[] { (byte)(sent.Header % 256), (byte)(sent.Header / 256 % 256), (byte)(sent.Header / 65536 % 256) }, 0, 3);
        sent.Pack(packer);
        packer.PurgeBuffers();
        byte[] frame = packer.FullData.ToArray();

        // 3 bytes of length, then that many bytes of one deflate stream.
        Assert.Equal(frame.Length - 3, frame[0] + frame[1] * 256 + frame[2] * 65536);

        var unpacker = new BinaryUnpacker();
        Assert.Equal(frame.Length - 3, unpacker.ReadFrom(new byte[1024], new MemoryStream(frame, 3, frame.Length - 3), frame.Length));
        Assert.Equal(sent.Header, unpacker.Decompress(new byte[64]));
        AssertSameBattle(sent, new B2C_CreateBattle(unpacker));
    }

    [Fact]
    public void TextFormParsesBack()
    {
        var sent = Battle();
        var text = sent.ToString();
        AssertSameBattle(sent, new B2C_CreateBattle(text));

        var invite = new C2B_FBInvite { requestID = "r1", toIDs = new[] { "a", "", "c" } };
        var back = new C2B_FBInvite(invite.ToString());
        Assert.Equal("r1", back.requestID);
        Assert.Equal(new[] { "a", "", "c" }, back.toIDs);
    }

    [Fact]
    public void SortedSearchGivesInsertionPoint()
    {
        var list = new System.Collections.Generic.SortedList<uint, string> { { 3, "a" }, { 7, "b" }, { 9, "c" } };
        Assert.Equal(1, Utility.BinarySearch(list, 7u));
        Assert.Equal(~2, Utility.BinarySearch(list, 8u));
        Assert.Equal(~0, Utility.BinarySearch(list, 1u));
        Assert.Equal(~3, Utility.BinarySearch(list, 10u));
    }

    class Receiver : CommunicationBase
    {
        public void Open(ProtocolHandler handler, int port)
        {
            Connect("127.0.0.1", port);
            Init(m_client, handler);
            handler.StartCoroutine(ReceiveCo(new byte[0x10000]));
        }
    }

    [Fact]
    public void PeerClosingTheConnectionIsNoticed()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var handler = new GameObject("Receiver").AddComponent<ProtocolHandler>();
        var receiver = new Receiver();
        receiver.Open(handler, ((IPEndPoint)listener.LocalEndpoint).Port);
        listener.AcceptTcpClient().Close();
        listener.Stop();
        Assert.True(GameRun.RunUntil(() => !receiver.Connected, 2));
        UnityEngine.Object.Destroy(handler.gameObject);
    }
}
