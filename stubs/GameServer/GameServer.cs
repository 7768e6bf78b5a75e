// Stand-in for the game's servers, master (C2M_*) and game (C2B_*) traffic alike, on one address.
// It reuses the project's own protocol code: the message classes, BinaryPacker/BinaryUnpacker and
// CommunicationBase for the connections, ProtocolHandler's dispatch (the request handlers are
// overridden here), the data tables, a PlayerDataCache for each account and CheckActionTask for
// each request that has a check. Accounts live in memory only. Each request gets the reply the
// client's handler reads, built from the request, the account and the tables; a refused check is
// answered with its RESULT. It holds no game rules beyond that.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Jalbevo;
using UnityEngine;

public partial class GameServer : ProtocolHandler
{
    /// <summary>
    /// One client's connection; it knows the account once the client has named it.
    /// </summary>
    public class Connection : CommunicationBase
    {
        readonly BinaryPacker m_Packer = new BinaryPacker();
        readonly byte[] m_Buffer = new byte[0x10000];
        public PlayerDataCache m_Player;

        public override NetworkResult Send(ProtocolData protocol)
        {
            return new NetworkResult { state = Send(protocol, m_Packer) ? NetworkResult.State.Success : NetworkResult.State.Failed };
        }

        public void Receive() { m_Handler.StartCoroutine(ReceiveCo(m_Buffer)); }

        /// <summary>
        /// The client closed its end.
        /// </summary>
        public bool Closed { get { return Connected && m_client.Client.Poll(0, SelectMode.SelectRead) && m_client.Available == 0; } }

        /// <summary>
        /// The account's daily reset runs before each request, as the client runs it each frame.
        /// </summary>
        protected override void OnReceived(uint protocol_id, BinaryUnpacker unpacker)
        {
            if (m_Player != null)
            {
                var reset = ((GameServer)m_Handler).Reset(m_Player, new B2C_Reset());
                if (reset != null) Send(reset);
            }
            base.OnReceived(protocol_id, unpacker);
        }
    }

    public string m_IP;
    public int m_Port;
    TcpListener m_Listener;
    readonly Dictionary<long, PlayerDataCache> m_Players = new Dictionary<long, PlayerDataCache>();
    /// <summary>
    /// Each signed-in account's game connection, so that a reply or push can reach another player.
    /// </summary>
    readonly Dictionary<long, Connection> m_Connections = new Dictionary<long, Connection>();
    long m_LastAid;

    /// <summary>
    /// Loads the data tables and listens on the first row of version/connection.xml.
    /// </summary>
    public static GameServer Start()
    {
        XmlData.ReadXmlData(name => Table("setting/" + name));
        XmlData<_CONNECTION_>.Reader(Table("version/connection"));
        var connection = XmlData<uint, _CONNECTION_>.ElementAt(0);

        var go = new GameObject("GameServer");
        DontDestroyOnLoad(go);
        var server = go.AddComponent<GameServer>();
        server.m_IP = connection.pIP;
        server.m_Port = connection.nPort;
        server.m_Listener = new TcpListener(IPAddress.Parse(server.m_IP), server.m_Port);
        server.m_Listener.Start();
        return server;
    }

    static XmlTextReader Table(string path)
    {
        return new XmlTextReader(new StringReader(Resources.Load<TextAsset>(path).text));
    }

    public void Stop()
    {
        m_Listener.Stop();
        Destroy(gameObject);
    }

    protected void Update()
    {
        while (m_Listener.Pending())
        {
            var connection = new Connection();
            connection.Init(m_Listener.AcceptTcpClient(), this);
            // Closed abortively (also when the stand-in stops), so that a client's next request
            // fails and reconnects.
            connection.m_client.LingerState = new LingerOption(true, 0);
            connection.Receive();
        }
        foreach (var connection in m_Connections.Values.Where(c => c.Closed).ToArray())
            if (connection.Disconnect()) StartCoroutine(OnDisconnect(connection));
    }

    static void Reply(CommunicationBase e, ProtocolData reply) { e.Send(reply); }

    /// <summary>
    /// A refused request that has no reply of its own.
    /// </summary>
    static void Refuse(CommunicationBase e, RESULT result) { Reply(e, new B2C_Error { result = (uint)result }); }

    /// <summary>
    /// Sends to the account's game connection, when it is signed in.
    /// </summary>
    void Push(long aid, ProtocolData protocol)
    {
        Connection connection;
        if (m_Connections.TryGetValue(aid, out connection)) connection.Send(protocol);
    }

    static PlayerDataCache PlayerOf(CommunicationBase e) { return ((Connection)e).m_Player; }

    /// <summary>
    /// The account's daily reset (PlayerDataCache.ResetCheck) with the expired gifts and
    /// invitations removed; fills and returns the message that tells the client, or null when
    /// nothing was reset.
    /// </summary>
    T Reset<T>(PlayerDataCache player, T reset) where T : B2C_Reset
    {
        HashSet<string> quest;
        var now = DateTime.Now;
        if (player.ResetCheck(now, out quest) == 0) return null;
        reset.quest = quest.Count > 0;
        reset.removed_gifts = player.m_GiftDatas.Where(g => now >= g.Value.time).Select(g => g.Key).ToArray();
        reset.removed_friend_invites = player.m_FriendInviteDatas.Where(i => now >= i.Value.time).Select(i => i.Key).ToArray();
        foreach (var uid in reset.removed_gifts) player.m_GiftDatas.Remove(uid);
        foreach (var uid in reset.removed_friend_invites) player.m_FriendInviteDatas.Remove(uid);
        reset.resetdata = player.AccountResetData;
        return reset;
    }

    void Connect(CommunicationBase e, long aid, PlayerDataCache player)
    {
        ((Connection)e).m_Player = player;
        m_Connections[aid] = (Connection)e;
    }

    public override IEnumerator OnDisconnect(CommunicationBase comm)
    {
        var player = PlayerOf(comm);
        Connection connection;
        if (player != null && m_Connections.TryGetValue(player.GetAccountData.aid, out connection) && connection == comm)
        {
            m_Connections.Remove(player.GetAccountData.aid);
            LeaveParty(player.GetAccountData.aid);
        }
        yield break;
    }

    IEnumerable<PlayerDataCache> Players { get { return m_Players.Values; } }

    #region master: sign-in and roles

    /// <summary>
    /// Sends the client to the game connection (this same address) for the account.
    /// </summary>
    void LoginOk(CommunicationBase e, PlayerDataCache player)
    {
        Reply(e, new M2C_Login { result = (uint)RESULT.OK, account = player.GetAccountData.account, aid = player.GetAccountData.aid, ip = m_IP, port = m_Port });
    }

    void LoginAs(CommunicationBase e, PlayerDataCache player, string account)
    {
        if (player == null) Reply(e, new M2C_Login { result = (uint)RESULT.ERROR_NOT_EXIST_ACCOUNT, account = account });
        else LoginOk(e, player);
    }

    protected override IEnumerator OnC2M_Login(CommunicationBase e, C2M_Login protocol)
    {
        LoginAs(e, Players.FirstOrDefault(p => p.GetAccountData.account == protocol.account), protocol.account);
        yield break;
    }

    protected override IEnumerator OnC2M_FBLogin(CommunicationBase e, C2M_FBLogin protocol)
    {
        LoginAs(e, Players.FirstOrDefault(p => p.GetAccountData.fb_uid == protocol.token), string.Empty);
        yield break;
    }

    protected override IEnumerator OnC2M_TwitterLogin(CommunicationBase e, C2M_TwitterLogin protocol)
    {
        LoginAs(e, Players.FirstOrDefault(p => p.GetAccountData.twitter_uid == protocol.token), string.Empty);
        yield break;
    }

    /// <summary>
    /// A new account with the chosen character and the starting boss; a guest without an account
    /// name gets one.
    /// </summary>
    void CreateRole(CommunicationBase e, RESULT check, string account, string fb_uid, string twitter_uid, string name, uint charXid, uint countryXid)
    {
        if (check != RESULT.OK)
        {
            Reply(e, new M2C_Login { result = (uint)check, account = account });
            return;
        }
        long aid = ++m_LastAid;
        var data = new DB_ACCOUNT_DATA
        {
            aid = aid,
            account = account == string.Empty && fb_uid == string.Empty && twitter_uid == string.Empty ? "guest" + aid : account,
            fb_uid = fb_uid,
            twitter_uid = twitter_uid,
            name = name,
            country = countryXid,
            play_character = charXid,
            play_boss = (uint)_VALUE_.GetValue(ALL_DEFINE.CREATE_ROLE_BOSS),
            login_time = DateTime.Now,
        };
        var player = new PlayerDataCache();
        player.UpdateData(data);
        player.LoadData(new[] { data.play_character, data.play_boss }.Select(xid => new DB_CHARACTER_DATA { uid = aid * 1000 + xid, aid = aid, xid = xid }));
        m_Players.Add(aid, player);
        LoginOk(e, player);
    }

    protected override IEnumerator OnC2M_CreateRole(CommunicationBase e, C2M_CreateRole protocol)
    {
        CreateRole(e, CheckActionTask.Check(protocol), protocol.account, string.Empty, string.Empty, protocol.name, protocol.charXid, protocol.countryXid);
        yield break;
    }

    protected override IEnumerator OnC2M_FBCreateRole(CommunicationBase e, C2M_FBCreateRole protocol)
    {
        CreateRole(e, CheckActionTask.Check(protocol), string.Empty, protocol.token, string.Empty, protocol.name, protocol.charXid, protocol.countryXid);
        yield break;
    }

    protected override IEnumerator OnC2M_TwitterCreateRole(CommunicationBase e, C2M_TwitterCreateRole protocol)
    {
        CreateRole(e, CheckActionTask.Check(protocol), string.Empty, string.Empty, protocol.token, protocol.name, protocol.charXid, protocol.countryXid);
        yield break;
    }

    /// <summary>
    /// Binds a signed-in user (the token names them) to the account, unless another account holds
    /// that user.
    /// </summary>
    bool Bind(long aid, string token, Func<DB_ACCOUNT_DATA, string> uid, Action<DB_ACCOUNT_DATA> bind)
    {
        PlayerDataCache player;
        if (!m_Players.TryGetValue(aid, out player) || Players.Any(p => uid(p.GetAccountData) == token)) return false;
        bind(player.GetAccountData);
        return true;
    }

    protected override IEnumerator OnC2M_FBBind(CommunicationBase e, C2M_FBBind protocol)
    {
        bool ok = Bind(protocol.aid, protocol.token, a => a.fb_uid, a => a.fb_uid = protocol.token);
        Reply(e, new M2C_FBBind { result = (uint)(ok ? RESULT.OK : RESULT.DATA_ERROR), fb_uid = ok ? protocol.token : string.Empty });
        yield break;
    }

    protected override IEnumerator OnC2M_TwitterBind(CommunicationBase e, C2M_TwitterBind protocol)
    {
        bool ok = Bind(protocol.aid, protocol.token, a => a.twitter_uid, a => a.twitter_uid = protocol.token);
        Reply(e, new M2C_TwitterBind { result = (uint)(ok ? RESULT.OK : RESULT.DATA_ERROR), twitter_uid = ok ? protocol.token : string.Empty });
        yield break;
    }

    protected override IEnumerator OnC2M_Disconnect(CommunicationBase e, C2M_Disconnect protocol)
    {
        e.Disconnect();
        yield break;
    }

    #endregion

    #region game: the player's data

    /// <summary>
    /// The three countries whose players have the highest total score.
    /// </summary>
    B2C_LeadCountry LeadCountry()
    {
        var lead = Players.GroupBy(p => p.GetAccountData.country)
            .OrderByDescending(g => g.Sum(p => p.Score)).ThenByDescending(g => g.Count()).Select(g => g.Key).ToArray();
        return new B2C_LeadCountry
        {
            _1st = lead.ElementAtOrDefault(0),
            _2nd = lead.ElementAtOrDefault(1),
            _3rd = lead.ElementAtOrDefault(2),
        };
    }

    protected override IEnumerator OnC2B_Login(CommunicationBase e, C2B_Login protocol)
    {
        PlayerDataCache player;
        if (!m_Players.TryGetValue(protocol.aid, out player))
        {
            Reply(e, new B2C_Disconnect());
            yield break;
        }
        // The same account signed in on another connection is disconnected there.
        Connection first;
        if (m_Connections.TryGetValue(protocol.aid, out first) && first != e) first.Send(new B2C_Disconnect());
        Connect(e, protocol.aid, player);
        Reset(player, new B2C_Reset());
        player.UpdateLoginTime(DateTime.Now);
        Reply(e, new B2C_Login
        {
            server_time = DateTime.Now,
            lead_country = LeadCountry(),
            account = player.GetAccountData,
            data1 = player.GetCharacterDatas(),
            data2 = player.GetCharacterAdDatas(),
            data3 = player.GetAchieveDoneDatas(),
            data4 = player.GetGiftDatas(),
            data5 = player.GetFriendDatas(),
            data6 = player.GetFriendInviteDatas(),
            data7 = player.GetQuestDoneDatas(),
        });
    }

    /// <summary>
    /// A client that lost its game connection names its account again; the session goes on.
    /// </summary>
    protected override IEnumerator OnC2B_Reconnect(CommunicationBase e, C2B_Reconnect protocol)
    {
        PlayerDataCache player;
        if (!m_Players.TryGetValue(protocol.aid, out player))
        {
            Reply(e, new B2C_Reconnect { result = (uint)RESULT.ERROR_INCORRECT_CONN });
            yield break;
        }
        Connect(e, protocol.aid, player);
        var reply = Reset(player, new B2C_Reconnect()) ?? new B2C_Reconnect { resetdata = player.AccountResetData };
        reply.result = (uint)RESULT.OK;
        reply.server_time = DateTime.Now;
        reply.lead_country = LeadCountry();
        reply.giftData = player.GetGiftDatas();
        ReconnectBattle(e, reply);
        Reply(e, reply);
    }

    #endregion
}
