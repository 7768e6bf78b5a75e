/*
 * Runs the battle screen. The SetData overloads take server battle messages and use them to
 * create, update, fade or recycle scene objects, which are kept in m_Objects by aid, and each one
 * then calls RefreshUI to redraw the HUD. Touch input from the movement pad, the main skill pad
 * and three skill slots is turned into camera-relative binormals by CalcBinormal and sent to the
 * server as C2B messages; LateUpdate draws the range preview of whichever skill is being aimed,
 * using global shader keywords. When a boss dies or an MVP is decided, KillingBossCo slows time,
 * swings the camera and opens a screenshot mode whose picture can be shared, and Exit unloads the
 * battle scenes and opens the next window. SetData(B2C_CreateBattle) has to run before Start,
 * because Mode and Ready both read m_Protocol.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Jalbevo;
using Facebook.Unity;
using Fabric;
/// <summary>
/// Window with a single instance, reached through g_Self; Awake assigns it. Most UI handlers below
/// are wired to EventTrigger or Button callbacks and read State, which SetData(B2C_UpdateBattle)
/// sets.
/// </summary>
public class BattleWnd : GeneralWnd<BattleWnd>
{
    public Camera m_SceneCamera;
    public Camera m_ToggleCamera;
    public Transform m_Scene;
    public SelfObj m_Self;
    /// <summary>
    /// Every live battle object, keyed by server aid, including the local player's own m_Self. The
    /// SetData overloads are the only code here that adds or removes entries.
    /// </summary>
    public Dictionary<long, BattleObj> m_Objects = new Dictionary<long, BattleObj>();
    /// <summary>
    /// Prototype handed to ComponentRecycler when NewBattleObj needs an item, bullet or bomb
    /// object; m_CachedCharacter plays the same role for characters that are not the local player.
    /// </summary>
    public BattleObj m_CachedObj;
    public CharacterObj m_CachedCharacter;
    public GameObject m_UIs;
    public Image m_ScreenShots;
    public Button m_TakeScreenShotBtn;
    public Button m_ToggleScreenShotBtn;
    public Image m_ToggleScreenShotHead;
    public Text m_ToggleScreenShotText;
    public Light m_ToggleScreenShotLight;
    public RawImage m_ScreenPic;
    public Image m_MVP;
    public Button m_ExitScreenShotBtn;
    public Button m_ShareScreenShotBtn;
    public Button m_ShareScreenShotBtn_Twitter;
    public Text m_ScreenShotText1;
    public Text m_ScreenShotText3;
    public Text m_ScreenShotText4;
    public Image m_ScreenShotMask;
    public Image m_Pad;
    public Image m_Stick;
    public Image m_Pad2;
    public Image m_Stick2;
    public Image m_SkillIcon;
    public Image m_Cooldown;
    public Text m_DeadLine;
    public Image m_Clock;
    public Sprite m_ClockRush;
    public TweenPosition m_ClockTweenPos;
    public TweenRotation m_ClockTweenRota;
    /// <summary>
    /// A Time.realtimeSinceStartup timestamp, not a DateTime. In Irairabou mode Update shows the
    /// whole seconds left until it on the revive button and hides the button once it has passed.
    /// </summary>
    public float ReviveDeadline { get; set; }
    public Text m_Coordinate;
    public Image m_HelpSelfHead;
    public Image m_HilightBossHead;
    public GameObject m_HelpSelf;
    public GameObject m_HilightBoss;
    public GameObject m_ReviveBtn;
    public GameObject m_BossLife;
    public Image m_BossLifeHead;
    public Text m_BossLifeText;
    public Image m_ReviveBtnHead;
    public Text m_ReviveBtnText;
    public UIGrid m_PlayerGrid;
    public Text m_Gold;
    public Text m_Score;
    public Image m_HeadBg;
    public Image m_Head;
    public Image m_MatterBg0;
    public Image m_MatterBg1;
    public Image m_Matter0;
    public Image m_Matter1;
    public Text m_MatterCount0;
    public Text m_MatterCount1;
    public GameObject m_BossInfo;
    public Text m_HpText;
    public Text m_BulletText;
    /// <summary>
    /// Index 0 is the normal head frame and index 1 the boss head frame; RefreshUI picks between
    /// them according to m_Self.IsBoss().
    /// </summary>
    public Sprite[] m_HeadBGIcon = new Sprite[2];
    public Sprite[] m_BossInfoIcon = new Sprite[3];
    public Sprite[] m_MatterBg = new Sprite[5];
    /// <summary>
    /// Filled in Awake from the first four entries of m_MatterBg, keyed by color.
    /// </summary>
    protected Dictionary<DB_StageObj.Color, Sprite> m_MatterBgs = new Dictionary<DB_StageObj.Color, Sprite>();
    public Image[] m_SkillIcons = new Image[3];
    public Image[] m_SkillCooldowns = new Image[3];
    public Image[] m_SkillPads = new Image[3];
    public Image[] m_SkillSticks = new Image[3];
    public ParticleSystem[] m_SkillLoopPars = new ParticleSystem[3];
    public ParticleSystem[] m_SkillOncePars = new ParticleSystem[3];
    /// <summary>
    /// Start and end of each skill slot's cooldown, in server time. Update turns them into the
    /// overlay fill, and the press and cast handlers refuse a slot until the server time reaches
    /// its end value.
    /// </summary>
    protected DateTime[] m_SkillCooldownsFrom = new DateTime[3];
    protected DateTime[] m_SkillCooldownsTo = new DateTime[3];
    /// <summary>
    /// Cooldown window of the main skill fired from m_Pad2. Both ends stay at MinValue until
    /// RefreshUI finds the skill in the server's cooldown list.
    /// </summary>
    protected DateTime m_CooldownFrom = DateTime.MinValue;
    protected DateTime m_CooldownTo = DateTime.MinValue;
    public Sprite m_CDStartEng;
    public Sprite m_CDStartChs;

    public DateTime Ready { get { return m_Protocol.ready; } }
    protected B2C_CreateBattle m_Protocol;
    protected _GEOMETRY_ m_GeoData;
    public _STAGE_ m_StageData;
    public B2C_CreateBattle.Mode Mode { get { return (B2C_CreateBattle.Mode)m_Protocol.mode; } }
    protected Animation m_ToggleScreenShooter;
    protected Material m_ToggleScreenShooterMaterial;
    public Shader m_GrayShader;
    /// <summary>
    /// Cache of gray copies, keyed by source material, so each source is cloned only once;
    /// OnDestroy destroys every copy.
    /// </summary>
    protected Dictionary<Material, Material> m_GrayMats = new Dictionary<Material, Material>();
    public Image[] GrayImgs { get { return m_GrayImgs; } }
    /// <summary>
    /// Starts as an empty array so GrayImgs never returns null before Awake fills it.
    /// </summary>
    protected Image[] m_GrayImgs = new Image[] { };
    public SceneMask m_SceneMask;
    public bool m_LastJumping;
    /// <summary>
    /// Value of IsDizzy() || IsParalysis() from the previous LateUpdate, used there to notice the
    /// frame in which the player recovers.
    /// </summary>
    protected bool m_LastDizzyOrParalysis;
    /// <summary>
    /// m_LastAccelerate holds the last pad direction sent, in whole degrees, or -1 while the pad is
    /// released. m_ConfuseFlag is 0 while the player is not confused and otherwise keeps the bit
    /// mask CalcBinormal picked.
    /// </summary>
    protected int m_LastAccelerate = -1, m_ConfuseFlag;
    public Sway[] m_Sways;
    /// <summary>
    /// HUD rows of the real players, keyed by aid, kept by CreatePlayerObjs and RefreshPlayerObjs.
    /// </summary>
    protected Dictionary<long, PlayerObj> m_PlayerObjs = new Dictionary<long, PlayerObj>();
    public PlayerObj m_PrePlayerObj;
    public Image m_CDStartImg;
    public Image m_Marquee;
    /// <summary>
    /// Marquee clones currently on screen. MarqueeCo uses the count both to delay new entries and
    /// to pick the slot each one stacks into.
    /// </summary>
    protected List<Image> m_CurrentMarquees = new List<Image>();
    /// <summary>
    /// Pointers tracked across frames, keyed by Unity fingerId for touches and by ~button, that is
    /// -1, -2 and -3, for mouse buttons 0 to 2, so the two kinds of key never meet.
    /// </summary>
    protected SortedList<int, Touchex> m_Touches = new SortedList<int, Touchex>();
    /// <summary>
    /// Multi-touch is switched on so the movement pad and a skill pad can be held at the same time;
    /// Exit switches it off again.
    /// </summary>
    protected void Awake()
    {
        g_Self = GetComponent<BattleWnd>();
        Input.multiTouchEnabled = true;
        // Built here rather than in a field initializer because C# field initializers cannot read
        // other instance fields. This is the set of HUD images that SetGrayImage(GrayImgs) turns
        // gray or back.
        m_GrayImgs = new Image[]{
            m_HeadBg, m_MatterBg0, m_MatterBg1, m_Head,
            m_SkillIcon, m_SkillIcons[0], m_SkillIcons[1], m_SkillIcons[2],
            };
        m_MatterBgs.Add(DB_StageObj.Color.None, m_MatterBg[0]);
        m_MatterBgs.Add(DB_StageObj.Color.Fire, m_MatterBg[1]);
        m_MatterBgs.Add(DB_StageObj.Color.Water, m_MatterBg[2]);
        m_MatterBgs.Add(DB_StageObj.Color.Leaf, m_MatterBg[3]);

        m_BossLife.SetActive(false);
        // Adds a HorizonCulling component to the scene camera at runtime.
        m_SceneCamera.gameObject.AddComponent<HorizonCulling>();
        ReviveCoin = false;
        ReviveAD = false;
    }
    /// <summary>
    /// Copies the main camera's viewport rect to both battle cameras, and gives the toggle camera
    /// the scene camera's aspect so the overlaid character model lines up with the scene;
    /// LateUpdate repeats this every frame.
    /// </summary>
    protected override void Ini()
    {
        m_SceneCamera.rect = GameMainObj.g_Self.m_MainCamera.rect;
        m_ToggleCamera.rect = GameMainObj.g_Self.m_MainCamera.rect;
        m_ToggleCamera.aspect = m_SceneCamera.aspect;
    }
    /// <summary>
    /// Tutorial1 starts at once, without the countdown, and only starts music if the battle is
    /// already in Keep state. Every other mode runs ReadyLoading on GameMainObj, which waits for
    /// the server's ready time before revealing the stage.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (Mode == B2C_CreateBattle.Mode.Tutorial1)
        {
            if (State == B2C_UpdateBattle.State.Keep)
            {
                AudioManager.g_Self.PlayBGM(m_StageData.m_Music);
            }
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(m_StageData.m_Scene));
            m_CDStartImg.enabled = false;
            Loading.DestroyWnd();
        }
        else
        {
            GameMainObj.g_Self.StartCoroutine(ReadyLoading(Ready));
        }
    }
    /// <summary>
    /// Chooses the countdown image by language, Simplified Chinese or the English sprite for every
    /// other language, and SetNativeSize then matches the image rect to the new sprite.
    /// </summary>
    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        if (GameMainObj.GetLanguage == SystemLanguage.ChineseSimplified)
        {
            m_CDStartImg.sprite = m_CDStartChs;
        }
        else
        {
            m_CDStartImg.sprite = m_CDStartEng;
        }
        m_CDStartImg.SetNativeSize();
    }
    /// <summary>
    /// Clones the source material on first use and swaps its shader for m_GrayShader; later calls
    /// for the same source return the cached clone.
    /// </summary>
    protected Material GetGrayMaterial(Material src)
    {
        Material dest;
        if (!m_GrayMats.TryGetValue(src, out dest))
        {
            dest = new Material(src);
            dest.shader = m_GrayShader;
            m_GrayMats.Add(src, dest);
        }
        return dest;
    }
    /// <summary>
    /// Turning gray off puts back each image's defaultMaterial, not whatever material it had
    /// before.
    /// </summary>
    public void SetGrayImage(bool gray, params Image[] Imgs)
    {
        foreach (Image i in Imgs)
            i.material = gray ? GetGrayMaterial(i.defaultMaterial) : i.defaultMaterial;
    }
    /// <summary>
    /// Frees what this window made at runtime: the gray material clones, the last screenshot
    /// RenderTexture held by m_ScreenPic, and the pooled material of the screenshot character
    /// model.
    /// </summary>
    protected void OnDestroy()
    {
        foreach (Material mt in m_GrayMats.Values)
            Destroy(mt);
        RenderTexture rt = m_ScreenPic.texture as RenderTexture;
        if (rt != null)
            Destroy(rt);
        if (m_ToggleScreenShooterMaterial != null)
            MaterialRecycler.Recycle(m_ToggleScreenShooterMaterial);
    }

    /// <summary>
    /// Coroutine that leaves the battle. With a null protocol it goes back to the main window;
    /// otherwise it shows the report. It waits in turn for the time-up window, the boss kill
    /// sequence and the closing of the focus window before it unloads scenes.
    /// </summary>
    public IEnumerator Exit(B2C_FinishBattle protocol = null)
    {
        // ReviveAD is read here, before any of the waits below, and that value decides later
        // whether an ad is shown.
        bool revive_ad = ReviveAD;
        // Setting Hilighting makes UI_HelpSelf and UI_HilightBoss return at once while the window
        // is closing.
        Hilighting = true;
        m_HilightBoss.SetActive(false);
        m_HelpSelf.SetActive(false);
        m_ReviveBtn.gameObject.SetActive(false);
        SetGrayImage(false, GrayImgs);
        // Shader keywords are global, so the skill preview shapes would otherwise stay switched on
        // in whatever is shown next.
        Shader.DisableKeyword("_SKILL_CYLINDER");
        Shader.DisableKeyword("_SKILL_FAN");
        Shader.DisableKeyword("_SKILL_RECT");
        ReviveWnd.DestroyWnd();
        // On a time-up finish the deadline label is brought to the final server time first, then
        // the coroutine waits until the TimeUpWnd instance is gone.
        if (protocol != null && protocol.timeUp)
        {
            UpdateDeadline(GData.g_PlayerData.GetTime());
            TimeUpWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/BattleWnd/TimeUpWnd");
            TimeUpWnd.g_Self.ObjShow(true);
            while (TimeUpWnd.g_Self != null)
                yield return null;
        }
        // The report data is stored before any window is created; ReportWnd.g_Self.SetData() below
        // reads it back after ReportWnd.Create.
        ReportWnd.SetData(protocol, m_Self.m_CharacterData);
        // KillingBoss stays true while Time.timeScale is below 1, which lasts until the screenshot
        // mode is left through UI_ExitScreenShot or through a successful share.
        while (KillingBoss)
            yield return null;
        // The loop just below unloads every loaded scene, last index first, so removing a scene
        // never shifts the indexes still to be visited.
        MainScreen.ChangeFocusWnd(null, true);
        while (MainScreen.Closing)
            yield return null;
        // 关闭所有场景，回到主场景
        for (int i = SceneManager.sceneCount - 1; i >= 0; --i)
            SceneManager.UnloadScene(SceneManager.GetSceneAt(i));
        // 是否开启广告 从而复活
        if (revive_ad)
            ShowAd();
        // A null protocol means there is no finish data, so the main window and main BGM come back
        // instead of the report.
        if (protocol == null)
        {
            MainWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
            MainWnd.g_Self.ObjShow(true);
            AudioManager.g_Self.PlayBGM("ResDATA/BGM/main");
        }
        else
        {
            ReportWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/ReportWnd/ReportWnd");
            ReportWnd.g_Self.SetData();
            ReportWnd.g_Self.ObjShow(true);
        }
        // The last two steps wait until every finger is lifted: multi-touch is switched off and
        // canvas raycasts are switched back on only then.
        while (UnityEngine.Input.touchCount > 0)
            yield return null;
        UnityEngine.Input.multiTouchEnabled = false;
        GameMainObj.CanvasRaycast = true;
    }
    //复活显示广告
    private void ShowAd()
    {
        // Nothing is shown unless the "rewardedVideo" placement is ready. The result callback
        // calls ShowAd again on any result other than Finished, so a skipped or failed ad is
        // offered again as long as the placement is still ready.
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = r =>
                {
                    if (r != UnityEngine.Advertisements.ShowResult.Finished)
                    {
                        ShowAd();
                    }
                }
            };
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
        }
    }
    /// <summary>
    /// Ignored while a TutorialWnd exists. The confirmation text is string 148 in Multiple mode and
    /// 149 in any other mode, and confirming only sends C2B_FinishBattle to the server; this method
    /// tears nothing down.
    /// </summary>
    public void UI_Exit()
    {
        if (TutorialWnd.g_Self != null)
            return;
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        string txt = BantimeTool.GetString(Mode == B2C_CreateBattle.Mode.Multiple ? 148u : 149u);
        YesNoWnd.Create(txt, () =>
        {
            C2B_FinishBattle bf = new C2B_FinishBattle();
            NetworkTask.ConnBypass.Send(bf);
        });
    }
    /// <summary>
    /// Only a player turned to stone can ask for a highlight of themselves. Hilighting is set and
    /// both request buttons are hidden before sending, so a second tap cannot send a second
    /// request.
    /// </summary>
    public void UI_HelpSelf()
    {
        if (Hilighting || !m_Self.IsStone())
            return;
        Hilighting = true;
        m_HilightBoss.SetActive(false);
        m_HelpSelf.SetActive(false);
        C2B_BattleHighlight hl = new C2B_BattleHighlight();
        hl.aid = m_Self.Aid;
        NetworkTask.ConnBypass.Send(hl);
    }
    /// <summary>
    /// Sends a highlight request for the first boss found in m_Objects, with the same stone and
    /// Hilighting gates as UI_HelpSelf. If no boss is present nothing is sent and the flags stay as
    /// they were.
    /// </summary>
    public void UI_HilightBoss()
    {
        if (Hilighting || !m_Self.IsStone())
            return;
        foreach (var e in m_Objects.Values)
        {
            if (!e.IsBoss()) continue;
            Hilighting = true;
            m_HilightBoss.SetActive(false);
            m_HelpSelf.SetActive(false);
            C2B_BattleHighlight hl = new C2B_BattleHighlight();
            hl.aid = e.Aid;
            NetworkTask.ConnBypass.Send(hl);
            break;
        }
    }
    /// <summary>
    /// Closes any YesNoWnd or TipWnd that is open, then shows the ReviveWnd, reusing an existing
    /// instance instead of creating a second one.
    /// </summary>
    public void UI_ReviveBtn()
    {
        if (YesNoWnd.g_Self != null)
            YesNoWnd.DestroyWnd();
        if (TipWnd.g_Self != null)
            TipWnd.DestroyWnd();
        if (ReviveWnd.g_Self == null)
            ReviveWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/BattleWnd/ReviveWnd");
        ReviveWnd.g_Self.ObjShow(true);
    }
    /// <summary>
    /// Begins aiming skill slot 0. The press is refused if the player is stone or dead, has no
    /// skill in this slot, is still on cooldown (a warning sound plays), has no skill data, or is
    /// dizzy or paralysed while the skill does not allow casting in that state.
    /// </summary>
    public void UI_PressSkill0(BaseEventData data)
    {
        if (m_Self.IsStone() || m_Self.IsDie()) return;
        // skills.Length <= 0 means slot 0 has no skill; slots 1 and 2 use the bounds 1 and 2 the
        // same way.
        if (m_Self.m_CharacterData.skills.Length <= 0) return;
        if (GData.g_PlayerData.GetTime() < m_SkillCooldownsTo[0])
        {
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/warning");
            return;
        }
        var skill = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[0]);
        if (skill == null) return;
        // dizzy_enable lets a skill pass this check, so it can still be aimed while dizzy or
        // paralysed.
        if (!skill.dizzy_enable)
            if (m_Self.IsDizzy() || m_Self.IsParalysis())
            {
                AudioManager.g_Self.PlaySound("ResDATA/SOUND/warning");
                return;
            }
        m_SkillPads[0].gameObject.SetActive(true);
        m_SkillSticks[0].gameObject.SetActive(true);
        // The stick starts at the press point, measured from the icon's world position with z
        // flattened and bounded by Utility.ClampDistance with 140. Showing the stick is what tells
        // LateUpdate to draw this slot's preview.
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).pressPosition) - m_SkillIcons[0].transform.position;
        d.z = 0;
        Utility.ClampDistance(140, ref d);
        m_SkillSticks[0].transform.localPosition = d;
    }
    /// <summary>
    /// Same gates and setup as UI_PressSkill0, for slot 1; it needs at least two skills.
    /// </summary>
    public void UI_PressSkill1(BaseEventData data)
    {
        if (m_Self.IsStone() || m_Self.IsDie()) return;
        if (m_Self.m_CharacterData.skills.Length <= 1) return;
        if (GData.g_PlayerData.GetTime() < m_SkillCooldownsTo[1])
        {
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/warning");
            return;
        }
        var skill = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[1]);
        if (skill == null) return;
        if (!skill.dizzy_enable)
            if (m_Self.IsDizzy() || m_Self.IsParalysis())
            {
                AudioManager.g_Self.PlaySound("ResDATA/SOUND/warning");
                return;
            }
        m_SkillPads[1].gameObject.SetActive(true);
        m_SkillSticks[1].gameObject.SetActive(true);
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).pressPosition) - m_SkillIcons[1].transform.position;
        d.z = 0;
        Utility.ClampDistance(140, ref d);
        m_SkillSticks[1].transform.localPosition = d;
    }
    /// <summary>
    /// Same gates as UI_PressSkill0, for slot 2; it needs at least three skills.
    /// </summary>
    public void UI_PressSkill2(BaseEventData data)
    {
        if (m_Self.IsStone() || m_Self.IsDie()) return;
        if (m_Self.m_CharacterData.skills.Length <= 2) return;
        if (GData.g_PlayerData.GetTime() < m_SkillCooldownsTo[2])
        {
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/warning");
            return;
        }
        var skill = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[2]);
        if (skill == null) return;
        if (!skill.dizzy_enable)
            if (m_Self.IsDizzy() || m_Self.IsParalysis())
            {
                AudioManager.g_Self.PlaySound ("ResDATA/SOUND/warning");
                return;
            }
        m_SkillPads[2].gameObject.SetActive(true);
        m_SkillSticks[2].gameObject.SetActive(true);
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).pressPosition) - m_SkillIcons[2].transform.position;
        d.z = 0;
        // For this slot the starting stick offset is bounded with 100 instead of 140.
        Utility.ClampDistance(100, ref d);
        m_SkillSticks[2].transform.localPosition = d;
    }
    /// <summary>
    /// Drag handler for slot 0. It has no gates and moves the stick to the pointer, bounded with
    /// 100; LateUpdate reads the stick's offset from the icon as the aim direction.
    /// </summary>
    public void UI_DragSkill0(BaseEventData data)
    {
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_SkillIcons[0].transform.position;
        d.z = 0;
        Utility.ClampDistance(100, ref d);
        m_SkillSticks[0].transform.localPosition = d;
    }
    public void UI_DragSkill1(BaseEventData data)
    {
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_SkillIcons[1].transform.position;
        d.z = 0;
        Utility.ClampDistance(100, ref d);
        m_SkillSticks[1].transform.localPosition = d;
    }
    public void UI_DragSkill2(BaseEventData data)
    {
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_SkillIcons[2].transform.position;
        d.z = 0;
        Utility.ClampDistance(100, ref d);
        m_SkillSticks[2].transform.localPosition = d;
    }
    /// <summary>
    /// Release handler for slot 0. The pad, the stick and all preview keywords are cleared first,
    /// so releasing always ends the preview even when the cast is then refused.
    /// </summary>
    public void UI_CastSkill0(BaseEventData data)
    {
        m_SkillPads[0].gameObject.SetActive(false);
        m_SkillSticks[0].gameObject.SetActive(false);
        Shader.DisableKeyword("_SKILL_CYLINDER");
        Shader.DisableKeyword("_SKILL_FAN");
        Shader.DisableKeyword("_SKILL_RECT");
        // The gates from the press are checked again, without a sound, because the player's state
        // or the cooldown may have changed while the stick was held.
        if (m_Self.IsStone() || m_Self.IsDie()) return;
        if (m_Self.m_CharacterData.skills.Length <= 0) return;
        if (GData.g_PlayerData.GetTime() < m_SkillCooldownsTo[0]) return;
        var skill = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[0]);
        if (skill == null) return;
        if (!skill.dizzy_enable)
            if (m_Self.IsDizzy() || m_Self.IsParalysis()) return;
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_SkillIcons[0].transform.position;
        C2B_BattleCastSkill pcs = new C2B_BattleCastSkill();
        pcs.index = 0;
        // A release inside the dead zone, where the squared offset is below 40, sends a zero
        // binormal. For example a release 3 right and 4 up of the icon gives 9 + 16 = 25, so no
        // direction is sent. Any larger offset is normalized to length 100 before CalcBinormal.
        if (d.sqrMagnitude < 40f)
            pcs.binormal = Vector3.zero;
        else
            pcs.binormal = CalcBinormal(d.normalized * 100f);
        NetworkTask.ConnBypass.Send(pcs);
    }
    public void UI_CastSkill1(BaseEventData data)
    {
        m_SkillPads[1].gameObject.SetActive(false);
        m_SkillSticks[1].gameObject.SetActive(false);
        Shader.DisableKeyword("_SKILL_CYLINDER");
        Shader.DisableKeyword("_SKILL_FAN");
        Shader.DisableKeyword("_SKILL_RECT");
        if (m_Self.IsStone() || m_Self.IsDie()) return;
        if (m_Self.m_CharacterData.skills.Length <= 1) return;
        if (GData.g_PlayerData.GetTime() < m_SkillCooldownsTo[1]) return;
        var skill = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[1]);
        if (skill == null) return;
        if (!skill.dizzy_enable)
            if (m_Self.IsDizzy() || m_Self.IsParalysis()) return;
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_SkillIcons[1].transform.position;
        C2B_BattleCastSkill pcs = new C2B_BattleCastSkill();
        pcs.index = 1;
        if (d.sqrMagnitude < 40f)
            pcs.binormal = Vector3.zero;
        else
            pcs.binormal = CalcBinormal(d.normalized * 100f);
        NetworkTask.ConnBypass.Send(pcs);
    }
    public void UI_CastSkill2(BaseEventData data)
    {
        m_SkillPads[2].gameObject.SetActive(false);
        m_SkillSticks[2].gameObject.SetActive(false);
        Shader.DisableKeyword("_SKILL_CYLINDER");
        Shader.DisableKeyword("_SKILL_FAN");
        Shader.DisableKeyword("_SKILL_RECT");
        if (m_Self.IsStone() || m_Self.IsDie()) return;
        if (m_Self.m_CharacterData.skills.Length <= 2) return;
        if (GData.g_PlayerData.GetTime() < m_SkillCooldownsTo[2]) return;
        var skill = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[2]);
        if (skill == null) return;
        if (!skill.dizzy_enable)
            if (m_Self.IsDizzy() || m_Self.IsParalysis()) return;
        Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_SkillIcons[2].transform.position;
        C2B_BattleCastSkill pcs = new C2B_BattleCastSkill();
        pcs.index = 2;
        if (d.sqrMagnitude < 40f)
            pcs.binormal = Vector3.zero;
        else
            pcs.binormal = CalcBinormal(d.normalized * 100f);
        NetworkTask.ConnBypass.Send(pcs);
    }
    /// <summary>
    /// Draws the range of a skill on the ground by switching on exactly one of the three global
    /// keywords _SKILL_RECT, _SKILL_CYLINDER and _SKILL_FAN and filling its uniforms. The shape is
    /// centred on the player and lies on the face normal of the geometry triangle the player stands
    /// on.
    /// </summary>
    public void UpdateSkillPreview(Vector3 binormal, uint skill)
    {
        _SKILL_ sd = XmlData<uint, _SKILL_>.GetData(skill);
        if (sd == null) return;
        switch (sd.cast_type)
        {
            case _SKILL_.CastType.Bullet:
                // A bullet skill with at most one hit time, or with both cast_param[0] and
                // cast_param[1] at zero, shows a rectangle. The rectangle runs cast_param[2] long
                // along the tangent, which is the cross product of the binormal and the face
                // normal, and uses cast_param[4] as its width when that is above zero, otherwise a
                // value from the _VALUE_ table.
                if (sd.hit_time.Length <= 1 || (sd.cast_param[0] == 0 && sd.cast_param[1] == 0))
                {
                    Shader.EnableKeyword("_SKILL_RECT");
                    Shader.DisableKeyword("_SKILL_CYLINDER");
                    Shader.DisableKeyword("_SKILL_FAN");
                    Shader.SetGlobalVector("_SkillRectCenter", m_Self.Transform.position);
                    Shader.SetGlobalVector("_SkillRectTangent", Vector3.Cross(binormal, m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]).normalized);
                    Shader.SetGlobalVector("_SkillRectBinormal", binormal);
                    Shader.SetGlobalFloat("_SkillRectDistance", sd.cast_param[2]);
                    Shader.SetGlobalFloat("_SkillRectWidth", sd.cast_param[4] > 0 ? sd.cast_param[4] : _VALUE_.GetValue(202));
                }
                else if (Mathf.Abs(sd.cast_param[1] - sd.cast_param[0]) >= 360)
                {
                    // A span of 360 degrees or more between cast_param[0] and cast_param[1] covers
                    // the whole circle, so a cylinder of radius cast_param[2] is drawn instead of
                    // a fan.
                    Shader.EnableKeyword("_SKILL_CYLINDER");
                    Shader.DisableKeyword("_SKILL_FAN");
                    Shader.DisableKeyword("_SKILL_RECT");
                    Shader.SetGlobalVector("_SkillCylinderCenter", m_Self.Transform.position);
                    Shader.SetGlobalFloat("_SkillCylinderRadius", sd.cast_param[2]);
                    Shader.SetGlobalVector("_SkillCylinderNormal", m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]);
                }
                else
                {
                    // Otherwise the fan runs from angle cast_param[0] to cast_param[1]. Traced
                    // with -30 and 30: From = b·cos(-30°) - t·sin(-30°) = 0.866b + 0.5t, and To =
                    // t·sin(30°) - b·cos(30°) = 0.5t - 0.866b.
                    Vector3 t = Vector3.Cross(binormal, m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]).normalized;
                    Shader.EnableKeyword("_SKILL_FAN");
                    Shader.DisableKeyword("_SKILL_CYLINDER");
                    Shader.DisableKeyword("_SKILL_RECT");
                    Shader.SetGlobalVector("_SkillFanCenter", m_Self.Transform.position);
                    Shader.SetGlobalFloat("_SkillFanRadius", sd.cast_param[2]);
                    Shader.SetGlobalVector("_SkillFanNormal", m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]);
                    Shader.SetGlobalVector("_SkillFanFrom", binormal * Mathf.Cos(sd.cast_param[0] / 180f * Mathf.PI) - t * Mathf.Sin(sd.cast_param[0] / 180f * Mathf.PI));
                    Shader.SetGlobalVector("_SkillFanTo", t * Mathf.Sin(sd.cast_param[1] / 180f * Mathf.PI) - binormal * Mathf.Cos(sd.cast_param[1] / 180f * Mathf.PI));
                }
                break;
            case _SKILL_.CastType.Hammer:
                // For a hammer skill, cast_param[0] is the full arc in degrees and cast_param[1]
                // the radius; an arc of 360 or more is drawn as a cylinder.
                if (sd.cast_param[0] >= 360)
                {
                    Shader.EnableKeyword("_SKILL_CYLINDER");
                    Shader.DisableKeyword("_SKILL_FAN");
                    Shader.DisableKeyword("_SKILL_RECT");
                    Shader.SetGlobalVector("_SkillCylinderCenter", m_Self.Transform.position);
                    Shader.SetGlobalFloat("_SkillCylinderRadius", sd.cast_param[1]);
                    Shader.SetGlobalVector("_SkillCylinderNormal", m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]);
                }
                else
                {
                    Vector3 t = Vector3.Cross(binormal, m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]).normalized;
                    // Half of the arc is used on each side of the aim direction. A 90 degree
                    // hammer gives cos = sin = 0.707, so From = 0.707t + 0.707b and To = 0.707t -
                    // 0.707b.
                    float cos = Mathf.Cos(sd.cast_param[0] / 2 / 180f * Mathf.PI);
                    float sin = Mathf.Sin(sd.cast_param[0] / 2 / 180f * Mathf.PI);
                    Shader.EnableKeyword("_SKILL_FAN");
                    Shader.DisableKeyword("_SKILL_CYLINDER");
                    Shader.DisableKeyword("_SKILL_RECT");
                    Shader.SetGlobalVector("_SkillFanCenter", m_Self.Transform.position);
                    Shader.SetGlobalFloat("_SkillFanRadius", sd.cast_param[1]);
                    Shader.SetGlobalVector("_SkillFanNormal", m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]);
                    Shader.SetGlobalVector("_SkillFanFrom", t * sin + binormal * cos);
                    Shader.SetGlobalVector("_SkillFanTo", t * sin - binormal * cos);
                }
                break;
            case _SKILL_.CastType.Bomb:
                // A bomb always shows a circle around the player, with cast_param[0] as its
                // radius.
                Shader.EnableKeyword("_SKILL_CYLINDER");
                Shader.DisableKeyword("_SKILL_FAN");
                Shader.DisableKeyword("_SKILL_RECT");
                Shader.SetGlobalVector("_SkillCylinderCenter", m_Self.Transform.position);
                Shader.SetGlobalFloat("_SkillCylinderRadius", sd.cast_param[0]);
                Shader.SetGlobalVector("_SkillCylinderNormal", m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]);
                break;
            // Summon skills draw no preview shape here.
            case _SKILL_.CastType.Summon:
                return;
            case _SKILL_.CastType.Sprinkle:
            case _SKILL_.CastType.None:
                // For Sprinkle and None a radius of zero or less means there is nothing to draw.
                if (sd.cast_param[0] <= 0) return;
                Shader.EnableKeyword("_SKILL_CYLINDER");
                Shader.DisableKeyword("_SKILL_FAN");
                Shader.DisableKeyword("_SKILL_RECT");
                Shader.SetGlobalVector("_SkillCylinderCenter", m_Self.Transform.position);
                Shader.SetGlobalFloat("_SkillCylinderRadius", sd.cast_param[0]);
                Shader.SetGlobalVector("_SkillCylinderNormal", m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]);
                break;
            case _SKILL_.CastType.Jump:
            case _SKILL_.CastType.Cannon:
            case _SKILL_.CastType.Paradrop:
                {
                    // These three types show a circle where the cast lands. The radius is the
                    // character's own radius for Jump and cast_param[4] otherwise; the distance is
                    // cast_param[0] for Jump and cast_param[2] otherwise.
                    float radius = 0f;
                    float dist = 0f;
                    if (sd.cast_type == _SKILL_.CastType.Jump)
                    {
                        radius = m_Self.m_CharacterData.radius;
                        dist = sd.cast_param[0];
                    }
                    else if (sd.cast_type == _SKILL_.CastType.Cannon)
                    {
                        radius = sd.cast_param[4];
                        dist = sd.cast_param[2];
                    }
                    else if (sd.cast_type == _SKILL_.CastType.Paradrop)
                    {
                        radius = sd.cast_param[4];
                        dist = sd.cast_param[2];
                    }
                    Vector3 tangent = Vector3.Cross(binormal, m_GeoData.m_FaceNormals[m_Self.m_Data.triangle]);
                    int trigEnd = m_Self.m_Data.triangle;
                    int trigCollider;
                    // The first guess for the landing point lies dist units along the normalized
                    // tangent. MoveReflect may change both this point and trigEnd, and its result
                    // picks which of the three branches below places the circle.
                    Vector3 collider = m_Self.Transform.position + tangent.normalized * dist;
                    // 尝试跳跃
                    var result = m_GeoData.MoveReflect(ref trigEnd, binormal, m_Self.Transform.position, ref collider);
                    // A zero result from MoveReflect means the circle is drawn at the point and
                    // triangle it returned.
                    if (result == Vector3.zero)
                    {
                        Shader.EnableKeyword("_SKILL_CYLINDER");
                        Shader.DisableKeyword("_SKILL_FAN");
                        Shader.DisableKeyword("_SKILL_RECT");
                        Shader.SetGlobalVector("_SkillCylinderCenter", collider);
                        Shader.SetGlobalFloat("_SkillCylinderRadius", radius);
                        Shader.SetGlobalVector("_SkillCylinderNormal", m_GeoData.m_FaceNormals[trigEnd]);
                    }
                    else if ((trigCollider = m_GeoData.Jump(m_Self.m_Data.triangle, m_Self.Transform.position, tangent * dist)) >= 0)
                    {
                        // Otherwise, if Jump finds a triangle (an index of 0 or more), the circle
                        // is drawn at that triangle's centre with its normal.
                        Shader.EnableKeyword("_SKILL_CYLINDER");
                        Shader.DisableKeyword("_SKILL_FAN");
                        Shader.DisableKeyword("_SKILL_RECT");
                        Shader.SetGlobalVector("_SkillCylinderCenter", m_GeoData.m_Centers[trigCollider]);
                        Shader.SetGlobalFloat("_SkillCylinderRadius", radius);
                        Shader.SetGlobalVector("_SkillCylinderNormal", m_GeoData.m_FaceNormals[trigCollider]);
                    }
                    else
                    {
                        // If neither case applies, the point and triangle left by MoveReflect are
                        // used again.
                        Shader.EnableKeyword("_SKILL_CYLINDER");
                        Shader.DisableKeyword("_SKILL_FAN");
                        Shader.DisableKeyword("_SKILL_RECT");
                        Shader.SetGlobalVector("_SkillCylinderCenter", collider);
                        Shader.SetGlobalFloat("_SkillCylinderRadius", radius);
                        Shader.SetGlobalVector("_SkillCylinderNormal", m_GeoData.m_FaceNormals[trigEnd]);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Floating joystick: a press moves both the pad and the stick to the touch point and keeps
    /// their z, so movement is measured from wherever the finger went down. Presses are ignored for
    /// a stone player and in the KillBoss, MVP and Finish states.
    /// </summary>
    public void UI_PadPress(BaseEventData data)
    {
        if (m_Self.IsStone() || State == B2C_UpdateBattle.State.KillBoss || State == B2C_UpdateBattle.State.MVP
            || State == B2C_UpdateBattle.State.Finish) return;
        // m_MainCamera.ScreenToWorldPoint turns the screen press point into the world coordinates
        // of the HUD canvas.
        Vector3 position = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).pressPosition);
        m_Pad.transform.position = new Vector3(position.x, position.y, m_Pad.transform.position.z);
        m_Stick.transform.position = new Vector3(position.x, position.y, m_Stick.transform.position.z);
    }
    /// <summary>
    /// Drag handler of the movement pad; it goes on only in the Keep or MVP state and not while the
    /// player is stone. The stick follows the finger within a bound of 100, and the direction is
    /// rounded to one of 16 sectors before it is sent.
    /// </summary>
    public void UI_PadAccelerate(BaseEventData data)
    {
        if (m_Self.IsStone() || State != B2C_UpdateBattle.State.Keep && State != B2C_UpdateBattle.State.MVP
            && State != B2C_UpdateBattle.State.Keep && State != B2C_UpdateBattle.State.Keep) return;
        Vector3 position = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_Pad.transform.position;
        // A zero offset has no direction, so nothing is sent.
        if (position == Vector3.zero) return;
        Utility.ClampDistance(100, ref position);
        m_Stick.transform.position = new Vector3(m_Pad.transform.position.x + position.x, m_Pad.transform.position.y + position.y, m_Stick.transform.position.z);
        // Rounds to the nearest 22.5° sector using integer math. For a drag at 30°: 30 + 360 +
        // 11.25 = 401.25; times 2/45 gives 17.83, cut to 17; 17 % 16 = 1; 1 * 45 / 2 = 22. So the
        // angles sent are whole degrees: 0, 22, 45, 67 and so on.
        int angle = (int)((Mathf.Atan2(position.y, position.x) * 180 / Mathf.PI + 360 + 11.25f) * 2 / 45) % 16 * 45 / 2;
        // A message goes out only when the sector changes, so a steady drag sends nothing new.
        if (m_LastAccelerate == angle) return;
        m_LastAccelerate = angle;
        // m_LastAccelerate has already been updated when this check returns, so LateUpdate can
        // resend the latest sector once a jump, dizziness or paralysis ends.
        if (m_Self.Jumping || m_Self.IsDizzy() || m_Self.IsParalysis()) return;
        position.x = Mathf.Cos(angle * Mathf.PI / 180) * 100;
        position.y = Mathf.Sin(angle * Mathf.PI / 180) * 100;
        C2B_BattleAcceleration bc = new C2B_BattleAcceleration();
        bc.binormal = CalcBinormal(position);
        NetworkTask.ConnBypass.Send(bc);
    }
    /// <summary>
    /// Resetting m_LastAccelerate to -1 stops LateUpdate from resending a direction, and both pad
    /// parts go back to their rest position.
    /// </summary>
    public void UI_PadRelease(BaseEventData data)
    {
        m_LastAccelerate = -1;
        m_Pad.transform.localPosition = new Vector3(0f, 0f, m_Pad.transform.localPosition.z);
        m_Stick.transform.localPosition = new Vector3(0f, 0f, m_Stick.transform.localPosition.z);
        // A zero binormal asks the server to stop moving, but it is not sent while jumping, dizzy
        // or paralysed, or in the KillBoss, MVP and Finish states.
        if (m_Self.Jumping || m_Self.IsDizzy() || m_Self.IsParalysis() || State == B2C_UpdateBattle.State.KillBoss
            || State == B2C_UpdateBattle.State.MVP || State == B2C_UpdateBattle.State.Finish) return;
        C2B_BattleAcceleration bc = new C2B_BattleAcceleration();
        bc.binormal = Vector3.zero;
        NetworkTask.ConnBypass.Send(bc);
    }
    /// <summary>
    /// Starts aiming the main skill. It fails with a warning sound if CanCast refuses or the
    /// cooldown overlay is showing. Enabling m_Stick2 is what marks an aim in progress for
    /// LateUpdate and UI_Pad2Release.
    /// </summary>
    public void UI_Pad2Press(BaseEventData data)
    {
        if (State == B2C_UpdateBattle.State.KillBoss || State == B2C_UpdateBattle.State.MVP || State == B2C_UpdateBattle.State.Finish) return;
        if (!CanCast())
        {
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/warning");
            return;
        }
        if (m_Cooldown.enabled)
        {
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/warning");
            return;
        }
        Vector3 position = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).pressPosition);
        m_Stick2.transform.position = new Vector3(position.x, position.y, m_Stick2.transform.position.z);
        m_Stick2.enabled = true;
    }
    /// <summary>
    /// Drag handler of the main skill pad: the stick follows the pointer relative to m_Pad2,
    /// bounded with 100.
    /// </summary>
    public void UI_Pad2Cast(BaseEventData data)
    {
        if (State == B2C_UpdateBattle.State.KillBoss || State == B2C_UpdateBattle.State.MVP || State == B2C_UpdateBattle.State.Finish) return;
        Vector3 position = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_Pad2.transform.position;
        position.z = 0;
        Utility.ClampDistance(100, ref position);
        m_Stick2.transform.position = new Vector3(m_Pad2.transform.position.x + position.x, m_Pad2.transform.position.y + position.y, m_Stick2.transform.position.z);
    }
    /// <summary>
    /// Ends aiming the main skill. The preview keywords are always cleared, and the stick always
    /// goes back to rest.
    /// </summary>
    public void UI_Pad2Release(BaseEventData data)
    {
        Shader.DisableKeyword("_SKILL_CYLINDER");
        Shader.DisableKeyword("_SKILL_FAN");
        Shader.DisableKeyword("_SKILL_RECT");
        // A cast is sent only if UI_Pad2Press accepted the press, which left m_Stick2 enabled; a
        // caller passing null data cancels without sending. Unlike the slot skills there is no
        // dead zone, so the raw offset goes to CalcBinormal.
        if (data != null && m_Stick2.enabled)
        {
            Vector3 d = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint((data as PointerEventData).position) - m_Pad2.transform.position;
            d.z = 0;
            C2B_BattleCast bc = new C2B_BattleCast();
            bc.binormal = CalcBinormal(d);
            NetworkTask.ConnBypass.Send(bc);
        }
        m_Stick2.transform.localPosition = new Vector3(0f, 0f, m_Stick2.transform.localPosition.z);
        m_Stick2.enabled = false;
    }
    /// <summary>
    /// Shows one sliding notice line. It runs on real time, so its timing does not change while the
    /// boss kill slows Time.timeScale.
    /// </summary>
    protected IEnumerator MarqueeCo(DB_MarqueeData data)
    {
        // A new marquee waits 0.2 s for every marquee already on screen, so with two showing it
        // starts 0.4 s later; this staggers bursts of notices.
        float now = Time.realtimeSinceStartup;
        if (m_CurrentMarquees.Count > 0)
            while (Time.realtimeSinceStartup - now < m_CurrentMarquees.Count * 0.2f)
                yield return null;
        // The template m_Marquee is cloned under its own parent, and only the clones are ever
        // moved or shown.
        Image marquee = UnityEngine.Object.Instantiate<Image>(m_Marquee);
        marquee.transform.parent = m_Marquee.transform.parent;
        m_CurrentMarquees.Add(marquee);
        // Arguments written as "%id" become the character's name and "#id" the skill's name in the
        // current language, or an empty string if the id is not found. The replacement writes into
        // data.args itself.
        for (int i = 0; i < data.args.Length; ++i)
        {
            uint xid;
            if (data.args[i].StartsWith("%") && uint.TryParse(data.args[i].Substring(1), out xid))
            {
                var d = XmlData<uint, _CHARACTER_>.GetData(xid);
                data.args[i] = d != null ? d.name[GameMainObj.GetLanguage] : string.Empty;
            }
            else if (data.args[i].StartsWith("#") && uint.TryParse(data.args[i].Substring(1), out xid))
            {
                var d = XmlData<uint, _SKILL_>.GetData(xid);
                data.args[i] = d != null ? d.name[GameMainObj.GetLanguage] : string.Empty;
            }
        }
        Text text = marquee.GetComponentInChildren<Text>();
        // A message id of 0 with arguments shows the first argument as literal text, not as a
        // lookup in the string table.
        if (data.xid == 0 && data.args.Length > 0)
        {
            text.text = data.args[0];
        }
        else
        {
            text.text = BantimeTool.GetString(data.xid, data.args);
        }
        Outline outline = text.GetComponent<Outline>();
        // The banner widens to fit the text but never becomes narrower than the template.
        marquee.rectTransform.sizeDelta = new Vector2(Mathf.Max(marquee.rectTransform.sizeDelta.x, text.preferredWidth), marquee.rectTransform.sizeDelta.y);
        // Entry slides in from 200 units below the template. The slot is 40 units lower for each
        // earlier marquee, so the first one lands on the template position and the third lands 80
        // units below it.
        Vector3 from = m_Marquee.transform.position - Vector3.up * 200f;
        marquee.transform.position = from;
        marquee.gameObject.SetActive(true);
        Vector3 to = m_Marquee.transform.position - Vector3.up * 40f * (m_CurrentMarquees.Count - 1);
        now = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - now < 0.15f)
        {
            float t = (Time.realtimeSinceStartup - now) / 0.15f;
            // Easing with the square root of t makes the slide fast at first; the alpha of the
            // banner, the text and the outline rises in step over 0.15 s.
            marquee.transform.position = Vector3.Lerp(from, to, Mathf.Pow(t, 0.5f));
            marquee.color = new Color(1, 1, 1, t);
            text.color = new Color(1, 1, 1, t);
            outline.effectColor = new Color(0, 0, 0, t);
            yield return null;
        }
        marquee.transform.position = to;
        marquee.color = Color.white;
        text.color = Color.white;
        outline.effectColor = Color.black;
        now = Time.realtimeSinceStartup;
        // The banner holds in its slot for 0.4 s.
        while (Time.realtimeSinceStartup - now < 0.4f)
            yield return null;
        now = Time.realtimeSinceStartup;
        from = m_Marquee.transform.position + Vector3.up * 200f;
        // Removed from the list before its exit animation, so marquees created from now on can
        // take its slot.
        m_CurrentMarquees.Remove(marquee);
        while (Time.realtimeSinceStartup - now < 0.6f)
        {
            float t = (Time.realtimeSinceStartup - now) / 0.6f;
            // Exit rises toward 200 units above the template with t^4 easing, which starts slowly,
            // and fades out over 0.6 s before the clone is destroyed.
            marquee.transform.position = Vector3.Lerp(to, from, Mathf.Pow(t, 4f));
            marquee.color = new Color(1, 1, 1, 1 - t);
            text.color = new Color(1, 1, 1, 1 - t);
            outline.effectColor = new Color(0, 0, 0, 1 - t);
            yield return null;
        }
        Destroy(marquee.gameObject);
    }
    /// <summary>
    /// The kill-boss sequence is read straight from the global time scale: KillingBossCo sets it to
    /// 0.4, and UI_ExitScreenShot or a successful share puts it back to 1.
    /// </summary>
    public static bool KillingBoss { get { return Time.timeScale < 1f; } }
    /// <summary>
    /// PlayerPrefs key for the screenshot character toggle; a missing key reads as 1, which means
    /// on.
    /// </summary>
    public static string Prefs_ToggleScreenShot { get { return "ToggleScreenShot"; } }
    public static string Prefs_Vibrate { get { return "Vibrate"; } }
    /// <summary>
    /// Plays the boss kill scene. It closes the dialogs, hides the share and exit parts of the
    /// screenshot panel, starts the fireworks and music, slows time to 0.4, then swings the scene
    /// camera to a fixed angle on the boss and switches the HUD over to the screenshot layer.
    /// </summary>
    protected IEnumerator KillingBossCo(CharacterObj boss)
    {
        ReviveWnd.DestroyWnd();
        YesNoWnd.DestroyWnd();
        TipWnd.DestroyWnd();
        m_ShareScreenShotBtn.gameObject.SetActive(false);
        m_ShareScreenShotBtn_Twitter.gameObject.SetActive(false);
        m_ExitScreenShotBtn.gameObject.SetActive(false);
        m_ScreenPic.transform.parent.gameObject.SetActive(false);
        m_ScreenShotText4.transform.parent.gameObject.SetActive(false);
        StartCoroutine(PlayFireworkCo(boss));
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/kill_boss");
        AudioManager.g_Self.PlayBGM("ResDATA/BGM/loop");
        float now = Time.realtimeSinceStartup;
        Time.timeScale = 0.4f;
        float from_ortho = m_SceneCamera.orthographicSize;
        Vector3 from_position = m_SceneCamera.transform.position;
        Quaternion from_rotation = m_SceneCamera.transform.rotation;
        float to_ortho = 4000f;
        // The target view is pitched 45° and turned 150° in the boss's own frame, and the camera
        // sits 24000 units behind the boss along that rotation.
        Quaternion to_rotation = boss.Transform.rotation * Quaternion.Euler(45f, 150f, 0f);
        Vector3 to_position = boss.Transform.position + to_rotation * new Vector3(0f, 0f, -24000f);
        while (Time.realtimeSinceStartup - now < 0.6f)
        {
            // Real-time tween over 0.6 s; the power of 0.2 makes most of the move happen right at
            // the start.
            float t = Mathf.Pow((Time.realtimeSinceStartup - now) / 0.6f, 0.2f);
            m_SceneCamera.orthographicSize = Mathf.Lerp(from_ortho, to_ortho, t);
            m_SceneCamera.transform.position = Vector3.Lerp(from_position, to_position, t);
            m_SceneCamera.transform.rotation = Quaternion.Slerp(from_rotation, to_rotation, t);
            yield return null;
        }
        m_SceneCamera.orthographicSize = to_ortho;
        m_SceneCamera.transform.position = to_position;
        m_SceneCamera.transform.rotation = to_rotation;
        m_Pad.transform.parent.gameObject.SetActive(false);
        m_Pad2.transform.parent.gameObject.SetActive(false);
        m_UIs.SetActive(false);
        m_ScreenShots.gameObject.SetActive(true);
        m_ScreenShotMask.gameObject.SetActive(false);

        Shader.DisableKeyword("_SKILL_CYLINDER");
        Shader.DisableKeyword("_SKILL_FAN");
        Shader.DisableKeyword("_SKILL_RECT");
        // Screenshot mode opens with the character toggle in its saved state.
        StartCoroutine(ToggleScreenShot(PlayerPrefs.GetInt(Prefs_ToggleScreenShot, 1) > 0));
    }
    /// <summary>
    /// Places the firework effect at the boss and plays a firework sound when a burst shows, at
    /// most once every 5 real seconds. The loop ends once the effect instance is destroyed.
    /// </summary>
    protected IEnumerator PlayFireworkCo(CharacterObj boss)
    {
        ParticleSystem par = UnityEngine.Object.Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Partical/1042/1042"));
        BantimeTool.SetLayerRecursively(par.gameObject, m_Scene.gameObject.layer);
        par.transform.parent = m_Scene;
        par.transform.position = boss.Transform.position;
        par.transform.rotation = boss.Transform.rotation;
        // Starting from float.MinValue makes the first burst pass the 5 second check at once.
        float now = float.MinValue;
        ParticleSystem par0 = par.transform.FindChild("3002").GetComponent<ParticleSystem>();
        ParticleSystem par1 = par.transform.FindChild("3002 (3)").GetComponent<ParticleSystem>();
        // Particle counts from the previous frame; a rise in either named child system counts as a
        // new burst.
        int count0 = par0.particleCount, count1 = par1.particleCount;
        while (par != null)
        {
            if (Time.realtimeSinceStartup - now > 5f)
                if (par0.particleCount > count0 || par1.particleCount > count1)
                {
                    now = Time.realtimeSinceStartup;
                    AudioManager.g_Self.PlaySound("ResDATA/SOUND/firework");
                }
            count0 = par0.particleCount;
            count1 = par1.particleCount;
            yield return null;
        }
    }
    /// <summary>
    /// Shows or hides the player's own model in the corner of the screenshot view. The label text,
    /// "ON" or "OFF", doubles as the flag shared by concurrent runs: a run stops animating as soon
    /// as a newer toggle has changed the label.
    /// </summary>
    protected IEnumerator ToggleScreenShot(bool toggle)
    {
        BantimeTool.GetIcon(m_ToggleScreenShotHead, m_Self.m_CharacterData.icon);
        m_ToggleScreenShotHead.SetNativeSize();
        float time = 0.6f;
        // The model moves only along local y, from -12000 when hidden to -3000 when fully raised,
        // in the toggle camera's space.
        Vector3 on_position = new Vector3(-3200f, -3000f, 10000f), off_position = new Vector3(-3200f, -12000f, 10000f);
        if (toggle)
        {
            m_ToggleScreenShotHead.transform.localPosition = new Vector3(-20f, m_ToggleScreenShotHead.transform.localPosition.y, m_ToggleScreenShotHead.transform.localPosition.z);
            m_ToggleScreenShotText.text = "ON";
            // Built once, from the pool in NewAnimation, and kept afterwards. Its renderers that
            // use the normal material get a pooled copy with the screenshot shader; OnDestroy
            // gives that copy back to MaterialRecycler.
            if (m_ToggleScreenShooter == null)
            {
                m_ToggleScreenShotLight.enabled = true;
                m_ToggleScreenShooter = NewAnimation(m_Self.m_CharacterData.model);
                BantimeTool.SetLayerRecursively(m_ToggleScreenShooter.gameObject, m_ToggleScreenShotLight.gameObject.layer);
                m_ToggleScreenShooter.transform.parent = m_ToggleCamera.transform;
                m_ToggleScreenShooter.transform.localPosition = off_position;
                m_ToggleScreenShooter.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                m_ToggleScreenShooter.transform.localScale = Vector3.one * m_Self.m_CharacterData.ui_scale * 40f;
                m_ToggleScreenShooter.gameObject.SetActive(true);
                if (m_ToggleScreenShooterMaterial != null)
                    MaterialRecycler.Recycle(m_ToggleScreenShooterMaterial);
                m_ToggleScreenShooterMaterial = MaterialRecycler.New(m_ToggleScreenShooter.GetComponent<WaitAnimation>().m_NormalMaterial);
                m_ToggleScreenShooterMaterial.shader = Shader.Find("Jalbevo/ScreenshotDiffuse");
                foreach (Renderer r in m_ToggleScreenShooter.GetComponentsInChildren<Renderer>())
                    if (r.sharedMaterial == m_ToggleScreenShooter.GetComponent<WaitAnimation>().m_NormalMaterial)
                        r.sharedMaterial = m_ToggleScreenShooterMaterial;
            }
            m_ToggleScreenShooter.gameObject.SetActive(true);
            m_ToggleScreenShooter.Play("win01");
            m_ToggleScreenShooter.GetComponent<WaitAnimation>().enabled = false;
            // Backdates the start by the share of the distance already covered, so a toggle made
            // during a half-finished animation goes on from the model's current height.
            float now = Time.realtimeSinceStartup - Mathf.InverseLerp(off_position.y, on_position.y, m_ToggleScreenShooter.transform.localPosition.y) * time;
            while (m_ToggleScreenShotText.text == "ON" && Time.realtimeSinceStartup - now < time)
            {
                // The rise follows sin of up to 3π/4. The model peaks at the "on" height two
                // thirds of the way in, where sin = 1, then settles at sin(135°) = 0.707, that is
                // y = -12000 + 9000 × 0.707 ≈ -5636.
                float t = Mathf.Sin((Time.realtimeSinceStartup - now) / time * Mathf.PI * 3f / 4f);
                m_ToggleScreenShooter.transform.localPosition = off_position + (on_position - off_position) * t;
                yield return null;
            }
            // The end pose is set only if no newer toggle has taken over in the meantime.
            if (m_ToggleScreenShotText.text == "ON")
                m_ToggleScreenShooter.transform.localPosition = Vector3.Lerp(off_position, on_position, Mathf.Sin(Mathf.PI * 3f / 4f));
        }
        else
        {
            // Hiding lowers the model in a straight line over 0.6 s and then deactivates it,
            // unless a newer toggle turns it back on first.
            m_ToggleScreenShotHead.transform.localPosition = new Vector3(20f, m_ToggleScreenShotHead.transform.localPosition.y, m_ToggleScreenShotHead.transform.localPosition.z);
            m_ToggleScreenShotText.text = "OFF";
            if (m_ToggleScreenShooter != null && m_ToggleScreenShooter.gameObject.activeSelf)
            {
                float now = Time.realtimeSinceStartup - Mathf.InverseLerp(on_position.y, off_position.y, m_ToggleScreenShooter.transform.localPosition.y) * time;
                while (m_ToggleScreenShotText.text == "OFF" && Time.realtimeSinceStartup - now < time)
                {
                    m_ToggleScreenShooter.transform.localPosition = Vector3.Lerp(on_position, off_position, (Time.realtimeSinceStartup - now) / time);
                    yield return null;
                }
                if (m_ToggleScreenShotText.text == "OFF")
                {
                    m_ToggleScreenShooter.transform.localPosition = off_position;
                    m_ToggleScreenShooter.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Flips the saved preference, where a missing key counts as on, and starts the matching
    /// animation. Earlier runs stop on their own because the label text changes.
    /// </summary>
    public void UI_ToggleScreenShot()
    {
        if (PlayerPrefs.GetInt(Prefs_ToggleScreenShot, 1) > 0)
        {
            PlayerPrefs.SetInt(Prefs_ToggleScreenShot, 0);
            StartCoroutine(ToggleScreenShot(false));
        }
        else
        {
            PlayerPrefs.SetInt(Prefs_ToggleScreenShot, 1);
            StartCoroutine(ToggleScreenShot(true));
        }
    }
    /// <summary>
    /// Camera control in screenshot mode. Two touches pinch-zoom; a single drag orbits the camera
    /// around the first boss found, or around the player if no boss is found.
    /// </summary>
    public void UI_DragScreenShot(BaseEventData data)
    {
        if (Input.touchCount >= 2)
        {
            // d0 is the current distance between the fingers and d1 their distance one frame
            // earlier; spreading them 20 pixels further apart lowers orthographicSize by 200,
            // which zooms in, within the range 3000 to 5000.
            float d0 = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            float d1 = Vector2.Distance(Input.touches[0].position - Input.touches[0].deltaPosition, Input.touches[1].position - Input.touches[1].deltaPosition);
            m_SceneCamera.orthographicSize -= (d0 - d1) * 10f;
            m_SceneCamera.orthographicSize = Mathf.Clamp(m_SceneCamera.orthographicSize, 3000f, 5000f);
        }
        else
        {
            CharacterObj c = m_Objects.Values.FirstOrDefault(obj => obj.IsBoss()) as CharacterObj;
            if (c == null) c = m_Self;
            Vector3 d = c.Transform.position - m_SceneCamera.transform.position;
            // Expresses the camera-to-target direction in the target's own axes, so pitch and yaw
            // below are relative to how the character stands.
            d = new Vector3(Vector3.Dot(d, c.Transform.right), Vector3.Dot(d, c.Transform.up), Vector3.Dot(d, c.Transform.forward));
            Vector3 rotation;
            // Turns the current direction into pitch and yaw angles so the drag can be added to
            // them; the pitch is then kept between 9° and 75°.
            rotation.x = Mathf.Asin(-d.y / d.magnitude) * 180f / Mathf.PI;
            rotation.y = Mathf.Atan2(d.x, d.z) * 180f / Mathf.PI;
            rotation.z = 0f;
            rotation.x = Mathf.Clamp(rotation.x - (data as PointerEventData).delta.y, 9f, 75f);
            rotation.y += (data as PointerEventData).delta.x;
            m_SceneCamera.transform.rotation = c.Transform.rotation * Quaternion.Euler(rotation);
            // The camera is placed 9000 units back from the target along the new rotation, so it
            // always looks at the target from a fixed distance.
            m_SceneCamera.transform.position = c.Transform.position + m_SceneCamera.transform.rotation * Vector3.back * 9000f;
        }
    }
    /// <summary>
    /// Mouse-wheel zoom: 100 units of orthographicSize per scroll step, kept within the same 3000
    /// to 5000 range as pinching.
    /// </summary>
    public void UI_ScrollScreenShot(BaseEventData data)
    {
        m_SceneCamera.orthographicSize -= (data as PointerEventData).scrollDelta.y * 100f;
        m_SceneCamera.orthographicSize = Mathf.Clamp(m_SceneCamera.orthographicSize, 3000f, 5000f);
    }
    public void UI_TakeScreenShot()
    {
        StartCoroutine(UI_TakeScreenShotCo());
    }
    /// <summary>
    /// Takes the screenshot. It locks the buttons and drag input, waits 0.2 real seconds for the UI
    /// to update, draws the scene into an 800×600 texture, sets the caption texts and animates the
    /// photo in; at the end only the share and exit buttons are active.
    /// </summary>
    protected IEnumerator UI_TakeScreenShotCo()
    {
        m_TakeScreenShotBtn.enabled = false;
        m_ToggleScreenShotBtn.gameObject.SetActive(false);
        m_ScreenShots.GetComponent<EventTrigger>().enabled = false;
        float now = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - now < 0.2f) // wait for gui refresh
            yield return null;
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/screenshot");
        m_ScreenShots.color = new Color(0f, 0f, 0f, 0f);
        m_ScreenShotMask.gameObject.SetActive(true);

        // A temporary camera copies the scene camera so the shot can be drawn at a fixed 4:3 size
        // no matter what the screen's viewport is.
        Camera camera = new GameObject().AddComponent<Camera>();
        camera.transform.parent = m_SceneCamera.transform.parent;
        camera.CopyFrom(m_SceneCamera);
        camera.aspect = 800f / 600f;
        camera.rect = new Rect(0, 0, 1, 1);
        RenderTexture rt = new RenderTexture(800, 600, 16);
        RenderTexture.active = rt;
        camera.targetTexture = rt;
        camera.Render();
        // The same camera then copies the toggle camera and draws into the same texture after the
        // first render, so the character model is laid over the scene.
        camera.CopyFrom(m_ToggleCamera);
        camera.aspect = 800f / 600f;
        camera.rect = new Rect(0, 0, 1, 1);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = null;
        // Each shot replaces m_ScreenPic.texture with a new RenderTexture.
        m_ScreenPic.texture = rt;
        m_ScreenPic.transform.parent.gameObject.SetActive(true);
        m_MVP.gameObject.SetActive(State == B2C_UpdateBattle.State.MVP);
        camera.targetTexture = null;
        Destroy(camera.gameObject);
        // The caption is a random line from the stage's boss list or player list, depending on
        // whether the player is the boss, filled in with the account name.
        m_ScreenShotText1.text = BantimeTool.GetString(Utility.GetRandomItem(m_Self.IsBoss() ? m_StageData.photo_boss : m_StageData.photo_player), GData.g_PlayerData.GetAccountData.name);
        if (Mode == B2C_CreateBattle.Mode.Irairabou)
        {
            // For Irairabou mode param is taken away from the value 219 and shown as seconds.
            BantimeTool.GetString(m_ScreenShotText3, 251u, new TimeSpan(Jalbevo._VALUE_.GetValue(219) - (m_Self.m_Data as DB_StageCharacter).param).TotalSeconds);
        }
        else
        {
            // Every mode other than Irairabou shows the score and gold labels as they currently
            // read on the HUD.
            BantimeTool.GetString(m_ScreenShotText3, 210u, m_Score.text, m_Gold.text);
        }
        // Both animation loops measure from this same start time. The fade takes 0.2 s; the scale
        // loop then runs until 0.6 s, so its t starts near 0.33, and the photo shrinks from 1.25
        // to 1 while it turns to 9°.
        now = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - now < 0.2f)
        {
            float t = (Time.realtimeSinceStartup - now) / 0.2f;
            m_ScreenShots.color = new Color(1, 1, 1, t);
            yield return null;
        }
        while (Time.realtimeSinceStartup - now < 0.6f)
        {
            float t = (Time.realtimeSinceStartup - now) / 0.6f;
            m_ScreenShots.transform.GetChild(0).localScale = Vector3.one * Mathf.Lerp(1.25f, 1f, t);
            m_ScreenShots.transform.GetChild(0).rotation = Quaternion.Euler(0, 0, t * 9f);
            yield return null;
        }
        // The saved login type decides which share button is offered: Twitter logins get the
        // Twitter button and string 262, every other login type gets the other button and string
        // 209.
        LOGIN_TYPE v = (LOGIN_TYPE)PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType);
        m_ScreenShots.transform.GetChild(0).localScale = Vector3.one;
        m_ScreenShots.transform.GetChild(0).rotation = Quaternion.Euler(0, 0, 9f);
        if (v == LOGIN_TYPE.TWITTER)
        {
            m_ShareScreenShotBtn_Twitter.gameObject.SetActive(true);
            BantimeTool.GetString(m_ScreenShotText4, 262u, _VALUE_.GetValue(4));
        }
        else
        {
            m_ShareScreenShotBtn.gameObject.SetActive(true);
            BantimeTool.GetString(m_ScreenShotText4, 209u, _VALUE_.GetValue(4));
        }
        m_ExitScreenShotBtn.gameObject.SetActive(true);
        // The share reward line shows only outside the Single, Tutorial1 and Tutorial2 modes, and
        // only when the date of share_screen_shot is not today's date in server time.
        m_ScreenShotText4.transform.parent.gameObject.SetActive(Mode != B2C_CreateBattle.Mode.Single && Mode != B2C_CreateBattle.Mode.Tutorial1 
                                                                && Mode != B2C_CreateBattle.Mode.Tutorial2 && GData.g_PlayerData.GetTime().Date != GData.g_PlayerData.GetAccountData.share_screen_shot.Date);
    }
    /// <summary>
    /// Setting the time scale back to 1 is what ends KillingBoss and lets a waiting Exit go on.
    /// </summary>
    public void UI_ExitScreenShot()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        Time.timeScale = 1f;
    }
    public void UI_ShareScreenShot()
    {
        StartCoroutine(UI_ShareScreenShotCo());
    }
    /// <summary>
    /// Runs the IEnumerable share routine one step per frame; each yield in ShareScreenShotCo
    /// becomes one frame here.
    /// </summary>
    public IEnumerator UI_ShareScreenShotCo()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        foreach (object o in ShareScreenShotCo())
            yield return null;
    }
    /// <summary>
    /// Facebook share. It draws only the photo frame into a PNG, makes sure the SDK is initialized
    /// and has a token with the needed permissions, posts the image to "me/photos" and then reports
    /// the share to the game server. Any failure shows string 45 and ends the routine.
    /// </summary>
    public IEnumerable ShareScreenShotCo()
    {
        // The reward line is hidden during the capture and its earlier visibility is put back
        // afterwards.
        bool text4_active = m_ScreenShotText4.transform.parent.gameObject.activeSelf;
        m_ScreenShotText4.transform.parent.gameObject.SetActive(false);
        Vector3 position = m_ScreenPic.transform.parent.position;
        Quaternion rotation = m_ScreenPic.transform.parent.rotation;
        // The frame is moved to the origin with no rotation so the capture camera, which copies
        // the main camera, sees it head-on; its position and rotation are put back after the
        // capture.
        m_ScreenPic.transform.parent.position = Vector3.zero;
        m_ScreenPic.transform.parent.rotation = Quaternion.identity;
        Camera camera = new GameObject().AddComponent<Camera>();
        camera.transform.parent = m_SceneCamera.transform.parent;
        camera.CopyFrom(GameMainObj.g_Self.m_MainCamera);
        // A Canvas on m_ScreenPic with worldCamera set to the capture camera. The camera's culling
        // mask keeps only the frame's layer.
        Canvas canvas = m_ScreenPic.gameObject.AddComponent<Canvas>();
        canvas.worldCamera = camera;
        Vector2 size = (m_ScreenPic.transform.parent as RectTransform).sizeDelta;
        camera.cullingMask = 1 << m_ScreenPic.transform.parent.gameObject.layer;
        camera.aspect = size.x / size.y;
        // With orthographicSize set to half the frame height and the aspect set to the frame's own
        // ratio, the frame fills the render texture exactly, one pixel per unit.
        camera.orthographicSize = size.y / 2;
        camera.rect = new Rect(0, 0, 1, 1);
        RenderTexture rt = new RenderTexture((int)size.x, (int)size.y, 16);
        RenderTexture.active = rt;
        camera.targetTexture = rt;
        camera.Render();
        Texture2D tex = new Texture2D((int)size.x, (int)size.y);
        // ReadPixels copies from RenderTexture.active, which is why rt is made active before the
        // render and cleared only afterwards.
        tex.ReadPixels(new Rect(0f, 0f, (int)size.x, (int)size.y), 0, 0);
        tex.Apply();
        RenderTexture.active = null;
        camera.targetTexture = null;
        Destroy(camera.gameObject);
        Destroy(canvas);
        // Sets the main canvas's worldCamera back to the main camera after the capture.
        GameMainObj.GetCanvas.GetComponent<Canvas>().worldCamera = GameMainObj.g_Self.m_MainCamera;
        m_ScreenShotText4.transform.parent.gameObject.SetActive(text4_active);
        m_ScreenPic.transform.parent.position = position;
        m_ScreenPic.transform.parent.rotation = rotation;
        WWWForm form = new WWWForm();
        form.AddBinaryData("image", tex.EncodeToPNG(), "ScreenShot.png");
        // The PNG bytes are already in the form, so the render texture and the texture can be
        // destroyed before the upload.
        Destroy(rt);
        Destroy(tex);
        if (LoadingWnd.g_Self == null)
        {
            LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
            LoadingWnd.g_Self.ObjShow(true);
        }
        // Waits for the init callback if the Facebook SDK is not yet initialized.
        if (!FB.IsInitialized)
        {
            bool inited = false;
            FB.Init(() => { inited = true; });
            while (!inited)
                yield return null;        // Initialize the Facebook SDK
        }
        // A new login is asked for when there is no token, or when the token lacks either
        // publish_actions or user_photos; a cancelled login or one with an error ends the share.
        if (AccessToken.CurrentAccessToken == null || AccessToken.CurrentAccessToken.TokenString == null
            || !AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")
            || !AccessToken.CurrentAccessToken.Permissions.Contains("user_photos"))
        {
            IResult result = null;
            FB.LogInWithPublishPermissions(new string[] { "publish_actions" }, r => result = r);
            while (result == null)
                yield return null;
            if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
            {
                LoadingWnd.DestroyWnd();
                TipWnd.Create(BantimeTool.GetString(45u));
                yield break;
            }
        }
        IResult result2 = null;
        // set caption
        form.AddField("access_token", AccessToken.CurrentAccessToken.TokenString);
        form.AddField("caption", BantimeTool.GetString(261u, string.Empty));
        // Posts the form with the token and caption to the Graph API; the callback fills result2,
        // which the loop below waits for.
        FB.API("me/photos", HttpMethod.POST, r => result2 = r, form);
        while (result2 == null)
            yield return null;
        if (result2.Cancelled || !string.IsNullOrEmpty(result2.Error))
        {
            LoadingWnd.DestroyWnd();
            TipWnd.Create(BantimeTool.GetString(45u));
            yield break;
        }
        else
        {
            // After a successful post the game server is told about the share. Only its Success
            // state gives the success tip, whose close callback puts the time scale back.
            C2B_ShareScreenShot send = new C2B_ShareScreenShot();
            var r = NetworkTask.ConnBypass.Send(send);
            while (r.state == NetworkResult.State.Processing)
                yield return null;
            if (r.state == NetworkResult.State.Success)
            {
                LoadingWnd.DestroyWnd();
                TipWnd.Create(BantimeTool.GetString(46u), () => { Time.timeScale = 1f; });
                yield break;
            }
            else
            {
                LoadingWnd.DestroyWnd();
                TipWnd.Create(BantimeTool.GetString(45u));
                yield break;
            }
        }
    }
    public void UI_ShareScreenShot_Twitter()
    {
        StartCoroutine(UI_ShareScreenShotCo_Twitter());
    }
    /// <summary>
    /// Twitter share. It is refused with a note unless a Fabric Twitter session exists and the
    /// saved login type is Twitter.
    /// </summary>
    public IEnumerator UI_ShareScreenShotCo_Twitter()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        if (Fabric.Twitter.Twitter.Session == null || PlayerPrefs.GetInt(LoginWnd.Prefs_LoginType) != (int)LOGIN_TYPE.TWITTER)
        {
            BantimeTool.SendNote(RESULT.twitter_not_login);
            yield break;
        }
        foreach (object o in ShareScreenShotCo_Twitter())
            yield return null;
    }
    /// <summary>
    /// Makes the same single-frame capture as ShareScreenShotCo, then posts it with TwitterAPI and
    /// reports the share to the game server. Here the textures are destroyed only after the post
    /// and the server call.
    /// </summary>
    public IEnumerable ShareScreenShotCo_Twitter()
    {
        bool text4_active = m_ScreenShotText4.transform.parent.gameObject.activeSelf;
        m_ScreenShotText4.transform.parent.gameObject.SetActive(false);
        Vector3 position = m_ScreenPic.transform.parent.position;
        Quaternion rotation = m_ScreenPic.transform.parent.rotation;
        m_ScreenPic.transform.parent.position = Vector3.zero;
        m_ScreenPic.transform.parent.rotation = Quaternion.identity;
        Camera camera = new GameObject().AddComponent<Camera>();
        camera.transform.parent = m_SceneCamera.transform.parent;
        camera.CopyFrom(GameMainObj.g_Self.m_MainCamera);
        Canvas canvas = m_ScreenPic.gameObject.AddComponent<Canvas>();
        canvas.worldCamera = camera;
        Vector2 size = (m_ScreenPic.transform.parent as RectTransform).sizeDelta;
        camera.cullingMask = 1 << m_ScreenPic.transform.parent.gameObject.layer;
        camera.aspect = size.x / size.y;
        camera.orthographicSize = size.y / 2;
        camera.rect = new Rect(0, 0, 1, 1);
        RenderTexture rt = new RenderTexture((int)size.x, (int)size.y, 16);
        RenderTexture.active = rt;
        camera.targetTexture = rt;
        camera.Render();
        Texture2D tex = new Texture2D((int)size.x, (int)size.y);
        tex.ReadPixels(new Rect(0f, 0f, (int)size.x, (int)size.y), 0, 0);
        tex.Apply();
        RenderTexture.active = null;
        camera.targetTexture = null;
        Destroy(camera.gameObject);
        Destroy(canvas);
        GameMainObj.GetCanvas.GetComponent<Canvas>().worldCamera = GameMainObj.g_Self.m_MainCamera;
        m_ScreenShotText4.transform.parent.gameObject.SetActive(text4_active);
        m_ScreenPic.transform.parent.position = position;
        m_ScreenPic.transform.parent.rotation = rotation;
        if (LoadingWnd.g_Self == null)
        {
            LoadingWnd.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
            LoadingWnd.g_Self.ObjShow(true);
        }
        // done and ok are set by the PostTweet callback, which runs on GameMainObj's coroutine.
        bool done = false, ok = false;
        GameMainObj.g_Self.StartCoroutine(TwitterAPI.API.PostTweet(tex, BantimeTool.GetString(261u, DateTime.Now), b =>
        {
            done = true;
            ok = b;
        }));
        while (!done) yield return null;
        // The server is told only after a successful tweet, and its answer decides the final ok.
        if (ok)
        {
            C2B_ShareScreenShot send = new C2B_ShareScreenShot();
            var r = NetworkTask.ConnBypass.Send(send);
            while (r.state == NetworkResult.State.Processing)
                yield return null;
            ok = r.state == NetworkResult.State.Success;
        }
        // The loading window always closes; the success tip, string 46, puts the time scale back
        // when it is closed, and the failure tip is string 45.
        LoadingWnd.DestroyWnd();
        if (ok)
            TipWnd.Create(BantimeTool.GetString(46u), () => { Time.timeScale = 1f; });
        else
            TipWnd.Create(BantimeTool.GetString(45u));
        Destroy(rt);
        Destroy(tex);
    }
    /// <summary>
    /// Set once the deadline drops below a minute; CanRevive refuses revives in Irairabou while it
    /// is true.
    /// </summary>
    public bool Rush { get; protected set; }
    /// <summary>
    /// Switches to the last-minute state: clock tweens and sprite. If the stage has its own rush
    /// music, it differs from the main music and is not empty, "fight2" plays once without looping,
    /// and the rush music starts after it ends.
    /// </summary>
    protected IEnumerator RushCo()
    {
        Rush = true;
        if (Mode == B2C_CreateBattle.Mode.Irairabou)
            ReviveWnd.DestroyWnd();
        m_ClockTweenPos.enabled = true;
        m_ClockTweenRota.enabled = true;
        m_Clock.sprite = m_ClockRush;
        if (m_StageData.m_RushMusic != string.Empty && m_StageData.m_RushMusic != m_StageData.m_Music)
        {
            AudioManager.g_Self.PlayBGM("ResDATA/BGM/fight2");
            AudioSource audio = AudioManager.g_Self.GetComponent<AudioSource>();
            // Loop is switched off on the AudioManager's source so that isPlaying turns false when
            // the clip ends.
            audio.loop = false;
            while (audio.isPlaying)
                yield return null;
            AudioManager.g_Self.PlayBGM(m_StageData.m_RushMusic);
        }
    }
    /// <summary>
    /// Writes the battle clock as m:ss. With no deadline (MaxValue) it counts up the seconds since
    /// ready, or shows 0 before ready; otherwise it counts down, showing the full length before
    /// ready.
    /// </summary>
    protected void UpdateDeadline(DateTime now)
    {
        int second;
        // Seconds are rounded up. With a deadline 180 s after ready, any time before ready shows
        // "3:00"; at 65.2 s before the deadline, Ceiling gives 66 and the label reads "1:06".
        if (m_Protocol.dead_line == DateTime.MaxValue && now < m_Protocol.ready)
            second = 0;
        else if (m_Protocol.dead_line == DateTime.MaxValue)
            second = (int)Math.Ceiling((now - m_Protocol.ready).TotalSeconds);
        else if (now < m_Protocol.ready)
            second = (int)Math.Ceiling((m_Protocol.dead_line - m_Protocol.ready).TotalSeconds);
        else
            second = (int)Math.Ceiling((m_Protocol.dead_line - now).TotalSeconds);
        // Zero or negative seconds show "0:00"; otherwise the remainder gets a leading zero below
        // 10, so 9 s left reads "0:09".
        string time = "0:00";
        if (second > 0)
        {
            int minute = second / 60;
            int rest = second % 60;
            time = minute + ":";
            if (rest < 10)
                time += "0";
            time += rest;
        }
        m_DeadLine.text = time;
        // The white color works as a latch that fires only once: the first call under 60 seconds
        // starts RushCo and then turns the label red just below. The check must come before the
        // color is set, or the latch would never fire.
        if (second < 60 && m_Protocol.dead_line < DateTime.MaxValue && m_DeadLine.color == Color.white)
            StartCoroutine(RushCo());
        if (second >= 60 || m_Protocol.dead_line == DateTime.MaxValue)
            m_DeadLine.color = Color.white;
        else m_DeadLine.color = Color.red;
    }
    /// <summary>
    /// Runs only in the Keep state. It updates the clock, the Irairabou revive countdown, and the
    /// cooldown fills of the main skill and the skill slots; when a slot's cooldown ends it
    /// restores the button tint and plays the ready effects and sound.
    /// </summary>
    protected override void Update()
    {
        if (State != B2C_UpdateBattle.State.Keep) return;
        DateTime now = GData.g_PlayerData.GetTime();
        UpdateDeadline(now);
        if (m_ReviveBtn.activeSelf && Mode == B2C_CreateBattle.Mode.Irairabou)
        {
            if (ReviveDeadline > Time.realtimeSinceStartup)
                m_ReviveBtnText.text = Mathf.CeilToInt(BattleWnd.g_Self.ReviveDeadline - Time.realtimeSinceStartup).ToString();
            else
                m_ReviveBtn.SetActive(false);
        }
        // Fill shrinks from 1 to 0 over the cooldown: with a 10 s cooldown and 2.5 s gone, 1 -
        // 2.5/10 = 0.75.
        if (m_Cooldown.enabled)
            m_Cooldown.fillAmount = 1f - (float)(now - m_CooldownFrom).TotalSeconds / (float)(m_CooldownTo - m_CooldownFrom).TotalSeconds;
        // RefreshUI enables a slot's overlay only for indexes below skills.Length, which keeps the
        // skills[i] lookup in range.
        for (int i = 0; i < m_SkillCooldowns.Length; ++i)
        {
            if (!m_SkillCooldowns[i].enabled) continue;
            _SKILL_ skill = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[i]);
            float progress = (float)(now - m_SkillCooldownsFrom[i]).TotalSeconds / (float)(m_SkillCooldownsTo[i] - m_SkillCooldownsFrom[i]).TotalSeconds;
            m_SkillCooldowns[i].fillAmount = 1f - progress;
            // Turning the overlay off here makes the ready effects below play only once per
            // cooldown; after that the slot is skipped at the top of the loop.
            if (progress >= 1)
            {
                m_SkillCooldowns[i].enabled = false;
                if (skill == null || m_Self.IsDie() || m_Self.IsStone())
                    m_SkillIcons[i].GetComponent<Button>().transition = Selectable.Transition.None;
                else
                    if (!skill.dizzy_enable && (m_Self.IsDizzy() || m_Self.IsParalysis()))
                    m_SkillIcons[i].GetComponent<Button>().transition = Selectable.Transition.None;
                else
                    m_SkillIcons[i].GetComponent<Button>().transition = Selectable.Transition.ColorTint;
            }
            // The charge-ready effects play only if the skill exists and the player is neither
            // dead nor stone. Their particle instances are created once per slot and reused.
            if (progress >= 1 && skill != null && !m_Self.IsDie() && !m_Self.IsStone())
            {
                if (m_SkillOncePars[i] == null)
                {
                    m_SkillOncePars[i] = UnityEngine.Object.Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Partical/1024/1024"));
                    m_SkillOncePars[i].transform.parent = m_SkillIcons[i].transform;
                    m_SkillOncePars[i].transform.localPosition = Vector3.back * 150f;
                    BantimeTool.SetLayerRecursively(m_SkillOncePars[i].gameObject, m_SkillIcons[i].gameObject.layer);
                }
                if (m_SkillLoopPars[i] == null)
                {
                    m_SkillLoopPars[i] = UnityEngine.Object.Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Partical/1023/1023"));
                    m_SkillLoopPars[i].transform.parent = m_SkillIcons[i].transform;
                    m_SkillLoopPars[i].transform.localPosition = new Vector3(0f, -5f, -150f);
                    BantimeTool.SetLayerRecursively(m_SkillLoopPars[i].gameObject, m_SkillIcons[i].gameObject.layer);
                }
                m_SkillOncePars[i].Play(true);
                m_SkillLoopPars[i].gameObject.SetActive(true);
                AudioManager.g_Self.PlaySound("ResDATA/SOUND/charge");
            }
        }
    }
    /// <summary>
    /// Set when a highlight request is sent, and by Exit; while it is true, both highlight buttons
    /// do nothing.
    /// </summary>
    public bool Hilighting { get; set; }
    /// <summary>
    /// Each frame: sync the camera viewports, draw one skill preview, track pointers that did not
    /// start on UI, let a stone player orbit the camera, and resend the movement direction after
    /// confusion, a jump or a stun changes.
    /// </summary>
    protected void LateUpdate()
    {
        m_SceneCamera.rect = GameMainObj.g_Self.m_MainCamera.rect;
        m_ToggleCamera.rect = GameMainObj.g_Self.m_MainCamera.rect;
        m_ToggleCamera.aspect = m_SceneCamera.aspect;
        // Tutorial1 and every state other than Keep stop after the viewport sync.
        if (Mode == B2C_CreateBattle.Mode.Tutorial1) return;
        if (State != B2C_UpdateBattle.State.Keep) return;
        // Order sets priority: the main skill stick first, then slots 0, 1 and 2; only the first
        // active aim is previewed in a frame.
        if (!m_Self.IsStone() && !m_Self.IsDie())
        {
            if (m_Stick2.enabled)
                UpdateSkillPreview(CalcBinormal(m_Stick2.transform.position - m_Pad2.transform.position).normalized, m_Self.m_CharacterData.skill);
            else if (m_SkillSticks[0].gameObject.activeSelf)
                UpdateSkillPreview(CalcBinormal(m_SkillSticks[0].transform.position - m_SkillIcons[0].transform.position).normalized, m_Self.m_CharacterData.skills[0]);
            else if (m_SkillSticks[1].gameObject.activeSelf)
                UpdateSkillPreview(CalcBinormal(m_SkillSticks[1].transform.position - m_SkillIcons[1].transform.position).normalized, m_Self.m_CharacterData.skills[1]);
            else if (m_SkillSticks[2].gameObject.activeSelf)
                UpdateSkillPreview(CalcBinormal(m_SkillSticks[2].transform.position - m_SkillIcons[2].transform.position).normalized, m_Self.m_CharacterData.skills[2]);
        }
        // Pointers are copied into a fresh list each frame, so any finger that ended or was not
        // seen this frame drops out when m_Touches is replaced at the end.
        SortedList<int, Touchex> touches = new SortedList<int, Touchex>();
        Touchex touch = null;
        if (Input.touchSupported)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touchex t = null;
                // New touches are tracked only if they do not start over a UI element, so pad and
                // button touches never drive the camera.
                if (Input.touches[i].phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject(Input.touches[i].fingerId))
                {
                    t = new Touchex();
                    t.id = Input.touches[i].fingerId;
                    t.start_time = Time.realtimeSinceStartup;
                    t.start_pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(Input.touches[i].position);
                    t.last_pos = t.start_pos;
                    t.current_pos = t.start_pos;
                    t.delta = Vector2.zero;
                    t.dragging = false;
                }
                else if (m_Touches.TryGetValue(Input.touches[i].fingerId, out t))
                {
                    // A known touch keeps its previous position, and the movement along each axis
                    // is added up as absolute values in delta.
                    t.last_pos = t.current_pos;
                    t.current_pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(Input.touches[i].position);
                    t.delta.x += Mathf.Abs(t.current_pos.x - t.last_pos.x);
                    t.delta.y += Mathf.Abs(t.current_pos.y - t.last_pos.y);
                }
                else continue;
                if (t.dragging) touch = t;
                // Ended or cancelled touches are not copied over, which ends their tracking.
                if (Input.touches[i].phase != TouchPhase.Ended && Input.touches[i].phase != TouchPhase.Canceled)
                {
                    touches.Add(t.id, t);
                    m_Touches.Remove(t.id);
                }
            }
        }
        if (Input.mousePresent)
        {
            // Mouse buttons 0 to 2 go through the same steps as touches, under the keys -1 to -3;
            // a button released this frame is processed once more and then dropped.
            for (int i = 0; i < 3; ++i)
            {
                if (!Input.GetMouseButton(i) && !Input.GetMouseButtonUp(i)) continue;
                Touchex t = null;
                if (Input.GetMouseButtonDown(i) && !EventSystem.current.IsPointerOverGameObject())
                {
                    t = new Touchex();
                    t.id = ~i;
                    t.start_time = Time.realtimeSinceStartup;
                    t.start_pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(Input.mousePosition);
                    t.last_pos = t.start_pos;
                    t.current_pos = t.start_pos;
                    t.delta = Vector2.zero;
                    t.dragging = false;
                }
                else if (m_Touches.TryGetValue(~i, out t))
                {
                    t.last_pos = t.current_pos;
                    t.current_pos = GameMainObj.g_Self.m_MainCamera.ScreenToWorldPoint(Input.mousePosition);
                    t.delta.x += Mathf.Abs(t.current_pos.x - t.last_pos.x);
                    t.delta.y += Mathf.Abs(t.current_pos.y - t.last_pos.y);
                }
                else continue;
                if (t.dragging) touch = t;
                if (!Input.GetMouseButtonUp(i))
                {
                    touches.Add(t.id, t);
                    m_Touches.Remove(t.id);
                }
            }
        }
        // A stone player who is not vibrating can turn the view: the frame's movement of all
        // touches that are not dragging is added up and applied as rotation.
        if (m_Self.IsStone() && State == B2C_UpdateBattle.State.Keep && !m_Self.IsVibrating())
        {
            Vector2 delta = Vector2.zero;
            foreach (Touchex t in touches.Values)
                if (!t.dragging)
                    delta += t.current_pos - t.last_pos;
            if (delta != Vector2.zero)
            {
                // 0.1° per unit of movement, so a drag of 10 units to the right turns the view 1°;
                // the camera then keeps its distance from the world origin along its new backward
                // axis.
                m_SceneCamera.transform.rotation = m_SceneCamera.transform.rotation * Quaternion.Euler(-delta.y * 0.1f, delta.x * 0.1f, 0f);
                m_SceneCamera.transform.position = m_SceneCamera.transform.rotation * Vector3.back * m_SceneCamera.transform.position.magnitude;
            }
        }
        // Applies only while the pad is held (m_LastAccelerate >= 0) and the player can move.
        if (!m_Self.IsStone() && !m_Self.IsDizzy() && !m_Self.IsParalysis() && m_LastAccelerate >= 0)
        {
            // The held direction is sent again when confusion has just started (the flag is still
            // 0 until CalcBinormal picks one), when a jump has just ended, or when the player was
            // dizzy or paralysed last frame.
            if ((m_ConfuseFlag == 0 && m_Self.IsConfuse()) || (m_LastJumping && !m_Self.Jumping || m_LastDizzyOrParalysis))
            {
                m_LastJumping = m_Self.Jumping;
                Vector3 tangent;
                tangent.x = Mathf.Cos(m_LastAccelerate * Mathf.PI / 180) * 100;
                tangent.y = Mathf.Sin(m_LastAccelerate * Mathf.PI / 180) * 100;
                tangent.z = 0;
                C2B_BattleAcceleration bc = new C2B_BattleAcceleration();
                bc.binormal = CalcBinormal(tangent);
                NetworkTask.ConnBypass.Send(bc);
            }
        }
        m_Touches = touches;
        // Stored after the check above so that the check always sees the previous frame's value.
        m_LastDizzyOrParalysis = m_Self.IsDizzy() || m_Self.IsParalysis();
    }
    /// <summary>
    /// Gates the main skill from the second pad: a living player who is not stone, dizzy, paralysed
    /// or jumping; a boss may always cast, anyone else needs Fire matter.
    /// </summary>
    protected bool CanCast()
    {
        if (m_Self.IsStone()) return false;
        if (m_Self.IsDizzy()) return false;
        if (m_Self.IsParalysis()) return false;
        if (m_Self.Jumping) return false;
        if (m_Self.IsDie()) return false;
        if (m_Self.IsBoss()) return true;
        return m_Self.HaveMatter(DB_StageObj.Color.Fire);
    }
    /// <summary>
    /// Both are set from uiData flags 64 and 128 in RefreshUI and cleared only in Awake.
    /// </summary>
    public bool ReviveCoin { get; protected set; }
    public bool ReviveAD { get; protected set; }
    public bool CanRevive()
    {
        // Revive is only offered in normal play; Irairabou allows one, and never during rush.
        if (State != B2C_UpdateBattle.State.Keep) return false;
        if (Mode == B2C_CreateBattle.Mode.Tutorial1 || Mode == B2C_CreateBattle.Mode.Single) return true;
        if (Mode == B2C_CreateBattle.Mode.Multiple) return true;
        // Modes not handled above, such as Tutorial2, fall through and get false.
        if (Mode == B2C_CreateBattle.Mode.Irairabou && !ReviveCoin && !ReviveAD && !Rush)
            return true;
        return false;
    }
    /// <summary>
    /// Turns a 2D screen-space input direction into the binormal the server expects. While
    /// confused, the input is first mirrored or swapped by a mask that stays the same for the whole
    /// spell of confusion.
    /// </summary>
    public Vector3 CalcBinormal(Vector3 tangent)
    {
        if (m_Self.IsConfuse())
        {
            // The mask is drawn once per spell of confusion with Utility.GetRandomInt(1, 7), and
            // it is set back to 0 as soon as the player is no longer confused.
            if (m_ConfuseFlag == 0)
                m_ConfuseFlag = Utility.GetRandomInt(1, 7);
            // Bit 1 mirrors x, bit 2 mirrors y and bit 4 swaps the axes. With mask 5, an input of
            // (10, 20) becomes (-10, 20) and then (20, -10).
            if (Utility.IsFlag(m_ConfuseFlag, 1))
                tangent.x = -tangent.x;
            if (Utility.IsFlag(m_ConfuseFlag, 2))
                tangent.y = -tangent.y;
            if (Utility.IsFlag(m_ConfuseFlag, 4))
            {
                float t = tangent.x;
                tangent.x = tangent.y;
                tangent.y = t;
            }
        }
        else m_ConfuseFlag = 0;
        // Screen x and y are mapped onto the scene camera's right and up axes, so directions
        // follow the view.
        tangent = m_SceneCamera.transform.right * tangent.x + m_SceneCamera.transform.up * tangent.y;
        // The cross product with the view direction gives the binormal. With orthonormal camera
        // axes, an input of (100, 0) gives 100 × (right × forward), which is 100 times the
        // camera's down axis. UpdateSkillPreview gets the direction back by crossing this with a
        // face normal.
        return Vector3.Cross(tangent, m_SceneCamera.transform.forward);
    }
    /// <summary>
    /// m_Sways is filled in SetData(B2C_CreateBattle), so this must not run before that call.
    /// </summary>
    public void CollideSways(CharacterObj c)
    {
        foreach (Sway s in m_Sways)
            s.Raycast(c.Transform.position);
    }
    /// <summary>
    /// Clears the row map and adds one HUD row per real player; the Dictionary.Add call throws if
    /// an aid appears twice.
    /// </summary>
    protected void CreatePlayerObjs(DB_StageRealPlayer[] realPlayers)
    {
        DateTime now = GData.g_PlayerData.GetTime();
        m_PlayerObjs.Clear();
        foreach (var p in realPlayers)
        {
            PlayerObj obj = GeneralObj.CreateObj<PlayerObj>(m_PlayerGrid.transform, m_PrePlayerObj);
            obj.SetData(p, now);
            obj.ObjShow(true);
            m_PlayerObjs.Add(p.aid, obj);
        }
    }
    /// <summary>
    /// Updates existing rows, adds rows for new aids, and marks as disconnected every row this call
    /// did not refresh. Each row's RefreshTime is compared with the one timestamp taken at the
    /// start of the call.
    /// </summary>
    protected void RefreshPlayerObjs(DB_StageRealPlayer[] realPlayers)
    {
        DateTime now = GData.g_PlayerData.GetTime();
        bool repo = false;
        foreach (var p in realPlayers)
        {
            PlayerObj obj;
            if (m_PlayerObjs.TryGetValue(p.aid, out obj))
            {
                // The death sound plays only while the head still uses its default material, that
                // is, the first time the player is reported as stone.
                if (p.isStone && obj.m_Head.material == obj.m_Head.defaultMaterial)
                    AudioManager.g_Self.PlaySound("ResDATA/SOUND/dead");
                obj.SetData(p, now);
            }
            else
            {
                repo = true;
                obj = GeneralObj.CreateObj<PlayerObj>(m_PlayerGrid.transform, m_PrePlayerObj);
                obj.SetData(p, now);
                obj.ObjShow(true);
                m_PlayerObjs.Add(p.aid, obj);
            }
        }
        foreach (var kv in m_PlayerObjs)
            if (kv.Value.RefreshTime != now)
                kv.Value.SetDisconnect(true);
        // The grid is laid out again only when rows were added.
        if (repo)
            m_PlayerGrid.Reposition();
    }
    /// <summary>
    /// Redraws the HUD from one server UI snapshot: gold, score, pad visibility, the main skill and
    /// its cooldown, the boss or matter panel, the skill slots, sound flags, the revive state and
    /// marquees. bossObj may be null when no boss took part in the update.
    /// </summary>
    protected void RefreshUI(StageUIData uiData, CharacterObj bossObj)
    {
        // Nothing is drawn unless the player's data is character data.
        DB_StageCharacter self = m_Self.m_Data as DB_StageCharacter;
        if (self == null) return;
        m_Gold.text = uiData.coin.ToString();
        m_Score.text = uiData.score.ToString();
        BantimeTool.GetHead(m_Head, self.character);
        BantimeTool.GetIcon(m_ReviveBtnHead, "_item_005");
        m_ReviveBtnHead.SetNativeSize();
        // When the pad group becomes visible again, after a revive for example, the stick is put
        // back on the pad's centre.
        bool pad_active = m_Pad.transform.parent.gameObject.activeSelf;
        m_Pad.transform.parent.gameObject.SetActive(!m_Self.IsStone() && !m_Self.IsDie());
        if (!pad_active && m_Pad.transform.parent.gameObject.activeSelf)
            m_Stick.transform.position = new Vector3(m_Pad.transform.position.x, m_Pad.transform.position.y, m_Stick.transform.position.z);
        // Main skill first: with no skill data the pad and icon are switched off; with a skill the
        // player cannot cast now, the icon turns gray and any preview is cleared.
        _SKILL_ skillData = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skill);
        if (skillData == null)
        {
            m_Stick2.transform.localPosition = new Vector3(0f, 0f, m_Stick2.transform.localPosition.z);
            m_Pad2.GetComponent<EventTrigger>().enabled = false;
            m_Stick2.enabled = false;
            m_SkillIcon.enabled = false;
            m_Cooldown.enabled = false;
        }
        else
        {
            if (CanCast())
            {
                m_Pad2.GetComponent<EventTrigger>().enabled = true;
                BantimeTool.GetIcon(m_SkillIcon, skillData.icon);
                m_SkillIcon.color = Color.white;
                m_SkillIcon.enabled = true;
                // cooldown_skills and cooldown_times are parallel arrays; a skill missing from
                // them has no cooldown, shown by MinValue.
                int i = skillData == null ? -1 : Array.IndexOf(uiData.cooldown_skills, skillData.id);
                if (i >= 0)
                    m_CooldownTo = uiData.cooldown_times[i];
                else m_CooldownTo = DateTime.MinValue;
                // The start of the window is the end minus the cooldown in milliseconds: an end of
                // 12:00:10 with a cooldown of 5000 gives a start of 12:00:05.
                if (skillData != null && m_CooldownTo > DateTime.MinValue)
                    m_CooldownFrom = m_CooldownTo.AddMilliseconds(-skillData.cooldown);
                else m_CooldownFrom = m_CooldownTo;
                BantimeTool.GetIcon(m_Cooldown, skillData.icon);
                // The overlay shows only while server time has not passed the end.
                m_Cooldown.enabled = GData.g_PlayerData.GetTime() <= m_CooldownTo;
            }
            else
            {
                Shader.DisableKeyword("_SKILL_CYLINDER");
                Shader.DisableKeyword("_SKILL_FAN");
                Shader.DisableKeyword("_SKILL_RECT");
                m_Stick2.transform.localPosition = new Vector3(0f, 0f, m_Stick2.transform.localPosition.z);
                BantimeTool.GetIcon(m_SkillIcon, skillData.icon);
                m_SkillIcon.color = Color.gray;
                m_Pad2.GetComponent<EventTrigger>().enabled = false;
                m_Stick2.enabled = false;
                m_Cooldown.enabled = false;
            }
        }
        // A boss player sees its HP and "∞" bullets instead of the two matter slots.
        if (m_Self.IsBoss())
        {
            if (m_HeadBg.sprite != m_HeadBGIcon[1])
                m_HeadBg.sprite = m_HeadBGIcon[1];
            m_BossInfo.SetActive(true);
            m_MatterBg0.gameObject.SetActive(false);
            m_MatterBg1.gameObject.SetActive(false);
            m_HpText.text = m_Self.Hp.ToString();
            m_BulletText.text = "∞";
        }
        else
        {
            if (m_HeadBg.sprite != m_HeadBGIcon[0])
                m_HeadBg.sprite = m_HeadBGIcon[0];
            m_BossInfo.SetActive(false);
            // The boss life panel is filled whenever a boss is known, but it is visible only while
            // the server reports that boss as highlighted.
            if (bossObj != null)
            {
                int hp = bossObj.Hp;
                // The label is one font size wide per digit of hp.
                m_BossLifeText.rectTransform.sizeDelta = new Vector2(m_BossLifeText.fontSize * hp.ToString().Length, m_BossLifeText.fontSize);
                m_BossLifeText.text = hp.ToString();
                BantimeTool.GetHead(m_BossLifeHead, bossObj.m_CharacterData.id);
                m_BossLife.SetActive(bossObj.IsHighlighted());
                BantimeTool.GetHead(m_HilightBossHead, bossObj.m_CharacterData.id);
            }
            BantimeTool.GetHead(m_HelpSelfHead, self.character);
            // Each matter slot's background comes from m_MatterBg by color. Fire uses the main
            // skill's item icon, Water and Leaf use fixed icons, and a count of zero hides the
            // number.
            switch ((DB_StageObj.Color)self.matter0)
            {
                case DB_StageObj.Color.None:
                    m_MatterBg0.sprite = m_MatterBg[0];
                    m_Matter0.gameObject.SetActive(false);
                    m_MatterCount0.gameObject.SetActive(false);
                    break;
                case DB_StageObj.Color.Fire:
                    m_MatterBg0.sprite = m_MatterBg[1];
                    BantimeTool.GetIcon(m_Matter0, skillData.item_icon);
                    m_Matter0.gameObject.SetActive(true);
                    m_MatterCount0.text = uiData.matterCount0.ToString();
                    m_MatterCount0.gameObject.SetActive(uiData.matterCount0 > 0);
                    break;
                case DB_StageObj.Color.Water:
                    m_MatterBg0.sprite = m_MatterBg[2];
                    BantimeTool.GetIcon(m_Matter0, "_item_005");
                    m_Matter0.gameObject.SetActive(true);
                    m_MatterCount0.text = uiData.matterCount0.ToString();
                    m_MatterCount0.gameObject.SetActive(uiData.matterCount0 > 0);
                    break;
                case DB_StageObj.Color.Leaf:
                    m_MatterBg0.sprite = m_MatterBg[3];
                    BantimeTool.GetIcon(m_Matter0, "_item_004");
                    m_Matter0.gameObject.SetActive(true);
                    m_MatterCount0.text = uiData.matterCount0.ToString();
                    m_MatterCount0.gameObject.SetActive(uiData.matterCount0 > 0);
                    break;
            }
            switch ((DB_StageObj.Color)self.matter1)
            {
                case DB_StageObj.Color.None:
                    m_MatterBg1.sprite = m_MatterBg[0];
                    m_Matter1.gameObject.SetActive(false);
                    m_MatterCount1.gameObject.SetActive(false);
                    break;
                case DB_StageObj.Color.Fire:
                    m_MatterBg1.sprite = m_MatterBg[1];
                    BantimeTool.GetIcon(m_Matter1, skillData.item_icon);
                    m_Matter1.gameObject.SetActive(true);
                    m_MatterCount1.text = uiData.matterCount1.ToString();
                    m_MatterCount1.gameObject.SetActive(uiData.matterCount1 > 0);
                    break;
                case DB_StageObj.Color.Water:
                    m_MatterBg1.sprite = m_MatterBg[2];
                    BantimeTool.GetIcon(m_Matter1, "_item_005");
                    m_Matter1.gameObject.SetActive(true);
                    m_MatterCount1.text = uiData.matterCount1.ToString();
                    m_MatterCount1.gameObject.SetActive(uiData.matterCount1 > 0);
                    break;
                case DB_StageObj.Color.Leaf:
                    m_MatterBg1.sprite = m_MatterBg[3];
                    BantimeTool.GetIcon(m_Matter1, "_item_004");
                    m_Matter1.gameObject.SetActive(true);
                    m_MatterCount1.text = uiData.matterCount1.ToString();
                    m_MatterCount1.gameObject.SetActive(uiData.matterCount1 > 0);
                    break;
            }
        }
        // j carries on after this loop so that the loop after it can hide every icon slot beyond
        // the character's skill count.
        int j = 0;
        for (; j < m_Self.m_CharacterData.skills.Length && j < m_SkillIcons.Length; ++j)
        {
            skillData = XmlData<uint, _SKILL_>.GetData(m_Self.m_CharacterData.skills[j]);
            if (skillData == null)
                m_SkillIcons[j].gameObject.SetActive(false);
            else
            {
                m_SkillIcons[j].gameObject.SetActive(true);
                BantimeTool.GetIcon(m_SkillIcons[j], skillData.icon);
                // A skill missing from the cooldown list is ready; its tint is still off while the
                // player is dead, stone, or dizzy or paralysed without dizzy_enable.
                int k = Array.IndexOf(uiData.cooldown_skills, skillData.id);
                if (k < 0)
                {
                    m_SkillCooldowns[j].enabled = false;
                    if (m_Self.IsDie() || m_Self.IsStone())
                        m_SkillIcons[j].GetComponent<Button>().transition = Selectable.Transition.None;
                    else
                        if (!skillData.dizzy_enable && (m_Self.IsDizzy() || m_Self.IsParalysis()))
                        m_SkillIcons[j].GetComponent<Button>().transition = Selectable.Transition.None;
                    else
                        m_SkillIcons[j].GetComponent<Button>().transition = Selectable.Transition.ColorTint;
                }
                else
                {
                    // A skill on cooldown gets a gray overlay and its cooldown window (end minus
                    // cooldown milliseconds), which Update then animates.
                    m_SkillCooldowns[j].material = GetGrayMaterial(m_SkillCooldowns[j].defaultMaterial);
                    m_SkillCooldowns[j].enabled = GData.g_PlayerData.GetTime() < uiData.cooldown_times[k];
                    BantimeTool.GetIcon(m_SkillCooldowns[j], skillData.icon);
                    m_SkillCooldownsTo[j] = uiData.cooldown_times[k];
                    m_SkillCooldownsFrom[j] = m_SkillCooldownsTo[j].AddMilliseconds(-skillData.cooldown);
                    if (m_SkillCooldowns[j].enabled)
                        m_SkillIcons[j].GetComponent<Button>().transition = Selectable.Transition.None;
                    else
                        m_SkillIcons[j].GetComponent<Button>().transition = Selectable.Transition.ColorTint;
                }
                // The ColorTint transition is used as the "usable now" marker that decides whether
                // the looping ready particles show.
                if (m_SkillIcons[j].GetComponent<Button>().transition == Selectable.Transition.ColorTint)
                {
                    if (m_SkillLoopPars[j] == null)
                    {
                        m_SkillLoopPars[j] = UnityEngine.Object.Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Partical/1023/1023"));
                        m_SkillLoopPars[j].transform.parent = m_SkillIcons[j].transform;
                        m_SkillLoopPars[j].transform.localPosition = new Vector3(0f, -5f, -150f);
                        BantimeTool.SetLayerRecursively(m_SkillLoopPars[j].gameObject, m_SkillIcons[j].gameObject.layer);
                    }
                    m_SkillLoopPars[j].gameObject.SetActive(true);
                }
                else if (m_SkillLoopPars[j] != null)
                    m_SkillLoopPars[j].gameObject.SetActive(false);
            }
        }
        for (; j < m_SkillIcons.Length; ++j)
            m_SkillIcons[j].gameObject.SetActive(false);
        // uiData.flag bits: 2 coin, 4, 8 and 16 eating sounds, 32 life; 64 means a coin revive and
        // 128 an ad revive.
        if (Utility.IsFlag((int)uiData.flag, 2))
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/coin");
        if (Utility.IsFlag((int)uiData.flag, 4))
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/eat_1");
        if (Utility.IsFlag((int)uiData.flag, 8))
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/eat_2");
        if (Utility.IsFlag((int)uiData.flag, 16))
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/eat_3");
        if (Utility.IsFlag((int)uiData.flag, 32))
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/life_1");
        // Checked before ReviveCoin is set in the next statement, so the coin sound for bit 64
        // plays only the first time it arrives.
        if (!ReviveCoin && Utility.IsFlag((int)uiData.flag, 64))
            AudioManager.g_Self.PlaySound("ResDATA/SOUND/coin");
        if (Utility.IsFlag((int)uiData.flag, 64))
            ReviveCoin = true;
        if (Utility.IsFlag((int)uiData.flag, 128))
            ReviveAD = true;
        // Once either revive has been used the revive window is closed, and CanRevive refuses in
        // Irairabou.
        if (ReviveCoin || ReviveAD)
            ReviveWnd.DestroyWnd();
        // Each marquee in the snapshot starts its own coroutine; MarqueeCo staggers them.
        foreach (var m in uiData.marquees)
            StartCoroutine(MarqueeCo(m));
    }
    /// <summary>
    /// Chooses the pooled component type from the object's color: items, bullets, bombs and similar
    /// use BattleObj, and characters use CharacterObj.
    /// </summary>
    protected BattleObj NewBattleObj(DB_StageObj obj)
    {
        switch ((DB_StageObj.Color)obj.color)
        {
            case DB_StageObj.Color.Fire:
            case DB_StageObj.Color.Water:
            case DB_StageObj.Color.Leaf:
            case DB_StageObj.Color.Gold:
            case DB_StageObj.Color.Air:
            case DB_StageObj.Color.Teleport:
            case DB_StageObj.Color.PlayerBullet:
            case DB_StageObj.Color.BossBullet:
            case DB_StageObj.Color.PlayerCannon:
            case DB_StageObj.Color.BossCannon:
            case DB_StageObj.Color.Bomb:
            case DB_StageObj.Color.HideBomb:
            case DB_StageObj.Color.TriggeredBomb:
            case DB_StageObj.Color.Electric:
                return ComponentRecycler<BattleObj>.New(m_CachedObj);
            case DB_StageObj.Color.Boss:
            case DB_StageObj.Color.TransparentBoss:
            case DB_StageObj.Color.TransparentMonster:
            case DB_StageObj.Color.Monster:
            case DB_StageObj.Color.TransparentPlayer:
            case DB_StageObj.Color.NormalPlayer:
            case DB_StageObj.Color.StonePlayer:
                // The local player's aid always maps to the one m_Self instance, never to a pooled
                // copy.
                if (obj.aid == GData.g_PlayerData.GetAccountData.aid)
                    return m_Self;
                else
                    return ComponentRecycler<CharacterObj>.New(m_CachedCharacter);
        }
        // Every other color, including None, gives null; every SetData overload skips None before
        // calling this.
        return null;
    }
    /// <summary>
    /// Takes a model instance from the pool by resource name, or instantiates one and names it
    /// after the resource so RecycleAnimation can file it back under the same key.
    /// </summary>
    public Animation NewAnimation(string name)
    {
        Animation animation;
        // IndexOfKey on the pool's SortedList finds a parked instance for this name, which is then
        // taken out of the pool.
        int i = m_CachedAnimation.IndexOfKey(name);
        if (i >= 0)
        {
            animation = m_CachedAnimation.Values[i];
            animation.gameObject.SetActive(true);
            m_CachedAnimation.RemoveAt(i);
        }
        else
        {
            // New instances go on the scene layer; ToggleScreenShot moves its own model to the
            // toggle light's layer afterwards.
            animation = UnityEngine.Object.Instantiate<GameObject>(GameMainObj.Load<GameObject>(name)).GetComponent<Animation>();
            animation.name = name;
            BantimeTool.SetLayerRecursively(animation.gameObject, m_Scene.gameObject.layer);
        }
        return animation;
    }
    /// <summary>
    /// Parks the instance under m_Scene, deactivated, keyed by its name, for NewAnimation to reuse.
    /// </summary>
    public void RecycleAnimation(Animation animation)
    {
        animation.transform.parent = m_Scene;
        animation.gameObject.SetActive(false);
        m_CachedAnimation.Add(animation.name, animation);
    }
    /// <summary>
    /// Built with DuplicateKeyComparer, so the comparer decides how entries with the same name are
    /// kept.
    /// </summary>
    protected SortedList<string, Animation> m_CachedAnimation = new SortedList<string, Animation>(new DuplicateKeyComparer<string>());
    /// <summary>
    /// Loads the stage scene additively; a caller steps this enumerable until the load is done.
    /// </summary>
    public static IEnumerable SceneLoading(_STAGE_ stagedata)
    {
        AsyncOperation ar = SceneManager.LoadSceneAsync(stagedata.m_Scene, LoadSceneMode.Additive);
        while (!ar.isDone)
            yield return null;
    }
    /// <summary>
    /// Countdown before play: it shows the loading bar until half a second before the server's
    /// ready time, then activates the stage scene, plays the opening and animates the start image.
    /// </summary>
    protected IEnumerator ReadyLoading(DateTime ready)
    {
        m_CDStartImg.enabled = false;
        if (Loading.g_Self == null)
            Loading.Create(GameMainObj.g_Self.transform, "ResGUI/LoadingWnd/Loading");
        Loading.g_Self.transform.SetAsLastSibling();
        Loading.g_Self.SetProgress(1f);
        Loading.g_Self.ObjShow(true);
        while (GData.g_PlayerData.GetTime() < ready.AddSeconds(-0.5))
        {
            // Progress runs from the protocol's server_time to ready: with ready 10 s after
            // server_time and 4 s elapsed, the bar shows 0.4.
            float progress = (float)(GData.g_PlayerData.GetTime() - m_Protocol.server_time).TotalSeconds
                / (float)(m_Protocol.ready - m_Protocol.server_time).TotalSeconds;
            Loading.g_Self.SetProgress(progress);
            yield return null;
        }
        // The stage scene becomes active only now, so lighting and new objects use it from this
        // point on.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(m_StageData.m_Scene));
        Loading.DestroyWnd();
        foreach (object o in MainScreen.OpeningCo(true))
            yield return null;
        m_CDStartImg.enabled = true;
        // From here on the image uses Time.time, which follows the time scale, unlike the
        // real-time loops elsewhere.
        m_CDStartImg.transform.position = new Vector3(0, -19f, m_CDStartImg.transform.position.z);
        float now = Time.time;
        while (Time.time - now < 0.3f)
        {
            float t = (Time.time - now) / 0.3f;
            // Squashed at (4, 1.5) and settling to normal size within 0.3 s; the power of 0.3
            // makes most of the change happen early.
            m_CDStartImg.transform.localScale = Vector3.Lerp(new Vector3(4f, 1.5f, 1f), Vector3.one, Mathf.Pow(t, 0.3f));
            yield return null;
        }
        m_CDStartImg.transform.localScale = Vector3.one;
        // The stage music starts once the image has settled, then the image holds for 0.2 s.
        AudioManager.g_Self.PlayBGM(m_StageData.m_Music);
        now = Time.time;
        while (Time.time - now < 0.2f)
            yield return null;
        now = Time.time;
        while (Time.time - now < 0.3f)
        {
            float t = (Time.time - now) / 0.3f;
            // Leaves to the right, to x = 1280, with cubic easing, so it starts slowly and then
            // speeds away.
            m_CDStartImg.transform.position = new Vector3(1280f * Mathf.Pow(t, 3f), -19f, m_CDStartImg.transform.position.z);
            yield return null;
        }
        m_CDStartImg.enabled = false;
    }
    /// <summary>
    /// First call of a battle: it stores the protocol, which Mode, Ready and the clock read, loads
    /// the stage data, initializes the geometry, collects the Sway objects and builds every object
    /// from both lists.
    /// </summary>
    public void SetData(B2C_CreateBattle protocol, _GEOMETRY_ geodata)
    {
        m_Protocol = protocol;
        m_StageData = XmlData<uint, _STAGE_>.GetData(protocol.stage);
        m_GeoData = geodata;
        // Init runs before any object's SetData gets the geometry.
        m_GeoData.Init();
        m_Sways = UnityEngine.Object.FindObjectsOfType<Sway>();
        CharacterObj bossObj = null;
        foreach (var e in protocol.objs.Concat(protocol.players))
        {
            // Objects with color None carry nothing to show and are skipped.
            if (e.color == (byte)DB_StageObj.Color.None) continue;
            BattleObj o = NewBattleObj(e);
            o.SetData(this, m_GeoData, e);
            o.gameObject.SetActive(true);
            o.transform.parent = m_Scene;
            // The local player can come through both lists and always maps to m_Self, so it is
            // added only once; any other repeated aid throws in Dictionary.Add.
            if (o != m_Self || !m_Objects.ContainsKey(e.aid))
                m_Objects.Add(e.aid, o);
            if (o.IsBoss()) bossObj = o as CharacterObj;
        }
        // The HUD and player rows are built only after every object exists, so RefreshUI can read
        // the boss.
        RefreshUI(protocol.updated_ui, bossObj);
        CreatePlayerObjs(protocol.realPlayers);
    }
    /// <summary>
    /// Reconnect rebuilds the object set: objects whose aid is still present are reused and
    /// updated, new aids get new objects, and whatever is left in the old map is recycled.
    /// </summary>
    public void SetData(B2C_Reconnect protocol)
    {
        // A new map is filled while entries are removed from the old one, so at the end the old
        // map holds exactly the objects the server no longer lists.
        var objs = new Dictionary<long, BattleObj>();
        CharacterObj bossObj = null;
        foreach (var e in protocol.objs.Concat(protocol.players))
        {
            if (e.color == (byte)DB_StageObj.Color.None) continue;
            BattleObj o;
            if (!m_Objects.TryGetValue(e.aid, out o))
                o = NewBattleObj(e);
            objs[e.aid] = o;
            o.SetData(this, m_GeoData, e);
            o.gameObject.SetActive(true);
            o.transform.parent = m_Scene;
            m_Objects.Remove(e.aid);
            if (o.IsBoss()) bossObj = o as CharacterObj;
        }
        foreach (BattleObj o in m_Objects.Values)
            o.Recycle();
        m_Objects = objs;
        RefreshUI(protocol.updated_ui, bossObj);
        // Player rows are refreshed, not rebuilt, so existing rows keep their grid places.
        RefreshPlayerObjs(protocol.realPlayers);
    }
    /// <summary>
    /// Server battle phase from the latest update; it gates input handlers, Update and LateUpdate.
    /// </summary>
    public B2C_UpdateBattle.State State { get; protected set; }
    /// <summary>
    /// Applies one incremental update: the new state, hidden and removed objects, objects whose
    /// color became None, new or changed objects, then the HUD and the kill-boss sequence.
    /// </summary>
    public void SetData(B2C_UpdateBattle protocol)
    {
        // The state is stored first because the loops below and RefreshUI read it.
        State = (B2C_UpdateBattle.State)protocol.state;
        if (State != B2C_UpdateBattle.State.Keep)
            ReviveWnd.DestroyWnd();
        // Hidden objects fade out once the window has started; before that they are recycled at
        // once.
        foreach (long aid in protocol.invisible)
        {
            BattleObj o;
            if (!m_Objects.TryGetValue(aid, out o)) continue;
            m_Objects.Remove(aid);
            if (Started)
                StartCoroutine(o.Fade());
            else o.Recycle();
        }
        // Removed objects fade only when the window has started and OnRemoved returns true; in
        // every other case they are recycled at once.
        foreach (long aid in protocol.removed)
        {
            BattleObj o;
            if (!m_Objects.TryGetValue(aid, out o)) continue;
            m_Objects.Remove(aid);
            if (Started && o.OnRemoved())
                StartCoroutine(o.Fade());
            else o.Recycle();
        }
        // A lazy concatenation, enumerated twice below: once for removals and once for additions
        // and updates.
        var updated = protocol.updated.Concat(protocol.updated_players);
        foreach (var e in updated)
        {
            // An updated object reported with color None is treated as a removal and faded or
            // recycled like the hidden ones.
            if (e.color != (byte)DB_StageObj.Color.None) continue;
            BattleObj o;
            if (!m_Objects.TryGetValue(e.aid, out o)) continue;
            m_Objects.Remove(e.aid);
            if (Started)
                StartCoroutine(o.Fade());
            else o.Recycle();
        }
        CharacterObj bossObj = null;
        foreach (var e in updated)
        {
            if (e.color == (byte)DB_StageObj.Color.None) continue;
            BattleObj o;
            if (!m_Objects.TryGetValue(e.aid, out o))
            {
                // New objects are activated and parented before their first SetData, the reverse
                // of the order in the create and reconnect paths.
                o = NewBattleObj(e);
                o.gameObject.SetActive(true);
                o.transform.parent = m_Scene;
                m_Objects.Add(e.aid, o);
            }
            o.SetData(this, m_GeoData, e);
            // bossObj covers only bosses present in this update; when none is present RefreshUI
            // leaves the boss life panel as it was.
            if (o.IsBoss()) bossObj = o as CharacterObj;
        }
        RefreshUI(protocol.updated_ui, bossObj);
        // The kill sequence starts once, on the first MVP or KillBoss update; KillingBoss, which
        // reads the time scale, blocks restarts. It focuses on the boss, or on the player if no
        // boss was in this update.
        if (State == B2C_UpdateBattle.State.MVP || State == B2C_UpdateBattle.State.KillBoss)
        {
            if (!KillingBoss)
                StartCoroutine(KillingBossCo(bossObj ?? m_Self));
        }
    }
    /// <summary>
    /// Only refreshes the player rows.
    /// </summary>
    public void SetData(B2C_UpdateRealPlayer protocol)
    {
        RefreshPlayerObjs(protocol.realPlayers);
    }
    /// <summary>
    /// A coin revive only shows the server's marquee text; the revive flag itself arrives through
    /// RefreshUI.
    /// </summary>
    public void SetData(B2C_ReviveCoin protocol)
    {
        StartCoroutine(MarqueeCo(protocol.data));
    }
    /// <summary>
    /// One tracked pointer: id is the fingerId or ~button, and the positions are in world space
    /// from the main camera.
    /// </summary>
    protected class Touchex
    {
        internal int id;
        internal float start_time;
        /// <summary>
        /// delta is the absolute movement added up along each axis since the pointer started;
        /// last_pos and current_pos give the movement of the current frame.
        /// </summary>
        internal Vector2 start_pos, last_pos, current_pos, delta;
        internal bool dragging;
    }
}
