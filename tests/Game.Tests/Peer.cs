using System;
using System.Collections;
using System.Linq;
using Jalbevo;
using UnityEngine;
using Xunit;

/// <summary>
/// Another account's client: a connection of its own to the server stand-in, through the
/// project's protocol classes. It creates its role, signs in and sends requests.
/// </summary>
class Peer : ProtocolHandler, IDisposable
{
    class Connection : CommunicationBase
    {
        readonly BinaryPacker m_Packer = new BinaryPacker();
        public int m_Received;

        public void Open(ProtocolHandler handler)
        {
            var server = XmlData<uint, _CONNECTION_>.ElementAt(0);
            Connect(server.pIP, server.nPort);
            Init(m_client, handler);
            handler.StartCoroutine(ReceiveCo(new byte[0x10000]));
        }

        public void Send(ProtocolData protocol) { Send(protocol, m_Packer); }

        protected override void OnReceived(uint protocol_id, BinaryUnpacker unpacker)
        {
            ++m_Received;
            base.OnReceived(protocol_id, unpacker);
        }
    }

    readonly Connection m_Connection = new Connection();
    M2C_Login m_Login;
    public string Name { get; private set; }
    public long Aid { get { return m_Login.aid; } }
    public string Account { get { return m_Login.account; } }

    /// <summary>
    /// A new guest (or, with a token, a Facebook user), signed in.
    /// </summary>
    public static Peer Create(string prefix, string fbToken = null)
    {
        Assert.NotNull(GameRun.Server);
        var go = new GameObject("Peer");
        DontDestroyOnLoad(go);
        var peer = go.AddComponent<Peer>();
        peer.Name = Accounts.Unique(prefix);
        peer.m_Connection.Open(peer);
        if (fbToken == null) peer.Send(new C2M_CreateRole { version = "1.0", name = peer.Name, charXid = 2, countryXid = 43 });
        else peer.Send(new C2M_FBCreateRole { version = "1.0", token = fbToken, name = peer.Name, charXid = 2, countryXid = 43 });
        peer.Send(new C2B_Login { aid = peer.Aid });
        // Its tutorial skipped, so that signing in reaches the lobby.
        peer.Send(new C2B_SkipTutorial(), false);
        return peer;
    }

    /// <summary>
    /// Sends the request and runs frames until the server has answered (unless it sends this
    /// peer no answer).
    /// </summary>
    public void Send(ProtocolData request, bool answered = true)
    {
        int received = m_Connection.m_Received;
        m_Connection.Send(request);
        Assert.True(GameRun.RunUntil(() => m_Connection.m_Received > received || !answered, 5));
    }

    public PlayerDataCache Data { get { return GameRun.Server.Account(Aid); } }

    protected override IEnumerator OnM2C_Login(CommunicationBase e, M2C_Login protocol)
    {
        m_Login = protocol;
        yield break;
    }

    /// <summary>
    /// The last party update, party invitation and refusal this peer got.
    /// </summary>
    public B2C_UpdateParty Party;
    public B2C_PartyInvite PartyInvite;
    public RESULT Error;

    protected override IEnumerator OnB2C_UpdateParty(CommunicationBase e, B2C_UpdateParty protocol)
    {
        Party = protocol;
        yield break;
    }

    protected override IEnumerator OnB2C_PartyInvite(CommunicationBase e, B2C_PartyInvite protocol)
    {
        PartyInvite = protocol;
        yield break;
    }

    protected override IEnumerator OnB2C_Error(CommunicationBase e, B2C_Error protocol)
    {
        Error = (RESULT)protocol.result;
        yield break;
    }

    public void Dispose()
    {
        m_Connection.Disconnect();
        Destroy(gameObject);
    }
}

/// <summary>
/// The steps shared by the tests with several accounts: names, friends, the game's sign-in as an
/// account, taps and tips.
/// </summary>
static class Accounts
{
    static int g_Run;

    public static string Unique(string prefix) { return prefix + (++g_Run) + DateTime.Now.Ticks % 100000; }

    /// <summary>
    /// Makes two accounts friends: one invites, the other accepts.
    /// </summary>
    public static void Befriend(Peer a, Peer b)
    {
        a.Send(new C2B_Invite { name = b.Name });
        b.Send(new C2B_AcceptAllInvite());
    }

    /// <summary>
    /// The game starts with the peer's account saved (as a guest, or with its Facebook user signed
    /// in) and signs in to the lobby.
    /// </summary>
    public static void SignIn(Peer peer, string facebookUser = null)
    {
        GameRun.Start(fresh: true);
        PlayerPrefs.SetInt(GameMainObj.Prefs_Language, (int)SystemLanguage.English);
        PlayerPrefs.SetInt(LoginWnd.Prefs_LoginType, (int)(facebookUser == null ? LOGIN_TYPE.GUEST : LOGIN_TYPE.FACEBOOK));
        PlayerPrefs.SetString(LoginWnd.Prefs_Account + 1, peer.Account);
        Environment.SetEnvironmentVariable("FACEBOOK_TEST_USER", facebookUser);
        Facebook.Unity.FB.LogOut();
        GameRun.Start(fresh: false);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null && GeneralWnd<LoadingWnd>.g_Self == null, 10), GameRun.Look());
        Assert.Equal(peer.Aid, GData.g_PlayerData.GetAccountData.aid);
    }

    public static void Tap(string line) { Assert.DoesNotContain("!", GameRun.Do(line)); }

    /// <summary>
    /// Taps, then runs frames until the condition holds.
    /// </summary>
    public static void Tap(string line, Func<bool> done)
    {
        Tap(line);
        Assert.True(GameRun.RunUntil(done, 10), GameRun.Look());
    }

    public static string Text(uint id) { return _STRINGDATA_.GetString(SystemLanguage.English, id); }

    /// <summary>
    /// A tip (or note) is up with this text; it is closed.
    /// </summary>
    public static void AssertTip(string text)
    {
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 10), GameRun.Look());
        var look = GameRun.Look();
        Assert.True(look.Contains(text), look);
        Tap("tap TipWnd UI_OK", () => GeneralWnd<TipWnd>.g_Self == null);
    }

    public static T[] Live<T>() where T : GeneralObj { return UnityEngine.Object.FindObjectsOfType<T>().Where(o => o.gameObject.activeInHierarchy).ToArray(); }
}
