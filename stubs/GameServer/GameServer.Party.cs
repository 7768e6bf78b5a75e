// The server stand-in's parties (Animal Party): open, the map, the boss, invitations, joins,
// kicks, leaving and the start of the party's battle (GameServer.Battle.cs runs it). Every change
// goes to all members as B2C_UpdateParty; a refusal as B2C_Error.
// Plain values where the code names none:
// - A party holds PartySlots players (PartyWnd's six cards); a new party plays the first
//   Multiple-mode stage its opener can play.
// - One member at a time is the boss: choosing the boss turns the others back to their characters.
// - A refused party request (not the manager, not a friend, offline, full, no such party) is
//   DATA_ERROR; a boss for a player below class 1 is FAILED_BOSS_AVAILABLE.
// - Whoever leaves (by stage 0, a kick or a disconnect), the first member left is the manager.
// - The party ends when its battle starts; a member's finish counts a battle as a player or the
//   boss, and a win.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbevo;

public partial class GameServer
{
    const int PartySlots = 6;

    class Party
    {
        public long m_Aid;
        public uint m_Stage;
        public List<DB_PartyObj> m_Members = new List<DB_PartyObj>();
    }

    readonly Dictionary<long, Party> m_Parties = new Dictionary<long, Party>();
    long m_LastParty;

    Party PartyOf(long aid) { return m_Parties.Values.FirstOrDefault(p => p.m_Members.Any(m => m.aid == aid)); }

    static DB_PartyObj Member(PlayerDataCache player, bool manager)
    {
        var a = player.GetAccountData;
        return new DB_PartyObj { aid = a.aid, name = a.name, country = a.country, Class = player.ClassData.index, manager = manager, character = a.play_character };
    }

    /// <summary>
    /// Tells every member the party as it is now.
    /// </summary>
    void SendParty(Party party)
    {
        var update = new B2C_UpdateParty { stage = party.m_Stage, aid = party.m_Aid, slot = PartySlots, characters = party.m_Members.ToArray() };
        foreach (var m in party.m_Members) Push(m.aid, update);
    }

    /// <summary>
    /// The member leaves the party; the others are told.
    /// </summary>
    void LeaveParty(long aid)
    {
        var party = PartyOf(aid);
        if (party == null) return;
        party.m_Members.RemoveAll(m => m.aid == aid);
        if (party.m_Members.Count == 0)
        {
            m_Parties.Remove(party.m_Aid);
            return;
        }
        if (!party.m_Members.Any(m => m.manager)) party.m_Members[0].manager = true;
        SendParty(party);
    }

    /// <summary>
    /// The player's party when the player manages it; otherwise refused.
    /// </summary>
    Party ManagedParty(CommunicationBase e)
    {
        var party = PartyOf(PlayerOf(e).GetAccountData.aid);
        if (party == null || !party.m_Members.First(m => m.aid == PlayerOf(e).GetAccountData.aid).manager)
        {
            Refuse(e, RESULT.DATA_ERROR);
            return null;
        }
        return party;
    }

    /// <summary>
    /// Outside a party, opens one with the player as its manager; in one, the manager starts its
    /// battle with every member.
    /// </summary>
    protected override IEnumerator OnC2B_CreateBattle(CommunicationBase e, C2B_CreateBattle protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        if (check != RESULT.OK)
        {
            Refuse(e, check);
            yield break;
        }
        if (PartyOf(player.GetAccountData.aid) == null)
        {
            var stage = XmlData<uint, _STAGE_>.All.First(s => s.m_Mode == B2C_CreateBattle.Mode.Multiple && player.CanPlayStage(s));
            var party = new Party { m_Aid = ++m_LastParty, m_Stage = stage.id };
            party.m_Members.Add(Member(player, true));
            m_Parties.Add(party.m_Aid, party);
            SendParty(party);
            yield break;
        }
        var started = ManagedParty(e);
        if (started == null) yield break;
        m_Parties.Remove(started.m_Aid);
        foreach (var m in started.m_Members) Push(m.aid, new B2C_PrepareStage { stage = started.m_Stage });
        CreateBattle(XmlData<uint, _STAGE_>.GetData(started.m_Stage), B2C_CreateBattle.Mode.Multiple, started.m_Members.Select(m => (m_Players[m.aid], m.character)));
    }

    /// <summary>
    /// A Multiple battle's finish for the player, who played it as a character or the boss: the
    /// account's counters, with this battle counted.
    /// </summary>
    static B2C_FinishMultipleBattle MultipleFinish(PlayerDataCache player, bool boss, bool win)
    {
        var a = player.GetAccountData;
        if (boss) { ++a.total_as_boss; ++a.quest_as_boss; }
        else { ++a.total_as_player; ++a.quest_as_player; }
        ++a.total_finish_battle;
        ++a.quest_finish_battle;
        if (win) { ++a.total_win_battle; ++a.quest_win_battle; }
        return new B2C_FinishMultipleBattle
        {
            quest_score = a.quest_score,
            total_as_player = a.total_as_player, total_as_boss = a.total_as_boss, total_win_battle = a.total_win_battle,
            total_finish_battle = a.total_finish_battle, total_advertise = a.total_advertise, total_take_fire = a.total_take_fire,
            total_take_water = a.total_take_water, total_take_leaf = a.total_take_leaf, total_reviving = a.total_reviving,
            total_revived = a.total_revived, total_kill_monster = a.total_kill_monster, total_kill_boss = a.total_kill_boss,
            total_stoning = a.total_stoning, total_stoned = a.total_stoned,
            quest_as_player = a.quest_as_player, quest_as_boss = a.quest_as_boss, quest_win_battle = a.quest_win_battle,
            quest_finish_battle = a.quest_finish_battle, quest_advertise = a.quest_advertise, quest_take_fire = a.quest_take_fire,
            quest_take_water = a.quest_take_water, quest_take_leaf = a.quest_take_leaf, quest_reviving = a.quest_reviving,
            quest_revived = a.quest_revived, quest_kill_monster = a.quest_kill_monster, quest_kill_boss = a.quest_kill_boss,
            quest_stoning = a.quest_stoning, quest_stoned = a.quest_stoned,
        };
    }

    /// <summary>
    /// Stage 0 leaves the party; another stage is the manager's choice of map.
    /// </summary>
    protected override IEnumerator OnC2B_PartyStage(CommunicationBase e, C2B_PartyStage protocol)
    {
        var player = PlayerOf(e);
        if (protocol.stage == 0)
        {
            LeaveParty(player.GetAccountData.aid);
            yield break;
        }
        var party = ManagedParty(e);
        if (party == null) yield break;
        var stage = XmlData<uint, _STAGE_>.GetData(protocol.stage);
        if (stage == null || stage.m_Mode != B2C_CreateBattle.Mode.Multiple || !player.CanPlayStage(stage))
        {
            Refuse(e, RESULT.DATA_ERROR);
            yield break;
        }
        party.m_Stage = stage.id;
        SendParty(party);
    }

    protected override IEnumerator OnC2B_PartyBoss(CommunicationBase e, C2B_PartyBoss protocol)
    {
        var player = PlayerOf(e);
        var party = PartyOf(player.GetAccountData.aid);
        if (party == null || protocol.boss && !player.BossAvailable)
        {
            Refuse(e, party == null ? RESULT.DATA_ERROR : RESULT.FAILED_BOSS_AVAILABLE);
            yield break;
        }
        foreach (var m in party.m_Members)
        {
            bool boss = m.aid == player.GetAccountData.aid ? protocol.boss : m.boss && !protocol.boss;
            m.boss = boss;
            m.character = boss ? m_Players[m.aid].GetAccountData.play_boss : m_Players[m.aid].GetAccountData.play_character;
        }
        SendParty(party);
    }

    /// <summary>
    /// A member invites a friend who is signed in, while the party has room.
    /// </summary>
    protected override IEnumerator OnC2B_PartyInvite(CommunicationBase e, C2B_PartyInvite protocol)
    {
        var player = PlayerOf(e);
        var party = PartyOf(player.GetAccountData.aid);
        if (party == null || !player.m_FriendDatas.ContainsKey(protocol.aid) || !m_Connections.ContainsKey(protocol.aid) || party.m_Members.Count >= PartySlots)
        {
            Refuse(e, RESULT.DATA_ERROR);
            yield break;
        }
        Push(protocol.aid, new B2C_PartyInvite { party_aid = party.m_Aid, manager_name = party.m_Members.First(m => m.manager).name });
    }

    /// <summary>
    /// Joins the party while it has room, leaving any other party first.
    /// </summary>
    protected override IEnumerator OnC2B_PartyJoin(CommunicationBase e, C2B_PartyJoin protocol)
    {
        var player = PlayerOf(e);
        Party party;
        if (!m_Parties.TryGetValue(protocol.aid, out party) || party.m_Members.Count >= PartySlots)
        {
            Refuse(e, RESULT.DATA_ERROR);
            yield break;
        }
        LeaveParty(player.GetAccountData.aid);
        party.m_Members.Add(Member(player, false));
        SendParty(party);
    }

    /// <summary>
    /// The manager sends another member out; that member is told with stage 0.
    /// </summary>
    protected override IEnumerator OnC2B_PartyKick(CommunicationBase e, C2B_PartyKick protocol)
    {
        var party = ManagedParty(e);
        if (party == null) yield break;
        if (protocol.aid == PlayerOf(e).GetAccountData.aid || !party.m_Members.Any(m => m.aid == protocol.aid))
        {
            Refuse(e, RESULT.DATA_ERROR);
            yield break;
        }
        LeaveParty(protocol.aid);
        Push(protocol.aid, new B2C_UpdateParty());
    }
}
