/*
 * Shows one party member in a slot: name, flag, class icon, background, master badge and a 3D
 * character model. SetData compares the new record with the old one. When the same positive aid
 * changes only its boss flag, it flags a refresh that Update turns into a 0.3 second spin.
 * RefreshAni swaps the content halfway through that spin, and any other change redraws at once.
 * CanClick is false during the spin, so UI_Boss ignores taps until it ends. UI_Boss then toggles
 * the player's own boss flag or kicks another member through PartyWnd.
 */
using Jalbevo;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class PartyObj : GeneralObj
{
    public Text m_PlayerName;
    public Image m_Flag;
    public Image m_RoomMaster;
    public Image m_Class;
    public Image m_Bg;
    public Sprite m_PlayerBg;
    public Sprite m_BossBg;

    public Image m_NoChar;
    public Transform m_CharTransform;
    public Transform m_BaseTransform;
    private GameObject m_CharModel;

    public DB_PartyObj m_Data;
    /// <summary>
    /// Set by SetData and consumed on the next Update, so the spin starts from the main loop a
    /// frame later.
    /// </summary>
    bool NeedRefresh { get; set; }
    public bool CanClick { get; set; }
    private void Awake()
    {
        CanClick = true;
        NeedRefresh = false;
    }
    protected override void Ini()
    {
        base.Ini();
    }
    protected override void Update()
    {
        base.Update();
        if (NeedRefresh)
        {
            NeedRefresh = false;
            StartCoroutine(RefreshAni());
        }
    }
    IEnumerator RefreshAni()
    {
        CanClick = false;
        float t1 = Time.time;
        float total = 0.3f;
        // Always 0 here, so the loop body runs at least once.
        float dis = Time.time - t1;
        bool refresh = false;
        var angle = transform.rotation.eulerAngles;
        while (dis <= total)
        {
            // Turns 360 degrees around y over 0.3 s; at dis = 0.15 the card is half turned, 180
            // degrees.
            transform.eulerAngles = Vector3.Lerp(angle, angle + new Vector3(0, 360, 0), dis / total);
            // New content is applied once, at the halfway point of the turn.
            if (dis >= total * 0.5f && !refresh)
            {
                RefreshData();
                refresh = true;
            }
            dis = Time.time - t1;
            yield return null;
        }
        // Covers a long frame that jumps past the halfway check, e.g. dis going from 0.1 to 0.35,
        // so the data is still refreshed.
        if (!refresh) { RefreshData(); }
        // Ends at zero rotation rather than the starting angle.
        transform.eulerAngles = Vector3.zero;
        CanClick = true;
    }

    public void SetData(DB_PartyObj data)
    {
        DB_PartyObj oldData = m_Data;
        m_Data = data;
        // The first record has nothing to compare against, so it is drawn at once.
        if (oldData == null)
        {
            RefreshData();
        }
        else
        {
            if (m_Data.aid > 0 && oldData.aid == m_Data.aid && 
                m_Data.boss != oldData.boss)
            {
                NeedRefresh = true;
            }
            else
            {
                RefreshData();
            }
        }
    }
    private void RefreshData()
    {
        m_PlayerName.text = m_Data.name;
        TalvoviaTool.GetCountry(m_Flag, m_Data.country);
        // The flag is hidden when no sprite was found for the country.
        m_Flag.enabled = m_Flag.sprite != null;
        // A negative class hides the icon.
        m_Class.enabled = m_Data.Class >= 0;
        TalvoviaTool.GetClass(m_Class, m_Data.Class);
        m_Class.SetNativeSize();
        // Applied after SetNativeSize, so the icon ends at 44% of its sprite's pixel size.
        m_Class.rectTransform.localScale = Vector3.one * 0.44f;
        m_Bg.sprite = m_Data.boss ? m_BossBg : m_PlayerBg;
        m_RoomMaster.gameObject.SetActive(m_Data.manager);
        // A negative aid darkens the background to 30% gray.
        if (m_Data.aid >= 0) { m_Bg.color = Color.white; }
        else { m_Bg.color = new Color(0.3f, 0.3f, 0.3f, 1); }
        // The old model is removed first, so each slot holds at most one model.
        if (m_CharModel != null)
        { Destroy(m_CharModel); }
        var cdata = XmlData<uint, _CHARACTER_>.GetData(m_Data.character);
        // An unknown character id shows the no-character image and hides the model and base.
        if (cdata == null)
        {
            m_NoChar.enabled = true;
            m_CharTransform.gameObject.SetActive(false);
            m_BaseTransform.gameObject.SetActive(false);
        }
        else
        {
            m_NoChar.enabled = false;
            m_CharTransform.gameObject.SetActive(true);
            m_BaseTransform.gameObject.SetActive(true);
            m_CharModel = GameObject.Instantiate(GameMainObj.Load<GameObject>(cdata.model), m_CharTransform);
            m_CharModel.transform.localPosition = Vector3.up * 15.0f;
            m_CharModel.transform.localScale = Vector3.one * cdata.ui_scale;
            m_CharModel.transform.localRotation = new Quaternion(0, 180, 0, 0);
            // The model takes the slot's layer, so it is drawn by whichever camera renders that
            // layer.
            TalvoviaTool.SetLayerRecursively(m_CharModel, m_CharTransform.gameObject.layer);
        }
    }
    public void UI_Boss()
    {
        if (!CanClick) { return; }
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        // The player's own slot toggles boss; another slot with a positive aid is kicked; aid 0 or
        // below does nothing.
        if (m_Data.aid == GData.g_PlayerData.GetAccountData.aid)
        {
            PartyWnd.g_Self.BossCheck(!m_Data.boss);
        }
        else if (m_Data.aid > 0)
        {
            PartyWnd.g_Self.Kick(m_Data.aid, m_Data.name);
        }
    }
}
