using System;
using System.Linq;
using Jalbevo;
using UnityEngine;
using Xunit;

/// <summary>
/// The sign-in jobs, from the Player's start against the game-server stand-in over loopback.
/// </summary>
public class LoginTests
{
    static int g_Run;

    /// <summary>
    /// A first start with a language chosen (English, the first button), at the login window.
    /// </summary>
    internal static void StartAtLogin(bool fresh = true, string language = "Button#1")
    {
        GameRun.Start(fresh);
        var server = GameRun.Server;
        if (fresh)
        {
            Assert.True(GameRun.RunUntil(() => GeneralWnd<LanguageWnd>.g_Self != null, 10), GameRun.Look());
            GameRun.Do("tap " + language);
        }
        Assert.True(GameRun.RunUntil(() => GeneralWnd<LoginWnd>.g_Self != null, 10));
    }

    /// <summary>
    /// Picks the second character and the first country, types the name and confirms.
    /// </summary>
    internal static void CreateRole(string name)
    {
        Assert.True(GameRun.RunUntil(() => GeneralWnd<CreateRoleWnd>.g_Self != null, 10));
        GameRun.Do("tap Button#2");
        GameRun.Do("tap CreateRoleWnd UI_DecideCharBtn");
        GameRun.Do("tap CreateRoleWnd UI_CountryBtn");
        Assert.True(GameRun.RunUntil(() => UnityEngine.Object.FindObjectsOfType<CountryObj>().Length > 0, 5));
        GameRun.Do("tap CountryObj#1 UI_SelectCountry");
        GameRun.Do("type CreateRoleWnd m_InputName " + name);
        GameRun.Do("tap CreateRoleWnd UI_DecideNameBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
    }

    static void AssertLobby(string name)
    {
        TutorialTests.Skip();
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null, 10), GameRun.Look());
        var account = GData.g_PlayerData.GetAccountData;
        Assert.Equal(name, account.name);
        Assert.Equal(2u, account.play_character);
        Assert.Equal(43u, account.country);
        Assert.Contains(name, GameRun.Look());
    }

    internal static string Unique(string prefix) { return prefix + (++g_Run) + DateTime.Now.Ticks % 100000; }

    [Fact]
    public void GuestCreatesRoleThenResumes()
    {
        StartAtLogin();
        GameRun.Do("tap LoginWnd UI_GuestLogin");
        string name = Unique("G");
        CreateRole(name);
        AssertLobby(name);
        long aid = GData.g_PlayerData.GetAccountData.aid;
        Assert.Equal((int)LOGIN_TYPE.GUEST, PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType));

        // The lobby on login: the new announcement, and the player's country leads.
        Assert.True(GeneralWnd<AnnounceWnd>.g_Self != null);
        Assert.Equal(43u, GData.g_PlayerData.m_LeadCountry._1st);

        // A second start signs the same player in, with no role creation.
        StartAtLogin(fresh: false);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<MainWnd>.g_Self != null, 10));
        Assert.True(GeneralWnd<CreateRoleWnd>.g_Self == null);
        Assert.Equal(aid, GData.g_PlayerData.GetAccountData.aid);
        // The lobby takes taps.
        Assert.DoesNotContain(PlayerConsole.Blocked, GameRun.Do("tap MainWnd UI_Character"));
        Assert.True(GameRun.RunUntil(() => GeneralWnd<CharWnd>.g_Self != null, 5));
    }

    [Fact]
    public void JapaneseChosenShowsTheTablesTexts()
    {
        StartAtLogin(language: "Button#3");
        Assert.Equal(SystemLanguage.Japanese, GameMainObj.GetLanguage);
        GameRun.Do("tap LoginWnd UI_GuestLogin");
        string name = Unique("J");
        CreateRole(name);
        AssertLobby(name);
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, 117), GameRun.Look());
    }

    [Fact]
    public void SavedAccountUnknownToServerCreatesRoleUnderIt()
    {
        string account = Unique("ghost");
        GameRun.Start(fresh: true);
        PlayerPrefs.SetInt(GameMainObj.Prefs_Language, (int)SystemLanguage.English);
        PlayerPrefs.SetInt(LoginWnd.Prefs_LoginType, (int)LOGIN_TYPE.GUEST);
        PlayerPrefs.SetString(LoginWnd.Prefs_Account + 1, account);
        StartAtLogin(fresh: false);
        string name = Unique("N");
        CreateRole(name);
        AssertLobby(name);
        Assert.Equal(account, GData.g_PlayerData.GetAccountData.account);
    }

    [Fact]
    public void BadNameIsRefusedBeforeSending()
    {
        StartAtLogin();
        GameRun.Do("tap LoginWnd UI_GuestLogin");
        CreateRole("");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 5));
        Assert.True(GeneralWnd<LoadingWnd>.g_Self == null);
        GameRun.Do("tap TipWnd UI_OK");
        GameRun.Do("type CreateRoleWnd m_InputName xdarnx");
        GameRun.Do("tap CreateRoleWnd UI_DecideNameBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(GameRun.RunUntil(() => GeneralWnd<TipWnd>.g_Self != null, 5));
        Assert.Contains(_STRINGDATA_.GetString(SystemLanguage.English, (uint)RESULT.FILTER_WORD), GameRun.Look());
        Assert.True(GeneralWnd<MainWnd>.g_Self == null);
    }

    [Fact]
    public void FacebookAndTwitterSignInCreateRoles()
    {
        Environment.SetEnvironmentVariable("FACEBOOK_TEST_USER", Unique("fb"));
        Facebook.Unity.FB.LogOut();
        StartAtLogin();
        GameRun.Do("tap LoginWnd UI_FBLogin");
        string name = Unique("F");
        CreateRole(name);
        AssertLobby(name);
        Assert.Equal(Facebook.Unity.AccessToken.CurrentAccessToken.TokenString, GData.g_PlayerData.GetAccountData.fb_uid);
        Assert.Equal((int)LOGIN_TYPE.FACEBOOK, PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType));

        Environment.SetEnvironmentVariable("TWITTER_TEST_USER", Unique("tw"));
        Fabric.Twitter.Twitter.LogOut();
        StartAtLogin();
        GameRun.Do("tap LoginWnd UI_TwitterLogin");
        name = Unique("T");
        CreateRole(name);
        AssertLobby(name);
        Assert.Equal(Fabric.Twitter.Twitter.Session.authToken.token, GData.g_PlayerData.GetAccountData.twitter_uid);
        Assert.Equal((int)LOGIN_TYPE.TWITTER, PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType));
    }

    [Fact]
    public void GuestBindsFacebookFromLobby()
    {
        Environment.SetEnvironmentVariable("FACEBOOK_TEST_USER", Unique("bind"));
        Facebook.Unity.FB.LogOut();
        StartAtLogin();
        GameRun.Do("tap LoginWnd UI_GuestLogin");
        string name = Unique("B");
        CreateRole(name);
        AssertLobby(name);
        GameRun.Do("tap MainWnd UI_FBBindBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        Assert.True(GameRun.RunUntil(() => GData.g_PlayerData.GetAccountData.fb_uid != string.Empty, 10), GameRun.Look());
        Assert.Equal((int)LOGIN_TYPE.FACEBOOK, PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType));
        Assert.False(GeneralWnd<MainWnd>.g_Self.m_FBBindBtn.gameObject.activeSelf);
    }
}
