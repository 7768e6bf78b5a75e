/*
 * Shows one activity stage as a card and lets the player open its rules or start it. SetData
 * stores the stage record and fills the icon and ticket cost. It refreshes the localized texts,
 * then locks or unlocks the card by comparing the player's class index with the stage's required
 * class. The enter button checks the class again and builds a battle request that matches the
 * stage mode. It checks the request locally, and only on success sends it from a coroutine while a
 * loading window is shown.
 */
using Jalbevo;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class ActivityObj : GeneralObj
{
    public Text m_StageName;
    public Image m_Icon;
    public Text m_Detail;
    public Text m_TicketText;
    public Button m_EnterBtn;
    public Text m_EnterText;
    public Image m_Lock;
    public Text m_LockText;
    /// <summary>
    /// Tinted white when the card is unlocked and gray when it is locked; the empty default makes
    /// both loops in SetData do nothing when none are assigned.
    /// </summary>
    public Graphic[] m_Darkens = new Graphic[0];

    /// <summary>
    /// Set by SetData and read by RefreshTextSelf and both button handlers, so SetData has to run
    /// before any of them.
    /// </summary>
    public _STAGE_ m_StageData;

    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        m_StageName.text = m_StageData.name[GameMainObj.GetLanguage];
        TalvoviaTool.GetString(m_Detail, m_StageData.m_Comment);
        TalvoviaTool.GetString(m_EnterText, 232);
        TalvoviaTool.GetLock(m_LockText, m_StageData.m_Class);
    }
    public void SetData(_STAGE_ data)
    {
        m_StageData = data;
        TalvoviaTool.GetIcon(m_Icon,data.icon);
        m_TicketText.text = m_StageData.m_Ticket.ToString();
        RefreshTextSelf();
        // A required class of 0 means the stage is always open; otherwise it opens once the class
        // index reaches it, e.g. index 3 with m_Class 3 unlocks, index 2 stays locked.
        if (m_StageData.m_Class == 0 || GData.g_PlayerData.ClassData.index >= m_StageData.m_Class)
        {
            m_EnterBtn.gameObject.SetActive(true);
            m_Lock.gameObject.SetActive(false);
            foreach (var v in m_Darkens)
            {
                v.color = Color.white;
            }
        }
        else
        {
            m_EnterBtn.gameObject.SetActive(false);
            m_Lock.gameObject.SetActive(true);
            foreach(var v in m_Darkens)
            {
                v.color = Color.gray;
            }
        }
    }

    public void UI_RuleBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        GeneralWnd<ActivityRuleWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/PartyWnd/ActivityRuleWnd");
        GeneralWnd<ActivityRuleWnd>.g_Self.SetData(m_StageData);
        GeneralWnd<ActivityRuleWnd>.g_Self.ObjShow(true);
    }
   
    public void UI_EnterBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/OK");
        
        // Repeats the lock test from SetData, so a click on a locked card only plays the sound.
        if (GData.g_PlayerData.ClassData.index < m_StageData.m_Class)
        { return; }
        C2B_CreateActivityBattle send = null;
        // Only Irairabou and CollectCoin stages get a request; any other mode returns without
        // sending.
        if (m_StageData.m_Mode == B2C_CreateBattle.Mode.Irairabou)
        {
            send = new C2B_CreateIrairabouBattle();
        }
        else if (m_StageData.m_Mode == B2C_CreateBattle.Mode.CollectCoin)
        {
            send = new C2B_CreateCollectCoinBattle();
        }
        else { return; }
        send.stage = m_StageData.id;
        // Checked locally before any network use; a failing result is shown as a note and nothing
        // is sent.
        var r = CheckActionTask.Check(GData.g_PlayerData, send);
        if (r != RESULT.SUCCESS)
        {
            TalvoviaTool.SendNote(r);
        }
        else
        {
            // Records ActivityWnd as the window to return to, before the request goes out.
            ReportWnd.SetLastWnd(ReportWnd.LastWnd.ActivityWnd);
            StartCoroutine(SendProtocolCo(send));
        }
    }

    protected IEnumerator SendProtocolCo(ProtocolData send)
    {
        if (LoadingWnd.g_Self == null)
        {
            LoadingWnd.g_Self = GeneralWnd<LoadingWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/LoadingWnd/LoadingWnd");
        }
        LoadingWnd.g_Self.ObjShow(true);
        NetworkResult result = NetworkTask.ConnBypass.Send(send);
        // Polls once per frame until the request is no longer Processing.
        while (result.state == NetworkResult.State.Processing) { yield return null; }
        // The loading window is removed whether the request succeeded or failed; the tip appears
        // only on Failed.
        if (LoadingWnd.g_Self != null) { LoadingWnd.g_Self.DestroySelf(); }
        if (result.state == NetworkResult.State.Failed) { TipWnd.Create(TalvoviaTool.GetString(7)); }
    }

}
