using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes as the scene files hold them: "dcm", the game's root object with its canvas and
/// cameras, and "StageEditor", the stage editor window on its own canvas.
/// </summary>
public static class Scenes
{
    public static void Register(bool stageEditor)
    {
        // The prefabs' arrays that hold another number of parts than a blank array's 8: one per
        // Facebook invite milestone (the tags with a 0 before them), one per ground flag with the
        // "all" row first.
        foreach (var field in new[] { "Title", "Reward", "Num", "Coin", "OK" })
            Engine.ArrayLengths["FriendWnd.m_FBInvite" + field] = Jalbevo.FB_INVITE_DEFINE.TotalNum;
        Engine.ArrayLengths["FriendWnd.m_FBInviteTagText"] = Jalbevo.FB_INVITE_DEFINE.TotalNum + 1;
        foreach (var field in new[] { "StageEditorWnd.m_Views", "StageEditorWnd.m_Mixed", "StageEditorWnd.m_Editors", "StageEditorWnd.m_EditorsText", "StageEditorWnd.m_NumbersText", "StageEditorObj.m_Material" })
            Engine.ArrayLengths[field] = System.Enum.GetValues(typeof(STAGE_GROUND_FLAG)).Length;
        SceneManager.Register("dcm", () => BuildMain(stageEditor));
        SceneManager.Register("StageEditor", BuildStageEditor);
    }

    static GameObject NewCanvas()
    {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<GraphicRaycaster>();
        return canvas;
    }

    static Camera NewCamera(string name, Transform parent)
    {
        var camera = new GameObject(name).AddComponent<Camera>();
        camera.transform.SetParent(parent, false);
        return camera;
    }

    /// <summary>
    /// GameMainObj on the root, set before it wakes, with MainScreen and AudioManager under it.
    /// </summary>
    public static GameMainObj BuildMain(bool stageEditor)
    {
        var root = new GameObject("GameMainObj");
        root.SetActive(false);
        var main = root.AddComponent<GameMainObj>();
        main.m_DataMode = GameMainObj.DATA_MODE.LOCAL;
        main.m_IsStageEditor = stageEditor;
        main.m_Canvas = NewCanvas();
        main.m_Canvas.transform.SetParent(root.transform, false);
        main.m_MainCamera = NewCamera("MainCamera", root.transform);
        main.m_MainCamera.tag = "MainCamera";
        main.m_MainCamera.orthographicSize = Screen.height / 2f;
        main.m_EdgeCamera = NewCamera("EdgeCamera", root.transform);
        new GameObject("MainScreen", typeof(MainScreen)).transform.SetParent(root.transform, false);
        new GameObject("AudioManager", typeof(AudioSource), typeof(AudioManager)).transform.SetParent(root.transform, false);
        new GameObject("EventSystem", typeof(EventSystem));
        root.SetActive(true);
        return main;
    }

    /// <summary>
    /// The stage editor's scene: its window on a canvas, wired as the scene file would wire it
    /// (a placeholder fills its fields with blank parts).
    /// </summary>
    static void BuildStageEditor()
    {
        var canvas = NewCanvas();
        var editor = Engine.Placeholder("StageEditorWnd");
        editor.transform.SetParent(canvas.transform, false);
        editor.GetComponent<StageEditorWnd>();
    }
}
