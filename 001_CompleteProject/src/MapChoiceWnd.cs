/*
 * Lets the player pick a map from the Multiple-mode stages they can play. Ini creates a
 * MapChoiceObj for each such stage and highlights the one whose id matches the static
 * m_SelectMapXid. SetData writes that id, and Ini reads whatever value it holds when it runs.
 * UI_SelectObj takes one of two paths. With no party window, or a party whose aid is nonzero, it
 * sends the stage to the server and saves it as the multiple stage. Otherwise it writes the stage
 * into the party window's request, saves it as the single stage and closes.
 */
using Jalbevo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MapChoiceObj : GeneralObj
{
    public Image m_Bg;
    public Text m_MapName;
    public Image m_Yes;
    public Image m_MapIcon;
    public Sprite m_YesSprite;
    public Sprite m_NoSprite;

    /// <summary>
    /// Copied from the stage id in SetData; a null stage leaves it unchanged, so 0 on a new card.
    /// </summary>
    public uint Xid { get; private set; }
    public void SetData(_STAGE_ stage)
    {
        if (stage == null) { return; }
        m_MapName.text = stage.name[GameMainObj.GetLanguage];
        m_Yes.enabled = false;
        TalvoviaTool.GetIcon(m_MapIcon, stage.icon);
        Xid = stage.id;
    }
    public void Select(bool b)
    {
        m_Yes.enabled = b;
        m_Bg.sprite = b ? m_YesSprite : m_NoSprite;
    }
}
public class MapChoiceWnd : GeneralWnd<MapChoiceWnd>
{
    public Text m_Title;
    public ScrollRect m_ScrollView;
    public UIGrid m_Grid;
    public MapChoiceObj m_MapChoiceObj;
    /// <summary>
    /// Static and shared by every instance; Ini clears it before refilling, so it holds only the
    /// current window's cards.
    /// </summary>
    private static List<MapChoiceObj> m_Objs = new List<MapChoiceObj>();
    /// <summary>
    /// Static, so it outlives the window and the next opening highlights the last choice.
    /// </summary>
    private static uint m_SelectMapXid;

    protected override void Ini()
    {
        base.Ini();
        m_Objs.Clear();
        foreach (var v in XmlData<uint, _STAGE_>.All)
        {
            if (v.m_Mode != B2C_CreateBattle.Mode.Multiple) { continue; }
            if (!GData.g_PlayerData.CanPlayStage(v)) { continue; }
            MapChoiceObj obj = CreateObj<MapChoiceObj>(m_Grid.transform, m_MapChoiceObj);
            obj.SetData(v);
            obj.Select(m_SelectMapXid == v.id);
            obj.ObjShow(true);
            m_Objs.Add(obj);
        }
        TalvoviaTool.SetSizeDelta(m_Grid);
        m_Grid.Reposition();
    }
    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        TalvoviaTool.GetString(m_Title, 16);
    }
    public void SetData(_STAGE_ stage)
    {
        if (stage != null)
        {
            m_SelectMapXid = stage.id;
        }
    }

    IEnumerator ChangeMap(uint uStageXid)
    {
        C2B_PartyStage send = new C2B_PartyStage();
        send.stage = uStageXid;
        if (LoadingWnd.g_Self == null)
        {
            GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        LoadingWnd.g_Self.ObjShow(true);
        NetworkResult result = NetworkTask.ConnBypass.Send(send);
        while (result.state == NetworkResult.State.Processing) { yield return null; }
        if (LoadingWnd.g_Self != null) { LoadingWnd.g_Self.DestroySelf(); }
        if (result.state == NetworkResult.State.Failed) { TipWnd.Create(TalvoviaTool.GetString(7)); }
        // Closes after the request ends, whatever its outcome.
        DestroyWnd();
    }
    public void UI_Close()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }
    public void UI_SelectObj(MapChoiceObj obj)
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        m_SelectMapXid = obj.Xid;
        // Exactly the cards whose id matches the chosen one are highlighted; all others are
        // cleared.
        foreach (var v in m_Objs) { v.Select(obj.Xid == v.Xid); }
        // A missing party window or a nonzero party aid takes the server path; only an existing
        // party with aid 0 is edited locally.
        if (PartyWnd.g_Self == null || PartyWnd.g_Self.m_Protocol.aid != 0)
        {
            GeneralWnd<MapChoiceWnd>.g_Self.StartCoroutine(ChangeMap(m_SelectMapXid));
            // The preference is saved at once, before the server has answered.
            PlayerPrefs.SetInt(PartyWnd.Prefs_MultipleStage, (int)m_SelectMapXid);
        }
        else
        {
            // The chosen stage is written into the party window's request, and that window is
            // redrawn from it.
            PartyWnd.g_Self.m_Protocol.stage = m_SelectMapXid;
            PartyWnd.g_Self.SetData(PartyWnd.g_Self.m_Protocol);
            PlayerPrefs.SetInt(PartyWnd.Prefs_SingleStage, (int)m_SelectMapXid);
            DestroyWnd();
        }
        
    }
    protected override void IniTransform()
    {
        base.IniTransform();
        transform.position = new Vector3(0, 0, -1000);
    }
}
