using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The stage editor as `dotnet run --project Player -- StageEditor` opens it, on stage 90001 (its
/// table row: grass 0-3, swamp 32-33, teleport0 100 and exit 101, burn 300), through the user's
/// clicks, keys, toggles and taps.
/// </summary>
public class StageEditorTests
{
    // Right of and above the screen's centre: triangle 239, in the ground's cell x, z 0..250.
    const string Click = "click 660 370";

    static StageEditorWnd Open()
    {
        StageEditorWnd.g_StageID = 90001;
        GameRun.Start(fresh: true, stageEditor: true);
        Assert.True(GameRun.RunUntil(() => StageEditorWnd.g_Self != null, 10));
        Frames();
        return StageEditorWnd.g_Self;
    }

    static void Frames() { GameRun.RunUntil(() => false, 0.1f); }

    static int Row(STAGE_GROUND_FLAG flag) { return (int)Mathf.Log((int)flag, 2) + 1; }

    static string Count(StageEditorWnd wnd, STAGE_GROUND_FLAG flag) { return wnd.m_NumbersText[Row(flag)].text; }

    /// <summary>
    /// Editor mode on (key E) and the flag's editor toggle on.
    /// </summary>
    static void Choose(StageEditorWnd wnd, STAGE_GROUND_FLAG flag)
    {
        GameRun.Do("key E");
        Frames();
        wnd.m_Editors[Row(flag)].isOn = true;
        Frames();
    }

    static string Pick()
    {
        GameRun.Do(Click);
        Frames();
        return StageEditorWnd.g_Self.m_InfoText.text;
    }

    [Fact]
    public void ClickSetsGrassExportListsItResetRestoresTable()
    {
        var wnd = Open();
        Assert.Equal("『4』", Count(wnd, STAGE_GROUND_FLAG.GRASS));
        Choose(wnd, STAGE_GROUND_FLAG.GRASS);
        GameRun.Do("tap StageEditorWnd UI_EditorClear");
        Assert.Equal("『0』", Count(wnd, STAGE_GROUND_FLAG.GRASS));

        Assert.StartsWith("編號 : 239\n頂點座標 : (250.0, 0.0, 250.0)", Pick());
        Assert.EndsWith("地面種類 : grass", wnd.m_InfoText.text);
        Assert.Equal("『1』", Count(wnd, STAGE_GROUND_FLAG.GRASS));

        GameRun.Do("tap StageEditorWnd UI_Export");
        var lines = File.ReadAllLines(Path.Combine(Directory.GetCurrentDirectory(), "..", "資料表格", "stage.txt"));
        Assert.Equal(new[] { "90001*", "grass:239。", "swamp:32,33。" }, lines.Take(3));
        Assert.Contains("teleport0:100,-101。", lines);

        GameRun.Do("tap StageEditorWnd UI_EditorReset");
        Assert.Equal("『4』", Count(wnd, STAGE_GROUND_FLAG.GRASS));
    }

    [Fact]
    public void SecondClickClearsTeleportCyclesEntryExitOff()
    {
        var wnd = Open();
        Choose(wnd, STAGE_GROUND_FLAG.GRASS);
        Pick();
        Assert.EndsWith("地面數量 : 0\n地面種類 : ", Pick());

        wnd.m_Editors[Row(STAGE_GROUND_FLAG.GRASS)].isOn = false;
        wnd.m_Editors[Row(STAGE_GROUND_FLAG.TELEPORT)].isOn = true;
        Frames();
        Assert.EndsWith("teleport0(入口)", Pick());
        Assert.EndsWith("teleport0(出口)", Pick());
        Assert.EndsWith("地面數量 : 0\n地面種類 : ", Pick());
    }

    [Fact]
    public void ReloadOpensAnotherStageUnknownShowsOnlyItsNumber()
    {
        var wnd = Open();
        GameRun.Do("type StageEditorWnd m_StageInput 90002");
        GameRun.Do("tap StageEditorWnd UI_ReloadStage");
        Assert.True(GameRun.RunUntil(() => StageEditorWnd.g_Self != null && StageEditorWnd.g_Self != wnd, 5));
        Frames();
        Assert.Contains("90002 / Training Field", GameRun.Look());
        Assert.Equal(Jalbevo.XmlData<uint, Jalbevo._GEOMETRY_>.GetData(90002).m_Triangles.Length / 3, Object.FindObjectsOfType<StageEditorObj>().Length);

        wnd = StageEditorWnd.g_Self;
        GameRun.Do("type StageEditorWnd m_StageInput 12345");
        GameRun.Do("tap StageEditorWnd UI_ReloadStage");
        Assert.True(GameRun.RunUntil(() => StageEditorWnd.g_Self != null && StageEditorWnd.g_Self != wnd, 5));
        Frames();
        Assert.Equal("12345", StageEditorWnd.g_Self.m_StageIDText.text);
        Assert.Empty(Object.FindObjectsOfType<StageEditorObj>());
    }

    [Fact]
    public void ViewsMixedAndTagAll()
    {
        var wnd = Open();
        GameRun.Do("key Alpha1");
        Frames();
        Assert.Equal("『0』", Count(wnd, STAGE_GROUND_FLAG.GRASS));
        GameRun.Do("key Alpha1");
        Frames();
        Assert.Equal("『4』", Count(wnd, STAGE_GROUND_FLAG.GRASS));

        Choose(wnd, STAGE_GROUND_FLAG.SWAMP);
        GameRun.Do("tap StageEditorWnd UI_EditorAll");
        Assert.Equal("『512』", Count(wnd, STAGE_GROUND_FLAG.SWAMP));
        // Mixed grass: only the triangles with grass show, and each of them now has swamp too.
        wnd.m_Mixed[Row(STAGE_GROUND_FLAG.GRASS)].isOn = true;
        Frames();
        Assert.Equal("『4』", Count(wnd, STAGE_GROUND_FLAG.SWAMP));
        Assert.Equal("『4』", wnd.m_NumbersText[0].text);
    }

    [Fact]
    public void KeysResetCameraClearInfoToggleEditorModeAndRows()
    {
        var wnd = Open();
        wnd.m_CamTransform.rotation = Quaternion.Euler(30, 40, 0);
        GameRun.Do("key R");
        Frames();
        Assert.True(wnd.m_CamTransform.rotation == Quaternion.identity);

        Pick();
        Assert.NotEmpty(wnd.m_InfoText.text);
        GameRun.Do("key Escape");
        Frames();
        Assert.Empty(wnd.m_InfoText.text);

        foreach (var key in new[] { "E", "Alpha2", "Alpha3" })
        {
            GameRun.Do("key " + key);
            Frames();
        }
        Assert.True(wnd.m_EditorMode.isOn);
        Assert.True(wnd.m_Mixed.All(t => t.isOn) && wnd.m_Editors.All(t => t.isOn));
    }
}
