using System;
using System.Linq;
using Jalbevo;
using Xunit;
using static Accounts;

/// <summary>
/// The party jobs: the game as the Player runs it is one member; the others are Peers.
/// </summary>
public class PartyTests
{
    static PartyWnd Party { get { return GeneralWnd<PartyWnd>.g_Self; } }

    /// <summary>
    /// The names on the party's cards, in order.
    /// </summary>
    static string[] Cards() { return Party.m_Players.Where(p => p.m_Data.aid > 0).Select(p => p.m_Data.name).ToArray(); }

    static void OpenParty()
    {
        Tap("tap MainWnd UI_Mode2", () => Party != null && Party.m_Protocol != null && GameMainObj.CanvasRaycast);
    }

    /// <summary>
    /// The peer joins the game's party; the game shows it.
    /// </summary>
    static void Join(Peer peer)
    {
        peer.Send(new C2B_PartyJoin { aid = Party.m_Protocol.aid });
        Assert.True(GameRun.RunUntil(() => Cards().Contains(peer.Name), 5));
    }

    /// <summary>
    /// The peer, in a party, invites the game's player (a friend), who accepts.
    /// </summary>
    static void AcceptInvite(Peer host)
    {
        host.Send(new C2B_PartyInvite { aid = GData.g_PlayerData.GetAccountData.aid }, false);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<YesNoWnd>.g_Self != null, 5));
        Tap("tap YesNoWnd UI_OK", () => Party != null && Cards().Length == host.Party.characters.Length);
    }

    [Fact]
    public void OpenedWithThePlayerAsManager()
    {
        using (var me = Peer.Create("Me"))
        {
            SignIn(me);
            OpenParty();
            Assert.NotEqual(0, Party.m_Protocol.aid);
            Assert.Equal("Arena", Party.m_MapName.text);
            var card = Assert.Single(Party.m_Protocol.characters);
            Assert.True(card.manager);
            Assert.Equal(me.Data.GetAccountData.play_character, card.character);
            Assert.Equal(new[] { me.Name }, Cards());
        }
    }

    [Fact]
    public void ManagerChoosesTheMapForAll()
    {
        using (var me = Peer.Create("Me"))
        using (var b = Peer.Create("B"))
        {
            SignIn(me);
            OpenParty();
            Join(b);
            // The Volcano needs class 1.
            Tap("tap PartyWnd UI_Map", () => Live<MapChoiceObj>().Length == 2);
            Tap("tap MapChoiceWnd UI_SelectObj MapChoiceObj#2", () => Party.m_MapName.text == "Beach");
            Assert.True(GameRun.RunUntil(() => b.Party.stage == 5, 5));
        }
    }

    [Fact]
    public void PlayerTurnsToTheBoss()
    {
        using (var me = Peer.Create("Me"))
        {
            me.Data.Score = 100;
            SignIn(me);
            OpenParty();
            Tap("tap PartyObj#1 UI_Boss", () => Party.m_Players[0].m_Data.boss);
            Assert.Equal(me.Data.GetAccountData.play_boss, Party.m_Players[0].m_Data.character);
        }
    }

    [Fact]
    public void FriendInvitedJoins()
    {
        using (var me = Peer.Create("Me"))
        using (var b = Peer.Create("B"))
        {
            Befriend(me, b);
            SignIn(me);
            OpenParty();
            Tap("tap PartyWnd UI_Invite", () => Live<InviteObj>().Length == 1);
            Tap("tap InviteObj UI_Invite", () => b.PartyInvite != null);
            Assert.Equal(me.Name, b.PartyInvite.manager_name);
            b.Send(new C2B_PartyJoin { aid = b.PartyInvite.party_aid });
            Assert.True(GameRun.RunUntil(() => Cards().SequenceEqual(new[] { me.Name, b.Name }), 5));
            Assert.Equal(2, b.Party.characters.Length);
        }
    }

    [Fact]
    public void InvitationRefusedThenAccepted()
    {
        using (var me = Peer.Create("Me"))
        using (var host = Peer.Create("Host"))
        {
            Befriend(host, me);
            host.Send(new C2B_CreateBattle());
            SignIn(me);
            host.Send(new C2B_PartyInvite { aid = me.Aid }, false);
            Assert.True(GameRun.RunUntil(() => GeneralWnd<YesNoWnd>.g_Self != null, 5));
            Assert.Contains(string.Format(Text(17), host.Name), GameRun.Look());
            Tap("tap YesNoWnd UI_NO", () => GeneralWnd<YesNoWnd>.g_Self == null);
            GameRun.RunUntil(() => false, 0.5f);
            Assert.Single(host.Party.characters);
            Assert.NotNull(GeneralWnd<MainWnd>.g_Self);

            AcceptInvite(host);
            Assert.Equal(new[] { host.Name, me.Name }, Cards());
        }
    }

    [Fact]
    public void ManagerKicksAMember()
    {
        using (var me = Peer.Create("Me"))
        using (var b = Peer.Create("B"))
        {
            SignIn(me);
            OpenParty();
            Join(b);
            Tap("tap PartyObj#2 UI_Boss", () => GeneralWnd<YesNoWnd>.g_Self != null);
            Assert.Contains(string.Format(Text(78), b.Name), GameRun.Look());
            Tap("tap YesNoWnd UI_OK", () => Cards().Length == 1);
            Assert.True(GameRun.RunUntil(() => b.Party.stage == 0, 5));
        }
    }

    [Fact]
    public void KickedPlayerBackToTheLobby()
    {
        using (var me = Peer.Create("Me"))
        using (var host = Peer.Create("Host"))
        {
            Befriend(host, me);
            host.Send(new C2B_CreateBattle());
            SignIn(me);
            AcceptInvite(host);
            host.Send(new C2B_PartyKick { aid = me.Aid });
            Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null && Party == null, 5));
            Assert.Single(host.Party.characters);
        }
    }

    [Fact]
    public void LeavingManagerHandsOver()
    {
        using (var me = Peer.Create("Me"))
        using (var b = Peer.Create("B"))
        {
            SignIn(me);
            OpenParty();
            Join(b);
            Tap("tap PartyWnd UI_Close", () => GeneralWnd<YesNoWnd>.g_Self != null);
            Tap("tap YesNoWnd UI_OK", () => GeneralWnd<MainWnd>.g_Self != null && Party == null);
            Assert.True(GameRun.RunUntil(() => b.Party.characters.Length == 1, 5));
            Assert.True(b.Party.characters[0].manager);
        }
    }

    [Fact]
    public void StartedBattleHoldsEveryMember()
    {
        using (var me = Peer.Create("Me"))
        using (var b = Peer.Create("B"))
        {
            b.Data.Score = 100;
            SignIn(me);
            OpenParty();
            Join(b);
            b.Send(new C2B_PartyBoss { boss = true });
            Assert.True(GameRun.RunUntil(() => Party.m_Players[1].m_Data.boss, 5));
            // A battle of 3 s (the stand-in shares the tables with the game here).
            var arena = XmlData<uint, _STAGE_>.GetData(2);
            var length = arena.m_Param;
            arena.m_Param = new[] { 3 };
            try
            {
                Tap("tap PartyWnd UI_GameStart", () => GeneralWnd<BattleWnd>.g_Self != null);
                var battle = GeneralWnd<BattleWnd>.g_Self;
                Assert.Equal(B2C_CreateBattle.Mode.Multiple, battle.Mode);
                Assert.Equal(me.Data.GetAccountData.play_character, battle.m_Self.m_CharacterData.id);
                Assert.True(battle.m_Objects[b.Aid].IsBoss());
                Assert.Single(battle.m_Objects.Values, o => o.IsBoss());

                Assert.True(GameRun.RunUntil(() => GeneralWnd<ReportWnd>.g_Self != null, 15), GameRun.Look());
                Assert.IsType<B2C_FinishMultipleBattle>(ReportWnd.Protocol);
                Assert.True(ReportWnd.Protocol.win);
                Assert.Equal(1, GData.g_PlayerData.GetAccountData.total_as_player);
                Assert.Equal(new[] { b.Name }, GData.g_PlayerData.GetAccountData.last_battle_players);
                Assert.Equal(1, b.Data.GetAccountData.total_as_boss);
                Assert.Equal(0, b.Data.GetAccountData.total_win_battle);
            }
            finally
            {
                arena.m_Param = length;
            }
        }
    }

    [Fact]
    public void DisconnectLeavesTheParty()
    {
        using (var me = Peer.Create("Me"))
        {
            SignIn(me);
            OpenParty();
            using (var b = Peer.Create("B")) Join(b);
            Assert.True(GameRun.RunUntil(() => Cards().Length == 1, 5));
        }
    }

    [Fact]
    public void OnlyTheManagerChangesTheParty()
    {
        using (var me = Peer.Create("Me"))
        using (var b = Peer.Create("B"))
        {
            SignIn(me);
            OpenParty();
            Join(b);
            foreach (var request in new ProtocolData[] { new C2B_PartyStage { stage = 5 }, new C2B_PartyKick { aid = me.Aid }, new C2B_CreateBattle() })
            {
                b.Error = RESULT.OK;
                b.Send(request);
                Assert.Equal(RESULT.DATA_ERROR, b.Error);
            }
            Assert.Equal(2u, b.Party.stage);
            Assert.Equal(2, Cards().Length);
        }
    }

    [Fact]
    public void FullPartyRefusesInviteAndJoin()
    {
        using (var me = Peer.Create("Me"))
        using (var x = Peer.Create("X"))
        {
            Befriend(me, x);
            SignIn(me);
            OpenParty();
            var others = Enumerable.Range(0, 5).Select(i => Peer.Create("P")).ToArray();
            try
            {
                foreach (var p in others) Join(p);
                Tap("tap PartyWnd UI_Invite", () => Live<InviteObj>().Length == 1);
                Tap("tap InviteObj UI_Invite");
                AssertTip(Text((uint)RESULT.DATA_ERROR));
                Assert.Null(x.PartyInvite);
                x.Send(new C2B_PartyJoin { aid = Party.m_Protocol.aid });
                Assert.Equal(RESULT.DATA_ERROR, x.Error);
                Assert.Equal(6, Cards().Length);
            }
            finally
            {
                foreach (var p in others) p.Dispose();
            }
        }
    }

    [Fact]
    public void InviteRefusedForStrangersAndOfflineFriends()
    {
        using (var host = Peer.Create("Host"))
        using (var stranger = Peer.Create("S"))
        using (var me = Peer.Create("Me"))
        {
            var friend = Peer.Create("F");
            Befriend(me, friend);
            friend.Dispose();
            SignIn(me);
            OpenParty();
            Tap("tap PartyWnd UI_Invite", () => Live<InviteObj>().Length == 1);
            Assert.Contains(Text(30), GameRun.Look());
            Tap("tap InviteObj UI_Invite");
            AssertTip(Text((uint)RESULT.DATA_ERROR));

            host.Send(new C2B_CreateBattle());
            host.Send(new C2B_PartyInvite { aid = stranger.Aid });
            Assert.Equal(RESULT.DATA_ERROR, host.Error);
            Assert.Null(stranger.PartyInvite);
        }
    }

    [Fact]
    public void BossNeedsClassOne()
    {
        using (var me = Peer.Create("Me"))
        {
            SignIn(me);
            OpenParty();
            Tap("tap PartyObj#1 UI_Boss");
            AssertTip(Text((uint)RESULT.FAILED_BOSS_AVAILABLE));
            Assert.False(Party.m_Players[0].m_Data.boss);

            me.Send(new C2B_PartyBoss { boss = true });
            Assert.Equal(RESULT.FAILED_BOSS_AVAILABLE, me.Error);
        }
    }
}
