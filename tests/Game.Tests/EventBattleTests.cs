using Jalbevo;
using UnityEngine;
using Xunit;

/// <summary>
/// The event battles from the lobby's events list: their rules, the ticket an entry takes, the
/// run and its report; no entry without a ticket.
/// </summary>
public class EventBattleTests
{
    static DB_ACCOUNT_DATA Account { get { return GData.g_PlayerData.GetAccountData; } }

    static void OpenEvents()
    {
        BattleTests.NewGuest();
        GameRun.Do("tap MainWnd UI_Mode1");
        Assert.True(GameRun.RunUntil(() => Object.FindObjectsOfType<ActivityObj>().Length > 0, 10), GameRun.Look());
    }

    [Fact]
    public void MazeRunTakesTicketAndIsReported()
    {
        OpenEvents();
        int tickets = Account.ticket;
        BattleTests.Tap<ActivityObj>(o => o.m_StageData.id == 3, "UI_RuleBtn");
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, 3305), GameRun.Look());
        GameRun.Do("tap ActivityRuleWnd UI_CloseBtn");
        BattleTests.Tap<ActivityObj>(o => o.m_StageData.id == 3, "UI_EnterBtn");
        Assert.True(GameRun.RunUntil(() => BattleWnd.g_Self != null && GData.g_PlayerData.GetTime() > BattleWnd.g_Self.Ready, 15), GameRun.Look());
        Assert.Equal(B2C_CreateBattle.Mode.Irairabou, BattleWnd.g_Self.Mode);
        Assert.Equal(tickets - 1, Account.ticket);
        Assert.Equal(tickets - 1, GameRun.Server.Account(Account.aid).GetAccountData.ticket);

        // The run to the goal, the pad turned towards it as the camera follows.
        var geo = XmlData<uint, _GEOMETRY_>.GetData(XmlData<uint, _STAGE_>.GetData(3).m_Terrain);
        var goal = geo.m_Centers[GameServer.MazeGoal(geo, BattleWnd.g_Self.m_Self.m_Data.position)];
        for (int i = 0; i < 30 && ReportWnd.g_Self == null; ++i)
        {
            if (BattleWnd.g_Self != null) BattleTests.PadTowards(goal);
            GameRun.RunUntil(() => ReportWnd.g_Self != null, 1);
        }
        Assert.True(GameRun.RunUntil(() => ReportIrairabouWnd.g_Self != null, 10), GameRun.Look());
        var report = (B2C_FinishIrairabouBattle)ReportWnd.Protocol;
        Assert.True(report.win);
        Assert.True(report.current_irairabou > 0);
        Assert.Equal(report.current_irairabou, report.best_irairabou);
        Assert.Equal(1, report.total_irairabou);
        Assert.Equal(report.best_irairabou, Account.best_irairabou);
    }

    [Fact]
    public void NoEntryWithoutTicket()
    {
        OpenEvents();
        GameRun.Server.Account(Account.aid).GetAccountData.ticket = Account.ticket = 0;
        BattleTests.Tap<ActivityObj>(o => o.m_StageData.id == 4, "UI_EnterBtn");
        Assert.True(GameRun.RunUntil(() => TipWnd.g_Self != null, 5), GameRun.Look());
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, (uint)RESULT.TICKET_NOT_ENOUGH), GameRun.Look());

        // The server refuses it as well.
        GameRun.Do("tap TipWnd UI_OK");
        NetworkTask.ConnBypass.Send(new C2B_CreateCollectCoinBattle { stage = 4 });
        Assert.True(GameRun.RunUntil(() => TipWnd.g_Self != null, 5), GameRun.Look());
        Assert.False(GameRun.RunUntil(() => BattleWnd.g_Self != null, 2));
    }
}
