/*
 * Holds two windows for activity stages. ActivityRuleWnd lists a stage's comment and rule text as
 * announce entries. ActivityWnd builds one ActivityObj card for each stage in Irairabou or
 * CollectCoin mode and shows the player's ticket count. It also turns the left and right scroll
 * arrows on or off. Start calls Refresh, which rebuilds the whole grid from the stage table.
 * RefreshTextSelf only re-localizes the existing cards and the ticket count.
 */
using UnityEngine;
using UnityEngine.UI;
public class ActivityRuleWnd : GeneralWnd<ActivityRuleWnd>
{
    public Text m_Title;
    public VerticalLayoutGroup m_VerLayout;
    public AnnounceObj m_PreAnnounceObj;

    public void SetData(Jalbevo._STAGE_ stagedata)
    {
        m_Title.text = stagedata.name[GameMainObj.GetLanguage];
        // Text ids of 0 or below skip their entry, so a stage with neither shows only its title.
        if(stagedata.m_Comment>0)
        {
            // Entries are appended under the vertical layout group, so the comment sits above the
            // rule when both exist.
            AnnounceObj obj = CreateObj<AnnounceObj>(m_VerLayout.transform, m_PreAnnounceObj);
            obj.SetData(TalvoviaTool.GetString(263), TalvoviaTool.GetString(stagedata.m_Comment));
            obj.ObjShow(true);
        }
        if (stagedata.m_Rule > 0)
        {
            AnnounceObj obj = CreateObj<AnnounceObj>(m_VerLayout.transform, m_PreAnnounceObj);
            obj.SetData(TalvoviaTool.GetString(264), TalvoviaTool.GetString(stagedata.m_Rule));
            obj.ObjShow(true);
        }
    }
    public void UI_CloseBtn()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        DestroyWnd();
    }
}
public class ActivityWnd : GeneralWnd<ActivityWnd>
{
    public RectTransform m_Grid;
    public Text m_Title;
    public Text m_TicketText;
    public ScrollRect m_ScrollRect;
    public GameObject m_ArrowL;
    public GameObject m_ArrowR;
    protected override void Start()
    {
        base.Start();
        Refresh();
    }
    public override void RefreshTextSelf()
    {
        base.RefreshTextSelf();
        TalvoviaTool.GetString(m_Title, 231);
        m_TicketText.text = GData.g_PlayerData.GetAccountData.ticket.ToString();
        foreach (var v in m_Grid.GetComponentsInChildren<ActivityObj>())
        {
            v.RefreshTextSelf();
        }

    }

    public override void Refresh()
    {
        // The card prefab is loaded once for each Refresh and cloned for each matching stage.
        var byPass = Resources.Load<GameObject>("ResGUI/PartyWnd/ActivityObj").GetComponent<ActivityObj>();
        // Old cards are destroyed in reverse index order. Destroy only takes effect at the end of
        // the frame, so each card is first detached from the grid to keep it out of childCount.
        for (int i = m_Grid.childCount - 1; i >= 0; --i)
        {
            Transform child = m_Grid.GetChild(i);
            child.SetParent(null, false);
            Destroy(child.gameObject);
        }
        int count = 0;
        // Uses the same two modes that ActivityObj.UI_EnterBtn can send, so every card built here
        // can be entered.
        foreach (var v in Jalbevo.XmlData<uint, Jalbevo._STAGE_>.All)
        {
            if (v.m_Mode != Jalbevo.B2C_CreateBattle.Mode.Irairabou &&
                v.m_Mode != Jalbevo.B2C_CreateBattle.Mode.CollectCoin) { continue; }

            ActivityObj obj = GameObject.Instantiate(byPass);
            obj.transform.parent = m_Grid;
            obj.SetData(v);
            obj.ObjShow(true);
            count++;
        }
        // Resized only after all cards are added, so the scroll content fits the final card count.
        TalvoviaTool.SetSizeDelta(m_Grid.GetComponent<UIGrid>());
        // Sets the arrows from the current scroll position right away, without waiting for a
        // scroll event.
        UI_ScrollViewChanged(m_ScrollRect.normalizedPosition);
        // childCount now counts only the new cards, because the old ones were detached above;
        // three or fewer cannot overflow, so overshoot is clamped.
        if (m_Grid.childCount <= 3)
        {
            m_ScrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
        else { m_ScrollRect.movementType = ScrollRect.MovementType.Elastic; }
    }
    public void UI_ScrollViewChanged(Vector2 v2)
    {
        if (m_Grid.childCount <= 3)
        {
            m_ArrowL.SetActive(false);
            m_ArrowR.SetActive(false);
        }
        else
        {
            // normalizedPosition.x runs from 0 at the left edge to 1 at the right, so at x = 0
            // only the right arrow shows and at x = 1 only the left one.
            m_ArrowL.SetActive(v2.x > 0);
            m_ArrowR.SetActive(v2.x < 1);
        }
    }
    public void UI_Close()
    {
        AudioManager.g_Self.PlaySound("ResDATA/SOUND/cancel");
        // Focus returns to a freshly created main window through the callback passed here.
        MainScreen.ChangeFocusWnd(() =>
        {
            GeneralWnd<MainWnd>.Create(GameMainObj.GetCanvas.transform, "ResGUI/MainWnd/MainWnd");
            MainWnd.g_Self.ObjShow(true);
        }, true);
    }
}
