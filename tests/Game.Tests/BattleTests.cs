using System;
using System.Linq;
using Jalbevo;
using UnityEngine;
using Xunit;

/// <summary>
/// The single battle's jobs, from the Player's start against the game-server stand-in over
/// loopback: started from the cards, played with the pads, revived, ended by exit, time up and
/// the boss's kill.
/// </summary>
public class BattleTests : IDisposable
{
    static int g_Run;

    /// <summary>
    /// Puts back the table values a test changed, so that later tests see the shipped tables.
    /// </summary>
    Action m_Restore = () => { };
    public void Dispose() { m_Restore(); }

    /// <summary>
    /// A new guest (or the login that the button names) playing the first character (the Cat,
    /// whose main skill is a bullet), in the lobby.
    /// </summary>
    internal static void NewGuest(string login = "UI_GuestLogin")
    {
        GameRun.Start(true);
        var server = GameRun.Server;
        Assert.True(GameRun.RunUntil(() => GeneralWnd<LanguageWnd>.g_Self != null, 10));
        GameRun.Do("tap Button#1");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<LoginWnd>.g_Self != null, 10));
        GameRun.Do("tap LoginWnd " + login);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<CreateRoleWnd>.g_Self != null, 10));
        GameRun.Do("tap CreateRoleWnd UI_DecideCharBtn");
        // The sign-in tests' country, so that it stays the leading one they expect.
        GameRun.Do("tap CreateRoleWnd UI_CountryBtn");
        Assert.True(GameRun.RunUntil(() => UnityEngine.Object.FindObjectsOfType<CountryObj>().Length > 0, 5));
        GameRun.Do("tap CountryObj#1 UI_SelectCountry");
        GameRun.Do("type CreateRoleWnd m_InputName B" + (++g_Run) + DateTime.Now.Ticks % 10000);
        GameRun.Do("tap CreateRoleWnd UI_DecideNameBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        TutorialTests.Skip();
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null, 10));
    }

    /// <summary>
    /// Taps a handler of the live T that pick chooses (a card among the list's), once input is on.
    /// </summary>
    internal static void Tap<T>(Func<T, bool> pick, string method) where T : Component
    {
        T target = null;
        Assert.True(GameRun.RunUntil(() => (target = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(pick)) != null && GameMainObj.CanvasRaycast, 10), GameRun.Look());
        typeof(T).GetMethod(method, Type.EmptyTypes).Invoke(target, null);
    }

    /// <summary>
    /// Opens the characters window on a list page and a card of it, as its list's card does.
    /// </summary>
    static void OpenCard(string page, uint xid)
    {
        if (GeneralWnd<CharWnd>.g_Self == null) GameRun.Do("tap MainWnd UI_Character");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<CharWnd>.g_Self != null && GameMainObj.CanvasRaycast, 10));
        GameRun.Do("tap CharWnd " + page);
        GameRun.Do("tap CharWnd SelectObj " + xid);
    }

    static BattleWnd Battle { get { return GeneralWnd<BattleWnd>.g_Self; } }

    /// <summary>
    /// Waits for the battle window and its start.
    /// </summary>
    static void AssertBattle(uint character)
    {
        Assert.True(GameRun.RunUntil(() => Battle != null, 10), GameRun.Look());
        Assert.Equal(character, Battle.m_Self.m_CharacterData.id);
        Assert.True(GameRun.RunUntil(() => GData.g_PlayerData.GetTime() > Battle.Ready, 10));
    }

    static void StartFromStageCard(Action tweak = null, string login = "UI_GuestLogin")
    {
        NewGuest(login);
        if (tweak != null) tweak();
        OpenCard("UI_StageBtn", 1);
        Tap<StageInfoObj>(o => o.Xid == 1, "UI_SingleBattle");
        AssertBattle(GData.g_PlayerData.GetAccountData.play_character);
    }

    /// <summary>
    /// Heads the player towards a point with the pad, as the user's thumb: the screen direction
    /// that the scene camera shows it in.
    /// </summary>
    internal static void PadTowards(Vector3 target)
    {
        Vector2 screen = ScreenDirection(target);
        GameRun.Do("tap BattleWnd UI_PadPress 640,360");
        GameRun.Do("tap BattleWnd UI_PadAccelerate " + (int)(640 + screen.x) + "," + (int)(360 + screen.y));
    }

    /// <summary>
    /// The way from the player to a point as the scene camera shows it, 100 pixels long.
    /// </summary>
    static Vector2 ScreenDirection(Vector3 target)
    {
        Vector3 d = target - Battle.m_Self.Transform.position;
        var camera = Battle.m_SceneCamera.transform;
        return new Vector2(Vector3.Dot(d, camera.right), Vector3.Dot(d, camera.up)).normalized * 100;
    }

    static void ExitToReport()
    {
        GameRun.Do("tap BattleWnd UI_Exit");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<ReportWnd>.g_Self != null, 10), GameRun.Look());
    }

    [Fact]
    public void StageCardBattleMovesThenExitsToReportAndBack()
    {
        StartFromStageCard();
        var self = Battle.m_Self;
        GameRun.Do("tap BattleWnd UI_PadPress 640,360");
        GameRun.Do("tap BattleWnd UI_PadAccelerate 740,360");
        Assert.True(GameRun.RunUntil(() => self.IsRunning() && self.m_Data.tangent.magnitude > 200, 5));
        GameRun.Do("tap BattleWnd UI_PadRelease 740,360");
        Assert.True(GameRun.RunUntil(() => !self.IsRunning(), 5));

        ExitToReport();
        Assert.False(ReportWnd.Protocol.win);
        GameRun.Do("tap ReportWnd UI_ReturnBtn");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<CharWnd>.g_Self != null, 10));
        Assert.Equal(CharWnd.CharWnd_Page.StageInfo, GeneralWnd<CharWnd>.g_Self.NowPage);
    }

    [Fact]
    public void CharacterCardAndBossCardStartBattlesAndUnownedIsRefused()
    {
        NewGuest();
        OpenCard("UI_CharBtn", 1);
        Tap<CharInfoObj>(o => o.Xid == 1, "UI_SingleBattle");
        AssertBattle(1);
        Assert.Equal(B2C_CreateBattle.Mode.Single, Battle.Mode);
        ExitToReport();
        GameRun.Do("tap ReportWnd UI_ReturnBtn");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<CharWnd>.g_Self != null && GeneralWnd<CharWnd>.g_Self.NowPage == CharWnd.CharWnd_Page.CharInfo, 10));

        // A character not owned: the client's check refuses with its note, and nothing is sent.
        GameRun.Do("tap CharWnd UI_ReturnBtn");
        OpenCard("UI_CharBtn", 4);
        Tap<CharInfoObj>(o => o.Xid == 4, "UI_SingleBattle");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 5));
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, (uint)RESULT.DATA_ERROR), GameRun.Look());
        Assert.True(Battle == null);
        GameRun.Do("tap TipWnd UI_OK");

        // The boss card: playing as the boss.
        GameRun.Do("tap CharWnd UI_ReturnBtn");
        OpenCard("UI_BossBtn", GData.g_PlayerData.GetAccountData.play_boss);
        Tap<BossInfoObj>(o => o.Xid == GData.g_PlayerData.GetAccountData.play_boss, "UI_SingleBattle");
        AssertBattle(GData.g_PlayerData.GetAccountData.play_boss);
        Assert.True(Battle.m_Self.IsBoss());
        // The stage's characters to chase, and the battle goes on.
        Assert.Contains(Battle.m_Objects.Values, o => o is CharacterObj && o != Battle.m_Self);
        GameRun.RunUntil(() => false, 5);
        Assert.Equal(B2C_UpdateBattle.State.Keep, Battle.State);
    }

    [Fact]
    public void AdTryOutPlaysACharacterNotOwned()
    {
        NewGuest();
        OpenCard("UI_CharBtn", 4);
        Tap<CharInfoObj>(o => o.Xid == 4, "UI_SingleBattle_Ad");
        GameRun.Do("tap YesNoWnd UI_OK");
        AssertBattle(4);
    }

    [Fact]
    public void StonedPlayerRevivesByAdNotByCoinsWithoutCoins()
    {
        StartFromStageCard();
        var self = Battle.m_Self;
        var boss = Battle.m_Objects.Values.First(o => o.IsBoss());
        Assert.True(GameRun.RunUntil(() => { PadTowards(boss.Transform.position); return self.IsStone(); }, 40), GameRun.Look());
        GameRun.Do("tap BattleWnd UI_ReviveBtn");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<ReviveWnd>.g_Self != null, 5));
        GameRun.Do("tap ReviveWnd UI_CoinBtn");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 5));
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, (uint)RESULT.NO_POINT), GameRun.Look());
        Assert.True(self.IsStone());
        GameRun.Do("tap TipWnd UI_OK");
        GameRun.Do("tap ReviveWnd UI_ADBtn");
        Assert.True(GameRun.RunUntil(() => !self.IsStone(), 5));
        Assert.True(Battle.ReviveAD);
        Assert.True(GeneralWnd<ReviveWnd>.g_Self == null);
    }

    [Fact]
    public void PickupsThenTheBossKilledByCastsFinishesWon()
    {
        Environment.SetEnvironmentVariable("TWITTER_TEST_USER", LoginTests.Unique("twkill"));
        Fabric.Twitter.Twitter.LogOut();
        StartFromStageCard(login: "UI_TwitterLogin");
        var self = Battle.m_Self;
        var boss = Battle.m_Objects.Values.First(o => o.IsBoss());
        var camera = GameMainObj.g_Self.m_MainCamera;
        Vector3 pad2 = camera.WorldToScreenPoint(Battle.m_Pad2.transform.position);
        Vector3 skill = camera.WorldToScreenPoint(Battle.m_SkillIcons[0].transform.position);
        // Matter picked up first and while the boss is far; near, the skill button's Fire Ball and
        // a main cast with a Fire at it (a revive by ad when it comes first), until it falls.
        Assert.True(GameRun.RunUntil(() =>
        {
            var matter = Battle.m_Objects.Values.Where(o => o.m_Data.color >= (byte)DB_StageObj.Color.Fire && o.m_Data.color <= (byte)DB_StageObj.Color.Teleport)
                .OrderBy(o => (o.Transform.position - self.Transform.position).sqrMagnitude).FirstOrDefault();
            if (self.IsStone())
            {
                GameRun.Do("tap BattleWnd UI_ReviveBtn");
                GameRun.Do("tap ReviveWnd UI_ADBtn");
            }
            else if ((boss.Transform.position - self.Transform.position).magnitude < 600 && Battle.m_Score.text != "0")
            {
                Vector2 screen = ScreenDirection(boss.Transform.position);
                GameRun.Do("tap BattleWnd UI_PressSkill0 " + (int)skill.x + "," + (int)skill.y);
                GameRun.Do("tap BattleWnd UI_CastSkill0 " + (int)(skill.x + screen.x) + "," + (int)(skill.y + screen.y));
                if (self.HaveMatter(DB_StageObj.Color.Fire))
                {
                    GameRun.Do("tap BattleWnd UI_Pad2Press " + (int)pad2.x + "," + (int)pad2.y);
                    GameRun.Do("tap BattleWnd UI_Pad2Release " + (int)(pad2.x + screen.x) + "," + (int)(pad2.y + screen.y));
                }
            }
            else if (matter != null) PadTowards(matter.Transform.position);
            return Battle.State == B2C_UpdateBattle.State.KillBoss;
        }, 55), GameRun.Look());
        Assert.NotEqual("0", Battle.m_Score.text);
        Assert.True(BattleWnd.KillingBoss);

        // Slow motion, the screenshot shared to Twitter once the battle's finish has come, as a
        // user's share comes (a kill's update after normal time would start the slow motion
        // again), the share counted by the server, normal time again and the report.
        long aid = GData.g_PlayerData.GetAccountData.aid;
        var account = GameRun.Server.Account(aid).GetAccountData;
        int shots = account.total_screen_shot;
        GameRun.Do("tap BattleWnd UI_TakeScreenShot");
        Assert.True(GameRun.RunUntil(() => Battle.m_ShareScreenShotBtn_Twitter.gameObject.activeSelf && GData.g_PlayerData.GetAccountData.lastBattleScore > 0, 5));
        GameRun.Do("tap BattleWnd UI_ShareScreenShot_Twitter");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 5));
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, 46u), GameRun.Look());
        Assert.Equal(shots + 1, account.total_screen_shot);
        GameRun.Do("tap TipWnd UI_OK");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<ReportWnd>.g_Self != null, 30), GameRun.Look());
        Assert.True(ReportWnd.Protocol.win);
        Assert.Equal(ReportWnd.Protocol.lastBattleScore, GData.g_PlayerData.GetAccountData.lastBattleScore);
        Assert.True(ReportWnd.Protocol.lastBattleScore > 0);

        // The reward again for an ad, once.
        int score = GData.g_PlayerData.Score, add = ReportWnd.Protocol.lastBattleScore;
        GameRun.Do("tap ReportWnd UI_AdBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(GameRun.RunUntil(() => GData.g_PlayerData.Score == score + add, 5));
        GameRun.Do("tap TipWnd UI_OK");
        GameRun.Do("tap ReportWnd UI_AdBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, (uint)RESULT.NO_ADDITION_SCORE_OR_COIN), GameRun.Look());

        // The battle's score counts for this week's ranking and the day's Score quest, as the next
        // start shows them.
        GameRun.Start(fresh: false);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null, 10), GameRun.Look());
        Assert.Equal(add, GData.g_PlayerData.GetQuestValue(_QUEST_.Type.Score));
        Accounts.Tap("tap MainWnd UI_Rank", () => GData.g_PlayerData.m_RankCountryThisWeek != null && GeneralWnd<LoadingWnd>.g_Self == null);
        Accounts.Tap("tap RankWnd UI_PlayerBtn", () => GData.g_PlayerData.m_RankPlayerThisWeek != null);
        Assert.Equal(add, GData.g_PlayerData.m_RankPlayerThisWeek.ranks.First(r => r.aid == aid).this_score);
    }

    [Fact]
    public void TimeUpShowsTimeUpThenTheReport()
    {
        // A battle of 2 s (the stand-in shares the tables with the game here).
        StartFromStageCard(() =>
        {
            var stage = XmlData<uint, _STAGE_>.GetData(1);
            var param = stage.m_Param;
            m_Restore = () => stage.m_Param = param;
            stage.m_Param = new[] { 2 };
        });
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TimeUpWnd>.g_Self != null, 10), GameRun.Look());
        Assert.True(GameRun.RunUntil(() => GeneralWnd<ReportWnd>.g_Self != null, 10), GameRun.Look());
        Assert.True(ReportWnd.Protocol.timeUp);
    }
}
