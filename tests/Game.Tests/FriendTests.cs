using System;
using System.Collections;
using System.Linq;
using Jalbevo;
using UnityEngine;
using Xunit;
using static Accounts;

/// <summary>
/// The friends, invitations, Facebook, rankings and gift-box jobs: the game as the Player runs it
/// is one account; the other accounts are Peers over connections of their own.
/// </summary>
public class FriendTests
{
    static void OpenFriends()
    {
        Tap("tap MainWnd UI_FriendBtn", () => GeneralWnd<FriendWnd>.g_Self != null && GeneralWnd<LoadingWnd>.g_Self == null && GeneralWnd<FriendWnd>.g_Self.UpdateFriend);
        GameRun.RunUntil(() => false, 0.2f);
    }

    [Fact]
    public void FriendListShowsFriendsAndDetails()
    {
        using (var a = Peer.Create("A"))
        using (var b = Peer.Create("B"))
        {
            Befriend(a, b);
            SignIn(b);
            OpenFriends();
            var row = Assert.Single(Live<FriendObj>());
            Assert.Equal(a.Name, row.m_PlayerName.text);
            Assert.True(row.m_Online.gameObject.activeSelf);
            Tap("tap FriendObj UI_ShowInfo", () => GeneralWnd<FriendInfoWnd>.g_Self != null);
            Assert.Equal(a.Name, GeneralWnd<FriendInfoWnd>.g_Self.m_PlayerName.text);
        }
    }

    [Fact]
    public void GiftSentReceivedAndTaken()
    {
        using (var a = Peer.Create("A"))
        using (var b = Peer.Create("B"))
        {
            Befriend(a, b);
            SignIn(b);
            OpenFriends();
            Tap("tap FriendObj UI_Gift");
            AssertTip(string.Format(Text(245), a.Name));
            Assert.Equal(1, GData.g_PlayerData.GetAccountData.friend_gift_send);
            var gift = Assert.Single(a.Data.GetGiftDatas());
            Assert.Equal(b.Name, gift.friend_sender);

            // A second gift to the same friend is refused before sending.
            Tap("tap FriendObj UI_Gift");
            AssertTip(Text((uint)RESULT.FRIEND_GIFT_ALREADY_SEND));

            // The friend's gift reaches the signed-in player at once, and is taken from the box.
            Tap("tap FriendWnd UI_Close", () => GeneralWnd<MainWnd>.g_Self != null);
            a.Send(new C2B_SendGift { tar_aid = b.Aid });
            Assert.True(GameRun.RunUntil(() => GData.g_PlayerData.GetGiftDatas().Length == 1, 5));
            Tap("tap MainWnd UI_GiftBox", () => Live<GiftObj>().Length == 1);
            int coins = GData.g_PlayerData.GetPoint();
            Tap("tap GiftObj UI_GetBtn");
            AssertTip(string.Format(Text(155), 1, 10, 0, GData.g_PlayerData.GetAccountData.ticket));
            Assert.Equal(coins + 10, GData.g_PlayerData.GetPoint());
            Assert.Empty(b.Data.GetGiftDatas());
        }
    }

    [Fact]
    public void GiftToAllFriendsThenDailyLimit()
    {
        using (var a = Peer.Create("A"))
        using (var c = Peer.Create("C"))
        using (var b = Peer.Create("B"))
        {
            Befriend(a, b);
            Befriend(c, b);
            SignIn(b);
            OpenFriends();
            Tap("tap FriendWnd UI_AllGiftBtn");
            AssertTip(string.Format(Text(247), 2));
            Assert.Single(a.Data.GetGiftDatas());
            Assert.Single(c.Data.GetGiftDatas());

            // The daily limit comes from the class.
            b.Data.GetAccountData.friend_gift_send = FRIEND_GIFT_DEFINE.MaxSend(0);
            SignIn(b);
            OpenFriends();
            Tap("tap FriendWnd UI_AllGiftBtn");
            AssertTip(Text((uint)RESULT.MY_FRIEND_GIFT_SEND_LIMIT));
        }
    }

    [Fact]
    public void RemovedFriendLeavesBothLists()
    {
        using (var a = Peer.Create("A"))
        using (var b = Peer.Create("B"))
        {
            Befriend(a, b);
            SignIn(b);
            OpenFriends();
            Tap("tap FriendObj UI_ShowInfo", () => GeneralWnd<FriendInfoWnd>.g_Self != null);
            Tap("tap FriendInfoWnd UI_Remove");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(Text(194));
            Assert.Empty(Live<FriendObj>());
            Assert.Empty(GData.g_PlayerData.GetFriendDatas());
            Assert.Empty(a.Data.GetFriendDatas());
        }
    }

    static void OpenAddFriend()
    {
        OpenFriends();
        Tap("tap FriendWnd UI_AddFriendBtn", () => GeneralWnd<AddFriendWnd>.g_Self != null && GeneralWnd<LoadingWnd>.g_Self == null);
    }

    static void Search(string name)
    {
        Tap("type AddFriendWnd m_Search " + name);
        Tap("tap AddFriendWnd UI_Search");
        Tap("tap YesNoWnd UI_OK");
    }

    [Fact]
    public void FoundByNameGetsInvitation()
    {
        using (var a = Peer.Create("A"))
        using (var b = Peer.Create("B"))
        {
            SignIn(b);
            OpenAddFriend();
            Search(a.Name);
            AssertTip(Text(196));
            var invite = Assert.Single(a.Data.GetFriendInviteDatas());
            Assert.Equal(b.Aid, invite.send_aid);
            Assert.Equal(invite.uid, Assert.Single(GData.g_PlayerData.GetFriendInviteDatas()).uid);
        }
    }

    [Fact]
    public void InvitationRefusals()
    {
        using (var b = Peer.Create("B"))
        {
            SignIn(b);
            OpenAddFriend();
            Search(Unique("nobody"));
            AssertTip(Text((uint)RESULT.ERROR_NOT_EXIST_ACCOUNT));
            Search(b.Name);
            AssertTip(Text((uint)RESULT.INVITE_TAR_IS_ME));
            Tap("tap AddFriendWnd UI_AllInvite");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(Text((uint)RESULT.NO_PLAYERS_CAN_INVITE));
        }
    }

    [Fact]
    public void LastBattlePlayersInvitedOneAndAll()
    {
        using (var a = Peer.Create("A"))
        using (var c = Peer.Create("C"))
        using (var b = Peer.Create("B"))
        {
            b.Data.GetAccountData.last_battle_players = new[] { a.Name, c.Name };
            SignIn(b);
            OpenAddFriend();
            Assert.True(GameRun.RunUntil(() => Live<AddFriendObj>().Length == 2, 5));
            Tap("tap AddFriendObj UI_Invite");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(Text(196));
            Tap("tap AddFriendWnd UI_AllInvite");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(string.Format(Text(203), 1));
            Assert.Single(a.Data.GetFriendInviteDatas());
            Assert.Single(c.Data.GetFriendInviteDatas());
        }
    }

    static void OpenInvitations(int rows)
    {
        OpenFriends();
        Tap("tap FriendWnd UI_InviteBtn", () => Live<FriendInviteObj>().Length == rows && GeneralWnd<LoadingWnd>.g_Self == null);
    }

    [Fact]
    public void InvitationAcceptedMakesBothFriends()
    {
        using (var a = Peer.Create("A"))
        using (var b = Peer.Create("B"))
        {
            SignIn(b);
            a.Send(new C2B_Invite { name = b.Name });
            Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self.m_RedDot_Friend.activeSelf, 5));
            OpenInvitations(1);
            Assert.Equal(a.Name, Live<FriendInviteObj>()[0].m_PlayerName.text);
            Assert.NotEqual("00:00:00", Live<FriendInviteObj>()[0].m_Time.text);
            Tap("tap FriendInviteObj UI_OKBtn");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(string.Format(Text(192), a.Name));
            Tap("tap FriendWnd UI_FriendBtn", () => Live<FriendObj>().Length == 1);
            Assert.Equal(b.Aid, Assert.Single(a.Data.GetFriendDatas()).tar_aid);
            Assert.Empty(a.Data.GetFriendInviteDatas());
        }
    }

    [Fact]
    public void InvitationsRefusedWithdrawnAndAcceptedAll()
    {
        using (var a = Peer.Create("A"))
        using (var c = Peer.Create("C"))
        using (var d = Peer.Create("D"))
        using (var b = Peer.Create("B"))
        {
            a.Send(new C2B_Invite { name = b.Name });
            b.Send(new C2B_Invite { name = c.Name });
            SignIn(b);
            OpenInvitations(2);
            Tap("tap FriendInviteObj#1 UI_CancleBtn");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(Text(197));
            Tap("tap FriendInviteObj#1 UI_CancleBtn");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(Text(197));
            Assert.Empty(Live<FriendInviteObj>());
            Assert.Empty(a.Data.GetFriendInviteDatas());
            Assert.Empty(c.Data.GetFriendInviteDatas());

            a.Send(new C2B_Invite { name = b.Name });
            c.Send(new C2B_Invite { name = b.Name });
            d.Send(new C2B_Invite { name = b.Name });
            // Tapped again while its rows are still being made, the page lists each one once.
            Tap("tap FriendWnd UI_InviteBtn");
            Tap("tap FriendWnd UI_InviteBtn");
            GameRun.RunUntil(() => false, 0.2f);
            Assert.Equal(3, Live<FriendInviteObj>().Length);
            Tap("tap FriendWnd UI_AcceptAllInvite");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(string.Format(Text(199), 3));
            Assert.Equal(3, GData.g_PlayerData.GetFriendDatas().Length);
            Assert.Single(d.Data.GetFriendDatas());
        }
    }

    [Fact]
    public void FriendCapRefusesAcceptance()
    {
        using (var a = Peer.Create("A"))
        using (var b = Peer.Create("B"))
        {
            a.Send(new C2B_Invite { name = b.Name });
            a.Data.UpdateData(Enumerable.Range(1, 250).Select(i => new DB_FRIEND_DATA { uid = -i, aid = a.Aid, tar_aid = long.MaxValue - i }));
            SignIn(b);
            OpenInvitations(1);
            Tap("tap FriendInviteObj UI_OKBtn");
            Tap("tap YesNoWnd UI_OK");
            AssertTip(Text((uint)RESULT.MY_FRIEND_IS_FULL));
            Assert.Empty(GData.g_PlayerData.GetFriendDatas());
            Assert.Empty(b.Data.GetFriendInviteDatas());
        }
    }

    [Fact]
    public void FacebookFriendsAndInviteMilestones()
    {
        string user = Unique("fbuser");
        using (var a = Peer.Create("A", "facebook-token-" + Unique("fb")))
        using (var b = Peer.Create("B", "facebook-token-" + user))
        {
            SignIn(b, user);
            OpenFriends();
            Tap("tap FriendWnd UI_FBFriendBtn", () => Live<FBFriendObj>().Any(o => o.m_PlayerName.text == a.Name));

            Tap("tap FriendWnd UI_FBInviteBtn");
            int coins = GData.g_PlayerData.GetPoint();
            Tap("tap FriendWnd UI_SelectInviteBtn");
            AssertTip(string.Format(Text(33), 10, 10 + 20 + 30 + 50));
            Tap("tap FriendWnd UI_SelectInviteBtn");
            AssertTip(string.Format(Text(33), 10, 80));
            Assert.Equal(coins + 190, GData.g_PlayerData.GetPoint());

            // The last milestone gives the character.
            Tap("tap FriendWnd UI_SelectInviteBtn");
            Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 10));
            Tap("tap TipWnd UI_OK", () => GeneralWnd<GetCharWnd>.g_Self != null);
            Assert.True(GData.g_PlayerData.HaveCharacter(FB_INVITE_DEFINE.CharacterXid));
            Assert.Equal(30, b.Data.GetAccountData.fb_invite_num);

            GeneralWnd<GetCharWnd>.DestroyWnd();
            Tap("tap FriendWnd UI_SelectInviteBtn");
            AssertTip(Text((uint)RESULT.FB_INVITE_GIFT_ALL_GET));
        }
    }

    [Fact]
    public void FacebookInviteNeedsFacebookLogin()
    {
        using (var b = Peer.Create("B"))
        {
            SignIn(b);
            OpenFriends();
            Tap("tap FriendWnd UI_FBInviteBtn");
            Tap("tap FriendWnd UI_SelectInviteBtn");
            AssertTip(Text((uint)RESULT.LOGIN_TYPE_NOT_FB));
        }
    }

    [Fact]
    public void NewWeekMakesThisWeeksScoreLastWeeks()
    {
        using (var a = Peer.Create("W"))
        {
            var account = a.Data.GetAccountData;
            account.this_score = 30;
            GameRun.Server.RollWeek(DateTime.Now);
            Assert.Equal(30, account.this_score);
            GameRun.Server.RollWeek(DateTime.Now.AddDays(7));
            Assert.Equal(30, account.last_score);
            Assert.Equal(0, account.this_score);
        }
    }

    [Fact]
    public void RankingsEachTabAndWeek()
    {
        using (var a = Peer.Create("A"))
        using (var b = Peer.Create("B"))
        {
            Befriend(a, b);
            a.Data.GetAccountData.this_score = 1000000;
            a.Data.GetAccountData.last_score = 1000000;
            // A maze record is the time left of the maze's (_VALUE_ 219): all of it is the best.
            a.Data.GetAccountData.best_irairabou = _VALUE_.GetValue(219);
            b.Data.GetAccountData.best_collect_coin = 1000000;
            SignIn(b);
            Tap("tap MainWnd UI_Rank", () => GData.g_PlayerData.m_RankCountryThisWeek != null && GeneralWnd<LoadingWnd>.g_Self == null);
            Assert.Contains(GData.g_PlayerData.m_RankCountryThisWeek.ranks, r => r.country == 43 && r.rank == 1);
            Assert.Contains(string.Format(Text(129), 1), GameRun.Look());
            Tap("tap RankWnd UI_LastWeekBtn", () => GData.g_PlayerData.m_RankCountryLastWeek != null);

            Tap("tap RankWnd UI_PlayerBtn", () => GData.g_PlayerData.m_RankPlayerThisWeek != null && GeneralWnd<LoadingWnd>.g_Self == null);
            var players = GData.g_PlayerData.m_RankPlayerThisWeek;
            Assert.Equal(a.Aid, players.ranks[0].aid);
            Assert.Equal(players.ranks.First(r => r.aid == b.Aid).this_rank, players.rank);
            Assert.True(players.expire > DateTime.Now);
            Assert.Contains(string.Format(Text(128), players.rank), GameRun.Look());
            Tap("tap RankWnd UI_LastWeekBtn", () => GData.g_PlayerData.m_RankPlayerLastWeek != null);

            Tap("tap RankWnd UI_FriendBtn", () => GData.g_PlayerData.m_RankFriendThisWeek != null && GeneralWnd<LoadingWnd>.g_Self == null);
            Assert.Equal(new[] { a.Aid, b.Aid }, GData.g_PlayerData.m_RankFriendThisWeek.ranks.Select(r => r.aid));
            Assert.Contains(string.Format(Text(128), 2), GameRun.Look());
            Tap("tap RankWnd UI_LastWeekBtn", () => GData.g_PlayerData.m_RankFriendLastWeek != null);

            Tap("tap RankWnd UI_ActivityBtn", () => GData.g_PlayerData.m_RankIrairabou != null && GeneralWnd<LoadingWnd>.g_Self == null);
            Assert.Equal(a.Aid, GData.g_PlayerData.m_RankIrairabou.ranks[0].aid);
            Tap("tap RankWnd UI_CollectCoinBtn", () => GData.g_PlayerData.m_RankCollectCoin != null && GeneralWnd<LoadingWnd>.g_Self == null);
            Assert.Equal(1, GData.g_PlayerData.m_RankCollectCoin.rank);
        }
    }

    [Fact]
    public void GiftBoxTakesAllThenRefusesEmpty()
    {
        using (var a = Peer.Create("A"))
        using (var c = Peer.Create("C"))
        using (var b = Peer.Create("B"))
        {
            Befriend(a, b);
            Befriend(c, b);
            a.Send(new C2B_SendGift { tar_aid = b.Aid });
            c.Send(new C2B_SendGift { tar_aid = b.Aid });
            SignIn(b);
            Assert.True(GeneralWnd<MainWnd>.g_Self.m_RedDot_Gift.activeSelf);
            Tap("tap MainWnd UI_GiftBox", () => Live<GiftObj>().Length == 2);
            Assert.Contains(string.Format(Text(246), a.Name), GameRun.Look());
            Tap("tap GiftWnd UI_AllGetBtn");
            AssertTip(string.Format(Text(155), 2, 20, 0, GData.g_PlayerData.GetAccountData.ticket));
            Assert.Empty(Live<GiftObj>());
            Tap("tap GiftWnd UI_AllGetBtn");
            AssertTip(Text((uint)RESULT.DATA_ERROR));
        }
    }
}
