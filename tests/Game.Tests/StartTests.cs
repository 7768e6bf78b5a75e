using Jalbevo;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartChoosesLanguageThenLogin()
    {
        GameRun.Start(fresh: true);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<LanguageWnd>.g_Self != null, 10));
        Assert.True(XmlData<_CHARACTER_>.Count > 0);
        Assert.NotNull(XmlData<uint, _GEOMETRY_>.GetData(1));
        string screen = GameRun.Look();
        Assert.Contains("[LanguageWnd]", screen);
        Assert.Contains("Button#1 English", screen);

        Assert.Equal("", GameRun.Do("tap Button#1"));
        Assert.True(GameRun.RunUntil(() => GeneralWnd<LoginWnd>.g_Self != null, 5));
        Assert.True(GeneralWnd<LanguageWnd>.g_Self == null);
        Assert.Equal((int)SystemLanguage.English, PlayerPrefs.GetInt(GameMainObj.Prefs_Language));

        // A second start keeps the language and goes straight to login.
        GameRun.Start(fresh: false);
        Assert.True(GameRun.RunUntil(() => GeneralWnd<LoginWnd>.g_Self != null, 10));
        Assert.True(GeneralWnd<LanguageWnd>.g_Self == null);
        Assert.Equal(SystemLanguage.English, GameMainObj.GetLanguage);
    }

    [Fact]
    public void StageEditorStartOpensEditor()
    {
        GameRun.Start(fresh: true, stageEditor: true);
        Assert.True(GameRun.RunUntil(() => StageEditorWnd.g_Self != null, 10));
        GameRun.RunUntil(() => false, 0.2f);
        Assert.Contains("90001 / Editor Field", GameRun.Look());
    }
}
