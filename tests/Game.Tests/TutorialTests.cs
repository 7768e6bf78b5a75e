using Jalbevo;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial: a new player's first login, its skip, its replay from the settings.
/// </summary>
public class TutorialTests
{
    /// <summary>
    /// Waits until the tutorial shows that step's comment.
    /// </summary>
    static void At(string step)
    {
        string comment = XmlData<string, _TUTORIAL_>.GetData(step).comment[SystemLanguage.English];
        Assert.True(GameRun.RunUntil(() => TutorialWnd.g_Self != null && TutorialWnd.g_Self.m_CommentText.text == comment, 15), GameRun.Look());
    }

    static void Click(string step)
    {
        At(step);
        GameRun.Do("click 640 360");
    }

    /// <summary>
    /// Every step, with the taps each one waits for, to the lobby.
    /// </summary>
    static void RunSteps()
    {
        RunStepsToCamera();
        RunStepsFromFire();
    }

    /// <summary>
    /// The steps up to the camera's, its photo taken.
    /// </summary>
    static void RunStepsToCamera()
    {
        Click("Tutorial_0010");
        Click("Tutorial_0020");
        At("Tutorial_0030");
        GameRun.Do("tap BattleWnd UI_TakeScreenShot");
    }

    /// <summary>
    /// The steps from "This is fire" to the lobby.
    /// </summary>
    static void RunStepsFromFire()
    {
        Click("Tutorial_0040");
        At("Tutorial_0050");
        GameRun.Do("tap TutorialWnd UI_BeginDragPad1 200,200");
        GameRun.Do("tap TutorialWnd UI_DragPad1 300,200");
        GameRun.RunUntil(() => false, 0.5f);
        GameRun.Do("tap TutorialWnd UI_EndDragPad1 300,200");
        At("Tutorial_0060");
        GameRun.Do("tap TutorialWnd UI_BeginDragPad2 1000,200");
        GameRun.Do("tap TutorialWnd UI_DragPad2 1100,200");
        GameRun.Do("tap TutorialWnd UI_EndDragPad2 1100,200");
        At("Tutorial_0070");
        GameRun.Do("tap TutorialWnd UI_PressSkill 1100,500");
        GameRun.Do("tap TutorialWnd UI_DragSkill 1150,500");
        GameRun.Do("tap TutorialWnd UI_CastSkill 1150,500");
        Click("Tutorial_0080");
        Click("Tutorial_9998");
        Assert.True(GameRun.RunUntil(() => MainWnd.g_Self != null && TutorialWnd.g_Self == null, 10), GameRun.Look());
    }

    /// <summary>
    /// A new player's tutorial, skipped at its first step (LoginTests go to the lobby this way).
    /// </summary>
    internal static void Skip()
    {
        At("Tutorial_0010");
        GameRun.Do("tap TutorialWnd UI_Skip");
        GameRun.Do("tap YesNoWnd UI_OK");
        Click("Tutorial_9998");
    }

    static string NewPlayer()
    {
        LoginTests.StartAtLogin();
        GameRun.Do("tap LoginWnd UI_GuestLogin");
        string name = LoginTests.Unique("Tu");
        LoginTests.CreateRole(name);
        return name;
    }

    /// <summary>
    /// A second start signs in to the lobby with no tutorial; the account as the server keeps it.
    /// </summary>
    static DB_ACCOUNT_DATA ResumeAtLobby()
    {
        LoginTests.StartAtLogin(fresh: false);
        Assert.True(GameRun.RunUntil(() => MainWnd.g_Self != null, 10), GameRun.Look());
        Assert.True(TutorialWnd.g_Self == null);
        return GData.g_PlayerData.GetAccountData;
    }

    [Fact]
    public void NewPlayerRunsTutorialToLobby()
    {
        NewPlayer();
        RunSteps();
        var account = ResumeAtLobby();
        Assert.Equal("Tutorial_9998", account.tutorial);
        Assert.False(account.skip_tutorial);
    }

    [Fact]
    public void RestartAfterTheCameraStepGoesOnToLobby()
    {
        NewPlayer();
        RunStepsToCamera();
        var account = GameRun.Server.Account(GData.g_PlayerData.GetAccountData.aid).GetAccountData;
        Assert.True(GameRun.RunUntil(() => account.tutorial == "Tutorial_0030", 10));
        LoginTests.StartAtLogin(fresh: false);
        RunStepsFromFire();
        Assert.Equal("Tutorial_9998", ResumeAtLobby().tutorial);
    }

    [Fact]
    public void SkipEndsTutorial()
    {
        NewPlayer();
        Skip();
        Assert.True(GameRun.RunUntil(() => MainWnd.g_Self != null && TutorialWnd.g_Self == null, 10), GameRun.Look());
        var account = ResumeAtLobby();
        Assert.True(account.skip_tutorial);
        Assert.Equal(string.Empty, account.tutorial);
    }

    [Fact]
    public void SettingsReplayTutorial()
    {
        NewPlayer();
        Skip();
        Assert.True(GameRun.RunUntil(() => MainWnd.g_Self != null, 10), GameRun.Look());
        GameRun.Do("tap MainWnd UI_Setting");
        GameRun.Do("tap SettingWnd UI_TutorialBtn");
        GameRun.Do("tap YesNoWnd UI_OK");
        RunSteps();
        Assert.Equal("Tutorial_9998", ResumeAtLobby().tutorial);
    }
}
