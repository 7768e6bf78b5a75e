/*
 * Boots the game. Start fixes the screen resolution and global input and render settings, then
 * shows the logo window. LoadPatchCo reads the data tables, either from Resources or from
 * downloaded asset bundles, and then continues to the language or login window. Static fields copy
 * inspector values so other code can reach them. Load resolves an asset path against the
 * downloaded bundles and falls back to Resources. LateUpdate handles the Escape key and a
 * per-frame reset check on the cached player data.
 */
using Jalbevo;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine.SceneManagement;

public static class GData
{
	public static ClientPlayerDataCache g_PlayerData = null;
}

public class GameMainObj : GeneralWnd<GameMainObj>
{
	/// <summary>
	/// Downloaded bundles, keyed by their version id. Load and the table readers look bundles up
	/// here.
	/// </summary>
	static protected SortedList<string, AssetBundle> g_AssetBundles = new SortedList<string, AssetBundle>();

	public enum DATA_MODE
	{
		LOCAL, Android, iOS
	}
	public static DATA_MODE g_DataMode;
	public DATA_MODE m_DataMode;

	public GameObject m_Canvas;
    static public GameObject GetCanvas { get; set; }
	public uint m_Conn;

	/// <summary>
	/// Turns pointer input for the whole canvas on or off. GetCanvas must already be set by Start.
	/// </summary>
	static public bool CanvasRaycast
	{
		get
		{
			return GetCanvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled;
		}
		set
		{
			GetCanvas.GetComponent<UnityEngine.UI.GraphicRaycaster>().enabled = value;
		}
	}

	static public bool g_IsStageEditor;
	public bool m_IsStageEditor;
    public Camera m_MainCamera, m_EdgeCamera;
    static public CompleteProject.Purchaser g_Purchaser;

    static public SystemLanguage GetLanguage { get; set; }
    static public string Prefs_Language
    {
        get { return "Language"; }
    }

	protected override void Start()
	{
        // A debug switch that wipes the asset cache and every saved preference, including the
        // chosen language.
        if (m_CleanPlayerPres)
        {
            Caching.CleanCache();
            PlayerPrefs.DeleteAll();
        }

        /// https://fogbugz.unity3d.com/default.asp?660319_laq3ehflvf80m968
        if (SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3)
            QualitySettings.antiAliasing = 0;

        /// https://issuetracker.unity3d.com/issues/serialization-system-dot-mulicast-text-dot-regularexpressions-dot-capture-exception-is-thrown-when-using-system-dot-mulicast-dot-binaryformatter
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        base.Start();

		// These statics are filled only after base.Start, so static readers see defaults until
		// this point.
		g_DataMode = m_DataMode;
		g_IsStageEditor = m_IsStageEditor;
		GetCanvas = m_Canvas;

		int height = Screen.height;
		// Wide screens are capped at 1280 px wide and the aspect ratio is kept. For example,
		// 2560x1440 becomes 1280x720.
		if (Screen.width > 1280)
		{
			height = 1280 * Screen.height / Screen.width;
			Screen.SetResolution(1280, height, true);
		}
        // Half the pixel height makes one world unit equal one screen pixel for this orthographic
        // camera.
        m_EdgeCamera.orthographicSize = height / 2.0f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Input.multiTouchEnabled = false;
        Input.simulateMouseWithTouches = false;
		Application.targetFrameRate = 60;
        Shader.DisableKeyword("_SKILL_CYLINDER");
        Shader.DisableKeyword("_SKILL_FAN");
        Shader.DisableKeyword("_SKILL_RECT");

        if (m_Trial)
        {
            StartCoroutine(FPSCo());
        }

		GeneralWnd<LogoWnd>.Create(transform, "ResGUI/LogoWnd/LogoWnd");
		GeneralWnd<LogoWnd>.g_Self.ObjShow (true);
	}

	protected void LateUpdate()
	{
        // Escape only acts while the canvas accepts input and none of the listed modal windows is
        // open. In battle it leaves the battle; elsewhere it asks before quitting.
        if (Input.GetKeyDown(KeyCode.Escape) && CanvasRaycast &&
            GeneralWnd<YesNoWnd>.g_Self == null &&
            GeneralWnd<TipWnd>.g_Self == null &&
            GeneralWnd<Loading>.g_Self == null && GeneralWnd<LoadingWnd>.g_Self == null &&
            GeneralWnd<TutorialWnd>.g_Self == null &&
            GeneralWnd<GetCharWnd>.g_Self == null)
        {
            if (GeneralWnd<BattleWnd>.g_Self != null)
                GeneralWnd<BattleWnd>.g_Self.UI_Exit();
            else
                YesNoWnd.Create(TalvoviaTool.GetString(41), () => { Application.Quit(); });
        }

		// The out set is discarded; only the side effects of ResetCheck matter here.
		var now = new HashSet<string>();
		if(GData.g_PlayerData != null)
			GData.g_PlayerData.ResetCheck (GData.g_PlayerData.GetTime(), out now);
	}

    public void SetLanguage(SystemLanguage language)
    {
        // Only the six listed languages are stored. Any other choice shows English for this
        // session but saves nothing, so the next launch still finds no saved key.
        switch (language)
        {
            case SystemLanguage.Indonesian:
            case SystemLanguage.Japanese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.English:
            case SystemLanguage.Thai:
                GetLanguage = language;
                PlayerPrefs.SetInt(Prefs_Language, (int)language);
                break;
            default:
                GetLanguage = SystemLanguage.English;
                break;
        }
        MainScreen.WndRefreshText();
    }

    protected float m_FPS;
    protected GUIStyle m_Style;
    /// <summary>
    /// Updates m_FPS roughly once per second. For example, 60 frames over 1.02 s gives 58.82.
    /// </summary>
    protected IEnumerator FPSCo()
    {
        int frame = 0;
        float time = 0.0f;

        while (true)
        {
            if (Mathf.Floor(time) < Mathf.Floor(Time.realtimeSinceStartup))
            {
                m_FPS = (Time.frameCount - frame) / (Time.realtimeSinceStartup - time);
                frame = Time.frameCount;
                time = Time.realtimeSinceStartup;
            }
            yield return null;
        }
    }

    protected void OnGUI()
    {
        if (!m_Trial)
            return;

        if (m_Style == null)
        {
            m_Style = new GUIStyle();
            m_Style.fontSize = 26;
            m_Style.normal.textColor = Color.yellow;
        }
        GUI.Label(new Rect(5, 5, 180, 12), m_FPS.ToString("0.00"), m_Style);
    }

    static public T Load<T>(string path) where T : UnityEngine.Object
    {
        // Path example: "ResGUI/LogoWnd/LogoWnd" becomes bundle "resgui.logownd" and asset
        // "LogoWnd". Folder names are lower-cased but the asset name keeps its case.
        if (path == string.Empty)
            return (T)(object)null;

        if (g_DataMode == DATA_MODE.LOCAL)
            return Resources.Load<T>(path);

        /// https://issuetracker.unity3d.com/issues/assetbundles-asset-names-include-the-extensions
        var route = path.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < route.Length - 1; ++i)
            route[i] = route[i].ToLower();

        var bundle = string.Join(".", route, 0, route.Length - 1);
        AssetBundle ab;
        // An asset whose bundle was not downloaded is taken from Resources, so patched and shipped
        // assets can be mixed.
        if (g_AssetBundles.TryGetValue(bundle, out ab) == false)
            return Resources.Load<T>(path);

        // A SpriteRenderer is not an asset of its own. It is taken from the prefab GameObject
        // stored under that name.
        if (typeof(T) == typeof(SpriteRenderer))
        {
            var go = ab.LoadAsset<GameObject>(route[route.Length - 1]);
            return go != null ? go.GetComponent<T>() : null;
        }

        return ab.LoadAsset<T>(route[route.Length - 1]);
    }

	/// <summary>
	/// Reads the data tables, geometry and connection shipped in Resources.
	/// </summary>
	void ReadShippedData()
	{
		XmlData.ReadXmlData ((string filename) => new XmlTextReader(new StringReader(Resources.Load<TextAsset>("setting/" + filename).text)));
		_GEOMETRY_.Reader ((uint id) => Resources.Load<TextAsset>("geometry/" + id).text);
		XmlData<_CONNECTION_>.Reader(new XmlTextReader(new StringReader(Resources.Load<TextAsset>("version/connection").text)));
	}

	public IEnumerator LoadPatchCo()
	{
		// The stage editor reads only the stage table and geometry, then switches scenes and skips
		// patching.
		if (g_IsStageEditor)
		{
			XmlData<_STAGE_>.Reader(new XmlTextReader(new StringReader(Resources.Load<TextAsset>("setting/stage").text)));
			_GEOMETRY_.Reader((uint id) => Resources.Load<TextAsset>("geometry/" + id).text);
			SceneManager.LoadScene("StageEditor");
			yield break;
		}

		if (m_DataMode == DATA_MODE.LOCAL)
		{
			ReadShippedData ();

			OnPathcLoaded ();

			yield break;
		}

		// The start time enforces the minimum display time of the patch screen further down.
		float now = Time.realtimeSinceStartup;

		GeneralWnd<PatchLoading>.Create (GetCanvas.transform, "ResGUI/LoadingWnd/PatchLoading");
		GeneralWnd<PatchLoading>.g_Self.ObjShow (true);

		string path = string.Format("https://assets.example/assetbundle/{0}/res/{1}/", ALL_DEFINE.PROJECT_NAME, m_DataMode);

		// The tick count makes each request URL unique, so the version bundle is fetched fresh
		// instead of from a cache.
		WWW version = new WWW(path + "version_1.0?v=" + DateTime.Now.Ticks);
		while (!version.isDone)
			yield return null;

		// If the version bundle is unreachable, the game runs on the shipped data.
		if (!string.IsNullOrEmpty(version.error) || version.assetBundle == null)
		{
			ReadShippedData ();

			GeneralWnd<PatchLoading>.DestroyWnd ();

			OnPathcLoaded ();

			yield break;
		}
		
		_VERSION_.Reader (new XmlTextReader(new StringReader(version.assetBundle.LoadAsset<TextAsset>("version").text)));
		XmlData<_CONNECTION_>.Reader(new XmlTextReader(new StringReader(version.assetBundle.LoadAsset<TextAsset>("connection").text)));

		// Each version entry maps to its download. Null means not started yet.
		SortedList<_VERSION_, WWW> wwws = new SortedList<_VERSION_, WWW>();
		foreach(_VERSION_ req in XmlData<string, _VERSION_>.All)
			wwws.Add(req, null);

		while (wwws.Count > 0)
		{
			// count tracks downloads still in flight and limits how many more may start this
			// frame.
			int count = 0;
			for (int j = 0; j < wwws.Count; ++j) {
				if (wwws.Values [j] == null)
					continue;
				if (!wwws.Values [j].isDone) {
					++count;
					continue;
				}

				var loaded = wwws.Values[j].assetBundle;
				if (loaded != null)
					g_AssetBundles.Add(wwws.Keys[j].id, loaded);
				// A finished download re-reads the tables once both the main setting and geometry
				// bundles are present. Otherwise the preview pair is used. This can repeat as
				// later bundles finish.
				if (g_AssetBundles.ContainsKey("setting") && g_AssetBundles.ContainsKey("geometry"))
				{
					XmlData.ReadXmlData((string filename) =>
						new XmlTextReader(new StringReader(g_AssetBundles["setting"].LoadAsset<TextAsset>(filename).text)));
					_GEOMETRY_.Reader((uint id) =>
						g_AssetBundles["geometry"].LoadAsset<TextAsset>(id.ToString()).text);
				}
				else if (g_AssetBundles.ContainsKey("setting_preview") && g_AssetBundles.ContainsKey("geometry_preview"))
				{
					XmlData.ReadXmlData((string filename) =>
						new XmlTextReader(new StringReader(g_AssetBundles["setting_preview"].LoadAsset<TextAsset>(filename).text)));
					_GEOMETRY_.Reader((uint id) =>
						g_AssetBundles["geometry_preview"].LoadAsset<TextAsset>(id.ToString()).text);
				}

				// j is decremented after the removal so the entry that shifts into slot j is not
				// skipped.
				wwws.RemoveAt (j--);
			}
			// No more than 16 downloads run at once. Each uses the entry's nVer as its cache
			// version, so an unchanged bundle is not downloaded again.
			for (int j = 0; j < wwws.Count && count < 16; j++) {
				if (wwws.Values [j] == null) {
					wwws [wwws.Keys [j]] = WWW.LoadFromCacheOrDownload (path + wwws.Keys [j].id, wwws.Keys [j].nVer);
					++count;
				}
			}
			// Progress is the share of entries removed. With 40 entries and 10 left, it is 0.75.
			GeneralWnd<PatchLoading>.g_Self.SetProgress (1.0f - (float)wwws.Count / (float)XmlData<string, _VERSION_>.Count);
			yield return null;
		}

		// The patch screen stays up for at least 2.4 seconds in total before fading.
		while (Time.realtimeSinceStartup - now < 2.4f)
			yield return null;

		foreach (var p in GeneralWnd<PatchLoading>.g_Self.FadeOut())
			yield return null;

		GeneralWnd<PatchLoading>.DestroyWnd ();

		OnPathcLoaded ();
	}

    protected void OnPathcLoaded()
    {
        // The first run has no saved language, so the language picker opens with Traditional
        // Chinese preselected. A saved but unsupported value also returns to the picker.
        if (!PlayerPrefs.HasKey(Prefs_Language))
        {
            GetLanguage = SystemLanguage.ChineseTraditional;
            GeneralWnd<LanguageWnd>.Create(GetCanvas.transform, "ResGUI/LanguageWnd/LanguageWnd");
            GeneralWnd<LanguageWnd>.g_Self.ObjShow(true);
        }
        else
        {
            var language = (SystemLanguage)PlayerPrefs.GetInt(Prefs_Language);
            switch (language)
            {
                case SystemLanguage.Indonesian:
                case SystemLanguage.Japanese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                case SystemLanguage.English:
                case SystemLanguage.Thai:
                    GetLanguage = language;
                    GeneralWnd<LoginWnd>.Create(GetCanvas.transform, "ResGUI/LoginWnd/LoginWnd");
                    GeneralWnd<LoginWnd>.g_Self.ObjShow(true);
                    break;
                default:
                    GetLanguage = SystemLanguage.ChineseTraditional;
                    GeneralWnd<LanguageWnd>.Create(GetCanvas.transform, "ResGUI/LanguageWnd/LanguageWnd");
                    GeneralWnd<LanguageWnd>.g_Self.ObjShow(true);
                    break;
            }
        }
    }

    public bool m_CleanPlayerPres;
    public bool m_Trial;
}
