/*
 * A window that browses characters, bosses, cars and stages, each as a scrollable list page and a
 * single-item info page, with tab buttons, an ordering filter and left/right arrows. Refresh is
 * the central rebuild: it destroys every spawned item and info panel, recomputes the owned/total
 * counts, grays all tabs and then restores the active one, and builds whatever NowPage asks for.
 * SetPage and SetOrder change state and call Refresh only when the value actually differs, and the
 * UI_ handlers route into them. List items are spawned one per frame by coroutines, while
 * m_CharXids keeps the ordered ids that info-page arrows step through. MoveInfoObj slides the
 * current panel out and a new one in, and InfoMoveReady blocks further moves until the slide ends.
 */
using Jalbevo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CharWnd : GeneralWnd<CharWnd>
{
    /// <summary>
    /// Filter for the list pages. For characters, All shows every obtainable entry grouped Coin,
    /// then AD, then Other; Get shows owned entries with the one in play first; the rest show one
    /// group. For stages, All and Other show every single-mode stage, Get shows only playable ones,
    /// and Coin or AD give an empty list.
    /// </summary>
    public enum CharWnd_Order
    {
        All,
        Get,
        Coin,
        AD,
        Other
    };
    /// <summary>
    /// Pages come in list/info pairs: SelectObj maps each list to its info page and UI_ReturnBtn
    /// maps each info page back.
    /// </summary>
    public enum CharWnd_Page
    {
        CharList,
        CharInfo,

        BossList,
        BossInfo,

        CarList,
        CarInfo,
        
        StageList,
        StageInfo
    };
    /// <summary>
    /// Which navigation arrows are visible; chosen from the position in m_CharXids on info pages,
    /// or from the scroll position on list pages.
    /// </summary>
    private enum Arrow_Type
    {
        None,
        Left,
        Both,
        Right
    }

    public CharWnd_Order NowOrder;
    /// <summary>
    /// Id of the item shown on an info page; set by SetPage and advanced by MoveInfoObj when a
    /// slide finishes. List pages pass 0.
    /// </summary>
    public uint NowInfoXid { get; private set; }
    /// <summary>
    /// Panel currently displayed on an info page; recreated by Refresh and replaced at the end of
    /// every slide.
    /// </summary>
    private GameObject NowInfoObj { get; set; }
    /// <summary>
    /// Incoming panel while a slide is running; kept so Refresh can destroy it when it stops the
    /// slide coroutine halfway.
    /// </summary>
    private GameObject m_MovingInfoObj;
    public CharWnd_Page NowPage { get; private set; }
    /// <summary>
    /// False while a slide is running so ChangeInfoObj ignores new requests; Refresh sets it back
    /// to true.
    /// </summary>
    public bool InfoMoveReady { get; private set; }

    public Text m_CharText;
    public Text m_BossText;
    public Text m_CarText;
    public Text m_StageText;

    public Text m_OrderText;
    public Text m_CharNum;
    public Text m_BossNum;
    public Text m_CarNum;
    public Text m_StageNum;

    public Outline m_CharTextOutline;
    public Outline m_BossTextOutline;
    public Outline m_CarTextOutline;
    public Outline m_StageTextOutline;
    
    public Outline m_CharNumOutline;
    public Outline m_BossNumOutline;
    public Outline m_CarNumOutline;
    public Outline m_StageNumOutline;

    public Image m_CharBtn;
    public Image m_BossBtn;
    public Image m_CarBtn;
    public Image m_StageBtn;

    public GameObject m_ArrowL;
    public GameObject m_ArrowR;

    public GameObject m_OrderBtn;

    public GameObject m_ObjListPage;
    public GameObject m_ObjInfoPage;

    public GameObject m_StageListPage;
    public GameObject m_StageInfoPage;

    public RectTransform m_ScrollViewRect;

    public UIGrid m_ObjListGrid;
    public GridLayoutGroup m_StageListGrid;

    public CharObj m_PreCharObj;
    public CharInfoObj m_PreCharInfoObj;
    public BossInfoObj m_PreBossInfoObj;
    public CarInfoObj m_PreCarInfoObj;
    public StageInfoObj m_PreStageInfoObj;
    public StageObj m_PreStageObj;

    /// <summary>
    /// Cache from each image's default material to a gray-shader copy, so repeated graying reuses
    /// one copy per source material instead of allocating a new one each Refresh.
    /// </summary>
    private Dictionary<Material, Material> m_GrayMats = new Dictionary<Material, Material>();
    public Shader m_GrayShader;

    /// <summary>
    /// Static, so it is shared by every instance of this window and created only by the first Ini
    /// that finds it null.
    /// </summary>
    public static Material g_BGMat;

    /// <summary>
    /// Ordered ids that info-page navigation walks; on stage pages it holds stage ids.
    /// CreatePageObjs refills it in display order, and info pages fill it only when it is empty.
    /// </summary>
    private List<uint> m_CharXids = new List<uint>();
    /// <summary>
    /// Spawned list items keyed by character id; Dictionary.Add throws if the same id is spawned
    /// twice before a Clear.
    /// </summary>
    Dictionary<uint, CharObj> m_Objs = new Dictionary<uint, CharObj>();
    Dictionary<uint, StageObj> m_StageObjs = new Dictionary<uint, StageObj>();

    /// <summary>
    /// Tab label and count colors: the selected tab gets the first value of each pair, every other
    /// tab the second.
    /// </summary>
    Color32 m_SelectTextColor = new Color32(247, 254, 211, 255);
    Color32 m_UnSelectTextColor = new Color32(233, 233, 233, 255);
    Color32 m_SelectTextOutlineColor = new Color32(46, 106, 45, 255);
    Color32 m_UnSelectTextOutlineColor = new Color32(75, 75, 75, 255);
    Color32 m_SelectNumOutlineColor = new Color32(63, 135, 60, 255);
    Color32 m_UnSelectNumOutlineColor = new Color32(101, 101, 101, 255);

    /// <summary>
    /// Runs before Start; sets up the shared background material and always opens on the character
    /// list.
    /// </summary>
    protected override void Ini()
    {
        base.Ini();

        if (g_BGMat == null)
        {
            g_BGMat = new Material(GetComponent<Image>().defaultMaterial);
            // Queue 1000 is Unity's Background queue, so this image is drawn before materials in
            // the default queues.
            g_BGMat.renderQueue = 1000;
        }
        GetComponent<Image>().material = g_BGMat;

        NowPage = CharWnd_Page.CharList;
    }
    
    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();

        //Show
        TalvoviaTool.GetString(m_CharText, 52);
        TalvoviaTool.GetString(m_BossText, 53);
        TalvoviaTool.GetString(m_CarText, 54);
        TalvoviaTool.GetString(m_StageText, 55);
        
        TalvoviaTool.GetString(m_OrderText, 56);
    }

    protected override void Start()
    {
        // Start builds the first page only after Ini has set NowPage.
        base.Start();
        Refresh();
    }

    /// <summary>
    /// Updates the current page in place after data changes, instead of rebuilding it. When
    /// playCharAni is set, it also triggers the WaitAnimation on the model of the character or boss
    /// now in play, if that model is on screen.
    /// </summary>
    public void RefreshObj(bool playCharAni)
    {
        //Num Ref
        var charDatas = GetCharList(false);
        var bossDatas = GetCharList(true);
        var stageDatas = GetStageList();

        m_CharNum.text = GetNumText(charDatas);
        m_BossNum.text = GetNumText(bossDatas);
        m_StageNum.text = GetNumText(stageDatas);

        //Obj Ref
        switch (NowPage)
        {
            case CharWnd_Page.CharList:
            case CharWnd_Page.BossList:
            case CharWnd_Page.CarList:
                // In Get order the visible entries depend on ownership and on which one is in
                // play, so the whole page is rebuilt; other orders show the same entries whatever
                // is owned, so each item just redraws itself.
                if (NowOrder == CharWnd_Order.Get)
                {
                    Refresh();
                }
                else
                {
                    foreach (var obj in m_Objs.Values)
                        obj.Refresh();
                }
                break;

            case CharWnd_Page.StageList:
                foreach (var obj in m_StageObjs.Values)
                    obj.Refresh();
                break;

            case CharWnd_Page.CharInfo:
            case CharWnd_Page.BossInfo:
            case CharWnd_Page.CarInfo:
                // The info panel can carry one of three component types, so each is tried in turn
                // until one is found.
                var charInfoObj = NowInfoObj.GetComponent<CharInfoObj>();
                if (charInfoObj != null) charInfoObj.Refresh();
                else
                {
                    var bossInfoObj = NowInfoObj.GetComponent<BossInfoObj>();
                    if (bossInfoObj != null) bossInfoObj.Refresh();
                    else
                    {
                        var carInfoObj = NowInfoObj.GetComponent<CarInfoObj>();
                        if (carInfoObj != null) carInfoObj.Refresh();
                    }
                }
                break;

            case CharWnd_Page.StageInfo:
                var stageInfoObj = NowInfoObj.GetComponent<StageInfoObj>();
                if (stageInfoObj != null) stageInfoObj.Refresh();
                break;
        }

        // Only the character and boss pages react to playCharAni; car and stage pages skip it.
        if (playCharAni)
        {
            switch (NowPage)
            {
                case CharWnd_Page.CharList:
                    CharObj c;
                    // TryGetValue leaves c null when the played character has no spawned item yet,
                    // for example while CreateObjs is still adding items one per frame.
                    m_Objs.TryGetValue(GData.g_PlayerData.GetAccountData.play_character, out c);
                    if (c == null || c.Model == null)
                        break;
                    var A = c.Model.gameObject.GetComponent<WaitAnimation>();
                    if (A != null)
                        A.SetPlay();
                    break;

                case CharWnd_Page.BossList:
                    CharObj b;
                    m_Objs.TryGetValue(GData.g_PlayerData.GetAccountData.play_boss, out b);
                    if (b == null || b.Model == null)
                        break;
                    var AB = b.Model.gameObject.GetComponent<WaitAnimation>();
                    if (AB != null)
                        AB.SetPlay();
                    break;

                case CharWnd_Page.CharInfo:
                    // Animates only when the info page is showing the character currently in play.
                    if (NowInfoXid != GData.g_PlayerData.GetAccountData.play_character || NowInfoObj == null)
                        break;
                    var C_Info = NowInfoObj.GetComponent<CharInfoObj>();
                    if (C_Info == null || C_Info.CharObj == null)
                        break;
                    var C_InfoC = C_Info.CharObj.GetComponent<CharObj>();
                    if (C_InfoC == null || C_InfoC.Model == null)
                        break;
                    var C_InfoCA = C_InfoC.Model.gameObject.GetComponent<WaitAnimation>();
                    if (C_InfoCA != null) C_InfoCA.SetPlay();
                    break;
                case CharWnd_Page.BossInfo:
                    if (NowInfoXid != GData.g_PlayerData.GetAccountData.play_boss || NowInfoObj == null)
                        break;
                    var B_Info = NowInfoObj.GetComponent<BossInfoObj>();
                    if (B_Info == null || B_Info.CharObj == null)
                        break;
                    var B_InfoC = B_Info.CharObj.GetComponent<CharObj>();
                    if (B_InfoC == null || B_InfoC.Model == null)
                        break;
                    var B_InfoCA = B_InfoC.Model.gameObject.GetComponent<WaitAnimation>();
                    if (B_InfoCA != null) B_InfoCA.SetPlay();
                    break;
            }
        }
    }

    /// <summary>
    /// Full teardown and rebuild of the current page. StopAllCoroutines runs first so a pending
    /// CreateObjs cannot add items into the dictionaries after they are cleared, and an unfinished
    /// slide cannot move panels that are about to be destroyed.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        StopAllCoroutines();
        if (m_MovingInfoObj != null)
            Destroy(m_MovingInfoObj);
        m_MovingInfoObj = null;
        Destroy(NowInfoObj);

        foreach (var obj in m_Objs.Values)
            obj.DestroySelf();
        m_Objs.Clear();
        foreach (var obj in m_StageObjs.Values)
            obj.DestroySelf();
        m_StageObjs.Clear();

        // Shrinks and relays the grid after its items are destroyed, so the scroll content does
        // not keep its old width.
        TalvoviaTool.SetSizeDelta(m_ObjListGrid);
        m_ObjListGrid.Reposition();

        m_ArrowL.SetActive(false);
        m_ArrowR.SetActive(false);

        m_OrderBtn.SetActive(false);

        m_ObjListPage.SetActive(false);
        m_ObjInfoPage.SetActive(false);

        m_StageListPage.SetActive(false);
        m_StageInfoPage.SetActive(false);


        //Num Ref
        var charDatas = GetCharList(false);
        var bossDatas = GetCharList(true);
        var stageDatas = GetStageList();

        m_CharNum.text = GetNumText(charDatas);
        m_BossNum.text = GetNumText(bossDatas);
        m_StageNum.text = GetNumText(stageDatas);

        //Gray Ref
        SetGrayImage(true, m_CharBtn, m_BossBtn, m_CarBtn, m_StageBtn);

        m_CharText.color = m_UnSelectTextColor;
        m_BossText.color = m_UnSelectTextColor;
        m_CarText.color = m_UnSelectTextColor;
        m_StageText.color = m_UnSelectTextColor;

        m_CharNum.color = m_UnSelectTextColor;
        m_BossNum.color = m_UnSelectTextColor;
        m_CarNum.color = m_UnSelectTextColor;
        m_StageNum.color = m_UnSelectTextColor;

        m_CharTextOutline.effectColor = m_UnSelectTextOutlineColor;
        m_BossTextOutline.effectColor = m_UnSelectTextOutlineColor;
        m_CarTextOutline.effectColor = m_UnSelectTextOutlineColor;
        m_StageTextOutline.effectColor = m_UnSelectTextOutlineColor;

        m_CharNumOutline.effectColor = m_UnSelectNumOutlineColor;
        m_BossNumOutline.effectColor = m_UnSelectNumOutlineColor;
        m_CarNumOutline.effectColor = m_UnSelectNumOutlineColor;
        m_StageNumOutline.effectColor = m_UnSelectNumOutlineColor;

        //Btn Show
        switch (NowPage)
        {
            case CharWnd_Page.CharList:
                m_ObjListPage.SetActive(true);
                m_OrderBtn.SetActive(true);
                CreatePageObjs(charDatas);
                
                SetGrayImage(false, m_CharBtn);
                m_CharText.color = m_SelectTextColor;
                m_CharNum.color = m_SelectTextColor;
                m_CharTextOutline.effectColor = m_SelectTextOutlineColor;
                m_CharNumOutline.effectColor = m_SelectNumOutlineColor;
                break;
            case CharWnd_Page.CharInfo:
                // Coming from a list, CreatePageObjs has already filled the id list in display
                // order, so it is kept as is; it is rebuilt from the current data only when empty.
                if (m_CharXids.Count <= 0)
                    m_CharXids.AddRange(charDatas.Select((data) => data.id));
                m_ObjInfoPage.SetActive(true);

                var charObj = GeneralObj.CreateObj<CharInfoObj>(m_ObjInfoPage.transform, m_PreCharInfoObj);
                charObj.SetData(NowInfoXid);
                charObj.ObjShow(true);
                NowInfoObj = charObj.gameObject;
                var c = m_CharXids.IndexOf(NowInfoXid);
                // Arrow choice by index: with 5 ids, index 0 gives Right, index 4 gives Left,
                // index 2 gives Both; with 0 or 1 ids no arrow shows.
                SetArrow((m_CharXids.Count <= 1) ? Arrow_Type.None : (c == 0) ? Arrow_Type.Right : (c == m_CharXids.Count - 1) ? Arrow_Type.Left : Arrow_Type.Both);

                SetGrayImage(false, m_CharBtn);
                m_CharText.color = m_SelectTextColor;
                m_CharNum.color = m_SelectTextColor;
                m_CharTextOutline.effectColor = m_SelectTextOutlineColor;
                m_CharNumOutline.effectColor = m_SelectNumOutlineColor;
                break;

            case CharWnd_Page.BossList:
                m_ObjListPage.SetActive(true);
                m_OrderBtn.SetActive(true);
                CreatePageObjs(bossDatas);

                SetGrayImage(false, m_BossBtn);
                m_BossText.color = m_SelectTextColor;
                m_BossNum.color = m_SelectTextColor;
                m_BossTextOutline.effectColor = m_SelectTextOutlineColor;
                m_BossNumOutline.effectColor = m_SelectNumOutlineColor;
                break;
            case CharWnd_Page.BossInfo:
                if (m_CharXids.Count <= 0)
                    m_CharXids.AddRange(bossDatas.Select((data) => data.id));
                m_ObjInfoPage.SetActive(true);

                var bossObj = GeneralObj.CreateObj<BossInfoObj>(m_ObjInfoPage.transform, m_PreBossInfoObj);
                bossObj.SetData(NowInfoXid);
                bossObj.ObjShow(true);
                NowInfoObj = bossObj.gameObject;
                var b = m_CharXids.IndexOf(NowInfoXid);
                SetArrow((m_CharXids.Count <= 1) ? Arrow_Type.None : (b == 0) ? Arrow_Type.Right : (b == m_CharXids.Count - 1) ? Arrow_Type.Left : Arrow_Type.Both);

                SetGrayImage(false, m_BossBtn);
                m_BossText.color = m_SelectTextColor;
                m_BossNum.color = m_SelectTextColor;
                m_BossTextOutline.effectColor = m_SelectTextOutlineColor;
                m_BossNumOutline.effectColor = m_SelectNumOutlineColor;
                break;

            case CharWnd_Page.CarList:
                m_ObjListPage.SetActive(true);
                m_OrderBtn.SetActive(true);

                SetGrayImage(false, m_CarBtn);
                m_CarText.color = m_SelectTextColor;
                m_CarNum.color = m_SelectTextColor;
                m_CarTextOutline.effectColor = m_SelectTextOutlineColor;
                m_CarNumOutline.effectColor = m_SelectNumOutlineColor;
                break;
            case CharWnd_Page.CarInfo:
                m_ObjInfoPage.SetActive(true);
                
                var carObj = GeneralObj.CreateObj<CarInfoObj>(m_ObjInfoPage.transform, m_PreCarInfoObj);
                carObj.SetData(NowInfoXid);
                carObj.ObjShow(true);
                NowInfoObj = carObj.gameObject;
                var c2 = m_CharXids.IndexOf(NowInfoXid);
                SetArrow((m_CharXids.Count <= 1) ? Arrow_Type.None : (c2 == 0) ? Arrow_Type.Right : (c2 == m_CharXids.Count - 1) ? Arrow_Type.Left : Arrow_Type.Both);

                SetGrayImage(false, m_CarBtn);
                m_CarText.color = m_SelectTextColor;
                m_CarNum.color = m_SelectTextColor;
                m_CarTextOutline.effectColor = m_SelectTextOutlineColor;
                m_CarNumOutline.effectColor = m_SelectNumOutlineColor;
                break;

            case CharWnd_Page.StageList:
                m_StageListPage.SetActive(true);
                m_OrderBtn.SetActive(true);
                CreatePageObjs(stageDatas);

                SetGrayImage(false, m_StageBtn);
                m_StageText.color = m_SelectTextColor;
                m_StageNum.color = m_SelectTextColor;
                m_StageTextOutline.effectColor = m_SelectTextOutlineColor;
                m_StageNumOutline.effectColor = m_SelectNumOutlineColor;
                break;
            case CharWnd_Page.StageInfo:
                // Only playable stages are navigable, the same rule CreatePageObjs applies to the
                // stage list.
                if (m_CharXids.Count <= 0)
                    m_CharXids.AddRange(stageDatas.Where((data)=> GData.g_PlayerData.CanPlayStage(data)).Select((data) => data.id));
                m_StageInfoPage.SetActive(true);

                var stageObj = GeneralObj.CreateObj<StageInfoObj>(m_StageInfoPage.transform, m_PreStageInfoObj);
                stageObj.SetData(NowInfoXid);
                stageObj.ObjShow(true);
                NowInfoObj = stageObj.gameObject;
                var c3 = m_CharXids.IndexOf(NowInfoXid);
                SetArrow((m_CharXids.Count <= 1) ? Arrow_Type.None : (c3 == 0) ? Arrow_Type.Right : (c3 == m_CharXids.Count - 1) ? Arrow_Type.Left : Arrow_Type.Both);

                SetGrayImage(false, m_StageBtn);
                m_StageText.color = m_SelectTextColor;
                m_StageNum.color = m_SelectTextColor;
                m_StageTextOutline.effectColor = m_SelectTextOutlineColor;
                m_StageNumOutline.effectColor = m_SelectNumOutlineColor;
                break;
        }
        // Also clears a false value left by a slide that this Refresh interrupted.
        InfoMoveReady = true;
    }

    /// <summary>
    /// Applies the cached gray copy when gray is true and puts the image's default material back
    /// otherwise; params lets one call cover all four tabs.
    /// </summary>
    void SetGrayImage(bool gray, params Image[] Imgs)
    {
        foreach (var img in Imgs)
        {
            img.material = gray ? GetGrayMaterial(img.defaultMaterial) : img.defaultMaterial;
        }
    }

    /// <summary>
    /// Copies the source material before changing the shader, so the shared default material used
    /// by other images is never modified; each source gets one copy.
    /// </summary>
    Material GetGrayMaterial(Material src)
    {
        Material mat;
        if (!m_GrayMats.TryGetValue(src, out mat))
        {
            mat = new Material(src);
            mat.shader = m_GrayShader;
            m_GrayMats.Add(src, mat);
        }
        return mat;
    }

    /// <summary>
    /// Materials made with new Material are not freed with the GameObject, so the cached gray
    /// copies are destroyed here.
    /// </summary>
    void OnDestroy()
    {
        foreach (var mat in m_GrayMats.Values)
            Destroy(mat);
    }

    /// <summary>
    /// Walks every character record, skipping nulls and records whose boss flag differs from the
    /// argument. Owned records with a get type other than None go into Have, and the one in play is
    /// remembered; every record is also grouped by get type. Example: Get order, owned ids 3, 1, 7
    /// with 7 in play gives [7, 1, 3].
    /// </summary>
    public Jalbevo._CHARACTER_[] GetCharList(bool boss)
    {
        Jalbevo._CHARACTER_ nowChar = null;

        var Have = new List<Jalbevo._CHARACTER_>();

        var CoinList = new List<Jalbevo._CHARACTER_>();
        var ADList = new List<Jalbevo._CHARACTER_>();
        var OtherList = new List<Jalbevo._CHARACTER_>();

        var finalList = new List<Jalbevo._CHARACTER_>();

        foreach (var data in XmlData<uint,Jalbevo._CHARACTER_>.All)
        {
            if (data == null)
                continue;
            if (data.isBoss != boss)
                continue;
            
            // Records with get type None never reach any list, owned or not.
            if (GData.g_PlayerData.HaveCharacter(data.id) && data.getType != Jalbevo._CHARACTER_.CHAR_GET_TYPE.None)
            {
                Have.Add(data);
                // The boss argument decides whether the boss or the character in-play check is
                // used.
                if ((boss && GData.g_PlayerData.IsPlayBoss(data.id)) || (!boss && GData.g_PlayerData.IsPlayCharacter(data.id)))
                    nowChar = data;
            }

            switch (data.getType)
            {
                // None records are left out of every group; Gold goes to Coin, AD to AD, and any
                // other type to Other.
                case Jalbevo._CHARACTER_.CHAR_GET_TYPE.None:
                    break;
                case Jalbevo._CHARACTER_.CHAR_GET_TYPE.Gold:
                    CoinList.Add(data);
                    break;
                case Jalbevo._CHARACTER_.CHAR_GET_TYPE.AD:
                    ADList.Add(data);
                    break;
                default:
                    OtherList.Add(data);
                    break;
            }
        }

        // Owned entries sort by id; the groups sort by getValue ascending, and OrderBy keeps
        // source order between equal values.
        Have = Have.OrderBy((data) => data.id).ToList();
        CoinList = CoinList.OrderBy((data) => data.getValue).ToList();
        ADList = ADList.OrderBy((data) => data.getValue).ToList();
        OtherList = OtherList.OrderBy((data) => data.getValue).ToList();

        switch (NowOrder)
        {
            case CharWnd_Order.All:
                finalList.AddRange(CoinList);
                finalList.AddRange(ADList);
                finalList.AddRange(OtherList);
                break;
            case CharWnd_Order.Get:
                if (nowChar != null)
                {
                    finalList.Add(nowChar);
                    // Removed from Have so the in-play entry appears only once, at the front.
                    Have.Remove(nowChar);
                }
                finalList.AddRange(Have);
                break;
            case CharWnd_Order.Coin:
                finalList.AddRange(CoinList);
                break;
            case CharWnd_Order.AD:
                finalList.AddRange(ADList);
                break;
            case CharWnd_Order.Other:
                finalList.AddRange(OtherList);
                break;
        }
        
        return finalList.ToArray();
    }

    /// <summary>
    /// Only single-mode stages are listed, sorted by m_Class; Coin and AD orders reach the empty
    /// array at the end.
    /// </summary>
    Jalbevo._STAGE_[] GetStageList()
    {
        switch (NowOrder)
        {
            case CharWnd_Order.All:
            case CharWnd_Order.Other:
                return XmlData<uint,Jalbevo._STAGE_>.All.Where((data) => data.m_Mode == Jalbevo.B2C_CreateBattle.Mode.Single).OrderBy((data) => data.m_Class).ToArray();
            case CharWnd_Order.Get:
                return XmlData<uint,Jalbevo._STAGE_>.All.Where((data) => data.m_Mode == Jalbevo.B2C_CreateBattle.Mode.Single && GData.g_PlayerData.CanPlayStage(data)).OrderBy((data) => data.m_Class).ToArray();
        }
        return new Jalbevo._STAGE_[0];
    }

    /// <summary>
    /// Records the ids in display order synchronously, so arrow navigation already knows the full
    /// order before the coroutine has spawned every item.
    /// </summary>
    void CreatePageObjs(Jalbevo._CHARACTER_[] datas)
    {
        m_CharXids.Clear();
        foreach (var data in datas)
            m_CharXids.Add(data.id);
        StartCoroutine(CreateObjs(datas));
    }
    /// <summary>
    /// Spawns one item per frame to spread the creation cost, resizing and repositioning the grid
    /// after each one so the scroll content grows along with it. The third SetData argument is the
    /// ownership flag.
    /// </summary>
    IEnumerator CreateObjs(Jalbevo._CHARACTER_[] datas)
    {
        foreach (var data in datas)
        {
            var charObj = GeneralObj.CreateObj<CharObj>(m_ObjListGrid.transform, m_PreCharObj);
            charObj.SetData(data, false, GData.g_PlayerData.HaveCharacter(data.id));
            charObj.ObjShow(true);
            m_Objs.Add(data.id, charObj);
            
            TalvoviaTool.SetSizeDelta(m_ObjListGrid);
            m_ObjListGrid.Reposition();
            yield return null;
        }
    }

    /// <summary>
    /// All stages are displayed, but only playable ones are added to the navigation ids.
    /// </summary>
    void CreatePageObjs(Jalbevo._STAGE_[] datas)
    {
        m_CharXids.Clear();
        foreach (var data in datas)
        {
            if (GData.g_PlayerData.CanPlayStage(data))
                m_CharXids.Add(data.id);
        }
        StartCoroutine(CreateObjs(datas));
    }
    IEnumerator CreateObjs(Jalbevo._STAGE_[] datas)
    {
        foreach (var data in datas)
        {
            var stageObj = GeneralObj.CreateObj<StageObj>(m_StageListGrid.transform, m_PreStageObj);
            stageObj.SetData(data, true);
            stageObj.ObjShow(true);
            m_StageObjs.Add(data.id, stageObj);
            yield return null;
        }
    }

    /// <summary>
    /// Requests that arrive during a slide are dropped rather than queued.
    /// </summary>
    public void ChangeInfoObj(bool next)
    {
        if (InfoMoveReady)
            StartCoroutine(MoveInfoObj(next));
    }

    /// <summary>
    /// Finds the neighbor of the shown item in m_CharXids and stops without change when the current
    /// id is missing or the neighbor falls outside the list. Example: ids [4, 9, 2] showing 9 with
    /// next set gives index 2 and target 2.
    /// </summary>
    IEnumerator MoveInfoObj(bool next)
    {
        var index = m_CharXids.IndexOf(NowInfoXid);
        if (index == -1)
            yield break;
        index += next ? 1 : -1;
        if (index < 0)
            yield break;
        if (index >= m_CharXids.Count)
            yield break;

        var tarXid = m_CharXids.ElementAt(index);

        GameObject newObj = null;

        switch (NowPage)
        {
            case CharWnd_Page.CharInfo:
                var charObj = GeneralObj.CreateObj<CharInfoObj>(m_ObjInfoPage.transform, m_PreCharInfoObj);
                charObj.SetData(tarXid);
                charObj.ObjShow(true);
                newObj = charObj.gameObject;
                break;
            case CharWnd_Page.BossInfo:
                var bossObj = GeneralObj.CreateObj<BossInfoObj>(m_ObjInfoPage.transform, m_PreBossInfoObj);
                bossObj.SetData(tarXid);
                bossObj.ObjShow(true);
                newObj = bossObj.gameObject;
                break;
            case CharWnd_Page.CarInfo:
                var carOjb = GeneralObj.CreateObj<CarInfoObj>(m_ObjInfoPage.transform, m_PreCarInfoObj);
                carOjb.SetData(tarXid);
                carOjb.ObjShow(true);
                newObj = carOjb.gameObject;
                break;
            case CharWnd_Page.StageInfo:
                var stageObj = GeneralObj.CreateObj<StageInfoObj>(m_StageInfoPage.transform, m_PreStageInfoObj);
                stageObj.SetData(tarXid);
                stageObj.ObjShow(true);
                newObj = stageObj.gameObject;
                break;
            // List pages have no info panel to slide, so nothing happens.
            default:
                yield break;
        }

        if (newObj == null)
            yield break;
        m_MovingInfoObj = newObj;

        // Cleared only after a panel was really created, so an early exit above leaves moves
        // enabled.
        InfoMoveReady = false;

        var canvasScaler = GameMainObj.GetCanvas.GetComponent<CanvasScaler>();
        // Slide distance is the canvas reference width, or 1280 when the canvas has no
        // CanvasScaler.
        float refX = canvasScaler == null ? 1280 : canvasScaler.referenceResolution.x;

        // The new panel starts one width to the right for next, or to the left otherwise, and both
        // panels then move by minus that offset, so the old one leaves on the opposite side.
        Vector3 disV3 = next ? new Vector3(refX, 0, 0) : new Vector3(-refX, 0, 0);
        Vector3 nowInfoPos = newObj.transform.position;
        // The compound assignment both shifts the new panel and yields its shifted position as the
        // slide's start.
        Vector3 newPos = newObj.transform.position += disV3;
        const float total = 0.3f;

        var t0 = Time.time;
        var disT = 0f;
        // Runs for 0.3 seconds of game time; Vector3.Lerp clamps its factor to 1, and the
        // positions are snapped to their end values after the loop.
        while (disT <= total)
        {
            NowInfoObj.transform.position = Vector3.Lerp(nowInfoPos, nowInfoPos - disV3, disT / total);
            newObj.transform.position = Vector3.Lerp(newPos, newPos - disV3, disT / total);

            disT = Time.time - t0;
            yield return null;
        }
        NowInfoObj.transform.position = nowInfoPos - disV3;
        newObj.transform.position = newPos - disV3;

        // The old panel is destroyed and the new one promoted; the arrows are recomputed from the
        // new index, and moves are enabled again.
        Destroy(NowInfoObj);
        NowInfoObj = newObj;
        m_MovingInfoObj = null;
        NowInfoXid = tarXid;
        SetArrow((m_CharXids.Count <= 1) ? Arrow_Type.None : (index == 0) ? Arrow_Type.Right : (index == m_CharXids.Count - 1) ? Arrow_Type.Left : Arrow_Type.Both);
        InfoMoveReady = true;
    }

    /// <summary>
    /// Returns owned count over listed count: 3 owned among 10 listed gives "3/10".
    /// </summary>
    string GetNumText(Jalbevo._CHARACTER_[] datas)
    {
        int haveNum = 0;
        foreach (var data in datas)
        {
            if (GData.g_PlayerData.HaveCharacter(data.id))
                haveNum++;
        }
        return haveNum + "/" + datas.Length;
    }

    /// <summary>
    /// Returns playable count over listed count for stages, in the same form.
    /// </summary>
    string GetNumText(Jalbevo._STAGE_[] datas)
    {
        int haveNum = 0;
        foreach (var data in datas)
        {
            if (GData.g_PlayerData.CanPlayStage(data))
                haveNum++;
        }
        return haveNum + "/" + datas.Length;
    }

    /// <summary>
    /// A tapped list item opens the matching info page for its id; taps on info pages are ignored.
    /// </summary>
    public void SelectObj(uint xid)
    {
        switch (NowPage)
        {
            case CharWnd_Page.CharList:
                SetPage(CharWnd_Page.CharInfo, xid);
                break;
            case CharWnd_Page.BossList:
                SetPage(CharWnd_Page.BossInfo, xid);
                break;
            case CharWnd_Page.CarList:
                SetPage(CharWnd_Page.CarInfo, xid);
                break;
            case CharWnd_Page.StageList:
                SetPage(CharWnd_Page.StageInfo, xid);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Setting the current order again does nothing, so no rebuild happens.
    /// </summary>
    public void SetOrder(CharWnd_Order order)
    {
        if (NowOrder != order)
        {
            NowOrder = order;
            Refresh();
        }
    }

    /// <summary>
    /// Both values change only when the page differs, so passing a new id for the page already
    /// shown has no effect.
    /// </summary>
    public void SetPage(CharWnd_Page page, uint nowInfoXid = 0)
    {
        if (NowPage != page)
        {
            NowInfoXid = nowInfoXid;
            NowPage = page;
            Refresh();
        }
    }

    void SetArrow(Arrow_Type type)
    {
        switch (type)
        {
            case Arrow_Type.None:
                m_ArrowL.SetActive(false);
                m_ArrowR.SetActive(false);
                break;
            case Arrow_Type.Left:
                m_ArrowL.SetActive(true);
                m_ArrowR.SetActive(false);
                break;
            case Arrow_Type.Both:
                m_ArrowL.SetActive(true);
                m_ArrowR.SetActive(true);
                break;
            case Arrow_Type.Right:
                m_ArrowL.SetActive(false);
                m_ArrowR.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// v2 is the normalized scroll position. When the content is narrower than the viewport no
    /// arrow is shown; otherwise x at or below 0 (left end) shows only the right arrow, and x at or
    /// above 1 shows only the left.
    /// </summary>
    public void UI_ScrollViewChanged(Vector2 v2)
    {
        var deltaRect = (NowPage == CharWnd_Page.StageList) ? m_StageListGrid.GetComponent<RectTransform>() : m_ObjListGrid.GetComponent<RectTransform>();
        if (deltaRect != null && deltaRect.sizeDelta.x < m_ScrollViewRect.sizeDelta.x)
            SetArrow(Arrow_Type.None);
        else
            SetArrow((v2.x <= 0) ? Arrow_Type.Right : (v2.x >= 1) ? Arrow_Type.Left : Arrow_Type.Both);
    }

    /// <summary>
    /// Pressing this tab while its own info page is open does nothing; from every other page it
    /// opens the character list.
    /// </summary>
    public void UI_CharBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        if (NowPage != CharWnd_Page.CharInfo)
            SetPage(CharWnd_Page.CharList, 0);
    }

    /// <summary>
    /// Same rule as the character tab, applied to boss pages.
    /// </summary>
    public void UI_BossBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        if (NowPage != CharWnd_Page.BossInfo)
            SetPage(CharWnd_Page.BossList, 0);
    }

    /// <summary>
    /// Same rule as the character tab, applied to car pages.
    /// </summary>
    public void UI_CarBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        if (NowPage != CharWnd_Page.CarInfo)
            SetPage(CharWnd_Page.CarList, 0);
    }

    /// <summary>
    /// Same rule as the character tab, applied to stage pages.
    /// </summary>
    public void UI_StageBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");
        if (NowPage != CharWnd_Page.StageInfo)
            SetPage(CharWnd_Page.StageList, 0);
    }

    /// <summary>
    /// Opens the order chooser on the main canvas, preset to the current order.
    /// </summary>
    public void UI_OrderBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/OK");

        GeneralWnd<OrderWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/CharWnd/OrderWnd");
        GeneralWnd<OrderWnd>.g_Self.SetData(NowOrder);
        GeneralWnd<OrderWnd>.g_Self.ObjShow(true);
    }

    /// <summary>
    /// From an info page this goes back to its list; from a list page it hands focus back to a
    /// newly created main window.
    /// </summary>
    public void UI_ReturnBtn()
    {
        GeneralWnd<AudioManager>.g_Self.PlaySound("ResDATA/SOUND/cancel");
        switch (NowPage)
        {
            case CharWnd_Page.CharInfo:
                SetPage(CharWnd_Page.CharList, 0);
                break;
            case CharWnd_Page.BossInfo:
                SetPage(CharWnd_Page.BossList, 0);
                break;
            case CharWnd_Page.CarInfo:
                SetPage(CharWnd_Page.CarList, 0);
                break;
            case CharWnd_Page.StageInfo:
                SetPage(CharWnd_Page.StageList, 0);
                break;
            default:
                MainScreen.ChangeFocusWnd(()=> 
                {
                    GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
                    GeneralWnd<MainWnd>.g_Self.ObjShow(true);    
                }, true);
                break;
        }
    }
}
