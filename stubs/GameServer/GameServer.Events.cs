// The event battles (Maze: Irairabou, Coin Hunt: CollectCoin) on the single battle's run
// (GameServer.Battle.cs): entry takes the stage's tickets, and the finish carries the records the
// reports read. Values the code names nowhere, picked here:
//   - the maze's goal is the triangle farthest from the start; stepping on it wins, stepping onto
//     one of the stage's electric triangles turns the player to stone (one revive, none in the
//     last 60 s, the client's rush), a time-up loses; the run's result is the time left in ticks
//     as the client shows it (_VALUE_ 219, the run's length, is 90 s: the stage's param);
//   - a Coin Hunt lasts the stage's param in seconds, its matter is gold, and its result is the
//     battle's coins;
//   - the server's best is the best of the other accounts; a milestone is reached when an achieve
//     row's need lies above the old value and at or below the new.
using System.Collections;
using System.Linq;
using Jalbevo;
using UnityEngine;
using Color = Jalbevo.DB_StageObj.Color;

public partial class GameServer
{
    IEnumerator CreateEventBattle(CommunicationBase e, C2B_CreateActivityBattle protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        if (check != RESULT.OK)
        {
            Refuse(e, check);
            yield break;
        }
        var stage = XmlData<uint, _STAGE_>.GetData(protocol.stage);
        player.GetAccountData.ticket -= stage.m_Ticket;
        CreateBattle(stage, stage.m_Mode, new[] { (player, player.GetAccountData.play_character) });
        if (stage.m_Mode == B2C_CreateBattle.Mode.Irairabou) StartCoroutine(RunMaze(m_Battles[player.GetAccountData.aid]));
    }

    protected override IEnumerator OnC2B_CreateIrairabouBattle(CommunicationBase e, C2B_CreateIrairabouBattle protocol) { return CreateEventBattle(e, protocol); }

    protected override IEnumerator OnC2B_CreateCollectCoinBattle(CommunicationBase e, C2B_CreateCollectCoinBattle protocol) { return CreateEventBattle(e, protocol); }

    /// <summary>
    /// The maze run: the time left is the player's param; reaching the goal ends it won.
    /// </summary>
    IEnumerator RunMaze(Seat seat)
    {
        var b = seat.m_Battle;
        var self = seat.m_Self;
        int goal = MazeGoal(b.m_Geo, self.position), last = self.triangle;
        while (!seat.m_Finished)
        {
            self.param = (int)System.Math.Max(0, (b.m_DeadLine - System.DateTime.Now).Ticks);
            if (self.triangle != last && self.color == (byte)Color.NormalPlayer && b.m_Stage.m_Electric.Contains(self.triangle))
            {
                self.color = (byte)Color.StonePlayer;
                Stop(self);
                SendUpdate(b, new[] { self }, new long[0]);
            }
            last = self.triangle;
            if (b.m_State == B2C_UpdateBattle.State.Keep && self.triangle == goal) Finish(b, seat, true, false);
            yield return null;
        }
    }

    /// <summary>
    /// A maze allows one revive, and none in its last minute.
    /// </summary>
    static bool MayRevive(Seat seat)
    {
        var b = seat.m_Battle;
        return b.m_Mode != B2C_CreateBattle.Mode.Irairabou || seat.m_Revives == 0 && (b.m_DeadLine - System.DateTime.Now).TotalSeconds >= 60;
    }

    public static int MazeGoal(_GEOMETRY_ geo, Vector3 start)
    {
        return Enumerable.Range(0, geo.m_Centers.Length).OrderBy(t => (geo.m_Centers[t] - start).sqrMagnitude).Last();
    }

    /// <summary>
    /// Whether an achieve row of the type has its need above from and at or below to.
    /// </summary>
    static bool Reaches(_ACHIEVE_.Type type, int from, int to)
    {
        return _ACHIEVE_.All.Any(a => a.type == type && a.need > from && a.need <= to);
    }

    /// <summary>
    /// An event battle's finish with the run's result, the account's best and old record and the
    /// server's best, the account's totals updated; null for other battles.
    /// </summary>
    B2C_FinishBattle EventFinish(Battle b, Seat seat, PlayerDataCache player, bool win)
    {
        var account = player.GetAccountData;
        var others = Players.Where(p => p != player).Select(p => p.GetAccountData).ToArray();
        if (b.m_Mode == B2C_CreateBattle.Mode.Irairabou)
        {
            int current = win ? seat.m_Self.param : 0, total = account.total_irairabou, best = account.best_irairabou;
            if (win)
            {
                ++account.total_irairabou;
                ++account.quest_irairabou;
                ++account.total_irairabou_perfect;
                ++account.quest_irairabou_perfect;
            }
            account.best_irairabou = System.Math.Max(best, current);
            return new B2C_FinishIrairabouBattle
            {
                perfect = win, achieving_total = Reaches(_ACHIEVE_.Type.Irairabou, total, account.total_irairabou),
                achieving_best = Reaches(_ACHIEVE_.Type.BestIrairabou, best, account.best_irairabou),
                old_record = current > best && best > 0 ? best : 0, server_best_irairabou = others.Select(a => a.best_irairabou).DefaultIfEmpty().Max(),
                total_irairabou = account.total_irairabou, current_irairabou = current, best_irairabou = account.best_irairabou,
                total_irairabou_perfect = account.total_irairabou_perfect, quest_irairabou = account.quest_irairabou,
                quest_irairabou_perfect = account.quest_irairabou_perfect,
            };
        }
        if (b.m_Mode == B2C_CreateBattle.Mode.CollectCoin)
        {
            int coin = seat.m_UI.coin, best = account.best_collect_coin;
            account.best_collect_coin = System.Math.Max(best, coin);
            return new B2C_FinishCollectCoinBattle
            {
                achieving_best = Reaches(_ACHIEVE_.Type.BestCollectCoin, best, account.best_collect_coin),
                old_record = coin > best && best > 0 ? best : 0, server_best_coin = others.Select(a => a.best_collect_coin).DefaultIfEmpty().Max(),
                best_coin = account.best_collect_coin,
            };
        }
        return null;
    }
}
