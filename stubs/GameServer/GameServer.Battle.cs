// The server stand-in's plain battle, single or a party's (Multiple, every member a player in it):
// it runs the battle on the stage's geometry and sends each player what changed, on events only;
// the client draws it and extrapolates position + tangent·t between updates. Values the code names
// nowhere, picked here:
//   - the stage 1 geometry (2.txt) is the grid lifted to y 10000, so up is position.normalized;
//   - a battle is ready 3 s after it is made and lasts the stage's param in seconds (60 without);
//   - the stage's characters stand still; the boss walks to the nearest character every 0.5 s and
//     turns a character it touches while running to stone; after a revive it waits 3 s;
//   - the player picks up matter within its radius plus the bullet width (_VALUE_ 202), for 10
//     points each; Gold gives the character's gold_count coins, Fire, Water and Leaf fill a matter
//     slot with the character's count;
//   - a bullet within the boss's radius plus the bullet width hurts the boss by its skill's first
//     hit_param; skills that are no bullet only show their cast and cooldown;
//   - the finish follows a boss's kill (the characters' win) or an MVP (the boss's) 1 s later; a
//     time-up is a win for a character that is not in stone; the battle's coins are free coins;
//   - the stage's boss plays only when no player is the boss; a player who leaves ends the battle
//     for itself only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbevo;
using UnityEngine;
using Color = Jalbevo.DB_StageObj.Color;

public partial class GameServer
{
    const float ReadySeconds = 3, BattleSeconds = 60, ChaseInterval = 0.5f, FinishDelay = 1, ReviveRest = 3;
    const int PickupScore = 10;

    /// <summary>
    /// A player in a battle: the account, its character and its own counters.
    /// </summary>
    class Seat
    {
        public long m_Aid;
        public Battle m_Battle;
        public DB_StageCharacter m_Self;
        public StageUIData m_UI = new StageUIData();
        public bool m_Finished;
        public int m_Revives;
    }

    class Battle
    {
        public _STAGE_ m_Stage;
        public _GEOMETRY_ m_Geo;
        public DateTime m_Ready, m_DeadLine;
        public List<Seat> m_Seats = new List<Seat>();
        public List<DB_StageCharacter> m_Players = new List<DB_StageCharacter>();
        public List<DB_StageObj> m_Objs = new List<DB_StageObj>();
        public Dictionary<long, float> m_Life = new Dictionary<long, float>();
        public B2C_UpdateBattle.State m_State;
        public float m_Chase, m_NextMatter, m_FinishAt;
        public B2C_CreateBattle.Mode m_Mode = B2C_CreateBattle.Mode.Single;

        public DB_StageCharacter Boss { get { return m_Players.FirstOrDefault(p => p.color == (byte)Color.Boss); } }
        public bool Finished { get { return m_Seats.All(s => s.m_Finished); } }
        public bool IsSeat(DB_StageCharacter c) { return m_Seats.Any(s => s.m_Self == c); }
    }

    /// <summary>
    /// Each account's place in its last battle.
    /// </summary>
    readonly Dictionary<long, Seat> m_Battles = new Dictionary<long, Seat>();
    readonly System.Random m_Random = new System.Random();
    /// <summary>
    /// The last id given to a battle's object; ids start above any account's aid.
    /// </summary>
    long m_LastObj = 1L << 40;

    /// <summary>
    /// The account's place in a battle that is still running for it, if any.
    /// </summary>
    Seat SeatOf(CommunicationBase e)
    {
        Seat seat;
        var player = PlayerOf(e);
        return player != null && m_Battles.TryGetValue(player.GetAccountData.aid, out seat) && !seat.m_Finished ? seat : null;
    }

    static _CHARACTER_ CharOf(DB_StageCharacter c) { return XmlData<uint, _CHARACTER_>.GetData(c.character); }

    int RandomTriangle(_GEOMETRY_ geo) { return m_Random.Next(geo.m_Centers.Length); }

    DB_StageCharacter NewCharacter(_GEOMETRY_ geo, int triangle, long aid, uint xid, string name, uint country, Color color)
    {
        return new DB_StageCharacter
        {
            aid = aid, color = (byte)color, triangle = triangle, position = geo.m_Centers[triangle],
            tangent = Vector3.Cross(geo.m_FaceNormals[triangle], Vector3.right).normalized,
            character = xid, name = name, country = country, param = XmlData<uint, _CHARACTER_>.GetData(xid).max_hp,
        };
    }

    /// <summary>
    /// A matter of the stage's odds (Fire, Water, Leaf, Gold, Air) at a random place.
    /// </summary>
    DB_StageObj NewMatter(Battle b)
    {
        int[] probs = b.m_Stage.m_MatterProbs;
        int roll = m_Random.Next(Math.Max(1, probs.Sum())), color = 0;
        while (color < probs.Length - 1 && roll >= probs[color]) roll -= probs[color++];
        int triangle = RandomTriangle(b.m_Geo);
        return new DB_StageObj { aid = ++m_LastObj, color = (byte)(color + 1), triangle = triangle, position = b.m_Geo.m_Centers[triangle] };
    }

    /// <summary>
    /// The players (each as the character asked for, or as the boss for a boss), the stage's boss
    /// when no player is one and its characters, and the stage's first matter.
    /// </summary>
    void CreateBattle(_STAGE_ stage, B2C_CreateBattle.Mode mode, IEnumerable<(PlayerDataCache player, uint character)> players)
    {
        var geo = _GEOMETRY_.Read(Resources.Load<TextAsset>("geometry/" + stage.m_Terrain).text);
        geo.Init();
        var b = new Battle { m_Stage = stage, m_Geo = geo, m_Mode = mode };
        b.m_Ready = DateTime.Now.AddSeconds(ReadySeconds);
        b.m_DeadLine = b.m_Ready.AddSeconds(stage.m_Param.Length > 0 ? stage.m_Param[0] : BattleSeconds);
        // The first player at the middle of the stage, the boss at its far end, the others at
        // random places.
        int middle = Enumerable.Range(0, geo.m_Centers.Length).OrderBy(t => (geo.m_Centers[t] - geo.m_Centers.Aggregate((s, c) => s + c) / geo.m_Centers.Length).sqrMagnitude).First();
        int far = Enumerable.Range(0, geo.m_Centers.Length).OrderBy(t => (geo.m_Centers[t] - geo.m_Centers[middle]).sqrMagnitude).Last();
        foreach (var (player, character) in players)
        {
            var account = player.GetAccountData;
            bool asBoss = XmlData<uint, _CHARACTER_>.GetData(character).isBoss;
            var seat = new Seat { m_Aid = account.aid, m_Battle = b };
            seat.m_Self = NewCharacter(geo, b.m_Seats.Count == 0 ? middle : asBoss ? far : RandomTriangle(geo), account.aid, character, account.name, account.country, asBoss ? Color.Boss : Color.NormalPlayer);
            b.m_Seats.Add(seat);
            b.m_Players.Add(seat.m_Self);
            m_Battles[account.aid] = seat;
        }
        if (b.Boss == null)
            foreach (uint boss in stage.m_Bosses)
                b.m_Players.Add(NewCharacter(geo, far, ++m_LastObj, boss, string.Empty, 0, Color.Boss));
        foreach (int xid in stage.m_SingleGenerate.Take(stage.m_SinglePlayerCount))
            b.m_Players.Add(NewCharacter(geo, RandomTriangle(geo), ++m_LastObj, (uint)xid, string.Empty, 0, Color.NormalPlayer));
        for (int i = 0; i < stage.m_RandMatter; ++i) b.m_Objs.Add(NewMatter(b));
        b.m_NextMatter = Time.realtimeSinceStartup + ReadySeconds + stage.m_NormalMatterInterval / 1000f;
        foreach (var seat in b.m_Seats)
        {
            var account = m_Players[seat.m_Aid].GetAccountData;
            Push(seat.m_Aid, new B2C_CreateBattle
            {
                stage = stage.id, mode = (byte)b.m_Mode, ticket = account.ticket,
                total_advertise = account.total_advertise, quest_advertise = account.quest_advertise,
                server_time = DateTime.Now, ready = b.m_Ready, dead_line = b.m_DeadLine,
                objs = b.m_Objs.ToArray(), players = b.m_Players.ToArray(), realPlayers = RealPlayers(b), updated_ui = seat.m_UI,
            });
        }
        StartCoroutine(RunBattle(b));
    }

    static DB_StageRealPlayer[] RealPlayers(Battle b)
    {
        return b.m_Seats.Select(s => new DB_StageRealPlayer { aid = s.m_Aid, isConnected = true, isStone = s.m_Self.color == (byte)Color.StonePlayer, charXid = s.m_Self.character }).ToArray();
    }

    protected override IEnumerator OnC2B_CreateSingleBattle(CommunicationBase e, C2B_CreateSingleBattle protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        if (check != RESULT.OK) Refuse(e, check);
        else CreateBattle(XmlData<uint, _STAGE_>.GetData(protocol.stage), B2C_CreateBattle.Mode.Single, new[] { (player, protocol.character) });
        yield break;
    }

    /// <summary>
    /// The ad try-out of a character the player lacks; it counts the ad watched.
    /// </summary>
    protected override IEnumerator OnC2B_CreateSingleBattleAd(CommunicationBase e, C2B_CreateSingleBattleAd protocol)
    {
        var player = PlayerOf(e);
        var check = CheckActionTask.Check(player, protocol);
        if (check != RESULT.OK)
        {
            Refuse(e, check);
            yield break;
        }
        ++player.GetAccountData.total_advertise;
        ++player.GetAccountData.quest_advertise;
        CreateBattle(XmlData<uint, _STAGE_>.GetData(protocol.stage), B2C_CreateBattle.Mode.Single, new[] { (player, protocol.character) });
    }

    /// <summary>
    /// Tells the players what changed, each with its own counters; objects already moved to now,
    /// so t0 is 0.
    /// </summary>
    void SendUpdate(Battle b, IEnumerable<DB_StageObj> changed, IEnumerable<long> removed)
    {
        foreach (var seat in b.m_Seats.Where(s => !s.m_Finished))
        {
            Push(seat.m_Aid, new B2C_UpdateBattle
            {
                state = (byte)b.m_State,
                removed = removed.ToArray(),
                updated = changed.Where(o => !(o is DB_StageCharacter)).ToArray(),
                updated_players = changed.OfType<DB_StageCharacter>().ToArray(),
                updated_ui = seat.m_UI,
            });
            seat.m_UI.flag = 0;
        }
        foreach (var c in changed.OfType<DB_StageCharacter>()) c.hit_skill = 0;
    }

    /// <summary>
    /// Moves an object along the geometry as the client extrapolates it: characters slide along
    /// open edges, bullets and matter bounce.
    /// </summary>
    static void Move(_GEOMETRY_ geo, DB_StageObj o, float dt)
    {
        if (o.tangent.sqrMagnitude < 400) return;
        int triangle = o.triangle;
        Vector3 next = o.position + o.tangent * dt, dir = Vector3.zero;
        Vector3 forward = Vector3.Cross(geo.m_FaceNormals[triangle], o.tangent).normalized;
        if (o is DB_StageCharacter) geo.MoveSlide(ref triangle, forward, o.position, ref next);
        else dir = geo.MoveReflect(ref triangle, forward, o.position, ref next);
        o.position = geo.ClampTriangle(triangle, next);
        if (dir != Vector3.zero) o.tangent = dir * o.tangent.magnitude;
        else if (triangle != o.triangle) o.tangent = Vector3.Cross(forward, geo.m_FaceNormals[triangle]).normalized * o.tangent.magnitude;
        o.triangle = triangle;
    }

    static void Stop(DB_StageCharacter c)
    {
        c.animation = (byte)DB_StageCharacter.Animation.Wait;
        Utility.ClampDistance(10, ref c.tangent);
    }

    static bool Near(DB_StageObj a, DB_StageObj b, float distance) { return (a.position - b.position).sqrMagnitude < distance * distance; }

    /// <summary>
    /// The player takes a matter: a matter slot, coins, and the points.
    /// </summary>
    static void Take(Seat seat, DB_StageObj matter)
    {
        var self = seat.m_Self;
        var c = CharOf(self);
        var color = (Color)matter.color;
        seat.m_UI.score += PickupScore;
        if (color == Color.Gold)
        {
            seat.m_UI.coin += c.gold_count;
            seat.m_UI.flag |= StageUIData.FLAG_TAKE_GOLD;
        }
        if (color != Color.Fire && color != Color.Water && color != Color.Leaf) return;
        int count = color == Color.Fire ? c.fire_count : color == Color.Water ? c.water_count : c.leaf_count;
        seat.m_UI.flag |= color == Color.Fire ? StageUIData.FLAG_TAKE_FIRE : color == Color.Water ? StageUIData.FLAG_TAKE_WATER : StageUIData.FLAG_TAKE_LEAF;
        if (self.matter0 == (byte)color || self.matter0 == (byte)Color.None)
        {
            self.matter0 = (byte)color;
            seat.m_UI.matterCount0 += count;
        }
        else
        {
            if (self.matter1 != (byte)color) seat.m_UI.matterCount1 = 0;
            self.matter1 = (byte)color;
            seat.m_UI.matterCount1 += count;
        }
    }

    /// <summary>
    /// One frame of the battle, and its end.
    /// </summary>
    IEnumerator RunBattle(Battle b)
    {
        float last = Time.realtimeSinceStartup;
        while (!b.Finished)
        {
            yield return null;
            float now = Time.realtimeSinceStartup;
            Step(b, now, now - last);
            last = now;
        }
    }

    void Step(Battle b, float now, float dt)
    {
        var changed = new HashSet<DB_StageObj>();
        var removed = new List<DB_StageObj>();
        foreach (var o in b.m_Players.Concat(b.m_Objs)) Move(b.m_Geo, o, dt);
        removed.AddRange(b.m_Objs.Where(o => b.m_Life.ContainsKey(o.aid) && b.m_Life[o.aid] <= now));
        float width = _VALUE_.GetValue(202);
        foreach (var seat in b.m_Seats.Where(s => s.m_Self.color == (byte)Color.NormalPlayer))
            foreach (var matter in b.m_Objs.Where(o => o.color >= (byte)Color.Fire && o.color <= (byte)Color.Teleport && Near(o, seat.m_Self, CharOf(seat.m_Self).radius + width)).Except(removed).ToArray())
            {
                Take(seat, matter);
                removed.Add(matter);
                changed.Add(seat.m_Self);
            }
        var boss = b.Boss;
        if (boss != null && b.m_State == B2C_UpdateBattle.State.Keep)
        {
            foreach (var bullet in b.m_Objs.Where(o => o.color == (byte)Color.PlayerBullet && Near(o, boss, CharOf(boss).radius + width)).Except(removed).ToArray())
            {
                var skill = XmlData<uint, _SKILL_>.GetData((uint)bullet.cast_skill);
                boss.param = Math.Max(0, boss.param - skill.hit_param[0]);
                boss.hit_skill = skill.id;
                removed.Add(bullet);
                changed.Add(boss);
            }
            var characters = b.m_Players.Where(p => p.color == (byte)Color.NormalPlayer).ToArray();
            if (!b.IsSeat(boss) && now >= b.m_Chase)
            {
                b.m_Chase = now + ChaseInterval;
                var target = characters.OrderBy(p => (p.position - boss.position).sqrMagnitude).FirstOrDefault();
                if (target == null) Stop(boss);
                else
                {
                    Vector3 path = b.m_Geo.FindPath(boss.triangle, boss.position, target.triangle, target.position);
                    boss.tangent = (Vector3.Dot(path, target.position - boss.position) >= 0 ? path : -path) * CharOf(boss).normal_speed;
                    boss.animation = (byte)DB_StageCharacter.Animation.Run;
                }
                changed.Add(boss);
            }
            foreach (var c in characters.Where(c => boss.animation == (byte)DB_StageCharacter.Animation.Run && Near(c, boss, CharOf(c).radius + CharOf(boss).radius)))
            {
                c.color = (byte)Color.StonePlayer;
                Stop(c);
                changed.Add(c);
            }
        }
        if (now >= b.m_NextMatter)
        {
            var matter = NewMatter(b);
            b.m_Objs.Add(matter);
            changed.Add(matter);
            b.m_NextMatter = now + (b.m_Stage.m_NormalMatterInterval + m_Random.Next(-b.m_Stage.m_MatterIntervalRange, b.m_Stage.m_MatterIntervalRange + 1)) / 1000f;
        }
        bool ended = false;
        if (b.m_State == B2C_UpdateBattle.State.Keep)
        {
            if (boss != null && boss.param <= 0)
            {
                boss.animation = (byte)DB_StageCharacter.Animation.Die;
                Utility.ClampDistance(10, ref boss.tangent);
                b.m_State = B2C_UpdateBattle.State.KillBoss;
                changed.Add(boss);
            }
            else if (boss != null && b.IsSeat(boss) && b.m_Players.All(p => p == boss || p.color == (byte)Color.StonePlayer))
                b.m_State = B2C_UpdateBattle.State.MVP;
            ended = b.m_State != B2C_UpdateBattle.State.Keep;
            if (ended) b.m_FinishAt = now + FinishDelay;
        }
        foreach (var o in removed) b.m_Objs.Remove(o);
        if (changed.Count > 0 || removed.Count > 0 || ended)
            SendUpdate(b, changed, removed.Select(o => o.aid));
        // A boss's kill is the characters' win, an MVP the boss's.
        foreach (var seat in b.m_Seats.Where(s => !s.m_Finished).ToArray())
            if (b.m_State == B2C_UpdateBattle.State.Keep && DateTime.Now >= b.m_DeadLine)
                Finish(b, seat, seat.m_Self.color == (byte)Color.NormalPlayer && b.m_Mode != B2C_CreateBattle.Mode.Irairabou, true);
            else if (b.m_State != B2C_UpdateBattle.State.Keep && now >= b.m_FinishAt)
                Finish(b, seat, (b.m_State == B2C_UpdateBattle.State.KillBoss) != (seat.m_Self == boss), false);
    }

    /// <summary>
    /// Ends the battle for the player: the battle's coins and score go to the account (its score
    /// also to the week's and the day's) and its last battle (with the other players); a Multiple
    /// battle counts the player's part.
    /// </summary>
    void Finish(Battle b, Seat seat, bool win, bool timeUp)
    {
        seat.m_Finished = true;
        var player = m_Players[seat.m_Aid];
        var account = player.GetAccountData;
        int coin = seat.m_UI.coin, score = seat.m_UI.score;
        AddFreeCoins(account, coin);
        player.Score += score;
        account.this_score += score;
        account.quest_score += score;
        account.lastBattleCoin = coin;
        account.lastBattleScore = score;
        account.last_battle_players = b.m_Seats.Where(s => s != seat).Select(s => s.m_Self.name).ToArray();
        // An event battle's finish carries its records too (GameServer.Events.cs).
        var finish = b.m_Mode == B2C_CreateBattle.Mode.Multiple ? MultipleFinish(player, seat.m_Self == b.Boss, win) : EventFinish(b, seat, player, win) ?? new B2C_FinishBattle();
        finish.coin = player.CoinData;
        finish.score = player.Score;
        finish.win = win;
        finish.timeUp = timeUp;
        finish.advertisable = coin > 0 || score > 0;
        finish.mvp = b.m_State == B2C_UpdateBattle.State.MVP && seat.m_Self == b.Boss;
        finish.originCoin = finish.lastBattleCoin = coin;
        finish.originScore = finish.lastBattleScore = score;
        finish.last_battle_players = account.last_battle_players;
        finish.reportDatas = b.m_Players.Where(p => p != seat.m_Self).Select(p => new DB_REPORT_DATA
        {
            name = p.name == string.Empty ? CharOf(p).name[SystemLanguage.English] : p.name, country = p.country, charXid = p.character,
        }).ToArray();
        Push(seat.m_Aid, finish);
        if (score > 0) PushLeadCountry();
    }

    #region the player's requests in a battle

    /// <summary>
    /// The player's heading: a run at the character's speed, or a stop for a zero binormal.
    /// </summary>
    protected override IEnumerator OnC2B_BattleAcceleration(CommunicationBase e, C2B_BattleAcceleration protocol)
    {
        var seat = SeatOf(e);
        if (seat == null || seat.m_Self.color == (byte)Color.StonePlayer) yield break;
        var self = seat.m_Self;
        if (protocol.binormal.sqrMagnitude <= 0) Stop(self);
        else
        {
            self.tangent = Vector3.Cross(protocol.binormal, seat.m_Battle.m_Geo.m_FaceNormals[self.triangle]).normalized * CharOf(self).normal_speed;
            self.animation = (byte)DB_StageCharacter.Animation.Run;
        }
        SendUpdate(seat.m_Battle, new[] { self }, new long[0]);
    }

    /// <summary>
    /// A skill's cast: its cooldown, and a bullet for a bullet skill.
    /// </summary>
    void Cast(Seat seat, _SKILL_ skill, Vector3 binormal)
    {
        var b = seat.m_Battle;
        var self = seat.m_Self;
        var changed = new List<DB_StageObj> { self };
        self.cast_skill = self.cast_skill <= 0 ? (int)skill.id : -(int)skill.id;
        var cooldown = DateTime.Now.AddMilliseconds(skill.cooldown);
        int i = Array.IndexOf(seat.m_UI.cooldown_skills, skill.id);
        if (i < 0)
        {
            seat.m_UI.cooldown_skills = seat.m_UI.cooldown_skills.Concat(new[] { skill.id }).ToArray();
            seat.m_UI.cooldown_times = seat.m_UI.cooldown_times.Concat(new[] { cooldown }).ToArray();
        }
        else seat.m_UI.cooldown_times[i] = cooldown;
        if (skill.cast_type == _SKILL_.CastType.Bullet && skill.cast_param[3] > 0)
        {
            Vector3 tangent = binormal == Vector3.zero ? self.tangent : Vector3.Cross(binormal, b.m_Geo.m_FaceNormals[self.triangle]);
            var bullet = new DB_StageObj
            {
                aid = ++m_LastObj, color = (byte)(self.color == (byte)Color.Boss ? Color.BossBullet : Color.PlayerBullet),
                triangle = self.triangle, position = self.position, tangent = tangent.normalized * skill.cast_param[3], cast_skill = (int)skill.id,
            };
            b.m_Life[bullet.aid] = Time.realtimeSinceStartup + (float)skill.cast_param[2] / skill.cast_param[3];
            b.m_Objs.Add(bullet);
            changed.Add(bullet);
        }
        SendUpdate(b, changed, new long[0]);
    }

    /// <summary>
    /// The main skill; a character spends one Fire matter on it.
    /// </summary>
    protected override IEnumerator OnC2B_BattleCast(CommunicationBase e, C2B_BattleCast protocol)
    {
        var seat = SeatOf(e);
        if (seat == null || seat.m_Self.color == (byte)Color.StonePlayer) yield break;
        var self = seat.m_Self;
        if (self.color != (byte)Color.Boss)
        {
            if (self.matter0 == (byte)Color.Fire && seat.m_UI.matterCount0 > 0)
            {
                if (--seat.m_UI.matterCount0 == 0) self.matter0 = (byte)Color.None;
            }
            else if (self.matter1 == (byte)Color.Fire && seat.m_UI.matterCount1 > 0)
            {
                if (--seat.m_UI.matterCount1 == 0) self.matter1 = (byte)Color.None;
            }
            else yield break;
        }
        Cast(seat, XmlData<uint, _SKILL_>.GetData(CharOf(self).skill), protocol.binormal);
    }

    protected override IEnumerator OnC2B_BattleCastSkill(CommunicationBase e, C2B_BattleCastSkill protocol)
    {
        var seat = SeatOf(e);
        if (seat == null || seat.m_Self.color == (byte)Color.StonePlayer) yield break;
        var skills = CharOf(seat.m_Self).skills;
        if (protocol.index >= skills.Length) yield break;
        var skill = XmlData<uint, _SKILL_>.GetData(skills[protocol.index]);
        int i = Array.IndexOf(seat.m_UI.cooldown_skills, skill.id);
        if (i >= 0 && DateTime.Now < seat.m_UI.cooldown_times[i]) yield break;
        Cast(seat, skill, protocol.binormal);
    }

    /// <summary>
    /// Shows a character (the boss, or the player in stone) highlighted.
    /// </summary>
    protected override IEnumerator OnC2B_BattleHighlight(CommunicationBase e, C2B_BattleHighlight protocol)
    {
        var seat = SeatOf(e);
        var c = seat == null ? null : seat.m_Battle.m_Players.FirstOrDefault(p => p.aid == protocol.aid);
        if (c == null) yield break;
        c.buff_flag |= DB_StageCharacter.BUFF_HIGHLIGHT;
        SendUpdate(seat.m_Battle, new[] { c }, new long[0]);
    }

    /// <summary>
    /// The player leaves: the battle ends lost for the player.
    /// </summary>
    protected override IEnumerator OnC2B_FinishBattle(CommunicationBase e, C2B_FinishBattle protocol)
    {
        var seat = SeatOf(e);
        if (seat != null) Finish(seat.m_Battle, seat, false, false);
        yield break;
    }

    /// <summary>
    /// The player in stone back in play, with the revive's flag.
    /// </summary>
    void Revive(Seat seat, byte flag)
    {
        var b = seat.m_Battle;
        seat.m_Self.color = (byte)Color.NormalPlayer;
        ++seat.m_Revives;
        seat.m_UI.flag |= flag;
        var changed = new List<DB_StageObj> { seat.m_Self };
        var boss = b.Boss;
        if (boss != null && boss != seat.m_Self)
        {
            Stop(boss);
            b.m_Chase = Time.realtimeSinceStartup + ReviveRest;
            changed.Add(boss);
        }
        SendUpdate(b, changed, new long[0]);
    }

    IEnumerator ReviveByCoin(CommunicationBase e)
    {
        var seat = SeatOf(e);
        if (seat == null || seat.m_Self.color != (byte)Color.StonePlayer || !MayRevive(seat)) yield break;
        if (!PlayerOf(e).CostPoint(_VALUE_.GetValue(1)))
        {
            Refuse(e, RESULT.NO_POINT);
            yield break;
        }
        Revive(seat, StageUIData.FLAG_REVIVE_COIN);
    }

    protected override IEnumerator OnC2B_ReviveSingle(CommunicationBase e, C2B_ReviveSingle protocol) { return ReviveByCoin(e); }

    protected override IEnumerator OnC2B_ReviveCoin(CommunicationBase e, C2B_ReviveCoin protocol) { return ReviveByCoin(e); }

    protected override IEnumerator OnC2B_ReviveAD(CommunicationBase e, C2B_ReviveAD protocol)
    {
        var seat = SeatOf(e);
        if (seat != null && seat.m_Self.color == (byte)Color.StonePlayer && MayRevive(seat)) Revive(seat, StageUIData.FLAG_REVIVE_AD);
        yield break;
    }

    #endregion

    #region after the battle

    /// <summary>
    /// A shared screenshot: _VALUE_ 4 coins once a day, outside single battles and the tutorial.
    /// </summary>
    protected override IEnumerator OnC2B_ShareScreenShot(CommunicationBase e, C2B_ShareScreenShot protocol)
    {
        var player = PlayerOf(e);
        var account = player.GetAccountData;
        Seat seat;
        m_Battles.TryGetValue(account.aid, out seat);
        var b = seat == null ? null : seat.m_Battle;
        bool bonus = b != null && b.m_Mode != B2C_CreateBattle.Mode.Single && b.m_Mode != B2C_CreateBattle.Mode.Tutorial1
            && b.m_Mode != B2C_CreateBattle.Mode.Tutorial2 && account.share_screen_shot.Date != DateTime.Now.Date;
        int add = bonus ? _VALUE_.GetValue(4) : 0;
        AddFreeCoins(account, add);
        account.share_screen_shot = DateTime.Now;
        ++account.total_screen_shot;
        ++account.quest_screen_shot;
        Reply(e, new B2C_ShareScreenShot
        {
            add_coin = add, share_screen_shot = account.share_screen_shot, total_screen_shot = account.total_screen_shot,
            quest_screen_shot = account.quest_screen_shot, coin = player.CoinData,
        });
        yield break;
    }

    /// <summary>
    /// The last battle's coins and score again, for an ad watched.
    /// </summary>
    protected override IEnumerator OnC2B_AddBattleReward(CommunicationBase e, C2B_AddBattleReward protocol)
    {
        var player = PlayerOf(e);
        var account = player.GetAccountData;
        var check = CheckActionTask.Check(player, protocol);
        if (check == RESULT.OK)
        {
            AddFreeCoins(account, account.lastBattleCoin);
            player.Score += account.lastBattleScore;
            account.lastBattleCoin = account.lastBattleScore = 0;
            ++account.total_advertise;
            ++account.quest_advertise;
        }
        Reply(e, new B2C_AddBattleReward
        {
            result = (uint)check,
            rewardData = new DB_REWARD_DATA
            {
                aid = account.aid, point = account.point, freepoint = account.freepoint, totalpoint = account.totalpoint, costpoint = account.costpoint,
                quest_totalpoint = account.quest_totalpoint, quest_costpoint = account.quest_costpoint, score = account.score,
                total_advertise = account.total_advertise, quest_advertise = account.quest_advertise,
            },
        });
        yield break;
    }

    /// <summary>
    /// A reconnect during a battle carries the live battle.
    /// </summary>
    void ReconnectBattle(CommunicationBase e, B2C_Reconnect reply)
    {
        var seat = SeatOf(e);
        if (seat == null) return;
        var b = seat.m_Battle;
        reply.dead_line = b.m_DeadLine;
        reply.objs = b.m_Objs.ToArray();
        reply.players = b.m_Players.ToArray();
        reply.realPlayers = RealPlayers(b);
        reply.updated_ui = seat.m_UI;
    }

    #endregion
}
