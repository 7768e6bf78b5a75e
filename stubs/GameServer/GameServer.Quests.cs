// The game-server stand-in's quests and achievements, and its pushes (the daily reset while
// signed in, the leading countries, a second sign-in of the same account).
// Values the code does not name: a claimed quest adds 1 to the day's activity (quest_active); a
// coin reward is free coins (freepoint, totalpoint, quest_totalpoint) as an ad's are; a
// character reward's uid is aid * 1000 + xid, as at role creation.
using System;
using System.Collections;
using System.Linq;
using Jalbevo;

public partial class GameServer
{
    const int QUEST_ACTIVE_ADD = 1;

    /// <summary>
    /// Daily resets of the signed-in players, pushed as the day changes, and the week's roll.
    /// </summary>
    protected void LateUpdate()
    {
        RollWeek(DateTime.Now);
        foreach (var pair in m_Connections.ToArray())
        {
            var reset = Reset(pair.Value.m_Player, new B2C_Reset());
            if (reset != null) pair.Value.Send(reset);
        }
    }

    /// <summary>
    /// Tells each signed-in player the three leading countries; call it after the country scores
    /// change (a battle's end).
    /// </summary>
    public void PushLeadCountry()
    {
        var lead = LeadCountry();
        foreach (var aid in m_Connections.Keys.ToArray()) Push(aid, lead);
    }

    static DB_COIN_DATA AddCoin(PlayerDataCache player, int coin)
    {
        AddFreeCoins(player.GetAccountData, coin);
        return player.CoinData;
    }

    static DB_TICKET_DATA AddTicket(PlayerDataCache player, int ticket)
    {
        player.GetAccountData.ticket += ticket;
        return new DB_TICKET_DATA { aid = player.GetAccountData.aid, ticket = player.GetAccountData.ticket };
    }

    /// <summary>
    /// Grants a quest's or achievement's reward (Get_Type 1 coins, 2 a character, 3 tickets) into
    /// the reply's parts; a part granted carries the account's aid, which the client looks for.
    /// </summary>
    static void Reward(PlayerDataCache player, int getType, int getValue, ref DB_COIN_DATA coin, ref DB_CHARACTER_DATA character, ref DB_TICKET_DATA ticket)
    {
        long aid = player.GetAccountData.aid;
        if (getType == (int)_QUEST_.Get_Type.Coin) coin = AddCoin(player, getValue);
        else if (getType == (int)_QUEST_.Get_Type.Ticket) ticket = AddTicket(player, getValue);
        else if (getType == (int)_QUEST_.Get_Type.Character)
        {
            character = new DB_CHARACTER_DATA { uid = aid * 1000 + getValue, aid = aid, xid = (uint)getValue };
            player.UpdateData(character);
        }
    }

    /// <summary>
    /// The claim is the row after the done record (for Score, after the base row), as
    /// AchieveObj.SetData shows it, once the day's value reaches its need; the activity milestones
    /// it crosses pay out too.
    /// </summary>
    protected override IEnumerator OnC2B_QuestDone(CommunicationBase e, C2B_QuestDone protocol)
    {
        var player = PlayerOf(e);
        var type = (_QUEST_.Type)protocol.type;
        var done = player.GetQuestDone(type);
        int finished = done != null ? done.xml_index : type == _QUEST_.Type.Score ? 0 : -1;
        var next = _QUEST_.FindNextByIndex(type, finished);
        var check = CheckActionTask.Check(player, protocol);
        if (check == RESULT.OK && (next == null || player.GetQuestValue(type) < next.need)) check = RESULT.DATA_ERROR;
        if (check != RESULT.OK)
        {
            Reply(e, new B2C_QuestDone { result = (uint)check });
            yield break;
        }
        var reply = new B2C_QuestDone();
        Reward(player, (int)next.getType, next.getValue, ref reply.coinData, ref reply.charData, ref reply.ticketData);
        var account = player.GetAccountData;
        int before = account.quest_active;
        account.quest_active += QUEST_ACTIVE_ADD;
        foreach (var milestone in XmlData<uint, _QUEST_ACTIVE_>.All.Where(m => m.need > before && m.need <= account.quest_active))
        {
            if (milestone.getType == _QUEST_ACTIVE_.Get_Type.Coin)
            {
                reply.coinData = AddCoin(player, milestone.getValue);
                reply.activeAddCoin += milestone.getValue;
            }
            else if (milestone.getType == _QUEST_ACTIVE_.Get_Type.Ticket)
            {
                reply.ticketData = AddTicket(player, milestone.getValue);
                reply.activeAddTicket += milestone.getValue;
            }
        }
        reply.questDoneData = new DB_QUEST_DONE_DATA { aid = account.aid, type = protocol.type, xml_index = next.index };
        player.UpdateData(reply.questDoneData);
        reply.quest_active = account.quest_active;
        Reply(e, reply);
    }

    /// <summary>
    /// As a quest claim, with the lifetime values and no activity.
    /// </summary>
    protected override IEnumerator OnC2B_AchieveDone(CommunicationBase e, C2B_AchieveDone protocol)
    {
        var player = PlayerOf(e);
        var type = (_ACHIEVE_.Type)protocol.type;
        var done = player.GetAchieveDone(type);
        int finished = done != null ? done.xml_index : type == _ACHIEVE_.Type.Score ? 0 : -1;
        var next = _ACHIEVE_.FindNextByIndex(type, finished);
        var check = CheckActionTask.Check(player, protocol);
        if (check == RESULT.OK && (next == null || player.GetAchieveValue(type) < next.need)) check = RESULT.DATA_ERROR;
        if (check != RESULT.OK)
        {
            Reply(e, new B2C_AchieveDone { result = (uint)check });
            yield break;
        }
        var reply = new B2C_AchieveDone();
        Reward(player, (int)next.getType, next.getValue, ref reply.coinData, ref reply.charData, ref reply.ticketData);
        reply.achieveDoneData = new DB_ACHIEVE_DONE_DATA { aid = player.GetAccountData.aid, type = protocol.type, xml_index = next.index };
        player.UpdateData(reply.achieveDoneData);
        Reply(e, reply);
    }
}
