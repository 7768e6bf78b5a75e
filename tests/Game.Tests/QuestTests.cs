using System;
using System.Linq;
using System.Reflection;
using Jalbevo;
using TalvoviaSystem;
using UnityEngine;
using Xunit;

/// <summary>
/// Quests, achievements and the activity bar, settings, quit and the server's pushes, from the
/// Player's start against the game-server stand-in over loopback.
/// </summary>
public class QuestTests
{
    /// <summary>
    /// A new guest in the lobby, its tutorial skipped; returns the server's record of the account.
    /// </summary>
    static PlayerDataCache NewPlayer()
    {
        LoginTests.StartAtLogin();
        GameRun.Do("tap LoginWnd UI_GuestLogin");
        LoginTests.CreateRole(LoginTests.Unique("Q"));
        TutorialTests.Skip();
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null && GeneralWnd<TutorialWnd>.g_Self == null, 10), GameRun.Look());
        return GameRun.Server.Account(GData.g_PlayerData.GetAccountData.aid);
    }

    /// <summary>
    /// A second start of the same player: it signs in again and gets what the server holds.
    /// </summary>
    static void Resume()
    {
        GameRun.Start(fresh: false);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null, 10), GameRun.Look());
    }

    /// <summary>
    /// Opens the achievements window at its quest page (0) or achievement page (1).
    /// </summary>
    static void OpenAchieve(int page)
    {
        GameRun.Do("tap MainWnd UI_AchieveBtn");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<AchieveWnd>.g_Self != null && GeneralWnd<AchieveWnd>.g_Self.ObjReady, 5), GameRun.Look());
        if (page == 0) return;
        GameRun.Do("tap AchieveWnd UI_HeadBtn 1");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<AchieveWnd>.g_Self.ObjReady, 5));
    }

    /// <summary>
    /// The typed name of the list row that matches.
    /// </summary>
    static string Row(Func<AchieveObj, bool> match)
    {
        var rows = UnityEngine.Object.FindObjectsOfType<AchieveObj>().OrderBy(o => o.GetInstanceID()).ToList();
        return "AchieveObj#" + (rows.FindIndex(o => match(o)) + 1);
    }

    static string Tip()
    {
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 5), GameRun.Look());
        return GameRun.Look();
    }

    /// <summary>
    /// The lobby's ad for coins, confirmed, and its tip closed.
    /// </summary>
    static void WatchAd()
    {
        GameRun.Do("tap MainWnd UI_ADBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Tip();
        GameRun.Do("tap TipWnd UI_OK");
    }

    [Fact]
    public void QuestClaimedAfterAdGrantsCharacterAndMilestone()
    {
        var account = NewPlayer();
        // The day's activity one short of the first milestone, as two claims would leave it.
        account.GetAccountData.quest_active = 2;
        Resume();
        WatchAd();
        OpenAchieve(0);
        int tickets = GData.g_PlayerData.GetAccountData.ticket;
        GameRun.Do("tap " + Row(o => o.QuestType == _QUEST_.Type.Advertise) + " UI_GetBtn");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<GetCharWnd>.g_Self != null, 5), GameRun.Look());
        Assert.True(GData.g_PlayerData.HaveCharacter(5));
        Assert.Equal(3, GData.g_PlayerData.GetAccountData.quest_active);

        // Closing the reveal moves the bar, then the milestone's ticket tip.
        GameRun.Do("tap GetCharWnd UI_Close");
        Assert.Contains(string.Format(TalvoviaTool.GetString(222), 1, tickets + 1), Tip());
        Assert.Equal(tickets + 1, account.GetAccountData.ticket);
        Assert.Equal(0, account.GetQuestDone(_QUEST_.Type.Advertise).xml_index);
    }

    [Fact]
    public void AchievementClaimGrantsCoins()
    {
        var account = NewPlayer();
        WatchAd();
        int coins = GData.g_PlayerData.GetPoint();
        OpenAchieve(1);
        GameRun.Do("tap " + Row(o => o.AchieveType == _ACHIEVE_.Type.Advertise) + " UI_GetBtn");
        Assert.Contains(string.Format(TalvoviaTool.GetString(134), 5), Tip());
        Assert.Equal(coins + 5, GData.g_PlayerData.GetPoint());
        Assert.Equal(coins + 5, account.GetAccountData.totalpoint);
        Assert.NotNull(account.GetAchieveDone(_ACHIEVE_.Type.Advertise));
    }

    [Fact]
    public void ClaimBeforeItsNeedIsRefused()
    {
        var account = NewPlayer();
        OpenAchieve(0);
        GameRun.Do("tap " + Row(o => o.QuestType == _QUEST_.Type.WinBattle) + " UI_GetBtn");
        Assert.Contains(TalvoviaTool.GetString((uint)RESULT.DATA_ERROR), Tip());
        Assert.Null(account.GetQuestDone(_QUEST_.Type.WinBattle));
        Assert.Equal(0, account.GetAccountData.quest_active);
    }

    [Fact]
    public void ScoreQuestClaimsTheRowAfterItsBaseOnce()
    {
        var account = NewPlayer();
        account.QuestScore = 100;
        Resume();
        OpenAchieve(0);
        string score = Row(o => o.QuestType == _QUEST_.Type.Score);
        GameRun.Do("tap " + score + " UI_GetBtn");
        string tip = Tip();
        Assert.Contains(string.Format(TalvoviaTool.GetString(222), 1, GData.g_PlayerData.GetAccountData.ticket), tip);
        Assert.Equal(1, account.GetQuestDone(_QUEST_.Type.Score).xml_index);

        // The bar moves (the window takes no claim meanwhile); the row is completed.
        GameRun.Do("tap TipWnd UI_OK");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<AchieveWnd>.g_Self.ObjReady, 5));
        Assert.Contains(TalvoviaTool.GetString(133), GameRun.Look());
        GameRun.Do("tap " + score + " UI_GetBtn");
        Assert.Contains(TalvoviaTool.GetString((uint)RESULT.DATA_ERROR), Tip());
        Assert.Equal(1, account.GetAccountData.quest_active);
    }

    /// <summary>
    /// The game connection of the Player, as NetworkTask holds it.
    /// </summary>
    static CommunicationBase GameConnection()
    {
        return (CommunicationBase)typeof(NetworkTask).GetField("m_Comm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(NetworkTask.ConnBypass);
    }

    /// <summary>
    /// A second Player's sign-in to the game connection, bare.
    /// </summary>
    class SecondPlayer : CommunicationBase
    {
        public bool Login(long aid)
        {
            return Connect(GameRun.Server.m_IP, GameRun.Server.m_Port) && Send(new C2B_Login { aid = aid }, new BinaryPacker());
        }
    }

    [Fact]
    public void SecondLoginDisconnectsTheFirst()
    {
        NewPlayer();
        Assert.True(GameConnection().Connected);
        var second = new SecondPlayer();
        Assert.True(second.Login(GData.g_PlayerData.GetAccountData.aid));
        Assert.True(GameRun.RunUntil(() => !GameConnection().Connected, 5));
        second.Disconnect();
    }

    [Fact]
    public void DailyResetIsPushedWhileSignedIn()
    {
        var account = NewPlayer();
        account.GetAccountData.quest_win_battle = 1;
        Resume();
        Assert.Equal(1, GData.g_PlayerData.GetAccountData.quest_win_battle);
        // The day changes.
        account.GetAccountData.quest_reset = DateTime.Now;
        Assert.True(GameRun.RunUntil(() => GData.g_PlayerData.GetAccountData.quest_win_battle == 0, 5));
    }

    [Fact]
    public void LeadCountriesArePushedWhenScoresChange()
    {
        var account = NewPlayer();
        // As a battle's end would: this player's country goes ahead of the others'.
        account.GetAccountData.country = 101;
        account.Score = 1000000;
        try
        {
            GameRun.Server.PushLeadCountry();
            Assert.True(GameRun.RunUntil(() => GData.g_PlayerData.m_LeadCountry._1st == 101, 5));
        }
        finally
        {
            account.Score = 0;
        }
    }

    [Fact]
    public void MusicSettingIsSavedAndTurnsTheMusicOff()
    {
        NewPlayer();
        GameRun.Do("tap MainWnd UI_Setting");
        Assert.True(GameRun.RunUntil(() => UnityEngine.Object.FindObjectsOfType<SettingObj>().Length == 3, 5));
        var music = GeneralWnd<AudioManager>.g_Self.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.volume > 0);
        GameRun.Do("tap SettingObj#1 UI_OpenBtn");
        Assert.Equal(1, PlayerPrefs.GetInt(AudioManager.BGM_Prefs));
        Assert.Equal(0, music.volume);
        GameRun.Do("tap SettingObj#1 UI_OpenBtn");
        Assert.Equal(0, PlayerPrefs.GetInt(AudioManager.BGM_Prefs));
        Assert.True(music.volume > 0);
    }

    [Fact]
    public void EscapeAsksToQuit()
    {
        NewPlayer();
        Assert.True(GameRun.RunUntil(() => GameMainObj.CanvasRaycast, 5));
        GameRun.Do("key Escape");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<YesNoWnd>.g_Self != null, 2));
        Assert.Contains(TalvoviaTool.GetString(41), GameRun.Look());
        GameRun.Do("tap YesNoWnd UI_NO");
        Assert.False(Application.QuitRequested);
        GameRun.Do("key Escape");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<YesNoWnd>.g_Self != null, 2));
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(Application.QuitRequested);
    }
}
