// The server stand-in's friends: the friend list, gifts between friends, removal, invitations,
// Facebook friends and invites, the rankings (over the master connection, by the request's aid)
// and the gift box.
// Plain values where the code names none:
// - A player's Facebook friends are every other account signed in with Facebook (one with an
//   fb_uid), listed when the request carries a Facebook token; a Facebook name is its fb_uid.
// - A friend's gift holds FriendGiftCoins coins, titled with string FriendGiftTitle, and expires
//   after FriendGiftDays days; a friend invitation expires after InviteDays days.
// - A ranking may be kept by the client for RankMinutes minutes.
// - A place in a ranking is one more than the number of players with a higher value, so ties
//   share it; a week's ranking reads the accounts' this_score and last_score.
// - A week starts on WeekStart (Sunday, where RankWnd's countdown ends) at 00:00: each account's
//   this_score then becomes its last_score and this_score starts again from 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbevo;

public partial class GameServer
{
    const int FriendGiftCoins = 10;
    const uint FriendGiftTitle = 246;
    const int FriendGiftDays = 7;
    const int InviteDays = 7;
    const int RankMinutes = 1;
    const DayOfWeek WeekStart = DayOfWeek.Sunday;

    /// <summary>
    /// The last uid given to a friend record, an invitation or a gift.
    /// </summary>
    long m_LastUid;

    /// <summary>
    /// The account with this aid, for acting on another account's data (the tests use it).
    /// </summary>
    public PlayerDataCache Account(long aid) { return m_Players[aid]; }

    /// <summary>
    /// The start of the week that holds the time.
    /// </summary>
    static DateTime WeekOf(DateTime time) { return time.Date.AddDays(-(((int)time.DayOfWeek - (int)WeekStart + 7) % 7)); }
    /// <summary>
    /// The start of the week that this_score counts for.
    /// </summary>
    DateTime m_Week = WeekOf(DateTime.Now);

    /// <summary>
    /// Once a new week has started, every account's week score becomes last week's.
    /// </summary>
    public void RollWeek(DateTime now)
    {
        if (now < m_Week.AddDays(7)) return;
        foreach (var a in Players.Select(p => p.GetAccountData))
        {
            a.last_score = a.this_score;
            a.this_score = 0;
        }
        m_Week = WeekOf(now);
    }

    long[] FacebookFriends(PlayerDataCache player, string token)
    {
        if (token == string.Empty) return new long[0];
        return Players.Where(p => p != player && p.GetAccountData.fb_uid != string.Empty).Select(p => p.GetAccountData.aid).ToArray();
    }

    int Place(PlayerDataCache player, Func<DB_ACCOUNT_DATA, long> value)
    {
        return 1 + Players.Count(p => value(p.GetAccountData) > value(player.GetAccountData));
    }

    /// <summary>
    /// The player's places this week, last week, in the Maze and in Coin Hunt; the best place held
    /// this week is kept as max_rank.
    /// </summary>
    DB_RANK_DATA RankData(PlayerDataCache player)
    {
        var a = player.GetAccountData;
        a.this_rank = Place(player, p => p.this_score);
        a.last_rank = Place(player, p => p.last_score);
        if (a.max_rank == 0 || a.this_rank < a.max_rank) a.max_rank = a.this_rank;
        return new DB_RANK_DATA
        {
            aid = a.aid, fb_uid = a.fb_uid, name = a.name, country = a.country, play_character = a.play_character, login_time = a.login_time,
            max_rank = a.max_rank, this_rank = a.this_rank, last_rank = a.last_rank,
            score = a.score, this_score = a.this_score, last_score = a.last_score,
            best_irairabou = a.best_irairabou, irairabou_rank = Place(player, p => p.best_irairabou),
            best_collect_coin = a.best_collect_coin, collect_coin_rank = Place(player, p => p.best_collect_coin),
        };
    }

    DB_FRIEND_INFO_DATA Info(long aid)
    {
        var rank = RankData(m_Players[aid]);
        return new DB_FRIEND_INFO_DATA
        {
            aid = aid, fb_uid = rank.fb_uid, fb_name = rank.fb_uid, name = rank.name, country = rank.country, score = rank.score,
            max_rank = rank.max_rank, this_rank = rank.this_rank, last_rank = rank.last_rank,
            play_character = rank.play_character, login_time = rank.login_time,
            bypass = m_Connections.ContainsKey(aid) ? 1u : 0u,
        };
    }

    #region game: friends and gifts

    protected override IEnumerator OnC2B_AskFriend(CommunicationBase e, C2B_AskFriend protocol)
    {
        var player = PlayerOf(e);
        var fb = FacebookFriends(player, protocol.FBToken);
        Reply(e, new B2C_AskFriend
        {
            result = (uint)CheckActionTask.Check(player, protocol),
            friendData = player.GetFriendDatas(),
            infoData = player.GetFriendDatas().Select(f => f.tar_aid).Union(fb).Select(Info).ToArray(),
            fbFriendAids = fb,
        });
        yield break;
    }

    DB_FRIEND_GIFT_DATA FriendGiftData(PlayerDataCache player)
    {
        var a = player.GetAccountData;
        return new DB_FRIEND_GIFT_DATA { aid = a.aid, score = a.score, friend_gift_send = a.friend_gift_send, friend_gift_get = a.friend_gift_get, friend_gift_reset = a.friend_gift_reset };
    }

    /// <summary>
    /// Gives the friend a gift from the player (pushed when the friend is signed in) and marks it
    /// sent.
    /// </summary>
    DB_FRIEND_DATA SendGift(PlayerDataCache player, DB_FRIEND_DATA friend)
    {
        friend.send_gift = true;
        player.GetAccountData.friend_gift_send++;
        var gift = new DB_GIFT_DATA
        {
            uid = ++m_LastUid,
            aid = friend.tar_aid,
            title = FriendGiftTitle,
            friend_sender = player.Name,
            time = DateTime.Now.AddDays(FriendGiftDays),
            type_1 = (byte)GIFT_TYPE.GET_GOLD,
            num_1 = FriendGiftCoins,
        };
        m_Players[friend.tar_aid].UpdateData(gift);
        Push(friend.tar_aid, new B2C_UpdateGift { giftDatas = new[] { gift } });
        return friend;
    }

    protected override IEnumerator OnC2B_SendGift(CommunicationBase e, C2B_SendGift protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        DB_FRIEND_DATA friend;
        player.m_FriendDatas.TryGetValue(protocol.tar_aid, out friend);
        if (check == RESULT.OK) SendGift(player, friend);
        Reply(e, new B2C_SendGift { result = (uint)check, friendGiftData = FriendGiftData(player), friendData = friend ?? new DB_FRIEND_DATA { tar_aid = protocol.tar_aid } });
        yield break;
    }

    protected override IEnumerator OnC2B_SendAllGift(CommunicationBase e, C2B_SendAllGift protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        var sent = new List<DB_FRIEND_DATA>();
        if (check == RESULT.OK)
            foreach (var friend in player.m_FriendDatas.Values.Where(f => !f.send_gift).ToArray())
                if (player.GetAccountData.friend_gift_send < FRIEND_GIFT_DEFINE.MaxSend(player.Score)) sent.Add(SendGift(player, friend));
        Reply(e, new B2C_SendAllGift { result = (uint)check, friendGiftData = FriendGiftData(player), friendDatas = sent.ToArray() });
        yield break;
    }

    protected override IEnumerator OnC2B_RemoveFriend(CommunicationBase e, C2B_RemoveFriend protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        var friend = player.m_FriendDatas.Values.FirstOrDefault(f => f.uid == protocol.uid);
        if (check == RESULT.OK && friend == null) check = RESULT.DATA_ERROR;
        if (check == RESULT.OK)
        {
            player.RemoveData(friend);
            m_Players[friend.tar_aid].m_FriendDatas.Remove(friend.aid);
        }
        Reply(e, new B2C_RemoveFriend { result = (uint)check, removeData = friend ?? new DB_FRIEND_DATA { uid = protocol.uid } });
        yield break;
    }

    #endregion

    #region game: invitations

    protected override IEnumerator OnC2B_AskAddFriend(CommunicationBase e, C2B_AskAddFriend protocol)
    {
        var player = PlayerOf(e);
        var names = player.GetLastBattlePlayers();
        Reply(e, new B2C_AskAddFriend
        {
            result = (uint)CheckActionTask.Check(player, protocol),
            infoData = Players.Where(p => names.Contains(p.Name)).Select(p => Info(p.GetAccountData.aid)).ToArray(),
        });
        yield break;
    }

    protected override IEnumerator OnC2B_AskInvite(CommunicationBase e, C2B_AskInvite protocol)
    {
        var player = PlayerOf(e);
        var invites = player.GetFriendInviteDatas();
        Reply(e, new B2C_AskInvite
        {
            result = (uint)CheckActionTask.Check(player, protocol),
            inviteData = invites,
            infoData = invites.Select(i => i.send_aid == player.GetAccountData.aid ? i.get_aid : i.send_aid).Distinct().Select(Info).ToArray(),
        });
        yield break;
    }

    /// <summary>
    /// An invitation from the player to the named player, who is told at once when signed in; null
    /// (with the refusal) when no one has that name or they are already friends or invited.
    /// </summary>
    DB_FRIEND_INVITE_DATA Invite(PlayerDataCache player, string name, out RESULT result)
    {
        long aid = player.GetAccountData.aid;
        var target = Players.FirstOrDefault(p => p.Name == name);
        result = target == null ? RESULT.ERROR_NOT_EXIST_ACCOUNT
            : player.m_FriendDatas.ContainsKey(target.GetAccountData.aid) || player.m_FriendInviteDatas.Values.Any(i => i.send_aid == target.GetAccountData.aid || i.get_aid == target.GetAccountData.aid) ? RESULT.DATA_ERROR
            : RESULT.OK;
        if (result != RESULT.OK) return null;
        var invite = new DB_FRIEND_INVITE_DATA { uid = ++m_LastUid, send_aid = aid, get_aid = target.GetAccountData.aid, time = DateTime.Now.AddDays(InviteDays) };
        player.UpdateData(invite);
        target.UpdateData(invite);
        Push(invite.get_aid, new B2C_InviteRedDot { friendInviteData = invite });
        return invite;
    }

    protected override IEnumerator OnC2B_Invite(CommunicationBase e, C2B_Invite protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        var invite = check == RESULT.OK ? Invite(player, protocol.name, out check) : null;
        Reply(e, new B2C_Invite { result = (uint)check, inviteData = invite ?? new DB_FRIEND_INVITE_DATA(), infoData = invite == null ? new DB_FRIEND_INFO_DATA() : Info(invite.get_aid) });
        yield break;
    }

    protected override IEnumerator OnC2B_AllInvite(CommunicationBase e, C2B_AllInvite protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        var invites = new List<DB_FRIEND_INVITE_DATA>();
        RESULT each;
        if (check == RESULT.OK)
            foreach (var name in player.GetLastBattlePlayers().Where(n => n != player.Name))
                if (player.m_FriendInviteDatas.Count < 50) invites.Add(Invite(player, name, out each));
        Reply(e, new B2C_AllInvite { result = (uint)check, inviteDatas = invites.Where(i => i != null).ToArray() });
        yield break;
    }

    /// <summary>
    /// The invitation leaves both sides (the other side is told when signed in); accepted, the two
    /// become friends unless either has the most friends (250).
    /// </summary>
    DB_FRIEND_DATA Answer(PlayerDataCache player, DB_FRIEND_INVITE_DATA invite, bool accept, out RESULT result)
    {
        long aid = player.GetAccountData.aid, other = invite.send_aid == aid ? invite.get_aid : invite.send_aid;
        player.RemoveData(invite);
        m_Players[other].RemoveData(invite);
        Push(other, new B2C_InviteRedDot { cancel = true, friendInviteData = invite });
        result = accept && (player.m_FriendDatas.Count >= 250 || m_Players[other].m_FriendDatas.Count >= 250) ? RESULT.MY_FRIEND_IS_FULL : RESULT.OK;
        if (!accept || result != RESULT.OK) return null;
        m_Players[other].UpdateData(new DB_FRIEND_DATA { uid = ++m_LastUid, aid = other, tar_aid = aid });
        var friend = new DB_FRIEND_DATA { uid = ++m_LastUid, aid = aid, tar_aid = other };
        player.UpdateData(friend);
        return friend;
    }

    /// <summary>
    /// The player's invitation with this uid (received only, when accepting); the refusal when
    /// there is none.
    /// </summary>
    DB_FRIEND_INVITE_DATA InviteOf(PlayerDataCache player, long uid, bool received, ref RESULT check)
    {
        var invite = player.GetFriendInvite(uid);
        if (check == RESULT.OK && (invite == null || received && invite.get_aid != player.GetAccountData.aid)) check = RESULT.DATA_ERROR;
        return invite ?? new DB_FRIEND_INVITE_DATA { uid = uid };
    }

    protected override IEnumerator OnC2B_AcceptInvite(CommunicationBase e, C2B_AcceptInvite protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        var invite = InviteOf(player, protocol.uid, true, ref check);
        var friend = check == RESULT.OK ? Answer(player, invite, true, out check) : null;
        Reply(e, new B2C_AcceptInvite { result = (uint)check, removeData = invite, friendData = friend ?? new DB_FRIEND_DATA() });
        yield break;
    }

    protected override IEnumerator OnC2B_AcceptAllInvite(CommunicationBase e, C2B_AcceptAllInvite protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        var invites = player.GetFriendInviteDatas().Where(i => i.get_aid == player.GetAccountData.aid).ToArray();
        var friends = new List<DB_FRIEND_DATA>();
        RESULT each;
        if (check == RESULT.OK)
            foreach (var invite in invites) friends.Add(Answer(player, invite, true, out each));
        Reply(e, new B2C_AcceptAllInvite
        {
            result = (uint)check,
            removeDatas = check == RESULT.OK ? invites : new DB_FRIEND_INVITE_DATA[0],
            friendDatas = friends.Where(f => f != null).ToArray(),
        });
        yield break;
    }

    protected override IEnumerator OnC2B_CancelInvite(CommunicationBase e, C2B_CancelInvite protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        var invite = InviteOf(player, protocol.uid, false, ref check);
        if (check == RESULT.OK) Answer(player, invite, false, out check);
        Reply(e, new B2C_CancelInvite { result = (uint)check, removeData = invite });
        yield break;
    }

    #endregion

    #region game: Facebook invites and the gift box

    /// <summary>
    /// Each recipient counts one invite; each milestone (_VALUE_ 501–506) passed gives its coins
    /// (511–516), but the last gives the character (_VALUE_ 500) instead while the player lacks it.
    /// </summary>
    protected override IEnumerator OnC2B_FBInvite(CommunicationBase e, C2B_FBInvite protocol)
    {
        var player = PlayerOf(e);
        var a = player.GetAccountData;
        var check = CheckActionTask.Check(player, protocol);
        var character = new DB_CHARACTER_DATA();
        if (check == RESULT.OK)
        {
            int old = a.fb_invite_num, n = protocol.toIDs.Length;
            a.fb_invite_num += n;
            a.total_fb_invite += n;
            a.quest_fb_invite += n;
            var nums = FB_INVITE_DEFINE.Nums;
            for (int i = 0; i < FB_INVITE_DEFINE.TotalNum; ++i)
            {
                if (old >= nums[i] || a.fb_invite_num < nums[i]) continue;
                uint xid = FB_INVITE_DEFINE.CharacterXid;
                if (i == FB_INVITE_DEFINE.TotalNum - 1 && !player.HaveCharacter(xid))
                    player.UpdateData(character = new DB_CHARACTER_DATA { uid = a.aid * 1000 + xid, aid = a.aid, xid = xid });
                else
                    AddFreeCoins(a, FB_INVITE_DEFINE.Coins[i]);
            }
        }
        Reply(e, new B2C_FBInvite { result = (uint)check, data = player.AccountFBInviteData, charData = character });
        yield break;
    }

    /// <summary>
    /// Takes the gifts: coins to the free coins, characters the player lacks, tickets.
    /// </summary>
    List<DB_CHARACTER_DATA> TakeGifts(PlayerDataCache player, DB_GIFT_DATA[] gifts)
    {
        var a = player.GetAccountData;
        var characters = new List<DB_CHARACTER_DATA>();
        foreach (var gift in gifts)
        {
            player.RemoveData(gift);
            var slots = new[] { Tuple.Create(gift.type_1, gift.xid_1, gift.num_1), Tuple.Create(gift.type_2, gift.xid_2, gift.num_2),
                                Tuple.Create(gift.type_3, gift.xid_3, gift.num_3), Tuple.Create(gift.type_4, gift.xid_4, gift.num_4) };
            foreach (var slot in slots)
            {
                switch ((GIFT_TYPE)slot.Item1)
                {
                    case GIFT_TYPE.GET_GOLD:
                    case GIFT_TYPE.GET_EVOL_GEM:
                        AddFreeCoins(a, slot.Item3);
                        break;
                    case GIFT_TYPE.GET_CHARACTER:
                        if (player.HaveCharacter(slot.Item2)) break;
                        var character = new DB_CHARACTER_DATA { uid = a.aid * 1000 + slot.Item2, aid = a.aid, xid = slot.Item2 };
                        player.UpdateData(character);
                        characters.Add(character);
                        break;
                    case GIFT_TYPE.GET_SKATE_TICKET:
                        a.ticket += slot.Item3;
                        break;
                }
            }
        }
        return characters;
    }

    DB_GIFT_DATA[] GiftsOf(PlayerDataCache player)
    {
        return player.GetGiftDatas().Where(g => g.time > DateTime.Now).ToArray();
    }

    protected override IEnumerator OnC2B_GetGift(CommunicationBase e, C2B_GetGift protocol)
    {
        var player = PlayerOf(e);
        var gift = GiftsOf(player).FirstOrDefault(g => g.uid == protocol.uid);
        var characters = gift == null ? new List<DB_CHARACTER_DATA>() : TakeGifts(player, new[] { gift });
        Reply(e, new B2C_GetGift
        {
            result = (uint)(gift == null ? RESULT.DATA_ERROR : RESULT.OK),
            removeData = gift ?? new DB_GIFT_DATA { uid = protocol.uid },
            coinData = player.CoinData,
            charDatas = characters.ToArray(),
            ticket = player.GetAccountData.ticket,
        });
        yield break;
    }

    protected override IEnumerator OnC2B_AllGetGift(CommunicationBase e, C2B_AllGetGift protocol)
    {
        var player = PlayerOf(e);
        var gifts = GiftsOf(player);
        var characters = TakeGifts(player, gifts);
        Reply(e, new B2C_AllGetGift
        {
            result = (uint)(gifts.Length == 0 ? RESULT.DATA_ERROR : RESULT.OK),
            removeDatas = gifts,
            coinData = player.CoinData,
            charDatas = characters.ToArray(),
            ticket = player.GetAccountData.ticket,
        });
        yield break;
    }

    #endregion

    #region master: rankings

    static DateTime RankExpire { get { return DateTime.Now.AddMinutes(RankMinutes); } }

    protected override IEnumerator OnC2M_RankCountry(CommunicationBase e, C2M_RankCountry protocol)
    {
        var countries = Players.GroupBy(p => p.GetAccountData.country)
            .Select(g => new DB_RankCountry { country = g.Key, score = g.Sum(p => (long)(protocol.this_week ? p.GetAccountData.this_score : p.GetAccountData.last_score)) })
            .OrderByDescending(c => c.score).ToArray();
        foreach (var c in countries) c.rank = 1 + countries.Count(o => o.score > c.score);
        Reply(e, new M2C_RankCountry { ranks = countries, this_week = protocol.this_week, expire = RankExpire });
        yield break;
    }

    protected override IEnumerator OnC2M_RankPlayer(CommunicationBase e, C2M_RankPlayer protocol)
    {
        var ranks = Players.Select(RankData).OrderBy(r => protocol.this_week ? r.this_rank : r.last_rank).ToArray();
        var self = ranks.FirstOrDefault(r => r.aid == protocol.aid);
        Reply(e, new M2C_RankPlayer
        {
            ranks = ranks,
            this_week = protocol.this_week,
            expire = RankExpire,
            rank = self == null ? 0 : protocol.this_week ? self.this_rank : self.last_rank,
        });
        yield break;
    }

    /// <summary>
    /// The player, the friends and the Facebook friends, by the week's score; the client numbers
    /// them.
    /// </summary>
    protected override IEnumerator OnC2M_RankFriend(CommunicationBase e, C2M_RankFriend protocol)
    {
        PlayerDataCache player;
        var ranks = new DB_RANK_DATA[0];
        if (m_Players.TryGetValue(protocol.aid, out player))
            ranks = player.GetFriendDatas().Select(f => f.tar_aid).Union(FacebookFriends(player, protocol.token)).Concat(new[] { protocol.aid })
                .Select(aid => RankData(m_Players[aid])).OrderByDescending(r => protocol.this_week ? r.this_score : r.last_score).ToArray();
        Reply(e, new M2C_RankFriend { ranks = ranks, this_week = protocol.this_week, expire = RankExpire });
        yield break;
    }

    /// <summary>
    /// Every player by a best record, and the player's own place.
    /// </summary>
    void RankBest<T>(CommunicationBase e, long aid, Func<DB_RANK_DATA, int> rank, Func<DB_RANK_DATA[], DateTime, int, T> reply) where T : ProtocolData
    {
        var ranks = Players.Select(RankData).OrderBy(rank).ToArray();
        var self = ranks.FirstOrDefault(r => r.aid == aid);
        Reply(e, reply(ranks, RankExpire, self == null ? 0 : rank(self)));
    }

    protected override IEnumerator OnC2M_RankIrairabou(CommunicationBase e, C2M_RankIrairabou protocol)
    {
        RankBest(e, protocol.aid, r => r.irairabou_rank, (ranks, expire, rank) => new M2C_RankIrairabou { ranks = ranks, expire = expire, rank = rank });
        yield break;
    }

    protected override IEnumerator OnC2M_RankCollectCoin(CommunicationBase e, C2M_RankCollectCoin protocol)
    {
        RankBest(e, protocol.aid, r => r.collect_coin_rank, (ranks, expire, rank) => new M2C_RankCollectCoin { ranks = ranks, expire = expire, rank = rank });
        yield break;
    }

    #endregion
}
