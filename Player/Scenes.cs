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
        // The confirmation prefab holds a canvas of its own, so it takes taps while the main
        // canvas takes none (during the tutorial).
        ((GameObject)Resources.Load("ResGUI/YesNoWnd/YesNoWnd")).GetComponent<GraphicRaycaster>();
        // BuyCoinWnd copies its tile prefab and shows the copies as they come (no SetActive).
        Engine.PrefabFields.Add("BuyCoinWnd.m_PreBuyCoinObj");
        SceneManager.Register("dcm", () => BuildMain(stageEditor));
        SceneManager.Register("StageEditor", BuildStageEditor);
        RegisterStages();
    }

    /// <summary>
    /// The stage scenes that BattleWnd.SceneLoading adds: empty, their art is the engine's.
    /// </summary>
    static void RegisterStages()
    {
        foreach (var stage in new[] { "Map01", "Map02" })
            SceneManager.Register(stage, () => { });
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
    /// The labels of the stage editor's flag rows: the "all" row, then the stage table's attribute
    /// of each STAGE_GROUND_FLAG in order.
    /// </summary>
    static readonly string[] g_FlagLabels = { "all", "grass", "swamp", "fixed_air", "fixed_matter", "teleport0", "teleport1", "teleport2", "burn", "electric", "smoke", "book" };

    /// <summary>
    /// The stage editor's scene: its window on a canvas, wired as the scene file would wire it
    /// (a placeholder fills its other fields with blank parts): the main camera high above the
    /// ground (y = 0, x and z within ±2000) looking down at all of it, turning about its centre;
    /// the triangle prefab (kept under an inactive holder, as no frame reaches a prefab) with a
    /// material per flag; the flag rows' labels, every flag in view, and each toggle calling its
    /// handler.
    /// </summary>
    static void BuildStageEditor()
    {
        var canvas = NewCanvas();
        var editor = Engine.Placeholder("StageEditorWnd");
        editor.transform.SetParent(canvas.transform, false);
        var wnd = editor.GetComponent<StageEditorWnd>();
        wnd.m_CamTransform = new GameObject("CamTransform").transform;
        wnd.m_MainCamera = NewCamera("MainCamera", wnd.m_CamTransform);
        wnd.m_MainCamera.tag = "MainCamera";
        wnd.m_MainCamera.orthographic = true;
        wnd.m_MainCamera.orthographicSize = 2200;
        wnd.m_MainCamera.transform.localPosition = new Vector3(0, 10000, 0);
        wnd.m_MainCamera.transform.localRotation = Quaternion.Euler(90, 0, 0);

        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        wnd.m_StageEditorObj = new GameObject("StageEditorObj");
        wnd.m_StageEditorObj.transform.SetParent(prefabs.transform, false);
        var triangle = wnd.m_StageEditorObj.AddComponent<StageEditorObj>();
        triangle.m_MeshCollider = wnd.m_StageEditorObj.AddComponent<MeshCollider>();
        triangle.m_MeshFilter = wnd.m_StageEditorObj.AddComponent<MeshFilter>();
        triangle.m_MeshRanderer = wnd.m_StageEditorObj.AddComponent<MeshRenderer>();
        triangle.m_LineRenderer = wnd.m_StageEditorObj.AddComponent<LineRenderer>();
        triangle.m_Material = System.Array.ConvertAll(g_FlagLabels, label => new Material(Shader.Find("Unlit/Color")) { name = label });

        foreach (var view in wnd.m_Views)
            view.isOn = true;
        wnd.m_EditorMode.onValueChanged.AddListener(on => wnd.UI_EditorMode());
        wnd.m_Views[0].onValueChanged.AddListener(on => wnd.UI_ViewSelectAll());
        wnd.m_Mixed[0].onValueChanged.AddListener(on => wnd.UI_MixedSelectAll());
        wnd.m_Editors[0].onValueChanged.AddListener(on => wnd.UI_EditorSelectAll());
        for (int i = 0; i < g_FlagLabels.Length; i++)
        {
            wnd.m_EditorsText[i].text = g_FlagLabels[i];
            if (i == 0) continue;
            wnd.m_Views[i].onValueChanged.AddListener(on => wnd.UI_ViewSelect());
            wnd.m_Mixed[i].onValueChanged.AddListener(on => wnd.UI_MixedSelect());
            wnd.m_Editors[i].onValueChanged.AddListener(on => wnd.UI_EditorSelect());
        }
    }
}
